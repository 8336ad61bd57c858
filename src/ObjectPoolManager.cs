using UnityEngine;
using System.Collections.Generic;

// Keeps one ObjectPool per prefab, each on a child of this object, so destroying the manager also
// destroys every pooled (inactive) object. A new manager is made when none is left.
public class ObjectPoolManager : MonoBehaviour
{
	static ObjectPoolManager instance;

	Dictionary<GameObject, ObjectPool> pools = new Dictionary<GameObject, ObjectPool>();
	Dictionary<GameObject, ObjectPool> owners = new Dictionary<GameObject, ObjectPool>();

	void Awake()
	{
		instance = this;
	}

	static ObjectPoolManager Instance()
	{
		if (instance == null)
		{
			instance = (ObjectPoolManager)FindObjectOfType(typeof(ObjectPoolManager));
		}
		if (instance == null)
		{
			instance = new GameObject("ObjectPoolManager").AddComponent<ObjectPoolManager>();
		}
		return instance;
	}

	public static GameObject CreatePooled(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		ObjectPoolManager manager = Instance();
		ObjectPool pool;
		if (!manager.pools.TryGetValue(prefab, out pool) || pool == null)
		{
			GameObject holder = new GameObject(prefab.name + " pool");
			holder.transform.parent = manager.transform;
			pool = holder.AddComponent<ObjectPool>();
			pool.Prefab = prefab;
			manager.pools[prefab] = pool;
		}
		GameObject clone = pool.Instanciate(position, rotation);
		manager.owners[clone] = pool;
		return clone;
	}

	public static void DestroyPooled(GameObject obj)
	{
		if (obj == null)
		{
			return;
		}
		ObjectPool pool = null;
		if (instance != null)
		{
			instance.owners.TryGetValue(obj, out pool);
		}
		if (pool == null)
		{
			Destroy(obj);
		}
		// Already back in its pool.
		else if (obj.activeSelf || obj.transform.parent != pool.transform)
		{
			pool.Recycle(obj);
		}
	}
}
