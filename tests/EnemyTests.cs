/*
 * Xunit tests that build small scenes with the Level helpers, step them through PlayerLoop frames
 * and check how the enemy, bullet, wave-spawning and end-point scripts change animator flags,
 * positions, active states and the scene's object list. Each test starts from the empty scene that
 * the Level constructor loads, so objects from one test never reach another. Timing rests on Wait,
 * which runs 0.25-second frames: Wait(3) runs 12 frames. Components added during setup only get
 * Awake and Start on the first frame, so every test waits one frame before it calls into them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : Level
{
    [Fact]
    public void AttackChasesWithinItsOwnMaxRangeThenStopsAndPunches()
    {
        GameObject player = Make("Player", Vector3.zero);
        GameObject enemy = Make("Enemy", new Vector3(0, 0, 8));
        NavMeshAgent agent = enemy.AddComponent<NavMeshAgent>();
        agent.stoppingDistance = 2;
        Animator anim = enemy.AddComponent<Animator>();
        Attack attack = enemy.AddComponent<Attack>();
        attack.target = player;
        attack.maxRange = 5;
        // The enemy is 8 units from the player, beyond maxRange 5, so after a frame it must
        // neither jog nor move.
        Wait(Frame);
        Assert.False(anim.GetBool("isJogging"));
        Near(new Vector3(0, 0, 8), enemy.transform.position);

        // Raising maxRange to 10 brings the same 8-unit gap within range, so the next frame must
        // start the chase, with the destination set to the player's position.
        attack.maxRange = 10;
        Wait(Frame);
        Assert.True(anim.GetBool("isJogging"));
        Assert.False(anim.GetBool("isPunching"));
        Near(Vector3.zero, agent.destination);
        // Within 12 frames the agent must close in and stop, switching from jogging to punching
        // while it faces the player along -z.
        Wait(3);
        Assert.True(anim.GetBool("isPunching"));
        Assert.False(anim.GetBool("isJogging"));
        Assert.True(agent.isStopped);
        Near(new Vector3(0, 0, -1), enemy.transform.forward);
    }

    [Fact]
    public void BulletIsDestroyedOnlyByWalls()
    {
        GameObject bullet = Make("Bullet", Vector3.zero, "Bullet");
        bullet.AddComponent<BulletTrigger>();
        // SendMessage invokes the trigger handler directly, with no physics involved; a hit on an
        // Enemy-tagged collider must leave the bullet alive.
        bullet.SendMessage("OnTriggerEnter", Make("Enemy", Vector3.zero, "Enemy").AddComponent<Collider>());
        // The frame lets any queued Destroy run, and a destroyed object then converts to false, so
        // Assert.True(bullet) checks that it survived.
        Wait(Frame);
        Assert.True(bullet);
        // A collider tagged Walls must destroy the bullet by the end of the next frame.
        bullet.SendMessage("OnTriggerEnter", Make("Wall", Vector3.zero, "Walls").AddComponent<Collider>());
        Wait(Frame);
        Assert.False(bullet);
    }

    [Fact]
    public void WavesSpawnAtPointsThenAtSpawnerAndReachTheirShootingPoints()
    {
        GameObject prefab = Make("Wave", Vector3.zero);
        prefab.AddComponent<ChangeShootingPoint>().timeForChange = 2;
        // The template is inactive, so it never joins the live set or gets Awake; the clones taken
        // from it must nevertheless come out active.
        prefab.SetActive(false);
        GenerateEnemies spawner = Make("Spawner", new Vector3(0, 0, 30)).AddComponent<GenerateEnemies>();
        spawner.spawnPoints = new[] { Make("A", new Vector3(-10, 0, 20)).transform, Make("B", new Vector3(10, 0, 20)).transform };
        spawner.shootingPos = new[] { Make("SA", new Vector3(-5, 0, 15)).transform, Make("SB", new Vector3(5, 0, 15)).transform };
        spawner.ObjectToGenerate = prefab;
        spawner.timeforNext = 4;
        Wait(Frame);
        // Clones are picked out by the Unity-style "(Clone)" suffix on the template's name.
        GameObject[] first = PlayerLoop.Objects.Where(g => g.name == "Wave(Clone)").ToArray();
        Assert.Equal(2, first.Length);
        Assert.All(first, g => Assert.True(g.activeSelf));
        // Clones are listed in spawn order, so clone 1 must stand at spawn point B and aim for
        // shooting point SB.
        Near(spawner.spawnPoints[1].position, first[1].transform.position);
        Assert.Same(spawner.shootingPos[1], first[1].GetComponent<ChangeShootingPoint>().shootingPoint);
        // With timeForChange 2, two more seconds must bring the first clone onto its shooting
        // point.
        Wait(2);
        Near(spawner.shootingPos[0].position, first[0].transform.position);

        // About 4.25 s have now passed (0.25 + 2 + 2), which is past timeforNext 4, so a second
        // pair must exist; it spawns at the spawner itself and moves over 1 second instead of 2.
        Wait(2);
        GameObject[] next = PlayerLoop.Objects.Where(g => g.name == "Wave(Clone)").Except(first).ToArray();
        Assert.Equal(2, next.Length);
        Near(spawner.transform.position, next[0].transform.position);
        Assert.Equal(1f, next[0].GetComponent<ChangeShootingPoint>().timeForChange);
        Wait(1);
        Near(spawner.shootingPos[1].position, next[1].transform.position);
    }

    GameObject player, player1, player2, gun, gunMan;

    /// <summary>
    /// Builds the end-point scene: a Player-tagged object at (3,0,4), a hidden second pair of
    /// players, a gun and a gunman, and a SwitchPlayer wired to them with its gun position at
    /// (1,0,1).
    /// </summary>
    SwitchPlayer EndPoint()
    {
        player = Make("Player", new Vector3(3, 0, 4), "Player");
        player1 = Make("Player1", new Vector3(20, 0, 0));
        player2 = Make("bad_guy3", new Vector3(20, 0, 5));
        player2.AddComponent<Animator>();
        player2.AddComponent<Attack>();
        gun = Make("Gun", Vector3.zero);
        gunMan = Make("GunMan", Vector3.zero);
        // All four start inactive, so they stay out of the loop until the switch activates them.
        foreach (GameObject hidden in new[] { player1, player2, gun, gunMan })
        {
            hidden.SetActive(false);
        }
        SwitchPlayer switcher = Make("EndPoint", Vector3.zero).AddComponent<SwitchPlayer>();
        switcher.player1 = player1;
        switcher.player2 = player2;
        switcher.Gun = gun;
        switcher.GunPosition = Make("GunPosition", new Vector3(1, 0, 1));
        return switcher;
    }

    [Fact]
    public void SwitchPutsBothPlayersInPlaceAndStopsTheBadGuysAi()
    {
        SwitchPlayer switcher = EndPoint();
        Wait(Frame);
        switcher.OnClick_Switch();
        Assert.True(player1.activeSelf && player2.activeSelf && gun.activeSelf);
        // player1 must land on the gun position, and player2 must land where the tagged Player
        // stood.
        Near(new Vector3(1, 0, 1), player1.transform.position);
        Near(new Vector3(3, 0, 4), player2.transform.position);
        // The bad guy's Attack must end up disabled, so its AI no longer runs.
        Assert.False(player2.GetComponent<Attack>().enabled);
    }

    [Fact]
    public void PlayerAtEndPointSwitchesAndPicksForTenSeconds()
    {
        SwitchPlayer switcher = EndPoint();
        switcher.gameObject.AddComponent<TriggerEndPoint>().gunMan = gunMan;
        Wait(Frame);
        // Entering with the Player's collider must perform the switch at once, without waiting for
        // a frame.
        switcher.gameObject.SendMessage("OnTriggerEnter", player.AddComponent<Collider>());
        Assert.True(player2.activeSelf && gunMan.activeSelf);
        Assert.True(player2.GetComponent<Animator>().GetBool("isPicking"));
        // Picking must last ten seconds from the trigger: it is still true after 39 frames (9.75
        // s) and false after two more (10.25 s).
        Wait(9.75f);
        Assert.True(player2.GetComponent<Animator>().GetBool("isPicking"));
        Wait(0.5f);
        Assert.False(player2.GetComponent<Animator>().GetBool("isPicking"));
    }

    [Fact]
    public void BulletAtEndPointShakesTheCameraAndClearsEachParticle()
    {
        GameObject end = Make("EndPoint", Vector3.zero);
        TriggerEndPoint trigger = end.AddComponent<TriggerEndPoint>();
        // The particle template sits far below at y -100, so the position of its clone shows where
        // the hit placed it.
        trigger.particle = Make("Explosion", new Vector3(0, -100, 0));
        trigger.camera_main = Make("Camera", new Vector3(0, 1, 0));
        CameraShake shake = trigger.camera_main.AddComponent<CameraShake>();
        Collider first = Make("Bullet", new Vector3(1, 0, 0), "Bullet").AddComponent<Collider>();
        Collider second = Make("Bullet", new Vector3(2, 0, 0), "Bullet").AddComponent<Collider>();
        Wait(Frame);

        // The explosion clone must appear at the first bullet's position, (1,0,0).
        end.SendMessage("OnTriggerEnter", first);
        Near(new Vector3(1, 0, 0), GameObject.Find("Explosion(Clone)").transform.position);
        // The shake lasts one frame: after the first frame it is enabled and the camera is
        // displaced, and after the next frame it is disabled, the camera is back at (0,1,0) and
        // the explosion is gone.
        Wait(Frame);
        Assert.True(shake.enabled);
        Assert.True(Vector3.Distance(new Vector3(0, 1, 0), shake.transform.position) > 0);
        Wait(Frame);
        Assert.False(shake.enabled);
        Near(new Vector3(0, 1, 0), shake.transform.position);
        Assert.Null(GameObject.Find("Explosion(Clone)"));

        // The test sends the first bullet again and then, a frame later, the second; the explosion
        // found must be the second one at (2,0,0), and one more frame must clear it and end the
        // shake.
        end.SendMessage("OnTriggerEnter", first);
        Wait(Frame);
        end.SendMessage("OnTriggerEnter", second);
        Wait(Frame);
        Near(new Vector3(2, 0, 0), GameObject.Find("Explosion(Clone)").transform.position);
        Assert.True(shake.enabled);
        Wait(Frame);
        Assert.Null(GameObject.Find("Explosion(Clone)"));
        Assert.False(shake.enabled);
        Near(new Vector3(0, 1, 0), shake.transform.position);
    }
}
