/*
 * Start sets render queues on the renderer's materials. It uses per-slot values from _lst_queue
 * when that array has two or more entries, and _queue for every slot otherwise.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class fcRenderer_SetQueue : MonoBehaviour 
{
	public int _queue = 0;
	public int [] _lst_queue = null;

	private Renderer _renderer;
	void Awake()
	{
		_renderer = GetComponent<Renderer>();
	}

	// Use this for initialization
	void Start () 
	{
		UpdateRenderQueue();
	}

	void UpdateRenderQueue()
	{
		if(_renderer == null)
			return;
		
		// A single-entry array falls back to _queue.
		if(_lst_queue != null && _lst_queue.Length > 1)
		{
			for(int i = 0; i < _lst_queue.Length;++i)
				_renderer.materials[i].renderQueue = _lst_queue[i];
		}
		else
		{
			for(int i = 0; i < _renderer.sharedMaterials.Length;++i)
				_renderer.materials[i].renderQueue = _queue;
		}
	}
}
