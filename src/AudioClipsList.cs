/*
 * Holds audio clips and looks one up by name; Awake stores the latest instance in a static field
 * for access from anywhere.
 */
using UnityEngine;

public class AudioClipsList : MonoBehaviour
{
    public static AudioClipsList instance;

    public AudioClip[] clips;

    void Awake()
    {
        instance = this;
    }

    public AudioClip GetSound(string name)
    {
        return GetClip(name);
    }

    public AudioClip GetClip(string name)
    {
        // Returns the first clip with a matching name; a miss logs an error and returns null.
        foreach (AudioClip clip in clips)
        {
            if (clip != null && clip.name == name)
                return clip;
        }
        Debug.LogError("No sound named " + name);
        return null;
    }
}
