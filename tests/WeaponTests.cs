/*
 * Tests for the player's weapon controller. Each one starts from the scene the constructor builds:
 * a player with a camera, a controller and three weapons (ids 1 to 3, one for each fire type),
 * sound and hit-particle managers, and an Enemy-tagged target 5 units ahead with Health and a
 * DamageReceiver. Templates such as projectiles, flashes and blood hang under an inactive Prefabs
 * object, so only their "(Clone)" copies take part. Each test waits one frame so the components
 * get Awake and Start before it picks up a weapon and fires, reloads, aims or strikes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests : Level
{
    readonly GameObject prefabs, enemy;
    readonly TPSA_PlayerController controller;
    readonly TPSA_WeaponController weapons;

    public WeaponTests()
    {
        prefabs = Make("Prefabs", Vector3.zero);
        prefabs.SetActive(false);
        GameObject player = Make("Player", Vector3.zero);
        GameObject camera = Make("Camera", Vector3.zero, "MainCamera");
        camera.AddComponent<Camera>();
        controller = player.AddComponent<TPSA_PlayerController>();
        controller.PCamera = new TPSA_PlayerCamera { MCamera = camera };
        controller.AimController = new TPSA_AimController { Character = player.transform };
        controller.IKArmSolverLeft = new TPSA_IKArmSolver();
        controller.PInventory = new TPSA_PlayerInventory();
        weapons = player.AddComponent<TPSA_WeaponController>();
        weapons.PController = controller;
        weapons.SHootOrigin = player.transform;
        weapons.AimButn = Make("AimButton", Vector3.zero);
        weapons.Weapons = new[] { Weapon(1, TPSA_FireType.Type.Raycast), Weapon(2, TPSA_FireType.Type.Physics), Weapon(3, TPSA_FireType.Type.Trajectory) };
        TPSA_Sounds sounds = Make("Sounds", Vector3.zero).AddComponent<TPSA_Sounds>();
        sounds.FxAudios = new AudioClip[1];
        sounds.HitTags = new string[0];
        TPSA_HitParticle particles = Make("Particles", Vector3.zero).AddComponent<TPSA_HitParticle>();
        particles.HitTags = new[] { "Enemy" };
        particles.HitParticles = new[] { Prefab("Blood") };
        enemy = Make("Enemy", new Vector3(0, 0, 5), "Enemy");
        enemy.AddComponent<Collider>();
        enemy.AddComponent<Rigidbody>().isKinematic = true;
        enemy.AddComponent<Health>();
        enemy.AddComponent<DamageReceiver>();
    }

    /// <summary>
    /// Parenting under the inactive Prefabs object makes activeInHierarchy false, which keeps the
    /// template out of every frame.
    /// </summary>
    GameObject Prefab(string name)
    {
        GameObject go = Make(name, Vector3.zero);
        go.transform.parent = prefabs.transform;
        return go;
    }

    /// <summary>
    /// Each weapon starts with 5 of 5 bullets, damage 30, power 10 and range 100, with its flash
    /// and launch positions on the weapon object itself; its projectile template starts kinematic
    /// and as a trigger.
    /// </summary>
    TPSA_WeaponConfig Weapon(int id, TPSA_FireType.Type type)
    {
        GameObject gm = Make("Weapon" + id, Vector3.zero);
        GameObject projectile = Prefab("Projectile" + id);
        projectile.AddComponent<Rigidbody>().isKinematic = true;
        projectile.AddComponent<Collider>().isTrigger = true;
        projectile.AddComponent<TPSA_PhysicsFireObject>();
        return new TPSA_WeaponConfig { WeaponId = id, WeaponGM = gm, Weapon = gm.transform, FireType = type, BulletsLeft = 5, MaxBullets = 5, Damage = 30, Power = 10, ShootRange = 100, MuzzleFlashPosition = gm.transform, PhysicsFireObjectPosition = gm.transform, PhysicsFireObject = projectile };
    }

    /// <summary>
    /// Checks both that the controller reports the id and that exactly that weapon's object is
    /// active; id 0 means empty hands, with no weapon object active.
    /// </summary>
    void Held(int id)
    {
        Assert.Equal(id, controller.WeaponId);
        Assert.Equal(id == 0 ? new int[0] : new[] { id }, weapons.Weapons.Where(w => w.WeaponGM.activeSelf).Select(w => w.WeaponId));
    }

    float EnemyHealth => enemy.GetComponent<Health>().health;

    [Fact]
    public void SelectionStepsThroughOwnedWeaponsAndEmptiesTheHandsPastTheEnds()
    {
        Wait(Frame);
        weapons.SelectNextWeapon();
        Held(0);
        Assert.Null(weapons.CurrentSelectedWeapon);
        weapons.PickUpWeapon(1);
        weapons.PickUpWeapon(3);
        Held(3);
        // Stepping goes 3, 1, empty, 1, 3, empty, so past either end the selection passes through
        // empty hands.
        weapons.SelectPrevWeapon();
        Held(1);
        // The aim button must show with weapon 1 and hide with weapon 3.
        Assert.True(weapons.AimButn.activeSelf);
        weapons.SelectPrevWeapon();
        Held(0);
        weapons.SelectNextWeapon();
        Held(1);
        weapons.SelectNextWeapon();
        Held(3);
        Assert.False(weapons.AimButn.activeSelf);
        weapons.SelectNextWeapon();
        Held(0);
        // Index 1 is weapon 2, which was never picked up, so the hands must stay empty.
        weapons.SelectWeaponByIndex(1);
        Held(0);
    }

    [Fact]
    public void RaycastShotDamagesTheEnemyAndOnlyPushesAnUntaggedHit()
    {
        weapons.Weapons[0].MuzzleFlash = Prefab("Flash");
        weapons.Weapons[0].Capsule = Prefab("Capsule");
        weapons.Weapons[0].Capsule.AddComponent<Rigidbody>();
        Wait(Frame);
        weapons.PickUpWeapon(1);
        weapons.WhileShooting();
        // One shot spends one of the 5 bullets and spawns a muzzle flash and an ejected capsule.
        Assert.Equal(4, weapons.CurrentSelectedWeapon.BulletsLeft);
        Assert.NotNull(GameObject.Find("Flash(Clone)"));
        Assert.NotNull(GameObject.Find("Capsule(Clone)"));
        // Damage 30 takes health from 100 to 70, and the same 30 must reach the DamageReceiver as
        // a ReceiveDamage message.
        Assert.Equal(70, EnemyHealth);
        Assert.Equal(30, enemy.GetComponent<DamageReceiver>().Received);
        Near(new Vector3(0, 0, 4.5f), GameObject.Find("Blood(Clone)").transform.position);
        Assert.True(enemy.GetComponent<Rigidbody>().velocity.z > 0);

        // Once retagged Untagged, the enemy must take no further damage but must still be pushed
        // along +z by the shot.
        enemy.tag = "Untagged";
        enemy.GetComponent<Rigidbody>().velocity = Vector3.zero;
        weapons.WhileShooting();
        Assert.Equal(70, EnemyHealth);
        Assert.Equal(30, enemy.GetComponent<DamageReceiver>().Received);
        Assert.True(enemy.GetComponent<Rigidbody>().velocity.z > 0);
    }

    [Fact]
    public void PhysicsProjectileIsPushedEachStepAndDeliversItsDamage()
    {
        Wait(Frame);
        weapons.PickUpWeapon(2);
        weapons.WhileShooting();
        GameObject rocket = GameObject.Find("Projectile2(Clone)");
        Rigidbody body = rocket.GetComponent<Rigidbody>();
        // Firing must turn the clone into a dynamic, non-trigger body.
        Assert.False(body.isKinematic || rocket.GetComponent<Collider>().isTrigger);
        Wait(Frame);
        float speed = body.velocity.z;
        Assert.True(speed > 0);
        Wait(Frame);
        // The z speed keeps rising from frame to frame, so the projectile is pushed every step
        // rather than launched once.
        Assert.True(body.velocity.z > speed);
        // The collision is delivered by message; one frame later the enemy must have taken 30 and
        // the rocket must be destroyed.
        rocket.SendMessage("OnCollisionEnter", new Collision { collider = enemy.GetComponent<Collider>() });
        Wait(Frame);
        Assert.Equal(70, EnemyHealth);
        Assert.Equal(30, enemy.GetComponent<DamageReceiver>().Received);
        Assert.False(rocket);
    }

    [Fact]
    public void TrajectoryProjectileStartsWithThePlayersLaunchVelocity()
    {
        // The camera is pitched by -30 and turned by 90 degrees before firing, and the clone's
        // body must start with exactly the controller's GetStartingVelocity.
        controller.PCamera.MCamera.transform.rotation = Quaternion.Euler(-30, 90, 0);
        Wait(Frame);
        weapons.PickUpWeapon(3);
        weapons.WhileShooting();
        Near(controller.GetStartingVelocity(), GameObject.Find("Projectile3(Clone)").GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void EmptyWeaponFiresNothingAndClicksAtMostOnceASecond()
    {
        // Clicks are counted as scene objects carrying the clip's name.
        weapons.Weapons[0].NoBulletsSound = new AudioClip { name = "Click", length = 5 };
        weapons.Weapons[0].BulletsLeft = 0;
        Wait(Frame);
        weapons.PickUpWeapon(1);
        weapons.WhileShooting();
        weapons.WhileShooting();
        // Two empty shots at the same instant must yield one click and no damage; 1.25 s later a
        // second click is allowed.
        Assert.Equal(1, PlayerLoop.Objects.Count(g => g.name == "Click"));
        Assert.Equal(100, EnemyHealth);
        Wait(1.25f);
        weapons.WhileShooting();
        Assert.Equal(2, PlayerLoop.Objects.Count(g => g.name == "Click"));
    }

    [Fact]
    public void ReloadUsesABoxOfTheWeaponsIdAndNothingWithoutOne()
    {
        // One BulletBox with Id 1 and quantity 2, while weapons 1 and 2 both start empty.
        TPSA_InventoryItem box = new TPSA_InventoryItem { Name = "Box", Id = 1, Qtd = 2, Type = TPSA_Object.Type.BulletBox };
        controller.PInventory.Items.Add(box);
        weapons.Weapons[0].BulletsLeft = weapons.Weapons[1].BulletsLeft = 0;
        Wait(Frame);
        weapons.PickUpWeapon(1);
        weapons.PickUpWeapon(2);
        Wait(Frame);
        // Weapon 2 is held because it was picked up last; reloading it must leave it empty, with a
        // box count of 0.
        weapons.WhileReloading();
        Assert.Equal(0, weapons.Weapons[1].BulletsLeft);
        Assert.Equal(0, weapons.Weapons[1].BulletBoxCount);

        weapons.SelectWeapon(1);
        Wait(Frame);
        // After switching to weapon 1 and waiting a frame, its box count shows 2; reloading fills
        // it to 5, and the next frame shows one box used.
        Assert.Equal(2, weapons.Weapons[0].BulletBoxCount);
        weapons.WhileReloading();
        Assert.Equal(5, weapons.Weapons[0].BulletsLeft);
        Wait(Frame);
        Assert.Equal(1, weapons.Weapons[0].BulletBoxCount);

        // Weapon 2 is owned and empty, so it needs a reload, and UseBulletBox(2) must satisfy
        // that; weapon 3 was never picked up, so UseBulletBox(3) must return false.
        Assert.True(weapons.HasWeaponIdAndNeedsToReload(2));
        Assert.True(weapons.UseBulletBox(2));
        Assert.False(weapons.HasWeaponIdAndNeedsToReload(2));
        Assert.False(weapons.UseBulletBox(3));
    }

    [Fact]
    public void AimDrawsTheHalfAlphaCrosshairAndTheScopeUntilAimIsLeft()
    {
        Texture crosshair = new Texture(), scope = new Texture();
        weapons.Crosshair = crosshair;
        weapons.ScopeTexture = scope;
        weapons.Weapons[0].UseScope = true;
        weapons.crosshairCurretSize = weapons.crosshairMaxSize;
        // The colour's alpha is 1, so the test can see the crosshair drawn at half alpha with its
        // RGB kept.
        GUI.color = new Color(1, 0.5f, 0.25f, 1);
        controller.IsAimed = true;
        Wait(Frame);
        weapons.PickUpWeapon(1);
        Wait(1);
        // GUI.Drawn is cleared before each frame's OnGUI, so it holds only the last frame's draws;
        // a second of aiming must shrink the crosshair from max to min size, centred on the
        // screen.
        var drawn = Assert.Single(GUI.Drawn);
        Assert.Same(crosshair, drawn.texture);
        Assert.Equal(new Color(1, 0.5f, 0.25f, 0.5f), drawn.color);
        Assert.Equal(weapons.crosshairMinSize, drawn.rect.width, 0.5f);
        Assert.Equal(Screen.width / 2, drawn.rect.x + drawn.rect.width / 2, 0.01f);
        Assert.Equal(Screen.height / 2, drawn.rect.y + drawn.rect.height / 2, 0.01f);

        // The scope narrows the field of view to 8 and draws the scope texture in place of the
        // crosshair.
        weapons.ActivateScope = true;
        Wait(Frame);
        Assert.Equal(8, controller.PCamera.CameraObject.fieldOfView);
        Assert.Same(scope, Assert.Single(GUI.Drawn).texture);
        // Leaving aim must restore a field of view of 60, clear the scope flag and draw nothing.
        controller.IsAimed = false;
        Wait(Frame);
        Assert.Equal(60, controller.PCamera.CameraObject.fieldOfView);
        Assert.False(weapons.ActivateScope);
        Assert.Empty(GUI.Drawn);
    }

    [Fact]
    public void AimRayMeasuresTheTaggedSurfaceAndFlagsOneTooClose()
    {
        GameObject wall = Make("Wall", new Vector3(0, 0, 2), "Walls");
        wall.AddComponent<Collider>();
        // -1 sets every bit of the mask, so the ray considers all layers.
        weapons.ValidLayers.value = -1;
        controller.IsAimed = true;
        Wait(Frame);
        weapons.PickUpWeapon(1);
        Wait(Frame);
        // The wall at z 2 gives a distance of 1.5, close enough to set ReachMinimumDistance.
        Assert.Equal(1.5f, weapons.DistanceToTarget, 0.01f);
        Assert.True(weapons.ReachMinimumDistance);
        // Moved to z 20, the wall lies beyond the enemy, so the ray now stops on the enemy at 4.5,
        // the same depth as the earlier blood, and the too-close flag clears.
        wall.transform.position = new Vector3(0, 0, 20);
        Wait(Frame);
        Assert.Equal(4.5f, weapons.DistanceToTarget, 0.01f);
        Assert.False(weapons.ReachMinimumDistance);
    }

    [Fact]
    public void MeleeSendsTheWeaponsDamageUpAndMarksTheHit()
    {
        // Arm is the Enemy-tagged child of Body; the weapon's 30 damage must reach the receiver on
        // the parent, and blood must appear at the given hit point.
        GameObject body = Make("Body", new Vector3(0, 0, 1));
        body.AddComponent<DamageReceiver>();
        GameObject arm = Make("Arm", new Vector3(0, 0, 1), "Enemy");
        arm.transform.parent = body.transform;
        Collider collider = arm.AddComponent<Collider>();
        Wait(Frame);
        weapons.PickUpWeapon(1);
        weapons.MeleeAttack(arm, new RaycastHit { point = new Vector3(0, 0, 0.5f), normal = -Vector3.forward, collider = collider });
        Assert.Equal(30, body.GetComponent<DamageReceiver>().Received);
        Near(new Vector3(0, 0, 0.5f), GameObject.Find("Blood(Clone)").transform.position);
    }
}
