/*
 * A flip-book animation for a UI sprite. Each frame adds the elapsed time to an accumulator, and
 * once a full interval has built up it steps to the next sprite name, wrapping back to the first.
 * The name is written to the sprite only when it differs. Awake finds or adds the UISprite and
 * settles its atlas; Init swaps in a list, an interval and optionally an atlas.
 */
using UnityEngine;

public class fcUISpriteEffect : MonoBehaviour
{
    public UIAtlas _Atlas;
    
    public float _time;
    public string[] _str_sprite_name;

    //---------------------------------
    UISprite _sprite;
    //---------------------------------

    int _cur_count = 0;
    float _delta_time = 0;
    //---------------------------------

    void Awake()
    {
        // The sprite is looked up on this object first, then in its children, and added as a new
        // component only if neither search finds one.
        _sprite = gameObject.GetComponent<UISprite>();
        if (_sprite == null)
        {
            fcGameObject.FindComponentInChild<UISprite>(gameObject, ref _sprite);
        }

        if (_sprite == null)
        {
            _sprite = this.gameObject.AddComponent<UISprite>();
        }

        // The serialized atlas is used only when the sprite has none; otherwise the sprite's own
        // atlas wins and is copied back into _Atlas.
        if (_Atlas != null &&
            _sprite.atlas == null)
        {
            _sprite.atlas = _Atlas;
        }
        else
        {
            if(_sprite.atlas != null)
                _Atlas = _sprite.atlas;
        }
    }

    /// <summary>
    /// Passing an atlas writes to _sprite, so call this after Awake. It leaves the index and timer
    /// as they are; call Reset to restart from the first name.
    /// </summary>
    public void Init(string[] name_list, float sec, UIAtlas atlas = null)
    {
        if (atlas != null)
        {
            _Atlas = atlas;
            _sprite.atlas = atlas;
        }
        _str_sprite_name = name_list;
        _time = sec;
    }

    //변수 초기화
    public void Reset()
    {
        _cur_count = 0;
        _delta_time = 0;
    }

    void Update()
    {
        // Atlas 가 없으면 이미지가 없는 것이니 아래 처리할 필요가 없다.
        if (_sprite.atlas == null)
            return;

        if (_str_sprite_name == null ||
            _str_sprite_name.Length == 0 ||
            _time <= 0)
            return;

        // At most one step happens per frame, and surplus time carries over. For example, with
        // _time 0.1 and a 0.25 s frame, the next frame steps once and keeps 0.15, so later frames
        // catch up rather than skipping names.
        if (_time <= _delta_time)
        {
            _delta_time -= _time;
            _cur_count++;
            if (_cur_count >= _str_sprite_name.Length)
            {
                _cur_count = 0;
            }
        }
        // Time is added after the check, so a step shows up one frame after its interval has been
        // reached.
        _delta_time += Time.deltaTime;

        //이미지 교체
        if (_sprite.spriteName != _str_sprite_name[_cur_count])
        {
            _sprite.spriteName = _str_sprite_name[_cur_count];
        }
    }
}
