// Stand-in for PoolManager by Path-o-logical Games (an Asset Store package, not on any registry
// here): named pools that reuse despawned clones of a prefab.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames {
	public static class PoolManager {
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}

	// Registers itself under poolName when the scene wakes it.
	public class SpawnPool : MonoBehaviour {
		public string poolName;

		private readonly List<Transform> spawned = new List<Transform>();
		private readonly List<Transform> despawned = new List<Transform>();
		private readonly Dictionary<Transform, Transform> prefabs = new Dictionary<Transform, Transform>();

		void Awake() { PoolManager.Pools[poolName] = this; }

		public Transform Spawn(Transform prefab) {
			Transform instance = despawned.Find(t => prefabs[t] == prefab);
			if (instance == null) {
				instance = ((GameObject)Instantiate(prefab.gameObject)).transform;
				prefabs[instance] = prefab;
			} else {
				despawned.Remove(instance);
			}
			spawned.Add(instance);
			instance.gameObject.SetActive(true);
			return instance;
		}

		public void Despawn(Transform instance) {
			if (!spawned.Remove(instance)) return;
			despawned.Add(instance);
			instance.gameObject.SetActive(false);
		}

		public void DespawnAll() {
			foreach (Transform instance in spawned.ToArray()) Despawn(instance);
		}
	}
}
