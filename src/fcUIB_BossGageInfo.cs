/*
 * Shows an HP gauge for the current target and falls back to the remembered stage boss when the
 * target is cleared. Named monsters and bosses split their HP into stacked bar layers. UpdateHP
 * tracks which layer is current and starts a coroutine that fades markers over the lost portion. A
 * second coroutine refreshes the distance label. SetAbnormal and RemoveAbnormal keep the buff icon
 * grid in sync, and both call SetTarget before touching the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class fcUIB_BossGageInfo : MonoBehaviour
{
    /// <summary>
    /// Last target whose type is at least MidBoss. SetTarget(null) falls back to it, so the boss
    /// gauge stays up when a temporary target is cleared.
    /// </summary>
    fcCharacter _stage_boss;
    fcCharacter _target;
    public fcCharacter p_target { get { return _target; } }

    #region Prefab
    UISprite _back_color;     
    UISprite _fore_color;     
    UISprite _Reduce1;      
    UISprite _Reduce2;      
    UISprite _target_icon;   
    UISprite _bar_bg;        
    UILabel _gage_count;     
    UIProgressBar _hp;     

    void Awake()
    {
        fcGameObject.FindComponent<UIProgressBar>(this.gameObject, "HP", ref _hp);
        fcGameObject.FindComponent<UISprite>(this.gameObject, "ForeColor", ref _fore_color);
        fcGameObject.FindComponent<UISprite>(this.gameObject, "BackColor", ref _back_color);
        fcGameObject.FindComponent<UILabel>(this.gameObject, "Count", ref _gage_count);
        fcGameObject.FindComponent<UISprite>(this.gameObject, "Reduce1", ref _Reduce1);
        fcGameObject.FindComponent<UISprite>(this.gameObject, "Reduce2", ref _Reduce2);
        fcGameObject.FindComponent<UISprite>(this.gameObject, "BossIcon", ref _target_icon);
        fcGameObject.FindComponent<UISprite>(this.gameObject, "Background", ref _bar_bg);
        fcGameObject.FindComponent<UILabel>(this.gameObject, "BossName", ref _name);
        fcGameObject.FindComponent<UILabel>(this.gameObject, "Distance", ref _distance);
        fcGameObject.FindComponent<UIGrid>(this.gameObject, "List", ref _buff_table);
        _buff_table.gameObject.SetActive(true);

    }
    #endregion

    /// <summary>
    /// Bar colours are indexed by layer modulo 5, so they repeat after five layers.
    /// </summary>
    Color[] _color_list = new Color[]{
        new Color((float)(220/255.0f), (float)(30/255.0f), (float)(10/255.0f)),
        new Color((float)(140/255.0f), (float)(130/255.0f), (float)(235/255.0f)),
        new Color((float)(0/255.0f), (float)(110/255.0f), (float)(200/255.0f)),
        new Color((float)(130/255.0f), (float)(170/255.0f), (float)(0/255.0f)),
        new Color((float)(240/255.0f), (float)(130/255.0f), (float)(0/255.0f)),
    };


    int _prev_count = 0;
    int _cur_count = 0;
    float _cur_hp = 0.0f;
    int _value = 0;
    /// <summary>
    /// HP per bar layer. _value is the remainder of the integer division plus one; it is subtracted
    /// from HP before dividing, so an exact boundary falls into the lower layer.
    /// </summary>
    int _gage_amount = 0;
    public void SetTarget(fcCharacter target)
    {
        if (target == null)
        {
            if (_stage_boss != null)
            {
                _target = _stage_boss;
            }
            else
            {
                _target = null;
                this.gameObject.SetActive(false);
                StopCoroutine(UpdateReduceHP());
                StopCoroutine(UpdateDistance());
                return;
            }
        }
        else
        {
            // For the same target nothing is rebuilt. This early return also stops the SetAbnormal
            // calls below, which call SetTarget again, from recursing.
            if (_target != null && _target.p_battle_uid == target.p_battle_uid)
                return;

            _target = target;
            if (_target.p_data_character._character_type >= fcE_CHARACTER_TYPE.MidBoss)
            {
                _stage_boss = target;
            }
        }

        this.gameObject.SetActive(true);
        // A dead target is cleared and setup stops here.
        if (_target != null && _target.p_live == false)
        {
            _target = null;
            return;
        }

        if (_target.p_data_character._character_type == fcE_CHARACTER_TYPE.NamedMonster)
        {
            _target_icon.gameObject.SetActive(true);
            _target_icon.spriteName = "MiddleBossGaugeBG";
            _target_icon.MakePixelPerfect();
            _target_icon.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            _bar_bg.spriteName = "Progreesbar_BG00";
        }
        else if (_target.p_data_character._character_type >= fcE_CHARACTER_TYPE.NamedMonster)
        {
            _target_icon.gameObject.SetActive(true);
            _target_icon.spriteName = "BossGaugeBG";
            _target_icon.MakePixelPerfect();
            _target_icon.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            _bar_bg.spriteName = "Progreesbar_BG01";
        }
        else
        {
            _target_icon.gameObject.SetActive(false);
            _bar_bg.spriteName = "NormalGaugeBG";
        }

        // Take max HP 1000 with _gage_count 3: _gage_amount is 333 and _value is 2. At full HP,
        // _cur_count = 998 / 333 = 2, which means three layers with "x 3" shown. A normal monster
        // uses one layer, with _gage_amount equal to max HP and _value 1.
        int multiple = 1;
        if (_target.p_data_character._character_type >= fcE_CHARACTER_TYPE.NamedMonster)
        {
            multiple = _target.p_data_character._gage_count;
        }
        _gage_amount = _target.p_max_hp / multiple;
        _value = _target.p_max_hp - (_gage_amount * multiple) + 1;

        if (_gage_amount > 0)
        {
            _cur_count = (_target.p_hp - _value) / _gage_amount;
        }
        else
        {
            _cur_count = 0;
        }

        UpdateHP(_target);

        _Reduce1.gameObject.SetActive(false);
        _Reduce2.gameObject.SetActive(false);


        if (_target.p_data_character._character_type > fcE_CHARACTER_TYPE.Monster)
        { 
            // BossName 혹은 NameMonster
            _name.text = _target.p_data_character.p_name;
        }
        else
        {
            _name.text = _target.p_name;
        }


        // Buff icons are rebuilt from scratch for the new target. Each SetAbnormal call re-enters
        // SetTarget, which returns early because the target is unchanged.
        foreach (fcUIB_BuffListItem item in _bufflist)
        {
            Destroy(item.gameObject);
        }
        _bufflist.Clear();

        foreach (fcAbnormal info in _target.p_abnormal_controller.p_abnormal_list.Values)
        {
            SetAbnormal(_target, info);
        }
        _buff_table.repositionNow = true;

        // 거리 표시.
        StopCoroutine(UpdateDistance());
        StartCoroutine(UpdateDistance());
    }

    UILabel _name;
    UILabel _distance;
    UIGrid _buff_table;
    List<fcUIB_BuffListItem> _bufflist = new List<fcUIB_BuffListItem>();

    /// <summary>
    /// Adds or refreshes the icon for one abnormal state, matched by p_abnormal_uid. Calls for a
    /// different character (compared by p_Uid) or while the gauge is hidden are ignored. States
    /// whose icon type is None are skipped.
    /// </summary>
    public void SetAbnormal(fcCharacter target, fcAbnormal abn)
    {
        if (target != null && _target != null)
        {
            if (target.p_Uid != _target.p_Uid)
            {
                return;
            }
        }

        if (this.gameObject.activeSelf == false)
        {
            return;
        }

        // Makes the passed character current. For the same character this returns at once; for
        // null it falls back to the stage boss.
        SetTarget(target);

        if (_target != null)
        {
            if(_target.p_battle_uid != abn.p_target.p_battle_uid)
                return;
        }

        if (abn.p_data_abnormal._icon_type == fcE_ABNORMAL_ICON_TYPE.None)
            return;

        fcUIB_BuffListItem buff = _bufflist.Find(item => item.p_info.p_abnormal_uid == abn.p_abnormal_uid);

        if (buff == null)
        {
            fcUIB_BuffListItem item = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIB_BuffListItem>(_buff_table.transform, "buffListItem");
            item.SetData(abn);
            _bufflist.Add(item);
        }
        else
        {
            buff.SetData(abn);
        }
        _buff_table.repositionNow = true;
    }

    /// <summary>
    /// Removes the icon whose uid matches abnormal_uid, under the same target and visibility checks
    /// as SetAbnormal.
    /// </summary>
    public void RemoveAbnormal(fcCharacter target, AbnormalInfoData abn)
    {
        if (target != null && _target != null)
        {
            if (target.p_Uid != _target.p_Uid)
            {
                return;
            }
        }

        if (this.gameObject.activeSelf == false)
        {
            return;
        }

        SetTarget(target);

        if (_target != null && _target.p_battle_uid != abn.target_uid)
             return;
       
        fcUIB_BuffListItem buff = _bufflist.Find(item => item.p_info.p_abnormal_uid == abn.abnormal_uid);

        if (buff == null)
            return;

        // Detached and hidden before Destroy because Unity destroys objects at the end of the
        // frame. Without this, the grid reposition requested next would still count the item.
        buff.DeleteSet();
        Destroy(buff.gameObject);
        _bufflist.Remove(buff);
        _buff_table.repositionNow = true;
        
    }






    /// <summary>
    /// Works out which bar layer the HP falls in and how full that layer is. With the 1000/3
    /// example, HP 500 gives layer (500-2)/333 = 1 and fill (500-333)/333 ≈ 0.50. HP 300 gives
    /// layer 0 and fill 300/333 ≈ 0.90.
    /// </summary>
    public void UpdateHP(fcCharacter info)
    {
        if (_target == null || this.gameObject.activeSelf == false)
            return;

        if (info.p_battle_uid != _target.p_battle_uid)
            return;

        int value = (info.p_hp - _value) / _gage_amount;
        if (value < 0)
            value = 0;

        int enableHp = (info.p_hp - _gage_amount * value);

        _prev_count = _cur_count;
        _cur_count = value;
        // The old fill is saved before being overwritten so UpdateReduceHP can size the lost
        // portion.
        _cur_hp = _hp.value;  
        _hp.value = (float)enableHp / _gage_amount;
   

        if (_hp.value != _cur_hp)
        {
            StartCoroutine(UpdateReduceHP());
        }
        else
        {
            SetColor(_cur_count);
        }
    }

    /// <summary>
    /// Shows lost HP as fading markers. Reduce1 starts at the right edge of the new fill and spans
    /// the drop. If the layer changed, Reduce1 instead spans from the new fill to the bar's end,
    /// and Reduce2 is sized to the old fill. For a 300-wide bar dropping from 0.4 into a new layer
    /// at 0.9, Reduce1 sits at x+270 and is 30 wide, while Reduce2 is 120 wide. Both fade by
    /// deltaTime each frame, taking about one second, then hide with alpha reset to 1.
    /// </summary>
    IEnumerator UpdateReduceHP()
    {
        SetColor(_cur_count);

        // Reduce1 Update
        float x_pos = _hp.foregroundWidget.transform.localPosition.x + _hp.foregroundWidget.localSize.x * _hp.value;
        Vector3 pos = _Reduce1.transform.localPosition;
        pos.x = x_pos;
        _Reduce1.transform.localPosition = pos;
        _Reduce1.gameObject.SetActive(true);
        _Reduce1.alpha = 1.0f;
        float dist = _cur_hp - _hp.value;
        float reduceMaxValue = _cur_hp;


        if (_cur_count != _prev_count)
        {
            dist = 1.0f - _hp.value;
            _Reduce2.gameObject.SetActive(true);
            _Reduce2.alpha = 1.0f;
            _Reduce2.width = (int)(_hp.foregroundWidget.localSize.x * reduceMaxValue);
        }

        float size = _hp.foregroundWidget.localSize.x * dist;
        _Reduce1.width = (int)size;

        while (true)
        {
            if (_Reduce1.alpha < 0.0f)
            {
                _Reduce1.gameObject.SetActive(false);
                _Reduce1.alpha = 1.0f;

                if (_Reduce2.gameObject.activeSelf)
                {
                    _Reduce2.gameObject.SetActive(false);
                    _Reduce2.alpha = 1.0f;
                }

                yield break;
            }

            _Reduce1.alpha -= Time.deltaTime;

            if (_Reduce2.gameObject.activeSelf)
            {
                _Reduce2.alpha -= Time.deltaTime;
            }

            yield return null;
        }
    }

    /// <summary>
    /// count is the zero-based layer. Count 2 shows "x 3" with foreground colour 2 and background
    /// colour 1. On the last layer (0) the label is empty; the C# remainder of -1 is negative, so
    /// the background turns black.
    /// </summary>
    void SetColor(int count)
    {
        if (count > 0)
            _gage_count.text = "x " + (count + 1).ToString();
        else
            _gage_count.text = string.Empty;

        int index = count % _color_list.Length;
        _fore_color.color = _color_list[index];

        index = (count - 1) % _color_list.Length;

        if (index < 0)
            _back_color.color = Color.black;
        else
            _back_color.color = _color_list[index];
    }

    /// <summary>
    /// Every 0.2 seconds, shows the whole-metre distance between the player's hero and the target,
    /// using their server positions. It ends at once if there is no Distance label.
    /// </summary>
    IEnumerator UpdateDistance()
    {
        if (_distance == null)
            yield break;

        while (true)
        {
            if (_target != null)
            {
                Vector3 dist = (Vector3)(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_server_position - _target.p_server_position);
                _distance.text = ((int)dist.magnitude).ToString() + "m";
            }
            yield return new WaitForSeconds(0.2f);
        }
    }
}
