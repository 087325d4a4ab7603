/*
 * Keeps one pending back action, which each popup registers with SetUp. The Escape key or a direct
 * Back call consumes it, and Done drops it without calling it.
 */
using UnityEngine;

/// <summary>
/// The Android back key closes the popup registered with SetUp, while canPress.
/// </summary>
public class BackButton : MonoBehaviour
{
    public static BackButton Instance { get; set; }

    public bool canPress = true;

    private OnBack onBack;

    private void Awake() {
        Instance = this;
    }

    void Update() {
        if (canPress && Input.GetKeyDown(KeyCode.Escape)) {
            Back(true);
        }
    }

    public void SetUp(OnBack onBack) {
        this.onBack = onBack;
    }

    public void Done() {
        onBack = null;
    }

    public void Back(bool callOnBack) {
        // The action is cleared before it runs, so a SetUp made inside the handler for another
        // popup stays registered.
        OnBack current = onBack;
        onBack = null;
        if (callOnBack && current != null) {
            current.OnBack();
        }
    }
}
