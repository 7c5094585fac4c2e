/*
 * Drives a body with a CharacterController by local velocity (X, 0, Y) times Speed, plus a small
 * gravity term. Three raycasts, from start1, the body and start3, place marker transforms and
 * store their distances in dist[1..3], so dist must hold at least 4 entries. These distances drive
 * a sidestep (X = ±3) when a side gets close and a turning mode (ExtrimDrive) when the front is
 * within 15. After leaving that mode, a random spinning phase (WANT) can begin. With GO set,
 * UKAZATEL points at FINISH and the body steers after it.
 */
using UnityEngine;
using UnityEngine.AI;

public partial class BOTS_III : MonoBehaviour
{
    public Vector3 MoveDerecton = Vector3.zero;
    public CharacterController charControl;

    public float X;
    private float Y;

    public float Last_Y;
    public float Last_X;

    public float Speed;
    public float Gravity;

    public Transform target1;
    public Transform target2;
    public Transform target3;

    public LineRenderer LINEREND;
    public Transform start1;
    public Transform start3;

    public float[] dist;

    public bool ExtrimDrive;
    public bool left;
    public bool right;
    public bool left_MUVE;
    public bool right_MUVE;

    public Transform lazer_Scan;

    public bool WANT;

    public Transform FINISH;
    public bool GO;
    public Transform UKAZATEL;
    public float CHANCE_Timer;
    public float TimeRemove;
    private int TimeTactic;
    private float angle;
    public float Y_UKAZ;
    void Start()
    {
        Y = Last_Y;
        X = Last_X;

    }
    void Update()
    {
        // MoveDerecton is rebuilt every frame, so the gravity term does not build up over time.
        // With Speed 3 and Y 1, the body advances 3 units per second.
        MoveDerecton = new Vector3(X, 0, Y);
        MoveDerecton = transform.TransformDirection(MoveDerecton);
        MoveDerecton *= Speed;
        MoveDerecton.y -= Gravity * Time.deltaTime;
        charControl.Move(MoveDerecton * Time.deltaTime);


        LINEREND.SetPosition(0, LINEREND.transform.localPosition);
        // Integer Random.Range(-10, 10) gives a sideways jitter of -10 to 9.
        LINEREND.SetPosition(1, LINEREND.transform.localPosition + new Vector3(Random.Range(-10, 10), 0, dist[2]));

        if (left_MUVE || right_MUVE)
        {
            if (ExtrimDrive)
            {
                LINEREND.SetColors(Color.red, Color.red);
            }
        }

        // All three distances under 4 means the body is boxed in. After more than 3 s it flips the
        // sidestep direction. A left-to-right flip adds 5 to TimeTactic and sets TimeRemove to -5,
        // so the next flip comes after 8 s.
        if (dist[1] < 4 & dist[2] < 4 & dist[3] < 4)
        {
            TimeRemove += Time.deltaTime;

            if (TimeRemove > 3)
            {
                if (left_MUVE)
                {
                    left_MUVE = false;
                    right_MUVE = true;

                    TimeTactic += 5;
                    TimeRemove = -TimeTactic;
                }
                else
                {
                    right_MUVE = false;
                    left_MUVE = true;
                    TimeRemove = -TimeTactic;
                }
            }
        }
        else if (dist[2] < 3)
        {
            // Only the front is close, so the stuck timers and any sidestep are reset.
            TimeRemove = 0;
            TimeTactic = 0;
            left_MUVE = false;
            right_MUVE = false;
        }


        if (GO)
        {
            UKAZATEL.LookAt(new Vector3(FINISH.position.x, UKAZATEL.position.y, FINISH.position.z));

            if (ExtrimDrive == false)
            {
                // Turns toward the pointer at rate 10 per second unless ExtrimDrive is set.
                transform.rotation = Quaternion.Slerp(transform.rotation, UKAZATEL.rotation, Time.deltaTime * 10);
            }
        }

        // The scan ray's direction combines forward scaled by dist[2] with a sideways offset of
        // -10 to 9, so it sweeps across the area ahead.
        Ray playerRay = new Ray(transform.position, transform.forward * dist[2] + transform.TransformDirection(new Vector3(Random.Range(-10, 10), 0, 0)));
        RaycastHit playerHit;
        if (Physics.Raycast(playerRay, out playerHit, 1000.0f))
        {
            lazer_Scan.position = playerHit.point;
        }

        // The threshold is rerolled between 8 and 14 every frame, so the sidestep ends on the
        // first frame the side distance is at or above the roll.
        if (right_MUVE & dist[1] < Random.Range(8, 15))
        {
            X = 3;
        }
        else if (right_MUVE)
        {
            X = 0;
            LINEREND.SetColors(Color.green, Color.green);
            right_MUVE = false;
        }
        if (left_MUVE & dist[3] < Random.Range(8, 15))
        {
            X = -3;
        }
        else if (left_MUVE)
        {
            X = 0;
            LINEREND.SetColors(Color.green, Color.green);
            left_MUVE = false;
        }


        // Right is checked first, so when both sides are under 8, right_MUVE blocks the left
        // check.
        if (dist[1] < 8 & !right_MUVE & !left_MUVE & !ExtrimDrive)
        {
            right_MUVE = true;
        }
        if (dist[3] < 8 & !left_MUVE & !right_MUVE & !ExtrimDrive)
        {
            left_MUVE = true;
        }

        if (ExtrimDrive & dist[2] < 15 & !GO)
        {                
            if (!left & !right)
            {
                // Random.Range(1, 3) gives 1 or 2, and the chosen side holds until ExtrimDrive
                // ends.
                int i = Random.Range(1, 3);
                if (i == 1)
                {
                    left = true;
                    Debug.Log("LEFT");
                }
                else
                {
                    right = true;
                    Debug.Log("RIGHT");
                }
            }

            if (left == true)
            {
                transform.Rotate(new Vector3(0, -2, 0));
            }
            else
            {
                transform.Rotate(new Vector3(0, 2, 0));
            }

            // The body turns 2 degrees per frame at speed 1 until the front opens past 15.
            Speed = 1;
        }
        else
        {
            if (ExtrimDrive)
            {
                LINEREND.SetColors(Color.green, Color.green);
                Speed = 3;
                left = false;
                right = false;
                ExtrimDrive = false;

                // Random.Range(1, 4) gives 1 to 3, so leaving ExtrimDrive starts WANT one time in
                // three unless GO is set.
                int I = Random.Range(1, 4);
                if (I == 3 & !GO)
                {
                    WANT = true;
                    Debug.Log("I WANT!");
                }
            }
        }

        if (!WANT)
        {
            // Only passes 1 to 3 do any work, and dist[0] is not written. When a ray misses, its
            // marker stays put and the distance is taken from the old spot.
            for (int i = 0; i < 4; i++)
            {
                if (i == 1)
                {
                    Ray playerRay2 = new Ray(start1.position, start1.forward);
                    RaycastHit playerHit2;
                    if (Physics.Raycast(playerRay2, out playerHit2, 1000.0f))
                    {
                        target1.rotation = Quaternion.LookRotation(playerHit2.normal);
                        target1.position = playerHit2.point;
                    }

                    dist[i] = Vector3.Distance(target1.position, transform.position);
                
                }

                if (i == 2)
                {
                    Ray playerRay2 = new Ray(transform.position, transform.forward);
                    RaycastHit playerHit2;
                    if (Physics.Raycast(playerRay2, out playerHit2, 1000.0f))
                    {
                        target2.rotation = Quaternion.LookRotation(playerHit2.normal);
                        target2.position = playerHit2.point;
                    }

                    dist[i] = Vector3.Distance(target2.position, transform.position);
                }

                if (i == 3)
                {
                    Ray playerRay2 = new Ray(start3.position, start3.forward);
                    RaycastHit playerHit2;
                    if (Physics.Raycast(playerRay2, out playerHit2, 1000.0f))
                    {
                        target3.rotation = Quaternion.LookRotation(playerHit2.normal);
                        target3.position = playerHit2.point;
                    }

                    dist[i] = Vector3.Distance(target3.position, transform.position);
                }
            }
        }
        else
        {            
            // Each frame has a 1 in 21 chance to end WANT. Until then the body spins 2 degrees per
            // frame while no raycasts refresh dist.
            int I = Random.Range(1, 22);

            if (I != 5)
            {
                transform.Rotate(new Vector3(0, 2, 0));
            }
            else
            {
                WANT = false;
            }
        }


        // This runs after the ExtrimDrive block, so the mode takes effect on the next frame.
        if (dist[2] < 15 & !GO)
        {
            ExtrimDrive = true;
        }

        if (!ExtrimDrive)
        {
            if (GO)
            {
                // Turns by the sign of the y component of UKAZATEL's local rotation quaternion, 2
                // degrees per frame.
                if (UKAZATEL.localRotation.y < 0)
                {
                    transform.Rotate(new Vector3(0, -2, 0));
                }

                if (UKAZATEL.localRotation.y > 0)
                {
                    transform.Rotate(new Vector3(0, 2, 0));
                }
            }

            if (!GO)
            {
                // Each side that is farther than the front turns the body 2 degrees its way. When
                // both are farther, the two turns cancel out.
                if (dist[1] > dist[2])
                {
                    transform.Rotate(new Vector3(0, -2, 0));
                }

                if (dist[3] > dist[2])
                {
                    transform.Rotate(new Vector3(0, 2, 0));
                }
            }
        }
    }
}
