/*
 * Moves a CharacterController every frame from the local offset of an on-screen STICK transform,
 * relative to the player's facing, with a constant downward pull.
 */
using UnityEngine;

public partial class PlayerController : MonoBehaviour
{
    public Vector3 MoveDerecton = Vector3.zero;
    Toush_Ship script;
    public CharacterController charControl;
    public bool isgound;
    public float Speed = 6.0f;
    public float JumpForce = 8.0f;
    public float Gravity = 20.0f;
    private Transform Player;
    public Transform STICK;
    private float X;
    private float Y;
    private int CHISLO;
    public Animation ANIMATION;    

    public PlayerController()
    {
        MoveDerecton = Vector3.zero;
    }

    void Start()
    {
        Player = transform;
    }

    // Update is called once per frame
    void Update()
    {
        isgound = charControl.isGrounded;
        MovePlayer();
    }

    void MovePlayer()
    {
        // An offset of 11 gives full input 1. For example, x = 5.5 gives 0.5, and Speed 6 turns
        // that into 3 units per second sideways.
        X = (STICK.localPosition.x / 11);
        Y = (STICK.localPosition.y / 11);
        MoveDerecton = new Vector3(X, 0, Y);
        MoveDerecton = Player.TransformDirection(MoveDerecton);
        MoveDerecton *= Speed;
        // MoveDerecton is rebuilt each call, so gravity never accumulates. With Gravity 20 at 60
        // fps, y is about -0.33, and Move scales it by deltaTime again.
        MoveDerecton.y -= Gravity * Time.deltaTime;
        charControl.Move(MoveDerecton * Time.deltaTime);

        
    }
   public void PLAY()
    {
        ANIMATION.Play();
    }
}
