/*
 * Fills one clear-reward slot. All icon groups are hidden first; then the item or angel-stone
 * group is shown and filled from the data tables, depending on the reward type. The count label is
 * set last. If the item or skill key is not found, the method returns early, leaving everything
 * hidden and the description and count unchanged. Any other reward type shows no icon but still
 * gets the 0.8 scale and a count.
 */
using UnityEngine;

public class fcUIB_ClearRewardItem : MonoBehaviour
{
    void Awake()
    {
        fcGameObject.FindComponent<UITexture>(this.gameObject, "Icon", ref _icon);
        fcGameObject.FindComponent<UITexture>(this.gameObject, "AngelStoneIcon", ref _as_icon);
        fcGameObject.FindComponent<UISprite>(this.gameObject, "BG", ref _bg);
        fcGameObject.FindComponent<UISprite>(this.gameObject, "AngelStoneBG", ref _as_bg);
        fcGameObject.FindComponent<UILabel>(this.gameObject, "Desc", ref _desc);
    }

    UITexture _icon;
    UISprite _bg;
    UILabel _desc;

    UITexture _as_icon;
    UISprite _as_bg;


    public void SetData(fcRewardData data)
    {
        _icon.gameObject.SetActive(false);
        _bg.gameObject.SetActive(false);
        _as_icon.gameObject.SetActive(false);
        _as_bg.gameObject.SetActive(false);

        bool is_equip = false;
        if (data.type == fcE_REWARD_TYPE.Item)
        {
            fcDataInfoItem dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(data.value, fcE_DATAINFO_TYPE.Item);
            if (dataInfo == null)
                return;

            _icon.gameObject.SetActive(true);
            _bg.gameObject.SetActive(true);

            fcSingleton<fcUIManager>.Instance.CreateTexture(_icon, dataInfo._resouce_icon, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);

            // The description is the grade colour string followed by the item name.
            _desc.text = fcItemManager.GetItemGradeColorString(dataInfo.p_item_grade) + dataInfo.p_name;
            is_equip = dataInfo.p_is_equip_item;
        }
        else if(data.type == fcE_REWARD_TYPE.AngelStone)
        {
            fcDataInfoSkill dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(data.value, fcE_DATAINFO_TYPE.Skill);
            if (dataInfo == null)
                return;

            _as_icon.gameObject.SetActive(true);
            _as_bg.gameObject.SetActive(true);

            fcSingleton<fcUIManager>.Instance.CreateTexture(_as_icon, dataInfo._icon_name, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
            // The background sprite name is built from the enum member's name; a member named X
            // yields "BTN_XSkillStoneBG".
            _as_bg.spriteName = "BTN_" + dataInfo._item_skillstone_type.ToString() + "SkillStoneBG";

            _desc.text =  fcSingleton<fcGameText>.Instance.GetAngelStoneNameCount(dataInfo);
        }

        this.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);


        // Equipment hides the count; every other reward, angel stones included, shows data.count.
        if (is_equip == false)
        {
            fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Count", data.count.ToString());
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Count", string.Empty);
        }
    }
}
