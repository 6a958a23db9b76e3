// The engine's part of starting the level: builds the level's objects in code (scenes are not written), then
// drives the stand-in player loop through what a player would do, printing what the scripts computed.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Each Wait hands the loop steps of 1/16 s, that is 0.0625 s.
    /// </summary>
    const float Frame = 1f / 16;
    /// <summary>
    /// Kept in fields so Report can print them at every step.
    /// </summary>
    static GameObject failPanel;
    static Text timerText, clockText;

    /// <summary>
    /// Parent is set before position, so position is a world position that the Transform parent
    /// setter keeps; an inactive object or inactive ancestor hides it from Find,
    /// FindGameObjectWithTag and the stub Raycast.
    /// </summary>
    static GameObject Make(string name, Vector3 position, Transform parent = null, string tag = "Untagged", bool active = true)
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        go.transform.position = position;
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component, new() => go.AddComponent<T>();

    static void Wait(float seconds) => PlayerLoop.Run(seconds, Frame);

    static void Report(string step, string what)
    {
        // Time.time is right-aligned in five characters with two decimals, so 1.06 prints as "
        // 1.06".
        System.Console.WriteLine($"[{Time.time,5:0.00}s timer {timerText.text} clock {clockText.text} fail panel {(failPanel.activeSelf ? "shown" : "hidden")}] {step}: {what}");
    }

    /// <summary>
    /// The model is an inactive child 0.5 ahead of the player; one transform serves as weapon,
    /// left-hand target, muzzle and projectile spawn, and the magazine starts full with range 100.
    /// </summary>
    static TPSA_WeaponConfig Weapon(Transform player, string name, int id, TPSA_FireType.Type fireType, int bullets, float damage, float power, GameObject projectile)
    {
        GameObject gm = Make(name, new Vector3(0, 0, 0.5f), player, active: false);
        return new TPSA_WeaponConfig
        {
            WeaponId = id, WeaponGM = gm, Weapon = gm.transform, LeftHandIK = gm.transform, FireType = fireType, BulletsLeft = bullets, MaxBullets = bullets,
            Damage = damage, Power = power, ShootRange = 100, PhysicsFireObject = projectile, MuzzleFlashPosition = gm.transform, PhysicsFireObjectPosition = gm.transform
        };
    }

    static void Main()
    {
        // Templates sit under an inactive Prefabs object, so Find and Raycast skip them;
        // Instantiate copies their own active flag and sets no parent, so clones come out active
        // and findable, named with (Clone).
        Transform prefabs = Make("Prefabs", Vector3.zero, active: false).transform;
        GameObject blood = Make("Blood", Vector3.zero, prefabs), explosion = Make("Explosion", Vector3.zero, prefabs);
        GameObject rocket = Make("Rocket", Vector3.zero, prefabs), grenade = Make("Grenade", Vector3.zero, prefabs);
        // Each projectile template gets a body, a trigger collider and the damage script, and
        // Instantiate copies all three to the clones.
        foreach (GameObject projectile in new[] { rocket, grenade })
        {
            Add<Rigidbody>(projectile).isKinematic = true;
            Add<Collider>(projectile).isTrigger = true;
            Add<TPSA_PhysicsFireObject>(projectile);
        }
        // Inactive template for the spawner's wave enemies.
        GameObject waveEnemy = Make("WaveEnemy", Vector3.zero, active: false);
        Add<ChangeShootingPoint>(waveEnemy);
        // With length 0.5, each sound object made by TPSA_Utils.PlaySoundAtPosition is destroyed
        // half a second after it starts.
        AudioClip shot = new AudioClip { name = "ShotSound", length = 0.5f };

        GameObject logo = Make("Logo", Vector3.zero, Make("Intro", Vector3.zero).transform);
        // Hidden until UIController.LevelFail shows it, so Report prints "hidden" until then.
        failPanel = Make("LevelFailPanel", Vector3.zero, active: false);
        Add<UIController>(Make("UIController", Vector3.zero)).levelFailPanel = failPanel;
        Timer timer = Add<Timer>(Make("Timer", Vector3.zero));
        timer.timerText = timerText = Add<Text>(timer.gameObject);
        timer.Level_clockTime = 15;
        timer.allowTimer = true;
        GameObject clock = Make("Clock", Vector3.zero);
        clockText = Add<Text>(clock);
        Add<Timer2>(clock).Level = 1;
        TPSA_Sounds sounds = Add<TPSA_Sounds>(Make("Sounds", Vector3.zero));
        sounds.FxAudios = sounds.HitAudios = new[] { shot };
        // Only the Enemy tag maps to a sound and a particle, so hits on anything else look up
        // null.
        sounds.HitTags = new[] { "Enemy" };
        TPSA_HitParticle particles = Add<TPSA_HitParticle>(Make("HitParticles", Vector3.zero));
        particles.HitTags = new[] { "Enemy" };
        particles.HitParticles = new[] { blood };

        GameObject player = Make("Player", Vector3.zero, tag: "Player");
        Add<Animator>(player);
        // Tagged MainCamera so Camera.main finds it; it sits 0.1 ahead of the player.
        GameObject cameraObject = Make("Main Camera", new Vector3(0, 0, 0.1f), player.transform, "MainCamera");
        Add<Camera>(cameraObject);
        Add<CameraShake>(cameraObject);
        TPSA_PlayerController controller = Add<TPSA_PlayerController>(player);
        controller.PCamera = new TPSA_PlayerCamera { MCamera = cameraObject };
        controller.AimController = new TPSA_AimController { Character = player.transform };
        controller.IKArmSolverLeft = new TPSA_IKArmSolver();
        controller.PInventory = new TPSA_PlayerInventory();
        // Id 1 matches the pistol's WeaponId, and Type is BulletBox, the pair GetItem looks up.
        controller.PInventory.Items.Add(new TPSA_InventoryItem { Name = "PistolBox", Id = 1, Qtd = 2, Type = TPSA_Object.Type.BulletBox });
        TPSA_WeaponController weapons = Add<TPSA_WeaponController>(player);
        weapons.PController = controller;
        weapons.SHootOrigin = Make("ShootOrigin", new Vector3(0, 0, 0.6f), player.transform).transform;
        weapons.AimButn = Make("AimButton", Vector3.zero);
        // Pistol: 6 rounds of 30 damage; rocket: one round of 50; grenade: one round of 40.
        weapons.Weapons = new[]
        {
            Weapon(player.transform, "Pistol", 1, TPSA_FireType.Type.Raycast, 6, 30, 5, null),
            Weapon(player.transform, "RocketLauncher", 2, TPSA_FireType.Type.Physics, 1, 50, 200, rocket),
            Weapon(player.transform, "GrenadeLauncher", 3, TPSA_FireType.Type.Trajectory, 1, 40, 10, grenade)
        };
        // Only the pistol has a shot sound; the others leave it null.
        weapons.Weapons[0].ShootSound = shot;

        GameObject enemy = Make("Enemy", new Vector3(0, 0, 10), tag: "Enemy");
        Add<Collider>(enemy);
        Add<Rigidbody>(enemy).isKinematic = true;
        Add<NavMeshAgent>(enemy).stoppingDistance = 2;
        // With 200 health, six pistol hits of 30 leave 20, and a rocket's 50 then brings it to
        // -30, which ApplyDamage treats as death.
        Add<Health>(enemy).health = 200;
        Add<Attack>(enemy).target = player;
        Animator enemyAnimator = Add<Animator>(enemy);

        GenerateEnemies spawner = Add<GenerateEnemies>(Make("Spawner", new Vector3(0, 0, 30)));
        spawner.spawnPoints = new[] { Make("SpawnA", new Vector3(-10, 0, 20)).transform, Make("SpawnB", new Vector3(10, 0, 20)).transform };
        spawner.shootingPos = new[] { Make("ShootA", new Vector3(-5, 0, 15)).transform, Make("ShootB", new Vector3(5, 0, 15)).transform };
        spawner.ObjectToGenerate = waveEnemy;
        spawner.timeforNext = 6;

        GameObject endPoint = Make("EndPoint", new Vector3(0, 0, -5));
        TriggerEndPoint end = Add<TriggerEndPoint>(endPoint);
        SwitchPlayer switcher = Add<SwitchPlayer>(endPoint);
        // bad_guy3 starts hidden, to the side at x 20, and attacks the first player.
        GameObject player2 = switcher.player2 = Make("bad_guy3", new Vector3(20, 0, 5), active: false);
        Add<NavMeshAgent>(player2);
        Add<Attack>(player2).target = player;
        Animator picking = Add<Animator>(player2);
        switcher.player1 = Make("Player1", new Vector3(20, 0, 0), active: false);
        switcher.Gun = Make("Gun", Vector3.zero, active: false);
        switcher.GunPosition = Make("GunPosition", new Vector3(0, 0, -6));
        end.gunMan = Make("GunMan", Vector3.zero, active: false);
        end.particle = explosion;
        end.camera_main = cameraObject;
        // Tagged Bullet and placed at the end point's z so it can be sent to the trigger and to a
        // wall.
        GameObject bullet = Make("Bullet", new Vector3(3, 0, -5), tag: "Bullet");
        Add<BulletTrigger>(bullet);

        Wait(Frame);
        Add<LogoAnim>(logo).CallAd();
        Wait(1);
        // The stub Animator runs no animation events, so the intro's end is sent by hand.
        logo.SendMessage("OnAnimEnd");
        Report("intro", $"ads asked {string.Join(", ", ConsoliAds.Instance.Asked)}, intro shown {logo.transform.parent.gameObject.activeSelf}");

        // Picked up in the order 3, 2, 1; the report shows which weapon ends in hand and which
        // models are shown.
        foreach (int id in new[] { 3, 2, 1 })
        {
            weapons.PickUpWeapon(id);
        }
        Wait(Frame);
        Report("pick up", $"weapon in hand {controller.WeaponId}, shown {string.Join(", ", weapons.Weapons.Where(w => w.WeaponGM.activeSelf).Select(w => w.WeaponGM.name))}");
        // Fires until the magazine is empty, a quarter second apart, so six rounds take 1.5 s.
        while (weapons.CurrentSelectedWeapon.BulletsLeft > 0)
        {
            weapons.WhileShooting();
            Wait(0.25f);
        }
        Report("fire pistol", $"enemy health {enemy.GetComponent<Health>().health} at {enemy.transform.position}, punching {enemyAnimator.GetBool("isPunching")}, rounds {weapons.CurrentSelectedWeapon.BulletsLeft}, boxes {weapons.CurrentSelectedWeapon.BulletBoxCount}");
        weapons.WhileReloading();
        Wait(Frame);
        Report("reload", $"rounds {weapons.CurrentSelectedWeapon.BulletsLeft}, boxes {weapons.CurrentSelectedWeapon.BulletBoxCount}");

        weapons.SelectNextWeapon();
        weapons.WhileShooting();
        // Find returns the first active object of that name; the template is also named Rocket but
        // hidden by its parent, so this finds the clone.
        GameObject flying = GameObject.Find("Rocket(Clone)");
        // Waits a frame at a time until the rocket is within 1 unit of the enemy.
        while (Vector3.Distance(flying.transform.position, enemy.transform.position) > 1)
        {
            Wait(Frame);
        }
        Report("fire rocket", $"weapon in hand {controller.WeaponId}, rocket at {flying.transform.position} moving {flying.GetComponent<Rigidbody>().velocity}");
        // The stub Rigidbody only moves bodies and raises no collisions, so the hit is sent by
        // hand as a Collision naming the enemy's collider.
        flying.SendMessage("OnCollisionEnter", new Collision { collider = enemy.GetComponent<Collider>() });
        Wait(Frame);
        // The enemy check uses Object's bool conversion, which is false once the object is marked
        // destroyed.
        Report("rocket hits", $"enemy {(enemy ? "health " + enemy.GetComponent<Health>().health : "destroyed")}, rocket {(flying ? "flying" : "gone")}");
        weapons.SelectNextWeapon();
        weapons.WhileShooting();
        Wait(Frame);
        Report("throw grenade", $"weapon in hand {controller.WeaponId}, grenade moving {GameObject.Find("Grenade(Clone)").GetComponent<Rigidbody>().velocity}");
        weapons.SelectNextWeapon();
        Report("next weapon", $"weapon in hand {controller.WeaponId}");

        // Runs on until Time.time reads 8, whatever the earlier steps took; at 3.25 s this waits
        // 4.75 s.
        Wait(8 - Time.time);
        Report("enemy waves", string.Join("; ", PlayerLoop.Objects.Where(g => g.name == "WaveEnemy(Clone)").Select(g => g.transform.position)));
        // The stub raises no trigger events, so the player's new collider is sent to the end point
        // by hand.
        endPoint.SendMessage("OnTriggerEnter", Add<Collider>(player));
        Wait(Frame);
        Report("end point", $"player1 at {switcher.player1.transform.position}, player2 at {player2.transform.position} with AI {player2.GetComponent<Attack>().enabled}, gun {switcher.Gun.activeSelf}, gunMan {end.gunMan.activeSelf}, picking {picking.GetBool("isPicking")}");
        endPoint.SendMessage("OnTriggerEnter", Add<Collider>(bullet));
        Wait(Frame);
        Report("bullet at end point", $"explosion {GameObject.Find("Explosion(Clone)") != null}, camera shaking {end.camera_main.GetComponent<CameraShake>().enabled} at {cameraObject.transform.localPosition}");
        // Half a second more, so the report can show whether the shake has ended and where the
        // camera came to rest.
        Wait(0.5f);
        Report("shake over", $"explosion {GameObject.Find("Explosion(Clone)") != null}, camera shaking {end.camera_main.GetComponent<CameraShake>().enabled} at {cameraObject.transform.localPosition}");
        // A Walls-tagged object just beyond the bullet, sent to the bullet's trigger by hand.
        bullet.SendMessage("OnTriggerEnter", Add<Collider>(Make("Wall", new Vector3(3, 0, -6), tag: "Walls")));
        Wait(Frame);
        Report("bullet meets wall", $"bullet {(bullet ? "still there" : "destroyed")}");

        // Runs on until Time.time reads 20 for the final state.
        Wait(20 - Time.time);
        Report("level end", $"picking {picking.GetBool("isPicking")}, wave enemies {PlayerLoop.Objects.Count(g => g.name == "WaveEnemy(Clone)")}");
    }
}
