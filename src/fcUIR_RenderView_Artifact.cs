/*
 * Shows up to five artifact models through one camera into a render texture. The highest-point
 * artifact goes in center slot 0 and fades in from transparent black to white, while the rest are
 * grey. SetRenderObject fills the slots in point order and records each item's key.
 * SetSwitchCenterPos swaps a chosen artifact into slot 0 and reapplies positions and colours,
 * which restarts the fade. _move_rate is the fade progress shared by SetObjectPos and Update.
 */
using UnityEngine;
using System.Collections.Generic;

//	아티팩트에서 사용하는 UI Renderer
public class fcUIR_RenderView_Artifact : MonoBehaviour {

	Camera			_local_camera = null;
	UITexture		_ui_texture = null;
	RenderTexture	_render_texture = null;
	
	Transform[]		_local_transform = new Transform[MAX_ARTIFACT_OBJECT];
	int[]			_item_key = new int[MAX_ARTIFACT_OBJECT];
	GameObject[]	_go_render_object = new GameObject[MAX_ARTIFACT_OBJECT];

	float			_move_rate;
	Vector3			_vec_start_pos;
	Vector3			_vec_start_scale;
	
	/// <summary>
	/// Sizes all three per-slot arrays; slot i is placed under child "RenderPos_i".
	/// </summary>
	static	int		MAX_ARTIFACT_OBJECT	= 5;
	
	void	Awake()
	{
		fcGameObject.FindComponent<Camera>(this.gameObject, "RenderCamera", ref _local_camera, false);
		_local_camera.tag	=	"Camera_RenderTexture";
		
		for (int	i = 0; i < MAX_ARTIFACT_OBJECT; ++i) {
			fcGameObject.FindComponent<Transform>(this.gameObject, "RenderPos_" + i.ToString(), ref _local_transform[i], false);
		}
		
		_ui_texture	=	this.gameObject.GetComponentInChildren<UITexture>();
		_render_texture	=	new RenderTexture(1024, 1024, 16, RenderTextureFormat.ARGB32);
		
		_local_camera.transform.parent		=	null;
		_local_camera.transform.localScale	=	Vector3.one;
		_local_camera.clearFlags			=	CameraClearFlags.SolidColor;
		_local_camera.backgroundColor		=	new Color(0,0,0,0);
		
		_local_camera.targetTexture	=	_render_texture;
		_ui_texture.mainTexture		=	_render_texture;
		_local_camera.gameObject.SetActive(false);
	}
	
	void	OnEnable()
	{
		if(_local_camera)	_local_camera.gameObject.SetActive(true);
	}
	
	void	OnDisable()
	{
		if(_local_camera)	_local_camera.gameObject.SetActive(false);
	}
	
	//	아티팩트	포인트 순으로 정렬함
	public	void	SetRenderObject(List<fcItemInfo>	lst_artifact)
	{
		// Clears all slots and keys first, so a rejected list still leaves the view empty.
		for (int	i = 0; i < _go_render_object.Length; ++i)
		{
			if(_go_render_object[i] != null) {
				GameObject.Destroy(_go_render_object[i]);
				_go_render_object[i]	=	null;
				_item_key[i]			=	0;
			}
		}
		
		// A null list or more than five artifacts leaves all slots empty.
		if(lst_artifact == null || lst_artifact.Count > MAX_ARTIFACT_OBJECT)	return;
		
		// Sorts the caller's list in place, highest artifact point first: points 30, 50, 10 become
		// 50, 30, 10.
		lst_artifact.Sort((a, b) =>	b.p_data.GetArtifactPoint(b.p_reinforce_level) - a.p_data.GetArtifactPoint(a.p_reinforce_level));
		
		for (int	i = 0; i < lst_artifact.Count; ++i)
		{
			_go_render_object[i]	=	fcSingleton<fcResourceManager>.Instance.LoadPrefabAndInstantiate(lst_artifact[i].p_data.p_model);
			SetObjectPos(_go_render_object[i], i);
			_item_key[i]	=	lst_artifact[i].p_key;
		}
	}
	
	void	SetObjectPos(GameObject	go, int	index)
	{
		if(go != null) {
			Renderer[]	renders	=	go.GetComponentsInChildren<Renderer>();
			// Slot 0 starts fully transparent black and arms the fade, while other slots are plain
			// grey.
			if(index == 0)	{
				_move_rate	=	1;
				Color		start_color	=	new Color(0,0,0,0);
				foreach(var	render in renders) {
					render.material.color	=	start_color;
				}
			} else {
				foreach(var	render in renders) {
					render.material.color	=	Color.gray;
				}
			}
			
			go.transform.parent			=	_local_transform[index];
			go.transform.localPosition	=	Vector3.zero;
			go.transform.localScale		=	Vector3.one;
			go.transform.localRotation	=	Quaternion.identity;
		}
	}

	void	Update()
	{
		if(_go_render_object[0] != null && _move_rate > 0) {
			// The fade drops by twice the frame time, so it ends after about half a second. At 0.5
			// the colour is midway between white and black with alpha 0.5; at 0 it is white and
			// opaque.
			_move_rate	-=	Time.deltaTime * 2f;
			_move_rate	=	_move_rate < 0 ? 0 : _move_rate;
			Color	c	=	Color.Lerp(Color.white, Color.black, _move_rate);
			c.a			=	1-_move_rate;

			Renderer[]	renders	=	_go_render_object[0].GetComponentsInChildren<Renderer>();
			foreach(var	render in renders) {
				render.material.color	=	c;
			}
		}
	}
	
	public	void	SetSwitchCenterPos(int	key)
	{
		// Starts at 1 because slot 0 is already the center, and a key not found in slots 1 to 4
		// changes nothing.
		for(int i = 1; i < MAX_ARTIFACT_OBJECT; ++i) {
			if(key == _item_key[i] && _go_render_object[i] != null) {
				SetSwitchCenterPos_Index(i);
				break;
			}
		}
	}
	
	public	void	SetSwitchCenterPos_Index(int	index)
	{
		if(_go_render_object[index] != null)
		{
			// Swaps both the object and its key, so later key lookups still match slots.
			GameObject	temp1	=	_go_render_object[0];
			_go_render_object[0]		=	_go_render_object[index];
			_go_render_object[index]	=	temp1;
			
			int	temp2	=	_item_key[0];
			_item_key[0]		=	_item_key[index];
			_item_key[index]	=	temp2;
			
			// Reapplying every slot turns the old center grey and restarts the fade for the new
			// one.
			for(int	i = 0; i < _go_render_object.Length; ++i) {
				SetObjectPos(_go_render_object[i], i);
			}
		}
	}
}
