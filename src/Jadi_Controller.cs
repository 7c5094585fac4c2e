/*
 * Moves a character with a CharacterController from an on-screen stick and runs its arm animations
 * and a light-sword on/off cycle. MovePlayer runs each Update: it reads the stick's local position
 * scaled by 1/11, rebuilds MoveDerecton on the ground, overrides it while flying, and adds gravity
 * unless a jump is under way. Jump, JumpBN, ON, activate and ATTACK set animator parameters and
 * the HendsPos target, and LateUpdate eases the hand parameters toward that target. Damage tests a
 * single Target by distance and facing.
 */
using UnityEngine;
using UnityEngine.UI;


public partial class Jadi_Controller : MonoBehaviour
{
    public Vector3 MoveDerecton = Vector3.zero;
    Animator anim_RUKI;
    public Animator anim_LAZER;
    public LineRenderer LaserOfLightsiber;
    public GameObject LightSiber;
    public AudioClip[] clips;
    AudioSource aud;
    public Text Button_Text;
    public CharacterController charControl;
    public bool isgound;
    public float Speed = 6f;
    public float JumpForce = 8.0f;
    public float Gravity = 20.0f;
    Transform Player;
    public Transform STICK;
    float X;
    float Y;
    public Transform Target;
    public Transform Navodka;
    public float raznica;
    public StairDismount ScriptTarget;
    public GameObject JumpButton;
    public bool OnJump;
      public bool FLY;
    public MeshRenderer LightsiberTrail;
    Vector2 HendsPos;
    // Start is called before the first frame update
    void Start()
    {
        Player = transform;
        anim_RUKI = GetComponent<Animator>();
        Button_Text.text = "ВКЛЮЧИТЬ";
        
            aud = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Grounded state comes from the previous Move call and decides whether MovePlayer takes
        // stick input this frame.
        isgound = charControl.isGrounded;
        anim_RUKI.SetBool("OnGround", isgound);
        MovePlayer();
        
    }
    void LateUpdate() {
        anim_RUKI.SetBool("OnGround", isgound);
        // Eases HX and HY toward HendsPos at deltaTime * 5 per frame; e.g. from 0 toward -1 at 60
        // fps the first step reaches about -0.083.
        anim_RUKI.SetFloat("HX", Mathf.Lerp(anim_RUKI.GetFloat("HX"), HendsPos.x, Time.deltaTime *5));
        anim_RUKI.SetFloat("HY", Mathf.Lerp(anim_RUKI.GetFloat("HY"), HendsPos.y, Time.deltaTime *5));

    }
        public void JumpBN(){
            anim_RUKI.SetTrigger("jumpoff");
            JumpButton.SetActive(true);
           // Hands rest at (0,0) while the sword is off and at (0,-1) while it is on.
           if (!anim_RUKI.GetBool("ON"))
            {
                HendsPos.x = 0;
                HendsPos.y = 0;
            }
            else
            {
                HendsPos.x = 0;
                HendsPos.y = -1;
            }
           if (anim_RUKI.GetBool ("ON")) {
            }
        }
        public void JumpOFF(){
            OnJump = false;
        }

    /// <summary>
    /// 0 jumps; any other value starts flying, and 3 clears the fly flags again right away, so only
    /// the fly animation is played.
    /// </summary>
    public void Jump(int i)
    {
        if (i == 0)
        {
            OnJump = true;
            JumpButton.SetActive(false);
            anim_RUKI.Play("jump");
            // Horizontal speed is the animator's X and Y times 11 and vertical speed is JumpForce.
            // While OnJump stays true MovePlayer adds no gravity, so once airborne the character
            // keeps this velocity until JumpOFF clears OnJump.
            MoveDerecton = new Vector3(anim_RUKI.GetFloat("X") * 11, JumpForce, anim_RUKI.GetFloat("Y") * 11);
            MoveDerecton = Player.TransformDirection(MoveDerecton);
            charControl.Move(MoveDerecton * Time.deltaTime);
            // Keeps the stick values from the moment of the jump in LX and LY.
            anim_RUKI.SetFloat("LX", anim_RUKI.GetFloat("X"));
            anim_RUKI.SetFloat("LY", anim_RUKI.GetFloat("Y"));
            if (anim_RUKI.GetBool("ON"))
            {
                
                
            }
        }
        else {
            HendsPos.x = 0;
            HendsPos.y = 1;
            FLY = true;
            anim_RUKI.SetBool("fly", true);
            anim_RUKI.Play("fly");
            if (i == 3)
            {
                FLY = false;
                anim_RUKI.SetBool("fly", false);
            }
        }
    }

    /// <summary>
    /// Toggles the sword state held in the animator bool "ON", sets the hand pose and button text,
    /// then activate plays the matching sound.
    /// </summary>
    public void ON()
    {
        JumpButton.SetActive(false);
        if (!anim_RUKI.GetBool("ON"))
        {

            HendsPos.x = 0;
            HendsPos.y = -1;
            if (!OnJump & !FLY)
            {
            }
            anim_RUKI.SetBool("ON", true);
            Button_Text.text = "ВЫКЛЮЧИТЬ";
        }
        else
        {
            HendsPos.x = 0;
            HendsPos.y = 0;
            LightsiberTrail.enabled = false;
            JumpButton.SetActive(false);
            anim_RUKI.SetBool("ON", false);
            Button_Text.text = "ВКЛЮЧИТЬ";
        }
        activate();
    }
    public void hendsoff() {
    }
    public void activate()
    {
        // Reads "ON" after ON has changed it, so clips[0] plays on switching on and clips[1] on
        // switching off.
        if (anim_RUKI.GetBool("ON"))
        {
            JumpButton.SetActive(true);
            anim_LAZER.SetBool("ON", true);
            aud.PlayOneShot(clips[0]);
        }
        else
        {
            JumpButton.SetActive(true);
            anim_LAZER.SetBool("ON", false);
            aud.PlayOneShot(clips[1]);
        }
    }
    /// <summary>
    /// 1 shows LightSiber; any other value hides it.
    /// </summary>
    public void mech(int i) {
        if (i == 1)
        {
            LightSiber.SetActive(true);
        }
        else
        {
            LightSiber.SetActive(false);
        }
    }
    public void ATTACK(int i)
    {
        anim_RUKI.SetInteger("kill", i);
    }

    public void Damage()
    {
        // Navodka is placed on Target facing this object horizontally, so an angle over 145
        // degrees means this object faces the target within about 35 degrees. A hit needs that
        // angle and a distance under 3.
        float distans = Vector3.Distance(transform.position, Target.position);
        if (distans < 3f)
        {
            Navodka.transform.position = Target.position;
            Navodka.LookAt(new Vector3(transform.position.x, Navodka.position.y, transform.position.z));
            raznica = Quaternion.Angle(Navodka.rotation, transform.rotation);
            if (raznica > 145)
            {
                ScriptTarget.DEY(3);
            }
        }
    }

    private void MovePlayer() {
        // A stick offset of 11 local units maps to 1; e.g. localPosition.x 5.5 gives X 0.5.
        X = (STICK.localPosition.x/11);
        Y = (STICK.localPosition.y/11);

        
    // On the ground the move is rebuilt from the stick at Speed each frame, which also zeroes the
    // vertical part.
    if(isgound == true) {

        MoveDerecton.Set(X, 0f, Y);
        MoveDerecton = Player.TransformDirection(MoveDerecton);
        MoveDerecton *= Speed;

    }
    if(FLY == true) {
        // Flying replaces the move with stick input plus 20 upward, turned to world space but not
        // scaled by Speed.
        MoveDerecton.Set(X, 20, Y);
        MoveDerecton = Player.TransformDirection(MoveDerecton);

    }
    
    // Gravity accumulates in y while airborne and not jumping; on the ground only one frame's
    // worth is left, which keeps the controller pressed down.
    if(OnJump == false) {
        MoveDerecton.y -= Gravity * Time.deltaTime;
    }
    
        // Multiplied by deltaTime, so MoveDerecton acts as a per-second velocity.
        charControl.Move(MoveDerecton * Time.deltaTime);

    }

}
