/*
 * Keeps a queue of Prefab instances for reuse. InstantiateObject dequeues and reactivates a
 * recycled object when one is waiting, and creates a new one only when the queue is empty. Recycle
 * deactivates an object and parks it under this object's transform until it is reused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CacheObjects : MonoBehaviour
{
    public GameObject Prefab { get; set; }

    private Queue<GameObject> _pool;

    public int Count
    {
        get
        {
            return _pool.Count;
        }
    }

    public void Awake()
    {
        _pool = new Queue<GameObject>();
    }

    public GameObject InstantiateObject(Vector3 position, Quaternion rotation)
    {
        GameObject instance;

        if (_pool.Count < 1)
        {
            instance = Instantiate(Prefab, position, rotation) as GameObject;
        }
        else
        {
            instance = _pool.Dequeue();
            //remove from pooling holder
            instance.transform.parent = null;
            instance.transform.position = position;
            instance.transform.rotation = rotation;
            instance.SetActive(true);
            // Unity calls Start only once per object, so a reused instance gets it again by
            // message; objects with no Start method are accepted.
            instance.SendMessage("Start", SendMessageOptions.DontRequireReceiver);
        }
        return instance;
    }

    public void Recycle(GameObject _gameObject)
    {
        _gameObject.SetActive(false);
        _gameObject.transform.parent = this.gameObject.transform;

        _pool.Enqueue(_gameObject);
    }
}
