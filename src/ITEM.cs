/*
 * Menu logic for choosing one of three cars, switching between the car and track screens, and
 * spawning the chosen car. Uslovia shows the matching preview, records the choice in Id_car and
 * saves it to PlayerPrefs under "spawnInfo". spawn later instantiates the car for that Id_car at
 * the world origin, guarded by Spawnod being active.
 */
using UnityEngine;

public partial class ITEM : MonoBehaviour
{
    Vector3 spawnLocation;
    public GameObject Car1;
    public GameObject Car2;
    public GameObject Car3;
    public GameObject C1;
    public GameObject C2;
    public GameObject C3;
    public GameObject Spawnod;
    public int Id_car;
    public Camera one;
    public Camera two;
    public GameObject ChooseCar;
    public GameObject ChooseTrass;
    public GameObject TopMenu;
    public GameObject loadscreen1;
    /// <summary>
    /// Unity creates MonoBehaviours itself; this constructor only sets the spawn point to the
    /// origin.
    /// </summary>
    public ITEM(){
    spawnLocation = new Vector3(0f, 0, 0f);
    }
    /// <summary>
    /// Values outside 0..2 change no preview but still save the current Id_car.
    /// </summary>
    public void Uslovia(int usl){
        if (usl == 0)
        {
            C1.SetActive(true);
            C2.SetActive(false);
            C3.SetActive(false);
            Id_car = 0;
        }
        if(usl == 1)
        {
            C1.SetActive(false);
            C2.SetActive(true);
            C3.SetActive(false);
            Id_car = 1;
        }
        if (usl == 2)
        {
            C1.SetActive(false);
            C2.SetActive(false);
            C3.SetActive(true);
            Id_car = 2;
        }
        PlayerPrefs.SetInt ("spawnInfo", Id_car);
    }
    /// <summary>
    /// 0 moves to the track screen with camera two, 1 returns to the car screen with camera one,
    /// and 2 only shows the loading screen.
    /// </summary>
    public void ofcartotrass(int oct)
    {
        if (oct == 0)
        {
            one.gameObject.SetActive(false);
            two.gameObject.SetActive(true);
            ChooseCar.SetActive(false);
            ChooseTrass.SetActive(true);
            TopMenu.SetActive(false);

        }
        if(oct == 1)
        {
            one.gameObject.SetActive(true);
            two.gameObject.SetActive(false);
            ChooseCar.SetActive(true);
            ChooseTrass.SetActive(false);
            TopMenu.SetActive(true);
        }
        if(oct == 2)
        {
            loadscreen1.SetActive(true);
        }
    }
    public void spawn()
    {
        // Spawnod acts as a one-shot switch: it is hidden after the first spawn, so later calls do
        // nothing until it is active again.
        if (Spawnod.active == true)
        {
            if (Id_car == 0)
            {
                Instantiate(Car1, spawnLocation, Quaternion.identity);
            }
            if (Id_car == 1)
            {
                Instantiate(Car2, spawnLocation, Quaternion.identity);
            }
            if (Id_car == 2)
            {
                Instantiate(Car3, spawnLocation, Quaternion.identity);
            }
            Spawnod.SetActive(false);
        }
        else
        {
        }
    }

}
