/*
 * One icon in a buff list. SetData picks the icon texture and background colour only while no
 * texture is loaded. On every call it updates the stack label and restarts the cooldown timer.
 * Update drains the cooldown fill over the abnormal's duration and then disables the component.
 */
using UnityEngine;
using System.Collections;

public class fcUIB_BuffListItem : MonoBehaviour
{
    fcAbnormal _info;
    public fcAbnormal p_info { get { return _info; } }

    UISprite _bg;
    UISprite _cooldown;
    UITexture _icon;
    float _time;
    float _acctime;

    public string p_icon_name {
        get 
        {
            if (_icon == null || _icon.mainTexture == null)
                return string.Empty;
            return _icon.mainTexture.name;
        }
    }

    public void Awake()
    {
        fcGameObject.FindComponent<UITexture>(this.gameObject, "Icon", ref _icon);
        fcGameObject.FindComponent<UISprite>(this.gameObject, "Cooldown", ref _cooldown);
    }

    public void SetData(fcAbnormal info)
    {
        _info = info;
        if (_info == null)
            return;

        // Only the first SetData on this item picks the icon and colour; later calls keep them.
        if (_icon.mainTexture == null)
        {
            string iconName = string.Empty;

            if (info.p_data_abnormal.p_is_skill_icon == false)
            {
                fcAbnormalEffctInfo abnormal = fcSingleton<fcEffectManager>.Instance.GetAbnormalEffectInfo(info.p_data_abnormal._abnormal_type);
                if (abnormal != null)
                {
                    iconName = abnormal.icon;
                }
            }
            else if (info.p_data_abnormal.p_is_skill_icon)
            {
                if (info.p_data_abnormal.GetSkillData() != null)
                    iconName = info.p_data_abnormal.GetSkillData()._icon_name;
            }

            if (iconName.Length > 0)
                fcSingleton<fcUIManager>.Instance.CreateTexture(_icon, iconName, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);


            _bg = this.gameObject.GetComponent<UISprite>();

            // 자동화된 어빌리티. 도트뎀, 라이프 흡수 등.
            if (info.p_data_abnormal.p_is_auto_icon)
            {
                // Auto icons follow p_is_buff: green for buffs, red otherwise.
                _bg.color = (info.p_is_buff) ? Color.green : Color.red;
            }
            // 버프.
            else if (info.p_data_abnormal.p_is_buff_icon)
            {
                _bg.color = Color.green;
            }
            // 디버프들.
            else
            {
                _bg.color = Color.red;
            }
        }

        // Stack counts appear only from 2 upward; a single stack clears the label.
        if (info.p_stack_count > 1)
            fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Stack", info.p_stack_count.ToString());
        else
            fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Stack", string.Empty);

        _time = info.p_time;
        _acctime = 0.0f;
        this.enabled = true;
        
    }


    /// <summary>
    /// With a 10-second duration, the fill is 0.75 after 2.5 seconds. A duration of 0 or less goes
    /// straight to the else branch on the first frame. When time runs out, only buff-item abnormals
    /// are forced to an empty fill.
    /// </summary>
    void Update()
    {
        if (_acctime < _time)
        {
            _acctime += Time.deltaTime;
            _cooldown.fillAmount = 1.0f - (_acctime / _time);
        }
        else
        {
            this.enabled = false;
            if (_info.p_buff_item_abnormal == true)
                _cooldown.fillAmount = 0f;
        }
    }

    /// <summary>
    /// Unparented as well as hidden, so grid repositioning skips the item before the deferred
    /// Destroy takes effect.
    /// </summary>
    public void DeleteSet()
    {
        this.gameObject.transform.parent = null;
        this.gameObject.SetActive(false);
    }
}
