/*
 * Drives a networked player character from touch input. Pointer-down starts firing, dragging turns
 * the camera and the aim, and pointer-up stops firing and stores the new look angles as the base
 * for the next drag. While the pointer is held, FixedUpdate counts physics steps and calls Shoot
 * once the count passes a per-weapon delay. Shoot casts a ray from the main camera through the
 * crosshair Pricel and, depending on the weapon type in tipGun, applies damage, effects or a
 * server-spawned bullet. SetPers loads a character preset, and ResetGun and SetGun swap between
 * two pistol variants, with ReloadGun blocking fire between the two calls.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

/// <summary>
/// The pointer and drag interfaces make the EventSystem call the handlers below when this object's
/// UI element receives touches or clicks.
/// </summary>
public class Online_Pers :NetworkBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler, IBeginDragHandler

{

    public GameObject LB;
    public GameObject HB1;
    public GameObject HB2;
    public GameObject SB1;
    public GameObject SB2;

    public Animator anim;
    public Camera MainCam;
    public Transform Pricel;
    public GameObject Bullet;
    public GameObject Bullet2;

    public Transform ShootPoint;

    /// <summary>
    /// MaxDistance and MaxDistance2 are the live horizontal and vertical look values during a drag;
    /// the MaxMax pair holds the base the current drag started from.
    /// </summary>
    public float MaxDistance;
    public float MaxMaxDistance;
    public float MaxDistance2;
    public float MaxMaxDistance2;
    /// <summary>
    /// Screen position where the current press began; every drag offset is measured from it.
    /// </summary>
    Vector2 StartTarget;
    public float X_Distance;
    public float Y_Distance;

    public Transform Kamera1;
    public Transform Kamera2;
    public Camera Kamera;
    public NewCameraController script;
    public bool shootActive;
    /// <summary>
    /// Number of FixedUpdate steps between shots while the pointer is held; each preset sets its
    /// own value.
    /// </summary>
    public int shootTimeStay = 15;
    /// <summary>
    /// Step counter compared against shootTimeStay, reset after each shot and on release.
    /// </summary>
    public int shootMoment;
    /// <summary>
    /// Weapon type chosen by SetPers: 0 pistol, 1 machine gun, 2 sniper rifle, 3 automatic rifle, 4
    /// magic.
    /// </summary>
    public int tipGun;

    public moveUKAZ JoyStickScript;
    public AudioSource MG1;
    public AudioSource MG2;
    public AudioSource MG3;

    /// <summary>
    /// Spin-up counter for the machine gun; it must reach 6 before any round fires.
    /// </summary>
    public int razgon;

    /// <summary>
    /// Pistol variant, 1 or 2; ResetGun toggles it and SetGun applies it.
    /// </summary>
    public int AllGunsID = 1;
    public GameObject gun1;
    public GameObject gun2;
    public GameObject gun3;
    public GameObject gun1_2;
    public Transform SHP1;

    public GameObject NextBot;
    public GameObject NextBot2;
    public GameObject NextBot3;
    /// <summary>
    /// Set on release so that the first shot of the next press needs only more than 10 steps, not
    /// more than shootTimeStay.
    /// </summary>
    public bool StartShoot;


    public Health_MULTIPLAYER  HP;
    public RectTransform RT;


    void Start()
    {
        RT = Pricel.GetComponent<RectTransform>();
        // Needs an active object tagged "poolc" that has a POOLS component; Shoot sends hit and
        // kill feedback to it.
        script2 = GameObject.FindWithTag("poolc").GetComponent<POOLS>();
    }
    public POOLS script2;
    public Transform Clones_Spawn;
    public Transform Droids_Spawn;

    public void OnPointerDown(PointerEventData eventData)
    {

        StartTarget = eventData.position;

        // Restores the live angles from the stored base, so a new drag continues from the current
        // view instead of jumping back.
        MaxDistance = MaxMaxDistance;
        MaxDistance2 = MaxMaxDistance2;
        // Resets spin-up so the machine gun has to wind up again on every press.
        razgon = 0;
        shootActive = true;
        if (tipGun == 0)
        {
            anim.SetBool("shoot", true);
        }


        // The machine gun switches its audio sources and slows movement to 1 while held;
        // OnPointerUp and Dead restore 1.6.
        if (tipGun == 1)
        {
            MG1.enabled = true;
            MG3.enabled = false;
            JoyStickScript.Speed = 1f;
        }

        if (tipGun == 4)
        {
            anim.SetBool("shoot", true);
        }

        // The sniper hides the crosshair while it zooms; FixedUpdate narrows the field of view
        // during the hold.
        if (tipGun == 2)
        {

          Pricel.gameObject.SetActive(false);
        }
    }


    public void OnPointerUp(PointerEventData eventData)
    {
        // Because X_Distance is zeroed first, the new horizontal base equals the final live value.
        // Example: base 100 and a drag of +50 give MaxDistance 150, so the next drag starts from
        // 150.
        X_Distance = 0;
        Y_Distance = 0;
        MaxMaxDistance = MaxDistance + X_Distance;
        // The stored vertical base is capped at 250 here, while OnDrag clamps the live value at
        // -250 on the low side.
        if (MaxDistance2 < 250)
        {
            MaxMaxDistance2 = MaxDistance2 + Y_Distance;
        }
        else
        {
            MaxMaxDistance2 = 250;
        }


        // Pushes the final angles to NewCameraController so it carries on from the same view.
        script.MaxDistance = MaxDistance;
        script.MaxDistance2 = MaxDistance2;
        script.MaxMaxDistance = MaxMaxDistance;
        script.MaxMaxDistance2 = MaxMaxDistance2;

        anim.SetBool("shoot", false);
        shootActive = false;
        shootMoment = 0;

        if (tipGun == 1)
        {
            MG1.enabled = false;
            MG2.enabled = false;
            MG3.enabled = true;
            JoyStickScript.Speed = 1.6f;
        }

        // The sniper fires only on release, and only once zoom has reached 20 or less. From 60,
        // that takes 40 steps of 1 degree. The field of view then jumps to 40 and FixedUpdate
        // widens it again.
        if (tipGun == 2)
        {
            if (Kamera.fieldOfView <= 20)
            {
                Shoot(2);
                Kamera.fieldOfView = 40;
            }


            Pricel.gameObject.SetActive(true);
        }
        StartShoot= true;
    }


    public void OnDrag(PointerEventData eventData)

    {

        // Aiming freezes once health reaches 0.
        if (HP.health > 0)
        {

            // The horizontal offset becomes current x minus start x, so dragging right raises the
            // yaw value.
            X_Distance = StartTarget.x - eventData.position.x;
            X_Distance = X_Distance * -1;

            // The vertical offset is start y minus current y, so dragging down gives a positive
            // value.
            Y_Distance = StartTarget.y - eventData.position.y;


            MaxDistance = MaxMaxDistance + X_Distance;

            MaxDistance2 = MaxMaxDistance2 + Y_Distance;

            anim.SetFloat("vzglad", MaxDistance2 * -1);

            // Yaw in degrees is the live value divided by 5; a value of 450 turns Kamera1 to 90
            // degrees.
            Kamera1.rotation = Quaternion.Euler(0, MaxDistance / 5, 0);

            // Pitch is applied only strictly inside ±250, which is ±50 degrees; outside that range
            // Kamera2 keeps its last pitch.
            if (MaxDistance2 < 250 && MaxDistance2 > -250)
            {
                Kamera2.localRotation = Quaternion.Euler(MaxDistance2 / 5, 0, 0);
            }

            if (MaxDistance2 <= -250)
                { MaxDistance2 = -250; }
        }

    }

    public void OnBeginDrag(PointerEventData eventData)
    {

    }

    /// <summary>
    /// Stops firing and restores the machine-gun sounds and speed as OnPointerUp does, but leaves
    /// the animator, angles and counters untouched.
    /// </summary>
    public void Dead()
    {
        if (tipGun == 1)
        {
            MG1.enabled = false;
            MG2.enabled = false;
            MG3.enabled = true;
            JoyStickScript.Speed = 1.6f;
        }

        shootActive = false;
    }


    /// <summary>
    /// All timing here is in fixed physics steps, not seconds, so every delay scales with the fixed
    /// timestep.
    /// </summary>
    void FixedUpdate()
    {
        if (shootActive)
        {
            // The sniper zooms in 1 degree per step down to 20; this only runs while the pointer
            // is held.
            if (Kamera.fieldOfView > 20 & tipGun == 2)
            {
                Kamera.fieldOfView--;
            }

            shootMoment++;


            // Fires when the count passes 10 on the first shot after a release, or passes
            // shootTimeStay otherwise, and never while ReloadGun is set. Example with
            // shootTimeStay 15: the first shot comes at step 11, then one every 16 steps. With
            // shootTimeStay 5, shots come every 6 steps. The sniper is not handled here and fires
            // from OnPointerUp.
            if (shootMoment > 10 & StartShoot & !ReloadGun || shootMoment > shootTimeStay & !ReloadGun)
            {
                if (tipGun == 0)
                {
                    Shoot(0);


                }

                if (tipGun == 4)
                {
                    Shoot(4);
                }

                if (tipGun == 3)
                {
                    Shoot(3);
                }

                if (tipGun == 1)
                {

                    // Each qualifying tick only adds to razgon until it reaches 6. With
                    // shootTimeStay 5, that is six 6-step cycles, so the first round comes at step
                    // 42 and one follows every 6 steps.
                    if (razgon < 6)
                    {
                        razgon++;
                    }
                    else
                    {
                        Shoot(1);
                        MG2.enabled = true;
                    }

                }

                // Clears the first-shot shortcut and restarts the interval for every weapon type,
                // including machine-gun ticks spent on spin-up.
                StartShoot = false;
                shootMoment = 0;
            }
        }



        // While not firing, the view widens 2 degrees per step until it passes 60. Example: from
        // 40 it stops at 62 after 11 steps.
        if (shootActive == false)
        {
            if (Kamera.fieldOfView <= 60)
            {
                Kamera.fieldOfView = Kamera.fieldOfView + 2;
            }
        }
    }





    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Spawns a bot prefab chosen by N: 1 and 3 near the droid spawn with a random offset, 2
    /// exactly at the clone spawn. Any other value spawns nothing.
    /// </summary>
    public void ND(int N)
    {
        if (N == 1)
        {
            // Spawn Y is the spawn point's height; X and Z are offset by an integer from -5 to 4.
            Instantiate(NextBot, Droids_Spawn.position + new Vector3(Random.Range(-5, 5), 0, Random.Range(-5, 5)), Quaternion.identity);
        }

        if (N == 2)
        {
            Instantiate(NextBot2, Clones_Spawn.position, Quaternion.identity);
        }

        if (N == 3)
        {
            Instantiate(NextBot3, Droids_Spawn.position + new Vector3(Random.Range(-5, 5), 0, Random.Range(-5, 5)), Quaternion.identity);
        }


    }

    /// <summary>
    /// Blocks all firing and flips the variant; any value other than 1 becomes 1. Firing stays
    /// blocked until SetGun clears ReloadGun.
    /// </summary>
    public void ResetGun()
    {
        ReloadGun = true;
        if (AllGunsID == 1)
        {
            AllGunsID = 2;
           
        }
        else
        {
            AllGunsID = 1;
        }

        anim.Play("resetGun");
    
    }

    /// <summary>
    /// The variant changes apply only when tipGun is 0. The sound and the clearing of ReloadGun
    /// happen for every weapon type. Variant 2 keeps the current ShootPoint and fires only every 41
    /// steps.
    /// </summary>
    public void SetGun()
    {
        if (AllGunsID == 1 && tipGun == 0)
        {
            gun1.SetActive(true);
            gun1_2.SetActive(false);
            anim.SetFloat("hends", 0);
            shootTimeStay = 15;
            JoyStickScript.Speed = 1.8f;
            ShootPoint = SHP1;
        }

        if (AllGunsID == 2 && tipGun == 0)
        {
            gun1.SetActive(false);
            gun1_2.SetActive(true);
            shootTimeStay = 40;
            JoyStickScript.Speed = 2f;
            anim.SetFloat("hends", 3);
        }
        // CLP needs at least 8 clips for this index; Shoot also uses index 8.
        Shoot_Sound.PlayOneShot(CLP[7]);
        ReloadGun = false;
    }
    public bool ReloadGun;

    public void SetPers(int Set)
    {
        // SetGun checks the current tipGun, so its pistol setup only runs here if the previous
        // preset was type 0; preset 0 sets the same values itself below.
        AllGunsID = 1;
        SetGun();
        // Clears Down so that Shoot is allowed again after the change.
        if (Down)
        { Down = false; }
        // Presets 0 to 3 share the Clone avatar, the clone models, jump force 9 and layer 1 weight
        // 1; preset 4 reverses all of these.
        if (Set == 0 || Set == 1 || Set == 2 || Set == 3)
        {
            // Writes to whichever transform ShootPoint refers to on entry; presets 0, 2, 3 and 4
            // then set ShootPoint to SHP1, and presets 1 and 2 write their own offsets.
            ShootPoint.localPosition = new Vector3(-0.000727f, 0.004488f, -0.000306f);

            anim.avatar = Clone;
            CLONES_MODELS.SetActive(true);
            CLONES_MODELS2.SetActive(true);
            CLONES_MODELS3.SetActive(true);
            CLONES_MODELS4.SetActive(true);



            KF.SetActive(false);
            JoyStickScript.JumpForce =9;
            anim.SetLayerWeight(1, 1);


        }
        // Health per preset: 0 gets 200, 1 gets 300, 2 gets 100, 3 gets 150, 4 gets 600.
        if (Set == 0)
        {

            JoyStickScript.Speed = 1.8f;
            anim.SetInteger("animvid", 0);
            anim.SetFloat("hends", 0);
            shootTimeStay = 15;
            tipGun = 0;
            gun1.SetActive(true);
            gun2.SetActive(false);
            gun3.SetActive(false);
            ShootPoint = SHP1;
            HP.health = 200;



            // Each preset shows only its own button group: HB1 and HB2 for preset 1, SB1 and SB2
            // for preset 2, LB and JatButton for preset 3.
            LB.SetActive(false);
            HB1.SetActive(false);
            HB2.SetActive(false);
            SB1.SetActive(false);
            SB2.SetActive(false);

            JatButton.SetActive(false);
        }

        if (Set == 1)
        {
            JoyStickScript.Speed = 1.6f;
            anim.SetFloat("hends", 1);
            anim.SetInteger("animvid", 1);
            HP.health = 300;

            shootTimeStay = 5;
            tipGun = 1;
            gun1.SetActive(false);
            gun2.SetActive(true);
            gun3.SetActive(false);
            ShootPoint.localPosition = new Vector3(0.00182f, 0.00835f, 0.00404f);

            LB.SetActive(false);
            HB1.SetActive(true);
            HB2.SetActive(true);
            SB1.SetActive(false);
            SB2.SetActive(false);
            JatButton.SetActive(false);

        }

        if (Set == 2)
        {
            JoyStickScript.Speed = 2f;
            // Overrides the layer weight of 1 set by the shared block above.
            anim.SetLayerWeight(1, 0);
            anim.SetInteger("animvid", 0);
            anim.SetFloat("hends", 0);
            HP.health = 100;

            gun1.SetActive(false);
            gun2.SetActive(false);
            gun3.SetActive(true);
            ShootPoint = SHP1;
            // shootTimeStay is not changed for the sniper, but FixedUpdate never fires type 2, so
            // the value has no effect for it.
            tipGun = 2;


            LB.SetActive(false);
            ShootPoint.localPosition = new Vector3(-0.00081f, 0.00924f, -0.000306f);
            HB1.SetActive(false);
            HB2.SetActive(false);
            SB1.SetActive(true);
            SB2.SetActive(true);

            JatButton.SetActive(false);

        }

        if (Set == 3)
        {
            JoyStickScript.Speed = 1.8f;
            anim.SetInteger("animvid", 0);
            anim.SetFloat("hends", 0);

            gun1.SetActive(true);
            gun2.SetActive(false);
            gun3.SetActive(false);
            // Shoot(3) removes 15 health per hit, with one shot every 6 steps while held.
            tipGun = 3;
            shootTimeStay = 5;

            LB.SetActive(true);
            HP.health = 150;


            HB1.SetActive(false);
            HB2.SetActive(false);
            SB1.SetActive(false);
            SB2.SetActive(false);

            JatButton.SetActive(true);
            ShootPoint = SHP1;
        }

        if (Set == 4)
        {
            // Preset 4 is outside the shared block, so it swaps the avatar, models and layer
            // weight itself.
            anim.avatar = KitFisto;
            anim.SetInteger("animvid", 2);
            JoyStickScript.Speed = 3;
            HP.health = 600;

            JoyStickScript.JumpForce = 20;

            anim.SetFloat("hends", 2);
            shootTimeStay = 5;


            LB.SetActive(false);
            HB1.SetActive(false);
            HB2.SetActive(false);
            SB1.SetActive(false);
            SB2.SetActive(false);

            JatButton.SetActive(false);
            ShootPoint = SHP1;
            tipGun = 4;

            CLONES_MODELS.SetActive(false);
            CLONES_MODELS2.SetActive(false);
            CLONES_MODELS3.SetActive(false);
            CLONES_MODELS4.SetActive(false);

            KF.SetActive(true);
            anim.SetLayerWeight(1, 0);
        }
    }


    public void PLAY(int SCENE)
    {
       // Loads the scene by its build index.
       Application.LoadLevel(SCENE);
    }

   
    public void Shoot(int T)
    {

        // Shoot does nothing while dead, while Down is set or while reloading.
        if (HP.health > 0 & !Down & !ReloadGun)
        {

            // Non-sniper shots add a random integer spread of -10 to 9 pixels on each axis; the
            // integer Random.Range excludes the upper bound. Sniper shots go exactly through the
            // crosshair.
            if (T != 2)
            {
                HIT_P = new Vector3(Random.Range(-10, 10), Random.Range(-10, 10), 0);

            }
            else
            {
                HIT_P = new Vector3(0, 0, 0);
            }




            RaycastHit Hit;


            // The crosshair transform's position is used as a pixel position for the camera ray.
            Ray ray = MainCam.ScreenPointToRay(Pricel.position + HIT_P);

                // If nothing is hit within 1000 units, no effect, sound, damage or bullet happens
                // for any weapon type.
                if (Physics.Raycast(ray, out Hit, 1000))
                {


                // Points the muzzle at the hit so a spawned bullet flies toward it.
                ShootPoint.LookAt(Hit.point);

                
                if (T == 0) //ПИСТОЛЕТ
                {

                        ShootPoint.LookAt(Hit.point);
                    


                    if (AllGunsID == 1)
                    {
                        Shoot_Sound.PlayOneShot(CLP[0]);
                        anim.SetBool("shoot", true);

                        // Sends the muzzle pose through a network command so the server creates
                        // and spawns the bullet for all clients.
                        CallCmdST_MULTIPLAYER(ShootPoint.position, ShootPoint.rotation);
                    }
                    

                    // Variant 2 casts nine rays of range 100 at fixed pixel offsets around the
                    // crosshair: the centre, ±80 on each axis and the four ±45 diagonals. Every
                    // ray that hits a BOTS_II calls URN(20) on it, so one bot can receive up to
                    // nine calls per shot.
                    if (AllGunsID == 2)
                        {
                        PS2.Play(true);
                        Shoot_Sound.PlayOneShot(CLP[8]);

                        #region

                        RaycastHit Hit4;
                        Ray ray4 = MainCam.ScreenPointToRay(Pricel.position + new Vector3(0, 80, 0));
                        if (Physics.Raycast(ray4, out Hit4, 100))
                        {
                            Instantiate(Effect, Hit4.point, Quaternion.identity);
                            if (Hit4.transform.GetComponent<BOTS_II>())
                            {
                                BOTS_II Bot2 = Hit4.transform.GetComponent<BOTS_II>();
                                Bot2.URN(20);
                                if (Bot2.health <= 0)
                                    script2.KILL_EFFECT();
                                script2.HIT();
                            }
                        }

                        #endregion

                        #region

                        RaycastHit Hit3;
                        Ray ray3 = MainCam.ScreenPointToRay(Pricel.position + new Vector3(0, -80, 0));
                        if (Physics.Raycast(ray3, out Hit3, 100))
                        {
                            Instantiate(Effect, Hit3.point, Quaternion.identity);
                            
                            if (Hit3.transform.GetComponent<BOTS_II>())
                            {
                                BOTS_II Bot2 = Hit3.transform.GetComponent<BOTS_II>();
                                Bot2.URN(20);
                                if (Bot2.health <= 0)
                                    script2.KILL_EFFECT();
                                script2.HIT();
                            }
                        }
                        #endregion

                        #region

                        RaycastHit Hit5;
                        Ray ray5 = MainCam.ScreenPointToRay(Pricel.position + new Vector3(80, 0, 0));
                        if (Physics.Raycast(ray5, out Hit5, 100))
                        {
                            Instantiate(Effect, Hit5.point, Quaternion.identity);
                            if (Hit5.transform.GetComponent<BOTS_II>())
                            {
                                BOTS_II Bot2 = Hit5.transform.GetComponent<BOTS_II>();
                                Bot2.URN(20);
                                if (Bot2.health <= 0)
                                    script2.KILL_EFFECT();
                                script2.HIT();
                            }
                        }
                        #endregion

                        #region

                        RaycastHit Hit6;
                        Ray ray6 = MainCam.ScreenPointToRay(Pricel.position + new Vector3(-80, 0, 0));
                        if (Physics.Raycast(ray6, out Hit6, 100))
                        {
                            Instantiate(Effect, Hit6.point, Quaternion.identity);
                            if (Hit6.transform.GetComponent<BOTS_II>())
                            {
                                BOTS_II Bot2 = Hit6.transform.GetComponent<BOTS_II>();
                                Bot2.URN(20);
                                if (Bot2.health <= 0)
                                    script2.KILL_EFFECT();
                                script2.HIT();
                            }
                        }
                        #endregion

                        #region

                        RaycastHit Hit7;
                        Ray ray7 = MainCam.ScreenPointToRay(Pricel.position + new Vector3(0, 0, 0));
                        if (Physics.Raycast(ray7, out Hit7, 100))
                        {
                            Instantiate(Effect, Hit7.point, Quaternion.identity);
                            if (Hit7.transform.GetComponent<BOTS_II>())
                            {
                                BOTS_II Bot2 = Hit7.transform.GetComponent<BOTS_II>();
                                Bot2.URN(20);
                                if (Bot2.health <= 0)
                                    script2.KILL_EFFECT();
                                script2.HIT();
                            }
                        }
                        #endregion

                        #region

                        RaycastHit Hit8;
                        Ray ray8 = MainCam.ScreenPointToRay(Pricel.position + new Vector3(-45, -45, 0));
                        if (Physics.Raycast(ray8, out Hit8, 100))
                        {
                            Instantiate(Effect, Hit8.point, Quaternion.identity);
                            if (Hit8.transform.GetComponent<BOTS_II>())
                            {
                                BOTS_II Bot2 = Hit8.transform.GetComponent<BOTS_II>();
                                Bot2.URN(20);
                                if (Bot2.health <= 0)
                                    script2.KILL_EFFECT();
                                script2.HIT();
                            }
                        }
                        #endregion

                        #region

                        RaycastHit Hit9;
                        Ray ray9 = MainCam.ScreenPointToRay(Pricel.position + new Vector3(-45, 45, 0));
                        if (Physics.Raycast(ray9, out Hit9, 100))
                        {
                            Instantiate(Effect, Hit9.point, Quaternion.identity);
                            if (Hit9.transform.GetComponent<BOTS_II>())
                            {
                                BOTS_II Bot2 = Hit9.transform.GetComponent<BOTS_II>();
                                Bot2.URN(20);
                                if (Bot2.health <= 0)
                                    script2.KILL_EFFECT();
                                script2.HIT();
                            }
                        }
                        #endregion

                        #region

                        RaycastHit Hit10;
                        Ray ray10 = MainCam.ScreenPointToRay(Pricel.position + new Vector3(45, -45, 0));
                        if (Physics.Raycast(ray10, out Hit10, 100))
                        {
                            Instantiate(Effect, Hit10.point, Quaternion.identity);
                            if (Hit10.transform.GetComponent<BOTS_II>())
                            {
                                BOTS_II Bot2 = Hit10.transform.GetComponent<BOTS_II>();
                                Bot2.URN(20);
                                if (Bot2.health <= 0)
                                    script2.KILL_EFFECT();
                                script2.HIT();
                            }
                        }
                        #endregion

                        #region

                        RaycastHit Hit11;
                        Ray ray11 = MainCam.ScreenPointToRay(Pricel.position + new Vector3(45, 45, 0));
                        if (Physics.Raycast(ray11, out Hit11, 100))
                        {
                            Instantiate(Effect, Hit11.point, Quaternion.identity);
                            if (Hit11.transform.GetComponent<BOTS_II>())
                            {
                                BOTS_II Bot2 = Hit11.transform.GetComponent<BOTS_II>();
                                Bot2.URN(20);
                                if (Bot2.health <= 0)
                                    script2.KILL_EFFECT();
                                script2.HIT();
                            }
                        }
                        #endregion
                    }
                    }

                // The machine gun only plays its particles here; it deals no damage or sound in
                // this method.
                if (T == 1) //Пулемет
                {
                    PS.Play(true);
                }

                if (T == 2) //Снайперская
                {
                    // The sniper subtracts 100 health directly and plays the hit sound before the
                    // kill check, so a killing shot plays both sounds.
                    if (Hit.transform.GetComponent<BOTS_II>())
                    {

                        BOTS_II Bot2 = Hit.transform.GetComponent<BOTS_II>();
                        Bot2.health = Bot2.health - 100;


                        script2.HIT();


                        if (Bot2.health <= 0)
                            script2.KILL_EFFECT();

                    }


                    PS.Play(true);
                    Shoot_Sound.PlayOneShot(CLP[2]);
                    Instantiate(Effect, Hit.point, Quaternion.identity);

                }

                // The automatic rifle deals 15 per hit. Example: a bot with 100 health is at 10
                // after six hits and dies on the seventh, at -5.
                if (T == 3)//автомат
                {
                    if (Hit.transform.GetComponent<BOTS_II>())
                    {
                        BOTS_II Bot2 = Hit.transform.GetComponent<BOTS_II>();



                        Bot2.health -= 15;

                        if (Bot2.health <= 0)
                            script2.KILL_EFFECT();

                        script2.HIT();

                    }


                    PS.Play(true);
                    Shoot_Sound.PlayOneShot(CLP[3]);
                    Instantiate(Effect, Hit.point, Quaternion.identity);

                }


                // Magic casts a second ray of range 100 along the same spread and only places an
                // effect, with no damage.
                if (T == 4)//магический
                {

                        #region


                        RaycastHit Hit2;
                        Ray ray2 = MainCam.ScreenPointToRay(Pricel.position + HIT_P);
                        if (Physics.Raycast(ray2, out Hit2, 100))
                        {
                            Instantiate(Effect, Hit2.point, Quaternion.identity);
                        }



                        #endregion
                    }
                }
        }



    }


    /// <summary>
    /// Runs on the server; NetworkServer.Spawn replicates the new bullet to the connected clients.
    /// </summary>
    [Command]
    public void CmdST_MULTIPLAYER(Vector3 pos, Quaternion rot)
    {
        GameObject bullet = Instantiate(Bullet, pos, rot);
        NetworkServer.Spawn(bullet);
    }

    /// <summary>
    /// Server-side receiver registered in the static constructor; it reads the arguments in the
    /// order CallCmdST_MULTIPLAYER writes them.
    /// </summary>
    protected static void InvokeCmdCmdST_MULTIPLAYER(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdST_MULTIPLAYER called on client.");
            return;
        }
        ((Online_Pers)obj).CmdST_MULTIPLAYER(reader.ReadVector3(), reader.ReadQuaternion());
    }

    /// <summary>
    /// On a host, the command runs directly. A pure client serializes the call into a command
    /// message for the server instead.
    /// </summary>
    public void CallCmdST_MULTIPLAYER(Vector3 pos, Quaternion rot)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdST_MULTIPLAYER called on server.");
            return;
        }
        if (isServer)
        {
            CmdST_MULTIPLAYER(pos, rot);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        // Hash, netId, then arguments; this order must match what InvokeCmdCmdST_MULTIPLAYER reads.
        networkWriter.WritePackedUInt32((uint)kCmdCmdST_MULTIPLAYER);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(pos);
        networkWriter.Write(rot);
        // Sends on channel 0.
        SendCommandInternal(networkWriter, 0, "CmdST_MULTIPLAYER");
    }

    /// <summary>
    /// Registers the receiver under the command hash before any instance can send, so the server
    /// can route incoming messages to InvokeCmdCmdST_MULTIPLAYER.
    /// </summary>
    static Online_Pers()
    {
        RegisterCommandDelegate(typeof(Online_Pers), kCmdCmdST_MULTIPLAYER, InvokeCmdCmdST_MULTIPLAYER);
        NetworkCRC.RegisterBehaviour("Online_Pers", 0);
    }

    /// <summary>
    /// Identifies this command on both sides; the sender and the receiver must use the same value.
    /// </summary>
    private static int kCmdCmdST_MULTIPLAYER = 1307466893;

    public void LS()
    {
    }

    public GameObject Effect;
    /// <summary>
    /// While true, Shoot is ignored; SetPers clears it.
    /// </summary>
    public bool Down;

    public AudioSource Shoot_Sound;
    /// <summary>
    /// Shoot and SetGun index clips 0, 2, 3, 7 and 8; POOLS has its own array.
    /// </summary>
    public AudioClip[] CLP;

    public ParticleSystem PS;
    public ParticleSystem PS2;

    /// <summary>
    /// Pixel spread of the current shot, reused by the magic weapon's second ray.
    /// </summary>
    Vector3 HIT_P;


    public bool OnServer;

    public GameObject JatButton;

    public Avatar Clone;
    public Avatar KitFisto;

    public GameObject KF;

    public GameObject CLONES_MODELS;
    public GameObject CLONES_MODELS2;
    public GameObject CLONES_MODELS3;
    public GameObject CLONES_MODELS4;
}
