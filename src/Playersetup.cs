/*
 * On spawn, refreshes the TextsLook list and then splits by ownership. The local player gets its
 * input and camera enabled. Remote copies lose their input, cameras, the found TextsLook, and the
 * WeaponConfiguration components found under them, and their Offline_Pers is switched to
 * Multiplayer.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Playersetup : NetworkBehaviour
{
    public GameObject Input;
    public GameObject Cam;
    public Offline_Pers script;
    public GameObject Cam_Of_Death;
    public bool IsLocal;

    // Start is called before the first frame update
    void Start()
    {
        TextsLook text = FindObjectOfType<TextsLook>();
        text.UpdateTexts();

        if (isLocalPlayer)
        {
            IsLocal = true;
            Input.SetActive(true);
            Cam.SetActive(true);
        }
        else
        {
            IsLocal = false;
            script.Multiplayer = true;
            Destroy(Input);
            Destroy(Cam);
            Destroy(Cam_Of_Death);
            // text came from a scene-wide search, so the TextsLook destroyed here need not belong
            // to this player.
            Destroy(text);
            WeaponConfiguration[] Weapons = GetComponentsInChildren<WeaponConfiguration>();
            for (int i=0; i < Weapons.Length; i++)
            {
                Destroy(Weapons[i]);
            }
            
           
           
        }

        
    }
    void UNetVersion() { }
    /// <summary>
    /// There are no synced fields, so nothing is written.
    /// </summary>
    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        return false;
    }
    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
    }
}
