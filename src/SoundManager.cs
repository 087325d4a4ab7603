/*
 * Plays sound effects and the looping theme, looking up clips by SFX value in a SoundPrefab asset
 * list. Each play checks the SoundOn PlayerPrefs flag, which defaults to on, so muting takes
 * effect without any extra state here.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class SoundPrefab : ScriptableObject
{
    public List<Sound> clips;

    public AudioClip GetClip(SFX name)
    {
        AudioClip result = null;

        // Scans the whole list, so the last matching entry wins; if nothing matches, the result is
        // null.
        for (int i = 0; i < clips.Count; ++i)
        {
            if (name.Equals(clips[i].name))
            {
                result = clips[i].clip;
            }
        }

        return result;
    }
}

[System.Serializable]
public class Sound
{
    public AudioClip clip;
    public SFX name;
}

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance { get; set; }

    [SerializeField] private SoundPrefab soundPrefab;
    [SerializeField] private AudioSource sfxSource;
    [SerializeField] private AudioSource musicSource;

    private void Awake() {
        // Each Awake overwrites Instance, so the last manager to wake becomes the shared one.
        Instance = this;
    }

    private void Start() {
        if (PlayerPrefs.GetInt("SoundOn", 1) == 1) {
            musicSource.clip = soundPrefab.GetClip(SFX.theme);
            musicSource.loop = true;
            musicSource.Play();
        }
    }

    public void PlaySFX(SFX name, float volume) {
        if (PlayerPrefs.GetInt("SoundOn", 1) == 1) {
            sfxSource.PlayOneShot(soundPrefab.GetClip(name), volume);
        }
    }

    public void StopSFX() {
        sfxSource.Stop();
    }

    public void StopMusic() {
        musicSource.Stop();
    }
}
