/*
 * Pulls a follow camera in toward the player when something on the mask layers blocks the line
 * behind the player. A coroutine started in Start calls MoveCamera updateRate times a second. Each
 * call casts a ray backward and eases the camera's local Z toward the hit or toward the full
 * distance.
 */
using System.Collections;
using UnityEngine;

public class checkObstacleUPD :
MonoBehaviour
{

 
    Transform player;
 

    [Space(20)]
    [Tooltip("Какие слои считать препятствием")]
    public LayerMask mask;
    IEnumerator checker;
 


    [Header("Дистанция от камеры до игрока:")]
    [Tooltip("На каком расстоянии будет находится камера если нет препятствий")]
    public float maxDistanceToPlayer =
      10f;
    [Tooltip("На какое расстояние камера может приблизиться к игроку")]
    public float minDistanceToPlayer =
      1f;
 
    [Header("Дистанция от камеры до препятствия:")]
    [Tooltip("На каком расстоянии от препятствия будет останавливаться камера")]
    [Range(0f, 5f)]
    public float stopDistance =
      1f;
 
    [Range(24, 120)]
    [Header("Обновлений камеры в секунду:")]
    public float updateRate =
      30f;
 
    [Range(5f, 100f)]
    [Header("Скорость движение камеры:")]
    public float speed =
      10f;

    void Start()
    {
        if (player == null)
        {
            // The player is this object's root transform, since nothing in this class assigns it.
            player = gameObject.transform.root;
        }
        checker = Check();
        StartCoroutine(checker);
    }

    IEnumerator Check()
    {
        while (true)
        {
            MoveCamera();
            yield return new WaitForSeconds(1f / updateRate);
        }
    }
    void MoveCamera()
    {
        RaycastHit hit;
        Vector3 playerPos = player.transform.position;
        // Starts the ray minDistanceToPlayer behind the player, along the camera's back direction.
        playerPos += transform.TransformDirection(Vector3.back) * minDistanceToPlayer;
        bool cast = Physics.Raycast(playerPos,
          transform.TransformDirection(Vector3.back),
          out hit,
          maxDistanceToPlayer + stopDistance,
          mask);
        if (cast)
        {
            // Hit distance is measured from the shifted ray start; with stopDistance 1 and a hit
            // at 5, the target local Z is -4.
            float distance = hit.distance - stopDistance;
            Vector3 newPos = transform.localPosition;
            newPos[2] = -distance;
            // The step uses frame time, not the 1/updateRate interval: at deltaTime 0.016 and
            // speed 10, it covers 16% of the gap per call.
            transform.localPosition = Vector3.Lerp(transform.localPosition, newPos, Time.deltaTime * speed);
        }
        else
        {
            Vector3 newPos = transform.localPosition;
            newPos[2] = -maxDistanceToPlayer;
            transform.localPosition = Vector3.Lerp(transform.localPosition, newPos, Time.deltaTime * speed);
        }
    }
}
