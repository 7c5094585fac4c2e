/*
 * Keeps reusable objects per tag. Start creates each Pool's count copies, inactive, in a queue.
 * GetBulletFromPool activates the front copy, places it and puts it back at the end. The queue
 * works as a ring, so when every copy is in use the oldest one is moved to the new spot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class bullet_pool : MonoBehaviour
{
    public static bullet_pool Instance;

    [Serializable]
    public class Pool
    {
        public string tag;
        public GameObject bullet;
        public int count;
    }

    public Dictionary<string, Queue<GameObject>> poolDictionary;

    public List<Pool> pools;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // The dictionary is built here, so a GetBulletFromPool call before Start finds it null.
        // Duplicate tags make Add throw, and a tag with count 0 has an empty queue whose Dequeue
        // throws.
        poolDictionary = new Dictionary<string, Queue<GameObject>>();
        foreach (Pool pool in pools)
        {
            Queue<GameObject> objectPool = new Queue<GameObject>();
            for (int i = 0; i < pool.count; i++)
            {
                GameObject obj = Instantiate(pool.bullet);
                obj.SetActive(false);
                objectPool.Enqueue(obj);
            }
            poolDictionary.Add(pool.tag, objectPool);
        }
    }
    public GameObject GetBulletFromPool(string tag, Vector3 pos, Quaternion rot)
    {
        if (!poolDictionary.ContainsKey(tag)) return null;
        GameObject objectToSpawn = poolDictionary[tag].Dequeue();

        objectToSpawn.SetActive(true);

        objectToSpawn.transform.position = pos;
        objectToSpawn.transform.rotation = rot;

        poolDictionary[tag].Enqueue(objectToSpawn);
        return objectToSpawn;
    }

}
