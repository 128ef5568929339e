/*
 * One row of the title-bar stamina list. SetData records a stamina type and picks its icon sprite,
 * then UpdateLabel writes "current/max" and the localized type name. The current value comes from
 * the player's stamina array indexed by the enum's integer value, and the maximum comes from
 * mission info data.
 */
using UnityEngine;

public class fcUIM_TitleBar_StaminaItem : MonoBehaviour
{ 
    fcE_STAMINA_TYPE _stamina_type = fcE_STAMINA_TYPE.None;
    public fcE_STAMINA_TYPE p_stamina_type { get { return _stamina_type; } }

    UISprite _icon;
    
    void Awake()
    {
        fcGameObject.FindComponent(this.gameObject, "Stamina_Icon", ref _icon);   
    }

    public void SetData(fcE_STAMINA_TYPE stamina_type)
    { 
        _stamina_type = stamina_type;

        // Types with no case here, such as None, keep whatever sprite the icon already had.
        // NonePVPZone, GuildMatch and RankingMatch share one sprite.
        switch (_stamina_type)
        {
            case fcE_STAMINA_TYPE.Normal: _icon.spriteName = "Icon_06"; break;
            case fcE_STAMINA_TYPE.Raid: _icon.spriteName = "RaidStamina"; break;
            case fcE_STAMINA_TYPE.BattleZone: _icon.spriteName = "PvpStamina"; break;
            case fcE_STAMINA_TYPE.WorldBoss: _icon.spriteName = "WorldBossStamina"; break;
            case fcE_STAMINA_TYPE.DeathMatch: _icon.spriteName = "DeathMatchStamina"; break;
            case fcE_STAMINA_TYPE.EndlessDungeon: _icon.spriteName = "DungeonStamina"; break;
            case fcE_STAMINA_TYPE.NonePVPZone: _icon.spriteName = "PvpStamina2"; break;
            case fcE_STAMINA_TYPE.GuildMatch: _icon.spriteName = "PvpStamina2"; break;
            case fcE_STAMINA_TYPE.RankingMatch: _icon.spriteName = "PvpStamina2"; break;
        }
        UpdateLabel();
    }
    public void UpdateLabel()
    {
        int max = fcSingleton<fcDataManager>.Instance._other_data.GetMissionInfoStaminaMaximum(_stamina_type);
        // The array index is the enum value cast to int, so the stamina array must be laid out in
        // enum order.
        int current = fcSingleton<fcPlayerInfo>.Instance.p_base_info._stamina[(int)_stamina_type];

        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Stamina_Label", current + "/" + max);
        // The text key is "GT_" plus the enum name, for example "GT_Raid".
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Type_Label", fcSingleton<fcGameText>.Instance.GetText("GT_" + _stamina_type.ToString()));

    }
}
