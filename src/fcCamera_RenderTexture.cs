/*
 * Renders the attached camera once, limited to fcLayer's render mask, into a screen-sized texture
 * that is published as the global shader texture "cam_texture", then disables itself.
 */
using UnityEngine;


/// <summary>
/// 渲染相機(必須在OnPostRender之後)
/// </summary>
[RequireComponent(typeof(Camera))]
public class fcCamera_RenderTexture : MonoBehaviour {

    private Camera _render_cam;
    private RenderTexture _taget_texture;

    private int _texture_name_id;

    private LayerMask _layer_mask;

	// Use this for initialization
	void Start ()
    {
        _render_cam = GetComponent<Camera>();
        // Sized at Start with a 16-bit depth buffer; later screen size changes are not followed.
        _taget_texture = new RenderTexture(Screen.width, Screen.height, 16);
        _texture_name_id = Shader.PropertyToID("cam_texture");

        _layer_mask = fcSingleton<fcLayer>.Instance.p_mask_render_cam;
	}
	
	// Update is called once per frame
	void Update ()
    {
        //保存並設置渲染遮罩
        LayerMask temp_mask = _render_cam.cullingMask;
        _render_cam.cullingMask = (int)_layer_mask;

        //將輸出的畫面渲染到暫存
        _render_cam.targetTexture = _taget_texture;
        _render_cam.Render();

        //設置Shader變數為渲染後的畫面
        Shader.SetGlobalTexture(_texture_name_id, _taget_texture);

        //還原設置
        _render_cam.cullingMask = (int)temp_mask;
        // Clearing the target makes the camera draw to the screen again. Disabling stops Update
        // after this first frame, and re-enabling renders once more into the same texture.
        _render_cam.targetTexture = null;

        //停止演算法
        this.enabled = false;
    }
}
