/*
 * Supplies clips: a random one from FxAudios, or the HitAudios entry at the index of a tag in
 * HitTags, null if absent; Awake stores this in Instance.
 */
using UnityEngine;

public class TPSA_Sounds : MonoBehaviour
{
    public static TPSA_Sounds Instance;
    public AudioClip[] FxAudios;
    public string[] HitTags;
    public AudioClip[] HitAudios;

    void Awake()
    {
        Instance = this;
    }

    public AudioClip SelectRandomFxAudio()
    {
        return FxAudios[Random.Range(0, FxAudios.Length)];
    }

    public AudioClip SelectHitAudio(string tag)
    {
        int index = System.Array.IndexOf(HitTags, tag);
        return index < 0 ? null : HitAudios[index];
    }
}
