/*
 * Reuses instances of one prefab. Recycle deactivates an object, parents it under the pool and
 * queues it. Instanciate returns the oldest queued object, or a fresh Instantiate when the queue
 * is empty.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ObjectPool : MonoBehaviour
{
	GameObject prefab;
    Queue<GameObject> pool;
	
	public GameObject Prefab {
		get {
			return this.prefab;
		}
		
		set {
			this.prefab = value;
		}
	}
	
	public int Count {
        get {
			return this.pool.Count;	
		}
	}
	
    public void Awake()
    {
        // Awake must run before Count, Instanciate or Recycle, which all read this queue.
        this.pool = new Queue<GameObject>();   
    }

    public GameObject Instanciate(Vector3 position, Quaternion rotation)
    {
        GameObject clone;
        if (pool.Count < 1)
        {
			clone = GameObject.Instantiate(prefab, position, rotation) as GameObject;
        }
        else
        {
            clone = pool.Dequeue();
            // Detaching from the pool object stops a reused clone from following the pool's
            // transform.
            clone.transform.parent = null;
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.SetActiveRecursively(true);
            // Reused objects rerun Start so they reset as if new; objects with no Start raise no
            // error.
            clone.SendMessage("Start", SendMessageOptions.DontRequireReceiver);
        }

        return clone;
    }

    public void Recycle(GameObject obj)
    {
        obj.active = false;
        obj.transform.parent = this.gameObject.transform;
        pool.Enqueue(obj);
    }
}
