// Stand-in for the object-pooling plug-in the game uses: a small working pool over the Unity
// stand-in's Instantiate and SetActive.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
	private static Dictionary<Component, Stack<Component>> pools = new Dictionary<Component, Stack<Component>>();
	private static Dictionary<Component, Stack<Component>> spawned = new Dictionary<Component, Stack<Component>>();

	/// <summary>Makes a pool for the prefab with that many inactive instances ready.</summary>
	public static void CreatePool<T>(T prefab, int initialPoolSize) where T : Component
	{
		Stack<Component> pool = new Stack<Component>();
		pools[prefab] = pool;
		for (int i = 0; i < initialPoolSize; i++)
			pool.Push(inactiveCopy(prefab));
	}

	/// <summary>Takes an instance out of the prefab's pool (a new one if it is empty), places it and
	/// activates it.</summary>
	public static T Spawn<T>(this T prefab, Vector3 position) where T : Component
	{
		Stack<Component> pool = pools[prefab];
		T obj = pool.Count > 0 ? (T)pool.Pop() : inactiveCopy(prefab);
		spawned[obj] = pool;
		obj.transform.position = position;
		obj.gameObject.SetActive(true);
		return obj;
	}

	/// <summary>Deactivates a spawned instance and puts it back into its pool.</summary>
	public static void Recycle<T>(this T obj) where T : Component
	{
		if (!spawned.Remove(obj, out Stack<Component> pool))
			return;
		obj.gameObject.SetActive(false);
		pool.Push(obj);
	}

	private static T inactiveCopy<T>(T prefab) where T : Component
	{
		T obj = Object.Instantiate(prefab);
		obj.gameObject.SetActive(false);
		return obj;
	}
}
