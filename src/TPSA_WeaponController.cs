/*
 * Runs the player's weapon slots for a third-person shooter. It cycles and selects owned weapons,
 * fires the selected one by raycast, pushed projectile or impulse projectile, and handles reloads
 * from the inventory. It also draws the crosshair or scope overlay. Update syncs aim state, camera
 * field of view and the cached bullet-box inventory item every frame. LateUpdate measures the
 * distance to whatever sits under the screen centre. Firing and reloading happen only when other
 * code calls WhileShooting and WhileReloading. Selection state lives in two places that must
 * agree: the IsSelected flags on the configs and CurrentSelectedWeapon.
 */
using UnityEngine;

[System.Serializable]
public class TPSA_WeaponController : MonoBehaviour
{
    public TPSA_PlayerController PController;
    public TPSA_WeaponConfig[] Weapons;
    public Transform SHootOrigin;
    public Transform WeaponRoot;
    /// <summary>
    /// Set in CalculateDistance, either from the hit point to the character or to the full range
    /// when the ray hits nothing.
    /// </summary>
    public float DistanceToTarget = 800;
    public TPSA_WeaponConfig CurrentSelectedWeapon;
    public float MinimumDistanceToAim = 3.2f;
    /// <summary>
    /// True only while a tagged collider under the crosshair is closer than MinimumDistanceToAim,
    /// for example 2.5 &lt; 3.2.
    /// </summary>
    public bool ReachMinimumDistance;   
    public bool DrawCrosshair = true;
    public LayerMask ValidLayers;
    public bool ActivateScope = false;
    public Texture Crosshair;
    public Texture ScopeTexture;
    GameObject go;
    /// <summary>
    /// Shared cooldown for the empty-gun click and the random impact effect sound, so together they
    /// play at most once per second.
    /// </summary>
    float lastTimePlayedFX = 0;
    /// <summary>
    /// Cooldown for the surface hit sound in RaycastFire, which plays at most once every 0.3
    /// seconds.
    /// </summary>
    float lastTimePlayedHit = 0;
    RaycastHit currentRaycastHit;
    [HideInInspector]
    public float crosshairAnimSpeed  =0;
    public float crosshairCurretSize = 0;
    public float CrosshairSmoothTime = 0.04f;
    public float crosshairMaxSize = 120;
    public float crosshairMinSize = 80;
    /// <summary>
    /// Field of view captured in Start, restored whenever the scope is not in use.
    /// </summary>
    float fieldOfViewOriginal = 0;
    /// <summary>
    /// Bullet-box entry for the current weapon, refreshed each Update; UseBulletBox relies on this
    /// cached value.
    /// </summary>
    private TPSA_InventoryItem inventoryItem;
    public GameObject AimButn;
    void Start()
    {
        if (PController.PCamera != null)
        {
            // Captured before any scope zoom so the unzoomed value can be restored later; it stays
            // 0 if PCamera is missing at start.
            fieldOfViewOriginal = PController.PCamera.MCamera.GetComponent<Camera>().fieldOfView;
        }
        // Starts with nothing equipped, which also sets PController.WeaponId to 0.
        DeactivateAllWeapons();
    }
    void LateUpdate()
    {
        if (PController == null)
        {
            return;
        }
        // Runs after Update so the distance check sees this frame's final camera and character
        // positions.
        CalculateDistance(800);
    }
    void Update()
    {
        // While aiming and alive, the crosshair shrinks toward crosshairMinSize, and a scoped
        // weapon with ActivateScope on narrows the camera to 8 degrees.
        if (PController.IsAimed && PController.IsDead == false)
        {
         
            DrawCrosshair = true;
            crosshairCurretSize = Mathf.SmoothDamp(crosshairCurretSize, crosshairMinSize, ref crosshairAnimSpeed, CrosshairSmoothTime);
            if (CurrentSelectedWeapon != null && CurrentSelectedWeapon.UseScope && ActivateScope)
            {
                PController.PCamera.CameraObject.fieldOfView = 8;
            }
            else if (PController.PCamera.CameraObject.fieldOfView != fieldOfViewOriginal)
            {
                PController.PCamera.CameraObject.fieldOfView = fieldOfViewOriginal;
            }
        }
        else
        {
            // Leaving aim always drops the scope, so the next aim starts unzoomed.
            ActivateScope = false;
            if (PController.PCamera != null)
            {
                if (PController.PCamera.CameraObject.fieldOfView != fieldOfViewOriginal)
                {
                    PController.PCamera.CameraObject.fieldOfView = fieldOfViewOriginal;
                }
            }          
            DrawCrosshair = false;
        }
        if (CurrentSelectedWeapon != null)
        {
            // Looks up the bullet-box stack whose id matches the weapon id; with no stack the
            // display count is 0 and UseBulletBox will do nothing.
            inventoryItem = PController.PInventory.GetItem(CurrentSelectedWeapon.WeaponId, TPSA_Object.Type.BulletBox);
            if (inventoryItem != null)
            
                CurrentSelectedWeapon.BulletBoxCount = inventoryItem.Qtd;
            
            else
                CurrentSelectedWeapon.BulletBoxCount = 0;
        }
    }
    GameObject physicsObjects;
    void FixedUpdate()
    {
        // Only the most recent PhysicsFire projectile is tracked, and it keeps receiving force
        // every physics step while active, not a single launch push.
        if (physicsObjects != null && physicsObjects.activeSelf)
        {
            TPSA_PhysicsFireObject phyObj = physicsObjects.GetComponent<TPSA_PhysicsFireObject>();

            if ((phyObj == null) || CurrentSelectedWeapon == null)
            {
                return;
            }

            if (CurrentSelectedWeapon.PhysicsFireObjectPosition != null)
                phyObj.SelfRigidBody.AddForce(CurrentSelectedWeapon.PhysicsFireObjectPosition.forward * (CurrentSelectedWeapon.Power + Random.Range(1, 50)));

        }
    }

    void OnGUI()
    {
        if (Crosshair == null || !DrawCrosshair)
        {
            return;
        }

        Color iniColor = GUI.color;

        GUI.depth = 0;
        // Time.timeScale 0 hides the overlay while the game is paused.
        if (Time.time != 0 && Time.timeScale != 0 && DrawCrosshair)
        {
            // The crosshair is hidden while the scope overlay is shown, and a weapon's own
            // crosshair overrides the default texture.
            if (!ActivateScope)
            {
                Texture crosshair = Crosshair;
                if (CurrentSelectedWeapon != null && CurrentSelectedWeapon.Crosshair != null)
                {
                    crosshair = CurrentSelectedWeapon.Crosshair;
                }
                GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.5f);
                // Centred square; on a 1920x1080 screen with size 80 the rect starts at x 920, y
                // 500.
                GUI.DrawTexture(new Rect(Screen.width / 2 - (crosshairCurretSize * .5f), Screen.height / 2 - crosshairCurretSize * .5f, crosshairCurretSize, crosshairCurretSize), crosshair, ScaleMode.ScaleToFit, true, 0);
            }

            // Restores the colour so the half alpha does not leak into the scope or other GUI
            // drawing.
            GUI.color = iniColor;

            if (ActivateScope && (ScopeTexture != null) && CurrentSelectedWeapon != null && CurrentSelectedWeapon.UseScope)
            {
                Texture scopeText = ScopeTexture;
                if (CurrentSelectedWeapon != null && CurrentSelectedWeapon.Scope != null)
                {
                    scopeText = CurrentSelectedWeapon.Scope;
                }

                // Fills the whole screen, cropping the scope texture to keep its aspect.
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), scopeText, ScaleMode.ScaleAndCrop, true, 1);
            }
        }

    }
    #region weapons_controlls
	//call when press keyboard or buttons
    public void SelectNextWeapon()
    {
        if (HasAnyWeapon())
        {
            WeaponsForward();
        }
        else
        {
            DeactivateAllWeapons();
        }
    }
	
	//call when press keyboard or buttons
    public void SelectPrevWeapon()
    {
        if (HasAnyWeapon())
        {
            WeaponsBackward();
        }
        else
        {
            DeactivateAllWeapons();
        }
    }

    /// <summary>
    /// Moving forward past the last owned weapon ends on no weapon selected, so the cycle includes
    /// an empty-handed step.
    /// </summary>
    private void WeaponsForward()
    {
        
        if (HasWeaponSelected())
        {
            int iMax = Weapons.Length;
            int index = GetCurrentWeaponIndex();
            int nextIndex = index + 1;

            DeactivateSelectedWeapon();

            // Example: with three slots and index 2 selected, nextIndex 3 exceeds 2, so every
            // weapon is put away.
            if (nextIndex > (iMax - 1))
            {
                DeactivateAllWeapons();
            }
            else
            {
                bool foundWeapon = false;

                // Skips slots the player does not own; the first owned later slot is selected.
                for (int i = nextIndex; i < iMax; i++)
                {
                    if (Weapons[i].HasWeapon)
                    {
                        foundWeapon = true;
                        SelectWeaponByIndex(i);
                        return;
                    }
                }

                if (!foundWeapon)
                {
                    DeactivateAllWeapons();
                }
            }
        }
        else
        {
            // With nothing selected, cycling forward starts at slot 0, which selects nothing if
            // slot 0 is not owned.
            SelectWeaponByIndex(0);
        }
    }
    
    /// <summary>
    /// Mirror of WeaponsForward: going back past the first owned slot puts every weapon away, and
    /// with nothing selected it starts from the last slot.
    /// </summary>
    private void WeaponsBackward()
    {
        
        if (HasWeaponSelected())
        {
            int index = GetCurrentWeaponIndex();

            int previousIndex = index - 1;

            print("Previos weapon: number :" + previousIndex);
            
            DeactivateSelectedWeapon();

            if (previousIndex >= 0)
            {
                bool foundWeapon = false;

                for (int i = previousIndex; i >= 0; i--)
                {
                    if (Weapons[i].HasWeapon)
                    {
                        foundWeapon = true;
                        SelectWeaponByIndex(i);
                        return;
                    }
                }

                if (!foundWeapon)
                {
                    DeactivateAllWeapons();
                }
            }
            else
            {
                DeactivateAllWeapons();
            }
        }
        else
        {
            SelectWeaponByIndex(Weapons.Length - 1);
        }
    }
    public void SelectWeaponByIndex(int weaponIndex)
    {
       // The aim button is shown only for slots 0 and 1 with a non-zero WeaponId. This runs before
       // the ownership check, so it changes even when no weapon gets selected.
       if (weaponIndex < 2 && Weapons[weaponIndex].WeaponId != 0)
            AimButn.SetActive(true);
        else
            AimButn.SetActive(false);

        if (HowManyWeaponsPlayerHas() == 0)
        {
            return;
        }
       // Unowned slots are ignored, leaving the current selection as is.
       if (Weapons[weaponIndex] != null && Weapons[weaponIndex].HasWeapon)

            SelectWeapon(Weapons[weaponIndex].WeaponId);
    }
    public void SelectWeapon(int weaponId)
    {
        if (HowManyWeaponsPlayerHas() == 0)
        {
            return;
        }

        // Clears every flag and the current weapon first, so after the loop only entries matching
        // weaponId are marked selected.
        DeactivateAllWeapons();

        foreach (TPSA_WeaponConfig w in Weapons)
        {
            // If several entries share the id, each one is flagged, and the last match becomes
            // CurrentSelectedWeapon.
            if (w.WeaponId == weaponId)
            {
                w.IsSelected = true;
                CurrentSelectedWeapon = w;
                // Pushes the weapon id, left-hand IK target and right-hand rotation to the player
                // controller so the character's pose follows the weapon.
                PController.WeaponId = w.WeaponId;
                PController.IKArmSolverLeft.Target = w.LeftHandIK;
                PController.AimController.RightHandRotationAdjust = w.RightHandRotationAdjust;
                ActivateSelectedWeapon();
            }
            else
            {
                w.IsSelected = false;
            }
        }
    }

    public TPSA_WeaponConfig GetWeaponById(int id)
    {
        foreach (TPSA_WeaponConfig w in Weapons)
        {
            if (w.WeaponId == id)
            {
                return w;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the last slot that is both owned and selected, and 0 when none is, so 0 is ambiguous
    /// between slot 0 and no selection.
    /// </summary>
    public int GetCurrentWeaponIndex()
    {
        int index = 0;

        int max = Weapons.Length;
        
        for (int k = 0; k < max; k++)
        {
            if (Weapons[k].HasWeapon && Weapons[k].IsSelected)
            {
                index = k;
            }
        }

        return index;
    }
    public bool HasAnyWeapon()
    {
        bool ret = false;

        if (HowManyWeaponsPlayerHas() > 0)
        {
            ret = true;
        }

        return ret;
    }

    public bool HasWeaponId(int id)
    {
        foreach (TPSA_WeaponConfig w in Weapons)
        {
            if (w.WeaponId == id && w.HasWeapon)
            {
                return true;
            }
        }

        return false;
    }
    public bool HasWeaponIdAndNeedsToReload(int id)
    {
        for (int k = 0; k < Weapons.Length; k++)
        {
            // True only for an owned weapon whose magazine is below MaxBullets.
            if (Weapons[k].WeaponId == id && Weapons[k].HasWeapon && Weapons[k].BulletsLeft < Weapons[k].MaxBullets)
            {
                return true;
            }
        }

		return false;
    }

    public int HowManyWeaponsPlayerHas()
    {
        int ret = 0;

        int max = Weapons.Length;
        if (max > 0)
        {
            for (int i = 0; i < max; i++)
            {
                if (Weapons[i].HasWeapon)
                {
                    ret++;
                }
            }
        }

        print("total weapon" + ret);
        return ret;
    }
    public void ActivateSelectedWeapon()
    {
        // The IsSelected check means this only shows a weapon chosen through SelectWeapon.
        if (CurrentSelectedWeapon != null && CurrentSelectedWeapon.IsSelected && !CurrentSelectedWeapon.WeaponGM.activeSelf)
        {
            CurrentSelectedWeapon.WeaponGM.SetActive(true);
        }
    }
    public void DeactivateSelectedWeapon()
    {
        if (CurrentSelectedWeapon != null && CurrentSelectedWeapon.IsSelected && CurrentSelectedWeapon.WeaponGM.activeSelf)
        {
            CurrentSelectedWeapon.WeaponGM.SetActive(false);
        }
    }

    /// <summary>
    /// Null slots or slots without a Weapon transform are skipped. Others are unflagged and their
    /// Weapon object disabled, and PController.WeaponId becomes 0, which stands for no weapon.
    /// </summary>
    public void DeactivateAllWeapons()
    {
        for (int i = 0; i < Weapons.Length; i++)
        {
            if (Weapons[i] == null)
            {
                continue;
            }

            if (Weapons[i].Weapon == null)
            {
                continue;
            }

            Weapons[i].IsSelected = false;
            Weapons[i].Weapon.gameObject.SetActive(false);
        }

        CurrentSelectedWeapon = null;
        PController.WeaponId = 0;

    }

    public bool HasWeaponSelected()
    {
        if (CurrentSelectedWeapon != null && CurrentSelectedWeapon.IsSelected)
        {
            return true;
        }

        return false;
    }

    void createMuzzleFlash()
    {

        if (CurrentSelectedWeapon.MuzzleFlashPosition == null || CurrentSelectedWeapon.MuzzleFlash == null)
        {
            return;
        }

        // The rotation accumulates on the flash point, giving each shot a different random spin
        // around its forward axis.
        CurrentSelectedWeapon.MuzzleFlashPosition.transform.localRotation *= Quaternion.Euler(0, 0, Random.Range(0, 360));

        Quaternion rotation = CurrentSelectedWeapon.MuzzleFlashPosition.transform.rotation;
        Vector3 position = CurrentSelectedWeapon.MuzzleFlashPosition.transform.position;

        GameObject gm_particle = Instantiate(CurrentSelectedWeapon.MuzzleFlash, position, rotation) as GameObject;

        // Parented to the muzzle point so the flash follows the gun while it plays.
        TPSA_Utils.SetParentToObject(gm_particle, CurrentSelectedWeapon.MuzzleFlashPosition);
    }
    void createCapsule()
    {

        if (CurrentSelectedWeapon.Capsule == null)
        {
            return;
        }

        // The casing spawns 0.2 units above the weapon with a random rotation; the prefab must
        // carry a Rigidbody for the push below.
        GameObject gm_capsule = Instantiate(CurrentSelectedWeapon.Capsule, CurrentSelectedWeapon.Weapon.position + new Vector3(0, 0.2f, 0), Random.rotation) as GameObject;

        // Ejects along the weapon's right axis unless a dedicated casing point is set.
        if (CurrentSelectedWeapon.CapsulePosition == null)
        {
            gm_capsule.GetComponent<Rigidbody>().AddForce(CurrentSelectedWeapon.Weapon.right * (CurrentSelectedWeapon.CapsuleForce + Random.Range(1, 50)));
        }
        else
        {
            gm_capsule.GetComponent<Rigidbody>().AddForce(CurrentSelectedWeapon.CapsulePosition.right * (CurrentSelectedWeapon.CapsuleForce + Random.Range(1, 50)));
        }
    }

    private void createBulletMark(RaycastHit hit)
    {
    }
    
    /// <summary>
    /// Called per shot by outside code. Each call with ammo uses one bullet and dispatches on
    /// FireType. With an empty magazine it only plays the no-bullets sound, rate-limited by the
    /// shared lastTimePlayedFX.
    /// </summary>
    public void WhileShooting()
    {

        if (CurrentSelectedWeapon.BulletsLeft > 0)
        {
            print("hnijnjkn");
            // Each shot widens the crosshair toward crosshairMaxSize; Update shrinks it back while
            // aiming.
            crosshairCurretSize = Mathf.SmoothDamp(crosshairCurretSize, crosshairMaxSize, ref crosshairAnimSpeed, CrosshairSmoothTime);

            if (CurrentSelectedWeapon.ShootSound != null)
            {
                // The sound is placed at MuzzleFlashPosition, so that point must be set on any
                // weapon with a ShootSound or NoBulletsSound.
                TPSA_Utils.PlaySoundAtPosition(CurrentSelectedWeapon.ShootSound, CurrentSelectedWeapon.MuzzleFlashPosition.transform.position, 0.5f, CurrentSelectedWeapon.MuzzleFlashPosition, 1);
            }

            CurrentSelectedWeapon.BulletsLeft--;

            createCapsule();            
            createMuzzleFlash();
            

            if (CurrentSelectedWeapon.FireType == TPSA_FireType.Type.Raycast)
            {
                RaycastFire();
            }
            else if (CurrentSelectedWeapon.FireType == TPSA_FireType.Type.Physics)
            {
                PhysicsFire();
            }
            else if (CurrentSelectedWeapon.FireType == TPSA_FireType.Type.Trajectory)
            {
                TrajectoryFire();
            }
        }
        else
        {
            if (lastTimePlayedFX < Time.time)
            {
                lastTimePlayedFX = Time.time + 1f;
                if (CurrentSelectedWeapon.NoBulletsSound != null)
                {
                    TPSA_Utils.PlaySoundAtPosition(CurrentSelectedWeapon.NoBulletsSound, CurrentSelectedWeapon.MuzzleFlashPosition.transform.position, 0.5f, CurrentSelectedWeapon.MuzzleFlashPosition, 1);
                }
            }
        }
    }
    public void WhileReloading()
    {
        UseBulletBox();
    }
    /// <summary>
    /// Consumes one bullet box from inventory and fills the magazine. It does nothing unless the
    /// cached item from Update matches the weapon id and has quantity above 0.
    /// </summary>
    public void UseBulletBox()
    {

        if (inventoryItem == null || inventoryItem.Id != CurrentSelectedWeapon.WeaponId)
        {
            return;
        }

        if (inventoryItem.Qtd <= 0)
        {
            return;
        }

        PController.PInventory.UseItem(inventoryItem.Name, inventoryItem.Id, TPSA_Object.Type.BulletBox, -1);

        CurrentSelectedWeapon.BulletsLeft = CurrentSelectedWeapon.MaxBullets;
    }

    /// <summary>
    /// Refills an owned weapon with this id without touching the inventory. It returns false when
    /// no owned slot matches.
    /// </summary>
    public bool UseBulletBox(int WeaponId)
    {

        int max = Weapons.Length;

        for (int i = 0; i < max; i++)
        {
            if (Weapons[i].WeaponId == WeaponId && Weapons[i].HasWeapon)
            {
                Weapons[i].BulletsLeft = Weapons[i].MaxBullets;
                return true;
            }
        }

        return false;
    }    
    /// <summary>
    /// Marks the weapon as owned and equips it at once, returning its config, or null when no slot
    /// has that id.
    /// </summary>
    public TPSA_WeaponConfig PickUpWeapon(int weaponId)
    {
        foreach (TPSA_WeaponConfig w in Weapons)
        {
            if (w.WeaponId == weaponId)
            {
                w.IsSelected = true;
                w.HasWeapon = true;

                SelectWeapon(weaponId);
                return w;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the first config with a matching bullet type, or null; it does not change the
    /// selection.
    /// </summary>
    public TPSA_WeaponConfig SelectWeaponByType(TPSA_BulletType.Type tp)
    {
        foreach (TPSA_WeaponConfig w in Weapons)
        {
            if (w.BulletType == tp)
            {
                return w;
            }
        }

        return null;
    }

    void CalculateDistance(float _range)
    {
        // Skipped unless aiming with a weapon that has a muzzle point, so ReachMinimumDistance
        // keeps its last value meanwhile.
        if ((!PController.IsAimed) || (CurrentSelectedWeapon == null) || CurrentSelectedWeapon.MuzzleFlashPosition == null)
        {
            return;
        }

        RaycastHit hit;
        Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5F, 0.5F, 0));

        bool hitWall = false;

        if (Physics.Raycast(ray, out hit, _range, ValidLayers.value))
        {
            // Only tagged colliders count. An untagged hit leaves DistanceToTarget unchanged from
            // the previous frame.
            if ((hit.collider != null) && hit.collider.tag != null && hit.collider.tag != string.Empty && hit.collider.tag != "Untagged")
            {
                hitWall = true;
                DistanceToTarget = Vector3.Distance(hit.point, PController.AimController.Character.position);
            }
        }
        else
        {
            hitWall = false;
            DistanceToTarget = _range;
        }

        // Example: a tagged wall 2.5 units away is below 3.2, so ReachMinimumDistance becomes
        // true.
        if (DistanceToTarget > 0 && DistanceToTarget < MinimumDistanceToAim && hitWall)
        {
            ReachMinimumDistance = true;
        }
        else
        {
            ReachMinimumDistance = false;
        }
    }

    private GameObject InstantiateParticle(RaycastHit hit, GameObject particle)
    {
        // Aligns the effect's up axis with the surface normal. Parenting it to the hit transform
        // below lets it move with that object.
        Quaternion rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
        Vector3 position = hit.point;
        GameObject particleGM = Instantiate(particle, position, rotation) as GameObject;

        particleGM.transform.parent = hit.transform;

        return particleGM;
    }
    /// <summary>
    /// Applies the current weapon's damage to a collider found by melee code. The damage info
    /// carries an empty ray, and hit effects are picked by the collider's tag.
    /// </summary>
    public void MeleeAttack(GameObject gm, RaycastHit hit)
    {
        TPSA_Damage dmg_info = new TPSA_Damage();
        dmg_info.hit = hit;
        dmg_info.collider = gm.GetComponent<Collider>();
        dmg_info.ray = new Ray();
        dmg_info.Damage = CurrentSelectedWeapon.Damage;
        dmg_info.Power = CurrentSelectedWeapon.Power;

        // Each ancestor with a ReceiveDamage method gets the damage info; no receiver is not an
        // error.
        gm.GetComponent<Collider>().SendMessageUpwards("ReceiveDamage", dmg_info, SendMessageOptions.DontRequireReceiver);


        GameObject particle = TPSA_HitParticle.Instance.SelectHitParticle(gm.GetComponent<Collider>().tag);
        if (particle != null)
        {
            InstantiateParticle(hit, particle);
        }
    }
    
    private void RaycastFire()
    {

        if (!HasWeaponSelected())
        {
            return;
        }

        // Each of BulletPerShot pellets casts the same ray from SHootOrigin, so every pellet
        // reaches the same first collider.
        for (int i = 0; i < CurrentSelectedWeapon.BulletPerShot; i++)
        {    
            Vector3 dir = Vector3.zero;
            RaycastHit hit;
            Ray ray = new Ray(SHootOrigin.position, SHootOrigin.forward);
            Debug.DrawRay(SHootOrigin.position, SHootOrigin.forward, Color.red);
            if (Physics.Raycast(ray, out hit, CurrentSelectedWeapon.ShootRange))
            {
                // dir points from the hit back toward the muzzle, so the force of -Power * dir
                // pushes the struck body away from the shooter.
                dir = -(hit.point - CurrentSelectedWeapon.MuzzleFlashPosition.position).normalized;
                if (hit.rigidbody)
                {
                    hit.rigidbody.AddForceAtPosition(-CurrentSelectedWeapon.Power * dir, hit.point);
                }

                // Effects, sounds and damage apply only to colliders with a real tag. Untagged
                // hits get only the rigidbody push.
                if ((hit.collider != null) && hit.collider.tag != null && hit.collider.tag != string.Empty && hit.collider.tag != "Untagged")
                {
                    
                    print("Collider name is :"+hit.collider.name);
                    if (hit.collider.tag == "Enemy")
                    {
                        // Enemy-tagged colliders with Health take direct damage in addition to the
                        // ReceiveDamage message sent below.
                        if (hit.collider.GetComponent<Health>())
                            hit.collider.GetComponent<Health>().ApplyDamage(CurrentSelectedWeapon.Damage);
                        print("Enemy Damage by Gun Shoot");
                    }
                    if (hit.collider.tag == "HeadShot")
                    {

                        print("Enemy Damage by Gun Shoot HeadShot");
                    }

                    // Random.Range with integers excludes the upper bound, so rand is 0 to 5 and
                    // the impact effect sound is tried on 2 of 6 values.
                    int rand = Random.Range(0, 6);
                    if (rand == 0 || rand == 3 || rand == 6)
                    {
                        if (lastTimePlayedFX < Time.time)
                        {
                            lastTimePlayedFX = Time.time + 1f;
                            TPSA_Utils.PlaySoundAtPosition(TPSA_Sounds.Instance.SelectRandomFxAudio(), hit.point, 1f, hit.transform, 1);
                        }
                    }
                    
                    GameObject particle = TPSA_HitParticle.Instance.SelectHitParticle(hit.collider.tag);
                    if (particle != null)
                    {
                        InstantiateParticle(hit, particle);
                    }

                    if (lastTimePlayedHit < Time.time)
                    {
                        lastTimePlayedHit = Time.time + 0.3f;
                        TPSA_Utils.PlaySoundAtPosition(TPSA_Sounds.Instance.SelectHitAudio(hit.collider.tag), hit.point, 1f, hit.transform, 1.6f);
                    }

                    TPSA_Damage dmg_info = new TPSA_Damage();
                    dmg_info.hit = hit;
                    dmg_info.collider = hit.collider;
                    dmg_info.ray = ray;
                    dmg_info.Damage = CurrentSelectedWeapon.Damage;
                    dmg_info.Power = CurrentSelectedWeapon.Power;

                    hit.collider.SendMessageUpwards("ReceiveDamage", dmg_info, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    /// <summary>
    /// Spawns the weapon's projectile at its fire point with damage info but no hit data, and makes
    /// it a solid, non-kinematic body. Storing it in physicsObjects hands it to FixedUpdate, which
    /// keeps pushing it forward.
    /// </summary>
    private void PhysicsFire()
    {
        if (CurrentSelectedWeapon.PhysicsFireObject != null && CurrentSelectedWeapon.PhysicsFireObjectPosition != null)
        {
            TPSA_Damage dmg_info = new TPSA_Damage();
            dmg_info.hit = new RaycastHit();
            dmg_info.collider = null;
            dmg_info.ray = new Ray();
            dmg_info.Damage = CurrentSelectedWeapon.Damage;
            dmg_info.Power = CurrentSelectedWeapon.Power;

            RaycastHit hit;
            Ray ray = PController.PCamera.CameraObject.ViewportPointToRay(new Vector3(0.5F + Random.Range(-CurrentSelectedWeapon.Accuracy, CurrentSelectedWeapon.Accuracy), 0.5F + Random.Range(-CurrentSelectedWeapon.Accuracy, CurrentSelectedWeapon.Accuracy), 0));

            Physics.Raycast(ray, out hit, CurrentSelectedWeapon.ShootRange);
            GameObject go = Instantiate(CurrentSelectedWeapon.PhysicsFireObject, CurrentSelectedWeapon.PhysicsFireObjectPosition.position, CurrentSelectedWeapon.PhysicsFireObjectPosition.rotation) as GameObject;
            TPSA_PhysicsFireObject phyObj = go.GetComponent<TPSA_PhysicsFireObject>();
            phyObj.DamageInformation = dmg_info;

            Rigidbody r = go.GetComponent<Rigidbody>();
            r.isKinematic = false;
            r.GetComponent<Collider>().isTrigger = false;
            physicsObjects = go;
        }
    }


    /// <summary>
    /// Launches a projectile with one impulse from PController.GetStartingVelocity() after zeroing
    /// its velocity. It is not tracked for FixedUpdate, so gravity alone shapes its arc. It assumes
    /// PhysicsFireObject and its fire point are set.
    /// </summary>
    private void TrajectoryFire()
    {
        TPSA_Damage dmg_info = new TPSA_Damage();
        dmg_info.hit = new RaycastHit();
        dmg_info.collider = null;
        dmg_info.ray = new Ray();
        dmg_info.Damage = CurrentSelectedWeapon.Damage;
        dmg_info.Power = CurrentSelectedWeapon.Power;

        GameObject go = Instantiate(CurrentSelectedWeapon.PhysicsFireObject, CurrentSelectedWeapon.PhysicsFireObjectPosition.position, CurrentSelectedWeapon.PhysicsFireObjectPosition.rotation) as GameObject;
        TPSA_PhysicsFireObject phyObj = go.GetComponent<TPSA_PhysicsFireObject>();
        phyObj.DamageInformation = dmg_info;

        Rigidbody r = go.GetComponent<Rigidbody>();
        r.isKinematic = false;
        r.GetComponent<Collider>().isTrigger = false;

        r.velocity = Vector3.zero;
        r.AddForce(PController.GetStartingVelocity(), ForceMode.Impulse);
    }

    #endregion
}
