/*
 * Fades a footprint's own material copy and returns the footprint to the pool once it is faint.
 * SetMaterial replaces the copy, and the fade colour along with it, so pooled footprints can be
 * reused with a different source material.
 */
using UnityEngine;


[RequireComponent(typeof(Renderer))]
public class fcFootPrint : MonoBehaviour {

	private Color		_color;
	private Material	_material;

	//-----------------------------------------------------------------------
	private void Start() {
		_material = GetComponent<Renderer>().material;
		_color = _material.color;
	}

	//-----------------------------------------------------------------------
	public void SetMaterial(Material mat) {
		if(_material != null)
			Destroy(_material);
		// Each footprint gets its own copy so fading one does not change others; the previous copy
		// is destroyed first.
		_material = new Material(mat);
		_color = _material.color;
		GetComponent<Renderer>().material = _material;
	}

	//-----------------------------------------------------------------------
	public void SetMirror(bool mirror) {
		if(_material == null)
			return;
		
		// A texture scale of −1 on x mirrors the main texture horizontally.
		if(mirror)
			_material.SetTextureScale("_MainTex", new Vector2(-1,1));
		else
			_material.SetTextureScale("_MainTex", Vector2.one);
	}

	//-----------------------------------------------------------------------
	private void Update() {
		// Alpha falls by 0.2 per second: from 1 it reaches 0.2 after 4 seconds, and the footprint
		// is then pooled rather than destroyed.
		_color.a -= Time.deltaTime * 0.2f;
		if(_color.a <= 0.2f) {
			fcFootPrint_ObjectPool.Instance.DestroyFootPrint(this);
		}
		else {
			_material.color = _color;
		}
	}
}
