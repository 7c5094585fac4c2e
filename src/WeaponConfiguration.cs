/*
 * Drives one firearm. It fires single shots or timed bursts by raycasting from a crosshair point
 * through the main camera, then either spawns a bullet locally or hands the hit point to a
 * multiplayer shooter. It also tracks clip and reserve rounds shown on a text label. Start splits
 * the configured total into a full clip and a reserve, and caches the camera, the muzzle (first
 * child) and the particle effect, so Shoot, AllBulletsShoot and SetGunInGame depend on it having
 * run. Reload moves rounds from the reserve into the clip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class WeaponConfiguration : MonoBehaviour
{
    public bool Multiplauer;
    public int Номер_анимации_стрельбы;
    public float Скорострельность;
    public int Максимальное_Количество_Зарядов_в_обойме;
    public int Количество_Зарядов_в_обойме;
    public int Всего_Зарядов;
    public int Количество_Перегрева;
    public bool Основное;
    public bool Второстепенное;
    public bool Дополнительное;
    public int Урон;
    public AudioClip ЗвукВыстрела;
    public bool shoot;
    public float Предстартовый_Запуск;
    public float ShootTime;
    public Transform Pricel2;
    Camera Cam;
    public Transform Bullet;
    Transform ShootPoint;
    public bool Стрельба_по_Анимации;

    public Text ВизЗаряды;
    public int Количество_Выстрелов_Очередью;
    public float Промежуток_Между_выстрелами_Очередью;

    public float Разброс;

    public string MineFriendTeg;

    public ParticleSystem Effect;

    public float Вес;

    public AudioClip StartSound;
    public AudioClip EndSound;

    public MultiplayerShoot Online_Shoot;

    void Start () {
        Debug.Log(Максимальное_Количество_Зарядов_в_обойме + " / " + (Всего_Зарядов - Максимальное_Количество_Зарядов_в_обойме) + " : " + transform.name);
        Количество_Зарядов_в_обойме = Максимальное_Количество_Зарядов_в_обойме;
        // Всего_Зарядов is entered as clip plus reserve, so a total of 90 with a clip of 30 leaves
        // 30 loaded and 60 in reserve.
        Всего_Зарядов = Всего_Зарядов - Максимальное_Количество_Зарядов_в_обойме;
        Cam = Camera.main;
        ShootPoint = transform.GetChild(0);
        Effect = GetComponentInChildren<ParticleSystem>();
    }

    public void SetGunInGame()
    {
        ВизЗаряды.text = Количество_Зарядов_в_обойме + " / " + Всего_Зарядов + " : " + transform.name;
    }

    public void Shoot()
    {
        if (Cam)
        {
            if(Количество_Выстрелов_Очередью == 0)
            { 
                RaycastHit hit;
                // Pricel2's position is read as a screen-space point, and the ray reaches at most
                // 1000 units.
                Ray ray = Cam.ScreenPointToRay(Pricel2.position);
                if (Physics.Raycast(ray, out hit, 1000))
                {
                    // Spread grows with range: x and y are each offset by up to Разброс times the
                    // hit distance, so 0.01 at 50 units gives up to 0.5 units. The z axis is never
                    // offset.
                    ShootPoint.LookAt(hit.point + new Vector3(Random.Range(Разброс * -1f, Разброс) * hit.distance, Random.Range(Разброс * -1f, Разброс) * hit.distance, 0));
                    /// Пуля
                    if (!Multiplauer)
                    {
                        Instantiate(Bullet, ShootPoint.position, ShootPoint.rotation);
                    }
                    else
                    {
                        Online_Shoot.Shoot(hit.point);
                        
                    }
                    Effect.Play();
                }
                Effect.Play();
                // A round is taken whether or not the ray hit anything.
                Количество_Зарядов_в_обойме -= 1;
                ВизЗаряды.text = Количество_Зарядов_в_обойме + " / " + Всего_Зарядов + " : " + transform.name;
            }
            else
            {
                // The whole burst costs one round from the clip, and the coroutine fires
                // Количество_Выстрелов_Очередью shots on its own timing.
                StartCoroutine(AllBulletsShoot());
                Количество_Зарядов_в_обойме -= 1;
                ВизЗаряды.text = Количество_Зарядов_в_обойме + " / " + Всего_Зарядов + " : " + transform.name;
            }
        }
    }
    public IEnumerator AllBulletsShoot()
    {
        for (int i = 0; i < Количество_Выстрелов_Очередью; i++)
        {
            Ray ray = Cam.ScreenPointToRay(Pricel2.position);

            if (Physics.Raycast(ray, out RaycastHit hit, 1000))
            {
                ShootPoint.LookAt(hit.point + new Vector3(Random.Range(Разброс * -1f, Разброс) * hit.distance, Random.Range(Разброс * -1f, Разброс) * hit.distance, 0));
                if (!Multiplauer)
                {
                    Instantiate(Bullet, ShootPoint.position, ShootPoint.rotation);
                }
                else
                {
                    Online_Shoot.Shoot(hit.point);
                }
                Effect.Play();
            }
            // The wait also follows the last shot, so the coroutine ends one interval after the
            // final round.
            yield return new WaitForSeconds(Промежуток_Между_выстрелами_Очередью);
        }
        yield break;
    }

    /// <summary>
    /// A reserve that covers the missing rounds tops the clip up to its maximum; a short reserve
    /// moves every remaining round into the clip, e.g. 12 left and an empty clip give a clip of 12
    /// and a reserve of 0.
    /// </summary>
    public void Reload()
    {
        // Equality takes this branch: a clip of 30 holding 10 needs 20, and a reserve of exactly
        // 20 fills the clip and leaves 0.
        if (Всего_Зарядов >= Максимальное_Количество_Зарядов_в_обойме - Количество_Зарядов_в_обойме)
        {
            Всего_Зарядов = Всего_Зарядов - (Максимальное_Количество_Зарядов_в_обойме - Количество_Зарядов_в_обойме);
            Количество_Зарядов_в_обойме = Максимальное_Количество_Зарядов_в_обойме;
        }
        else if (Всего_Зарядов <= Максимальное_Количество_Зарядов_в_обойме - Количество_Зарядов_в_обойме)
        {
            Количество_Зарядов_в_обойме += Всего_Зарядов;
            Всего_Зарядов = 0;
        }
        ВизЗаряды.text = Количество_Зарядов_в_обойме + " / " + Всего_Зарядов + " : " + transform.name;
    }
}
