/*
 * Adds a bloom post-effect to the attached camera, switching itself off when image effects are
 * unsupported, bloom is off in fcIBL, or the base quality is not High. While enabled it forces HDR
 * and solid-colour clearing. Each frame it prefilters the source into a quarter-size buffer with
 * pass 1, blurs it three times with passes 2 and 3, then composites it over the source with pass
 * 0.
 */
using UnityEngine;

public class fcFastBloom : MonoBehaviour {
    Camera _taget_camera;

    private Material _fast_bloom_material;

    private readonly int _blurIterations = 3;

    void Awake() {
        _taget_camera = GetComponent<Camera>();
    }

    void Start() {
        if (!SystemInfo.supportsImageEffects
         || !fcIBL.Instance._use_bloom
         || (fcSingleton<fcUserConfig>.Instance._option_info._game_quality_base != fcE_GRAPHIC_QUALITY.High) ) {
            // Start runs after OnEnable, so disabling here triggers OnDisable, which turns HDR
            // back off.
            enabled = false;
        }
    }

    void OnEnable() {
        if (SystemInfo.supportsImageEffects && fcIBL.Instance != null) {
            if (_fast_bloom_material == null) {
                _fast_bloom_material = new Material(Shader.Find("FC_FX/FastBloom"));
            }

            if (_taget_camera) {
                _taget_camera.hdr = true;
                _taget_camera.clearFlags = CameraClearFlags.SolidColor;
            }
        } else {
            enabled = false;
        }
    }

    void OnDisable() {
        if (_fast_bloom_material) {
            // A destroyed material compares equal to null, so the next OnEnable builds a fresh
            // one.
            DestroyImmediate(_fast_bloom_material);
        }
        if (_taget_camera) {
            _taget_camera.hdr = false;
        }
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination) {
        // set up parameters
        _fast_bloom_material.SetVector("_Parameter", new Vector4(fcIBL.Instance._blur_size, 0.0f, fcIBL.Instance._threshhold, fcIBL.Instance._intensity));

        // prefilter
        source.filterMode = FilterMode.Bilinear;

        // For example, a 1920x1080 source gives a 480x270 buffer, which cuts the blur cost
        // sixteenfold.
        int rtW = source.width / 4;
        int rtH = source.height / 4;
        RenderTexture buffer = RenderTexture.GetTemporary(rtW, rtH, 0, source.format);
        buffer.filterMode = FilterMode.Bilinear;

        Graphics.Blit(source, buffer, _fast_bloom_material, 1);

        // blur the small texture
        for (int i = 0; i < _blurIterations; i++) {
            // The blur size grows each iteration; with _blur_size 1 the passes use 1, 2 and 3.
            _fast_bloom_material.SetVector("_Parameter", new Vector4(fcIBL.Instance._blur_size + (float)i, 0.0f, fcIBL.Instance._threshhold, fcIBL.Instance._intensity));
            RenderTexture buffer2 = RenderTexture.GetTemporary(rtW, rtH, 0, source.format);
            buffer2.filterMode = FilterMode.Bilinear;
            Graphics.Blit(buffer, buffer2, _fast_bloom_material, 2);
            // Each input is released once it is consumed, so at most two temporaries are held at
            // once.
            RenderTexture.ReleaseTemporary(buffer);
            buffer = buffer2;

            buffer2 = RenderTexture.GetTemporary(rtW, rtH, 0, source.format);
            buffer2.filterMode = FilterMode.Bilinear;
            Graphics.Blit(buffer, buffer2, _fast_bloom_material, 3);
            RenderTexture.ReleaseTemporary(buffer);
            buffer = buffer2;
        }

        _fast_bloom_material.SetTexture("_Bloom", buffer);
        Graphics.Blit(source, destination, _fast_bloom_material, 0);

        // This release must come after the final blit, because pass 0 reads this buffer as _Bloom.
        RenderTexture.ReleaseTemporary(buffer);
    }
}
