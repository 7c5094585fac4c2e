/*
 * Moves a CharacterController from an on-screen stick every frame. Direction and speed update only
 * while grounded, and gravity builds up the vertical speed each frame. JP sets an upward speed
 * directly.
 */
using UnityEngine;

public class PlayerControllerCHAR : MonoBehaviour
{
    private CharacterController charControl;
    public bool isgound;
    public float Speed=6f;
    public float JumpForce=8f;
    public float Gravity = 20.0f;
    private Transform Player;
    public Transform STICK;
    float X;
    float Y;


    void Start()
    {
        Player = transform;
        charControl = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {

        isgound = charControl.isGrounded;
        MovePlayer();
    }


    Vector3 MoveDerecton = Vector3.zero;


    void MovePlayer()
    {
        // Scales the stick offset so that 11 local units map to a full input of 1.
        X = STICK.localPosition.x / 11;
        Y = STICK.localPosition.y / 11;

        // Airborne frames keep the last horizontal velocity, which preserves momentum during a
        // jump.
        if (isgound == true)
        {
            MoveDerecton = new Vector3(X, 0, Y);

            MoveDerecton = Player.TransformDirection(MoveDerecton);
            MoveDerecton *= Speed;
        }

        MoveDerecton.y -= Gravity * Time.deltaTime;

        charControl.Move(MoveDerecton * Time.deltaTime);
    }

    /// <summary>
    /// Sets the jump speed whether the controller is grounded or not.
    /// </summary>
    public void JP()
    { MoveDerecton.y = JumpForce;charControl.Move(MoveDerecton * Time.deltaTime); }
}
