/*
 * A lazily created singleton that reuses footprint objects instead of destroying them.
 * CreateFootPrint takes a deactivated footprint from the queue and places it again, or
 * instantiates the given prefab under a shared root object. DestroyFootPrint deactivates a
 * footprint and queues it for reuse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class fcFootPrint_ObjectPool {
	
	private GameObject _root;
	private Queue<fcFootPrint> _lst_pool = new Queue<fcFootPrint>();
	private static fcFootPrint_ObjectPool _instance;

	//-----------------------------------------------------------------------
	// singleton instance
	public static fcFootPrint_ObjectPool Instance {
		get {
			if (_instance == null) {
				_instance = new fcFootPrint_ObjectPool();
			}

			// A destroyed root compares equal to null in Unity; new footprints are parented under
			// it, so the queue is cleared and a new root is created.
			if (_instance._root == null) {
				_instance._root = new GameObject("FootPrint_Pool");
				_instance._lst_pool.Clear();
			}

			return _instance;
		}
	}
	
	//-----------------------------------------------------------------------
	public fcFootPrint CreateFootPrint(GameObject go, Vector3 pos, Quaternion rot, Vector3 scale, bool mirror_tex) {
		fcFootPrint footprint;
		if (_lst_pool.Count > 0) {
			// A reused footprint takes its material from the prefab passed this time, so one pool
			// can serve different footprint prefabs.
			footprint = _lst_pool.Dequeue();
			footprint.transform.localScale = scale;
			footprint.transform.position = pos;
			footprint.transform.rotation = rot;
			
			footprint.SetMaterial(go.GetComponent<Renderer>().sharedMaterial);
            footprint.SetMirror(mirror_tex);
			
			footprint.gameObject.SetActive(true);
		}
		else {
			GameObject new_obj = UnityEngine.GameObject.Instantiate(go, pos, rot) as GameObject;
			new_obj.transform.localScale = scale;
			new_obj.name = go.name;
			new_obj.transform.parent = _root.transform;
			
			// New instances take the prefab's material here, so the mirror can be set before Start runs.
			footprint = new_obj.AddComponent<fcFootPrint>();
			footprint.SetMaterial(go.GetComponent<Renderer>().sharedMaterial);
			footprint.SetMirror(mirror_tex);
		}
		
		return footprint;
	}

	//-----------------------------------------------------------------------
	public void DestroyFootPrint(fcFootPrint footprint) {
		// Deactivating stops the footprint's Update, so each fade queues it only once.
		footprint.gameObject.SetActive(false);
		_lst_pool.Enqueue(footprint);
	}
}
