/*
 * Fills one row of the skip result list. The row shows the skip count and one reward icon, cloned
 * from a hidden Reward template, for each entry in the player's current drop item list. Each icon
 * shows either an item slot or an angel stone. Afterwards the row plays an effect and the table
 * re-lays out its children.
 */
using UnityEngine;

public class fcUIM_SkipResult_Item : MonoBehaviour
{
    private UILabel _label_count = null;
    private GameObject _go_reward = null;
    private UITable _table = null;

    void Awake()
    {
        fcGameObject.FindComponent<UILabel>(gameObject, "Label", ref _label_count);
        fcGameObject.FindComponent<UITable>(gameObject, "Table", ref _table);
        _go_reward = fcGameObject.FindChild(gameObject, "Reward");
        // The template stays hidden, so only the active clones appear in the table.
        _go_reward.SetActive(false);
    }

    public void SetData(int skip_count)
    {
        _label_count.text = fcSingleton<fcGameText>.Instance.GetText("GT_Count_Number").Replace("{0}", skip_count.ToString());

        // Reads the drop list at the time of the call, so each row shows the drops that exist when
        // it is added.
        for (int i = 0; i < fcSingleton<fcPlayerInfo>.Instance.p_drop_item_list.Count; ++i)
        {
            GameObject obj = GameObject.Instantiate(_go_reward) as GameObject;
            obj.name = _go_reward.name + (i + 1).ToString();
            obj.transform.position = _go_reward.transform.position;
            // The clones share the template's parent, so the same table lays them out.
            obj.transform.parent = _go_reward.transform.parent;
            obj.transform.localScale = _go_reward.transform.localScale;
            obj.SetActive(true);

            SetRawardIcon(obj, fcSingleton<fcPlayerInfo>.Instance.p_drop_item_list[i]);
        }
        fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.Skip_10, gameObject, 100);
        _table.Reposition();
    }

    private void SetRawardIcon(GameObject go, fcRewardData reward_data)
    {
        GameObject item_obj = fcGameObject.FindChild(go, "Item");
        GameObject skill_obj = fcGameObject.FindChild(go, "Skill");

        item_obj.SetActive(false);
        skill_obj.SetActive(false);

        UISprite skill_bg = null;
        UITexture skill_icon = null;
        UILabel skill_count = null;

        fcGameObject.FindComponent<UISprite>(go, "AngelStoneBG", ref skill_bg);
        fcGameObject.FindComponent<UITexture>(go, "AngelStoneIcon", ref skill_icon);
        fcGameObject.FindComponent<UILabel>(go, "Count", ref skill_count);
        // The count starts empty. Only stackable items and angel stones fill it in.
        skill_count.text = string.Empty;

        // Reward types other than Item and AngelStone leave both icon objects hidden.
        if (reward_data.type == fcE_REWARD_TYPE.Item)
        {
            item_obj.SetActive(true);

            fcItemInfo item = new fcItemInfo(reward_data.value);
            fcUIM_ItemSlot slot = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_ItemSlot>(item_obj.transform, "UIM_ItemSlot");
            slot.SetItem(item);

            if (item.p_data.p_is_stackable)
                skill_count.text = reward_data.count.ToString();
        }
        else if (reward_data.type == fcE_REWARD_TYPE.AngelStone)
        {
            skill_obj.SetActive(true);

            fcDataInfoSkill skill = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(reward_data.value, fcE_DATAINFO_TYPE.Skill);
            // When no skill data exists for the value, the skill object stays active with no icon
            // or background set.
            if (skill == null)
                return;

            fcSingleton<fcUIManager>.Instance.CreateTexture(skill_icon, skill._icon_name, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
            // The background sprite name is built from the skill's skillstone type.
            skill_bg.spriteName = "BTN_" + skill._item_skillstone_type + "SkillStoneBG";
            skill_count.text = reward_data.count.ToString();
        }
    }
}
