/*
 * Base class for the tests: its constructor empties the static PlayerLoop scene, which is why the
 * assembly turns off parallel test runs, and its helpers make tagged objects, run quarter-second
 * frames and compare vectors to within 0.01.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Level
{
    protected const float Frame = 0.25f;

    protected Level()
    {
        PlayerLoop.LoadScene();
    }

    protected static GameObject Make(string name, Vector3 position, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.position = position;
        return go;
    }

    protected static void Wait(float seconds) => PlayerLoop.Run(seconds, Frame);

    protected static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"expected {expected}, was {actual}");
}

/// <summary>
/// Adds up the damage it receives through ReceiveDamage messages, so tests can check what a hit
/// delivered.
/// </summary>
public class DamageReceiver : MonoBehaviour
{
    public float Received;

    void ReceiveDamage(TPSA_Damage damage) => Received += damage.Damage;
}
