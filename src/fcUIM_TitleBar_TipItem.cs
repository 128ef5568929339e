/*
 * One recommended-skill entry. SetData stores a skill data record and loads its icon texture and
 * stone sprite. Clicking the child named by _data_info builds a tooltip from the hero's character
 * type text, the stone name and count, and the skill help text, then shows it together with the
 * active-skill text.
 */
using UnityEngine;

public class fcUIM_TitleBar_TipItem : MonoBehaviour
{
    const string _data_info = "AngelStone";

    UITexture _tex;
    UISprite _sprite;
    fcDataInfoSkill _data;

    void Awake()
    {
        fcUIEventButton.EventClick(this.gameObject, _data_info, fcE_SOUND_TYPE.Button);

        fcGameObject.FindComponent(this.gameObject, "Icon", ref _tex);
        fcGameObject.FindComponent(this.gameObject, _data_info, ref _sprite);
    }

    void Event_Click(string strName)
    {
        if (strName == _data_info)
        {
            // The hero may lack this skill, in which case the result is null and is passed to
            // ToGameText_Skill as it is.
            fcSkill skill = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.FindSkill(_data._key);
            // The tooltip body is assembled through fcGameText's static SetText and Append calls
            // in this order, and read back from p_temp_text.
            fcGameText.SetText("GT_CHARACTER_TYPE_" + fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._character_type);
            fcGameText.Append("\n\n" + fcSingleton<fcGameText>.Instance.GetAngelStoneNameCount(_data) + "\n");

            string strActiveSkill = string.Empty;
            // The active-skill text comes back through the out parameter and is shown as the
            // tooltip's second argument.
            string strHelp = _data.ToGameText_Skill(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level, skill, out strActiveSkill);
            fcGameText.Append(strHelp);

            fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(fcGameText.p_temp_text, strActiveSkill);
        }
    }

    public void SetData(fcDataInfoSkill data)
    {
        _data = data;

        fcSingleton<fcUIManager>.Instance.CreateTexture(_tex, _data._icon_name, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
        _sprite.spriteName = fcSingleton<fcUIManager>.Instance.GetAngelStoneSpriteName(_data._item_skillstone_type);
        
    }
}
