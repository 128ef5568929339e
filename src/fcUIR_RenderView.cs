/*
 * Renders one item model through a dedicated camera into a 1024 by 1024 render texture shown on a
 * UI texture, and lets the player spin the model by dragging. The camera is switched off at the
 * end of Awake and runs only while this component is enabled.
 */
using UnityEngine;

public class fcUIR_RenderView : MonoBehaviour {

	Transform		_local_transform = null;
	Camera			_local_camera = null;
	UITexture		_ui_texture = null;
	RenderTexture	_render_texture = null;
	GameObject		_go_render_object = null;
	public GameObject p_go_render_object {	get { return _go_render_object; } }
	Quaternion		_local_Rotation;	//	초기 Rotation	값 Reset용
	Quaternion		_init_Rotation;		//	초기 Rotation 값
	
	void	Awake()
	{
		fcGameObject.FindComponent<Camera>(this.gameObject, "RenderCamera", ref _local_camera, false);
		
		fcGameObject.FindComponent<Transform>(this.gameObject, "RenderPos", ref _local_transform, false);
		
		_local_Rotation		=	_local_transform.localRotation;
		_init_Rotation		=	_local_Rotation;
		
		_ui_texture	=	this.gameObject.GetComponentInChildren<UITexture>();
		
		_render_texture	=	new RenderTexture(1024, 1024, 16, RenderTextureFormat.ARGB32);
		
		// Detached from this hierarchy and cleared to fully transparent, so only the model shows
		// over the UI.
		_local_camera.transform.parent			=	null;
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
		// Every enable starts from the rotation captured in Awake.
		_local_transform.localRotation	=	_init_Rotation;
		_local_Rotation					=	_init_Rotation;
	}
	
	void	OnDisable()
	{
		if(_local_camera)	_local_camera.gameObject.SetActive(false);
	}

	public	void	SetRenderObject(fcDataInfoItem	data)
	{
		// Any previous model is destroyed first, and null data leaves the view empty.
		if(_go_render_object != null)		GameObject.Destroy(_go_render_object);
		
		if(data == null) {
			return;
		}
		
		_go_render_object	=	fcSingleton<fcResourceManager>.Instance.LoadPrefabAndInstantiate(data.p_model);
		if(_go_render_object != null) {
			_go_render_object.transform.parent		=	_local_transform;
			_go_render_object.transform.localPosition	=	Vector3.zero;
			_go_render_object.transform.localScale	=	Vector3.one;
			_go_render_object.transform.localRotation	=	Quaternion.identity;
		}
	}
	
	void	OnDrag(Vector2 delta)
	{
		if(_local_transform == null)	return;

		// Uses half the horizontal drag, negated, in degrees: delta.x of 10 turns the model -5
		// degrees around its up axis. Moves whose squared angle is not above 0.001 are ignored.
		float	delta_x	=	-delta.x * 0.5f;
		if(delta_x*delta_x > 0.001f) {
			_local_transform.localRotation	*=	Quaternion.AngleAxis(delta_x, Vector3.up);
		}
	}

	public	void	ResetRotation()
	{
		// _local_Rotation holds the initial rotation, so this undoes all dragging.
		_local_transform.localRotation	=	_local_Rotation;
	}
}
