using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on a character model and draws the model's renderers into its shadow texture. The list of
/// renderers to draw is taken at Initialize and taken again by UpdateCommandBuffer whenever the
/// model's parts change.
/// </summary>
public class fcShadowTextureRenderer : MonoBehaviour
{
	GameObject _root;
	List<Renderer> _renderer_list = new List<Renderer>();

	/// <summary>
	/// The model is the object above this one (this sits on a child of the character root).
	/// </summary>
	public void Initialize()
	{
		_root = transform.parent != null ? transform.parent.gameObject : gameObject;
		UpdateCommandBuffer();
	}

	public void UpdateCommandBuffer()
	{
		if (_root == null)
			_root = transform.parent != null ? transform.parent.gameObject : gameObject;

		_renderer_list.Clear();
		foreach (Renderer renderer in _root.GetComponentsInChildren<Renderer>(true))
		{
			if (renderer.enabled)
				_renderer_list.Add(renderer);
		}
	}
}
