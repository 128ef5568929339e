/*
 * The same flip-book scheme, applied to a UITexture that cycles through a texture array at a fixed
 * interval. Awake finds or adds the UITexture and sizes it from _size, truncating each side to
 * whole pixels.
 */
using UnityEngine;

public class fcUITextureEffect : MonoBehaviour
{

    public float _time;
    public Texture[] _texture_list;
    public Vector2 _size = new Vector2(100, 100);

    //---------------------------------
    UITexture _texture;
    //---------------------------------

    int _cur_count = 0;
    float _delta_time = 0;
    //---------------------------------

    void Awake()
    {
        _texture = gameObject.GetComponent<UITexture>();
        if (_texture == null)
        {
            fcGameObject.FindComponentInChild<UITexture>(gameObject, ref _texture);
        }

        if (_texture == null)
        {
            _texture = this.gameObject.AddComponent<UITexture>();
        }

        // The size is applied only here, so changing _size after Awake has no effect on the
        // texture.
        _texture.SetDimensions((int)_size.x, (int)_size.y);
    }


    //변수 초기화
    public void Reset()
    {
        _cur_count = 0;
        _delta_time = 0;
    }

    void Update()
    {
        if (_texture_list.Length == 0 ||
            _time <= 0)
            return;

        // This is the same accumulator as in the sprite effect: at most one step per frame, with
        // leftover time carried into the next check.
        if (_time <= _delta_time)
        {
            _delta_time -= _time;
            _cur_count++;
            if (_cur_count >= _texture_list.Length)
            {
                _cur_count = 0;
            }
        }
        _delta_time += Time.deltaTime;

        //이미지 교체
        if (_texture.mainTexture != _texture_list[_cur_count])
        {
            _texture.mainTexture = _texture_list[_cur_count];
        }
    }
}
