/*
 * Plays camera shake animations only when the saved camera-shake setting equals 1. The setting is
 * read once in Awake, so this instance does not see later changes.
 */
using UnityEngine;

public class CameraShackerHalper : MonoBehaviour
{
    public Animator anim;
    public int shackeON;
    private SettingsInGame Settings;

    private void Awake()
    {
        Settings = FindObjectOfType<SettingsInGame>();
        shackeON = Settings.sv.тряска_камеры;
    }
    void Start()
    {
        
    }

    public void ShackeAnim()
    {
        if(shackeON == 1)
            anim.Play("fps");
    }

    public void shoot()
    {
        if (shackeON == 1)
            anim.Play("shoot");
    }
}
