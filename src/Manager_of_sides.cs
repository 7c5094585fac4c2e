/*
 * Applies a one-time side choice. SetTeam keeps the chosen team object and destroys the other,
 * raises two of its animator layers to full weight and shows the opposing side's helper objects.
 * It then enables Settings and destroys this manager.
 */
using UnityEngine;

public class Manager_of_sides : MonoBehaviour {

    public GameObject Droids_Team;
    public GameObject Clones_Team;
    public SettingsInGame Settings;
    public GameObject[] DroidsHelp;
    public GameObject[] ClonesHelp;

    public void SetTeam(int Team)
    {
        // A value of 0 picks clones (layers 1 and 3); any other value picks droids (layers 4 and
        // 6).
        if (Team == 0)
        {
            Clones_Team.SetActive(true);
            Destroy(Droids_Team);
            Animator anim = Clones_Team.GetComponent<Animator>();
            anim.SetLayerWeight(1, 1);
            anim.SetLayerWeight(3, 1);
            for (int i = 0; i < DroidsHelp.Length; i++)
            {
                DroidsHelp[i].SetActive(true);
            }
            
        }
        else
        {
            Droids_Team.SetActive(true);
            Destroy(Clones_Team);
            Animator anim = Droids_Team.GetComponent<Animator>();
            anim.SetLayerWeight(4, 1);
            anim.SetLayerWeight(6, 1);
            for (int i = 0; i < ClonesHelp.Length; i++)
            {
                ClonesHelp[i].SetActive(true);
            }
        }

        Settings.enabled = true;
        Destroy(gameObject);
    }
}
