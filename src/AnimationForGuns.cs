/*
 * Handles weapon animation events: event 1 starts the gun's reload, and any other value clears the
 * "перезарядка" flag, then resumes the shoot state if Script.shootActive is set.
 */
using UnityEngine;

public class AnimationForGuns : MonoBehaviour
{
    public Offline_Pers Script;
    private Animator ANIM;
    public WeaponConfiguration UsetGun;

    // Start is called before the first frame update
    void Start()
    {
        ANIM = GetComponent<Animator>();
    }
    public void Event(int i)
    {


        if (i == 1)
        {
            UsetGun.Reload();        
        }
        else
        {
            ANIM.SetBool("перезарядка", false);
            if (Script.shootActive) ANIM.SetBool("shoot", true);         
        }
        
       
    }

}
