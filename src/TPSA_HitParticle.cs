/*
 * Maps a hit tag to the particle prefab at the same array index, null for an unknown tag; Awake
 * stores this in Instance.
 */
using UnityEngine;

public class TPSA_HitParticle : MonoBehaviour
{
    public static TPSA_HitParticle Instance;
    public string[] HitTags;
    public GameObject[] HitParticles;

    void Awake()
    {
        Instance = this;
    }

    public GameObject SelectHitParticle(string tag)
    {
        int index = System.Array.IndexOf(HitTags, tag);
        return index < 0 ? null : HitParticles[index];
    }
}
