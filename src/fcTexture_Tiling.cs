/*
 * Tiles the main and alpha textures relative to the texture's pixel size cached in Awake.
 */
using UnityEngine;

public class fcTexture_Tiling : MonoBehaviour 
{
	Vector2 _tex_size;
	private Renderer _renderer = null;

	void Awake()
	{
		_renderer = GetComponent<Renderer>();
		_tex_size = new Vector2(_renderer.material.mainTexture.width, _renderer.material.mainTexture.height);
	}

	public void SetSize(Vector2 size)
	{
		Vector2 new_size = new Vector2(1, 1);
		if (size.x != 0)
		{
			// Width 200 on a 100-pixel texture gives tiling 200; a zero size keeps tiling 1.
			new_size.x = (size.x / _tex_size.x) * 100;
		}
		if (size.y != 0)
		{
			new_size.y = (size.y / _tex_size.y) * 100;
		}

		_renderer.material.SetTextureScale("_MainTex", new_size);
		_renderer.material.SetTextureScale("_AlphaTex", new_size);
	}
}
