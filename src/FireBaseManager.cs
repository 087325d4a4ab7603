/*
 * Sends gameplay analytics events to Firebase from one scene object. Start makes the first
 * instance the shared Instance and runs Init. Init asks Firebase to check and fix its dependencies
 * asynchronously. Only when that check reports Available does InitializeFirebase enable collection
 * and set user properties. Each logging method builds a separate event name for each level by
 * appending the level number.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Firebase;
using Firebase.Analytics;
using System;

public class FireBaseManager : MonoBehaviour {
    // Start is called before the first frame update
    void Start () {
        // Only the first manager to reach Start becomes Instance and initialises, and Instance
        // stays unset until that Start has run.
        if (Instance == null) { 
            Debug.Log("INIT");
            Instance = this;
            Init();
        }
    }

    /// <summary>
    /// Holds UnavailableOther until the asynchronous dependency check completes and overwrites it.
    /// </summary>
    Firebase.DependencyStatus dependencyStatus = Firebase.DependencyStatus.UnavailableOther;

    public static FireBaseManager Instance { get; set; }

    private class CounterDetail
    {
        public string sceneName;
        public bool isCounting;
        public System.Collections.IEnumerator counter;

        public CounterDetail(string name)
        {
            this.sceneName = name;
        }
    }

    private Dictionary<string, CounterDetail> sceneCounterDict;



    // Check to make sure that we have
    // the required dependencies to use Firebase, and if not,
    // add them if possible.

    private void Init()
    {
        sceneCounterDict = new Dictionary<string, CounterDetail>();

        // The continuation runs once the check finishes, and any status other than Available is
        // logged as an error with Firebase setup skipped.
        Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {
            dependencyStatus = task.Result;
			if (dependencyStatus == Firebase.DependencyStatus.Available) {
				InitializeFirebase();
            } else {
                Debug.LogError(System.String.Format(
                  "Could not resolve all Firebase dependencies: {0}", dependencyStatus));
                // Firebase Unity SDK is not safe to use here.
            }
        });
	}

    void InitializeFirebase() {
        Debug.Log("Enabling data collection.");
        FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);

        Debug.Log("Set user properties.");
        // Set the user's sign up method.
        FirebaseAnalytics.SetUserProperty(
          FirebaseAnalytics.UserPropertySignUpMethod,
          "Google");
        // Set the user ID.
        FirebaseAnalytics.SetUserId("uber_user_510");
    }

    public void LogLevel(int level)
    {
        try
        {
            Debug.Log("LOG LEVEL" + level);
            // Builds one event per level number, so level 12 logs GAME_LEVEL_12; any exception
            // thrown while logging is swallowed.
            FirebaseAnalytics.LogEvent("GAME_LEVEL_" + level);
        }
        catch (Exception e) { }
    }

    public void RetryLevel(int level)
    {
        try
        {
            Debug.Log("LOG RETRY " + level);
            FirebaseAnalytics.LogEvent("RETRY_LEVEL_" + level);
        }
        catch (Exception e) { }
    }

    /// <summary>
    /// Unlike LogLevel and RetryLevel, this method does not catch exceptions, so they reach the
    /// caller.
    /// </summary>
    public void LogUseHint(int level)
    {
        Debug.Log("LOG USE HINT");
        FirebaseAnalytics.LogEvent("HINT_LEVEL_" + level);
    }

    public void LogUseSkip(int level)
    {
        Debug.Log("LOG USE Skip");
        FirebaseAnalytics.LogEvent("SKIP_LEVEL_" + level);
    }

    public void LogRemoveAd()
    {
        FirebaseAnalytics.LogEvent("REMOVE_AD_SUCCESS");
    }
}
