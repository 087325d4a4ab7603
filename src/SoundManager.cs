using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class SoundPrefab : ScriptableObject
{
    public List<Sound> clips;

    /// <summary>
    /// Linear scan that does not stop early, so with duplicate names the last match wins. Returns
    /// null when there is no match.
    /// </summary>
    public AudioClip GetClip(SFX name)
    {
        AudioClip result = null;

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
