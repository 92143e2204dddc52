using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out the level's pooled effects. Each ObjectPoolItem registers itself in its Awake and is
/// free until claimed; its user gives it back with Release. When every item of a type is in use,
/// Claim makes another from that type's prefab, under the pool at basePosition, out of sight; the
/// new item registers itself like the rest.
/// </summary>
public class EffectsPool : Singleton<EffectsPool> {
	public Vector3 basePosition;

	/// <summary>
	/// One inactive prefab per effect type, its component disabled as a free item is.
	/// </summary>
	public ObjectPoolItem[] prefabs = new ObjectPoolItem[0];

	/// <summary>
	/// Filled by the items' Awake, which may run before this one's, so it starts here.
	/// </summary>
	private readonly Dictionary<Type, List<ObjectPoolItem>> freeItems = new Dictionary<Type, List<ObjectPoolItem>>();

	void Awake() {
		CacheSingleton(this);
	}

	/// <summary>
	/// A free item of that type, taken out of the free ones; null when none is free and the type
	/// has no prefab.
	/// </summary>
	public T Claim<T>() where T : ObjectPoolItem {
		List<ObjectPoolItem> free = FreeItems(typeof(T));
		if (free.Count == 0) {
			ObjectPoolItem prefab = Array.Find(prefabs, p => p.GetType() == typeof(T));
			if (prefab == null) {
				return null;
			}
			// Activating the copy runs its Awake, which registers it as the free item taken below.
			ObjectPoolItem copy = Instantiate(prefab, basePosition, Quaternion.identity, transform);
			copy.gameObject.SetActive(true);
		}

		T item = (T)free[free.Count - 1];
		free.RemoveAt(free.Count - 1);
		return item;
	}

	public void Register<T>(T item) where T : ObjectPoolItem {
		FreeItems(item.GetType()).Add(item);
	}

	/// <summary>
	/// Releasing an item that is already free leaves it free once.
	/// </summary>
	public void Release<T>(T item) where T : ObjectPoolItem {
		List<ObjectPoolItem> free = FreeItems(item.GetType());
		if (!free.Contains(item)) {
			free.Add(item);
		}
	}

	private List<ObjectPoolItem> FreeItems(Type type) {
		List<ObjectPoolItem> list;
		if (!freeItems.TryGetValue(type, out list)) {
			list = new List<ObjectPoolItem>();
			freeItems.Add(type, list);
		}
		return list;
	}
}
