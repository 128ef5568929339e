/*
 * Applies a colour lookup-table effect to the camera image: OnEnable builds a material from the
 * FC_FX/LUT shader with the assigned texture, OnRenderImage blits each frame through pass 0, and
 * OnDisable destroys the material.
 */
using UnityEngine;

public class fcLUT_Camera : MonoBehaviour {

    private Material _lut_material = null;
    public Texture2D _texture_lut;
	// Use this for initialization
	void Start () 
	{
	}

    void OnEnable()
    {
        if (_lut_material == null)
        {
            _lut_material = new Material(Shader.Find("FC_FX/LUT"));
            _lut_material.SetTexture("_LUT_Tex", _texture_lut);
        }
    }
	
    void OnDisable() 
    {
        if (_lut_material)
            DestroyImmediate(_lut_material); 
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination) 
    {
        Graphics.Blit(source, destination, _lut_material, 0);
    }

}
