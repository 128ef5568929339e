/*
 * Pulses a rim colour on every skinned mesh under a GameObject: Begin attaches or reuses the
 * component, caches the renderers, their current colours and the target, then Update blends each
 * toward the target.
 */
using UnityEngine;

public class fcGlow_FresnelColor : MonoBehaviour 
{
	static int _color_id = Shader.PropertyToID("_FresnelColor");
	protected SkinnedMeshRenderer[] 	_lst_skinned_renderers;
	private Color[]						_start_color;
	private Color						_taget_color;

	// Use this for initialization
	public static fcGlow_FresnelColor Begin(GameObject go, Color taget)
	{
		fcGlow_FresnelColor comp = go.GetComponent<fcGlow_FresnelColor>();
		if (comp == null)
		{
			comp = go.AddComponent<fcGlow_FresnelColor>();
		}
		comp.enabled = true;
		comp._taget_color = taget;

		comp._lst_skinned_renderers = go.GetComponentsInChildren<SkinnedMeshRenderer>();

		comp._start_color = new Color[comp._lst_skinned_renderers.Length];

		for (int i = 0; i < comp._lst_skinned_renderers.Length; ++i)
		{
			// Renderers lacking the property keep a default colour, so index i stays aligned with
			// the renderer list.
			if (comp._lst_skinned_renderers[i].material.HasProperty(_color_id))
			{
				comp._start_color[i] = comp._lst_skinned_renderers[i].material.GetColor(_color_id);
			}
		}

		return comp;
	}
	
	// Update is called once per frame
	public void Update () 
	{
		// PingPong over 0.6 keeps factor in 0.4..1.0; at time 0.9 it gives 0.3 + 0.4 = 0.7.
		float factor = Mathf.PingPong(Time.time, 0.6f)+0.4f;

        for (int i = 0; i < _lst_skinned_renderers.Length; ++i)
		{
			_lst_skinned_renderers[i].material.SetColor(_color_id, Color.Lerp(_start_color[i], _taget_color, factor));
		}
	}

}
