/*
 * Plays a clip at a point through a temporary object carrying its own AudioSource, parented as
 * asked and destroyed once the clip's length has passed.
 */
using UnityEngine;

public static class TPSA_Utils
{
    public static void PlaySoundAtPosition(AudioClip clip, Vector3 position, float volume, Transform parent, float pitch)
    {
        // A null clip plays nothing and creates no object.
        if (clip == null)
        {
            return;
        }

        GameObject go = new GameObject(clip.name);
        go.transform.position = position;
        SetParentToObject(go, parent);
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        source.pitch = pitch;
        source.Play();
        Object.Destroy(go, clip.length);
    }

    public static void SetParentToObject(GameObject child, Transform parent)
    {
        child.transform.parent = parent;
    }
}
