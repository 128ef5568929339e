/*
 * Shows one spare deck row with nine skill slots and a choice button. Awake builds the slot table
 * from the children Skill_0 to Skill_8. SetData fills the slots from a given list or from the
 * player's stored deck for that spare type. An icon appears only for skills the player has with a
 * grade above zero. The choice button acts by the spare window's mode: it loads this deck into the
 * equip UI, or it saves into this spare slot and flags it. Holding a filled slot for 0.3 seconds
 * opens its tooltip.
 */
using UnityEngine;
using System.Collections.Generic;
public class fcUIG_Spare_Skill_Item : MonoBehaviour
{

    private const string _btn_choice = "Btn_Choice";

    fcE_DECK_TYPE _deck_type;

    /// <summary>
    /// Holds the UI state of one slot: the child name matched against press events, the icon
    /// widget, the index matched against _slot_index, and the shown skill key, which is 0 when the
    /// slot is empty.
    /// </summary>
    private class fcUISkillSlotInfo
    {
        public string _name;
        public GameObject _go;
        public UITexture _icon;
        public int _index;
        public int _skill_key;
        public fcE_ITEM_SKILLSTONE_TYPE _type;

    }

    /// <summary>
    /// A separate list filled from the source list, so later changes to the source list's
    /// membership do not alter what this row loads.
    /// </summary>
    List<fcSkillSlotInfo> _skill_deck = new List<fcSkillSlotInfo>();
    List<fcUISkillSlotInfo> _slot_list = new List<fcUISkillSlotInfo>();

    fcSkill _cur_skill;

    // Use this for initialization
    void Awake()
    {
        fcUIEventButton.EventClick(gameObject, _btn_choice, fcE_SOUND_TYPE.Button);

        for (int i = 0; i < 9; i++)
        {

            fcUISkillSlotInfo info = new fcUISkillSlotInfo();
            info._name = "Skill_" + i.ToString();

            info._index = i;
            info._go = fcGameObject.FindChild(gameObject, info._name);
            fcGameObject.FindComponent<UITexture>(info._go, "Icon", ref info._icon);

            fcUIEventButton.EventPressUp(gameObject, info._name, fcE_SOUND_TYPE.Button);
            // Slots 0-3 are Active, slots 4-7 are Passive and slot 8 is Ultimate; slot 5, for
            // example, is Passive.
            if (i < 4)
            {
                info._type = fcE_ITEM_SKILLSTONE_TYPE.Active;
            }
            else if (i == 8)
            {
                info._type = fcE_ITEM_SKILLSTONE_TYPE.Ultimate;
            }
            else
            {
                info._type = fcE_ITEM_SKILLSTONE_TYPE.Passive;
            }

            _slot_list.Add(info);
        }
    }

    private void ResetUILabel()
     {

         // The deck number counts from Spare_01, so Spare_01 shows 1 and Spare_03 shows 3.
         string name = fcSingleton<fcGameText>.Instance.GetText("GT_Spare_Skil_Deck") + ((int)_deck_type - (int)fcE_DECK_TYPE.Spare_01 + 1).ToString();
         fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "DeckName", name, false);

         if (fcSingleton<fcUIManager>.Instance.p_spare_skill.p_ui_type == fcUIG_Spare_Skill.UIType.B_Save
             || fcSingleton<fcUIManager>.Instance.p_spare_skill.p_ui_type == fcUIG_Spare_Skill.UIType.M_Save)
         {
             fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_choice, "GT_Spare_Skil_Save");
         }
         else if (fcSingleton<fcUIManager>.Instance.p_spare_skill.p_ui_type == fcUIG_Spare_Skill.UIType.B_Load)
         {
             fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_choice, "GT_Spare_Skil_Load");
         }
    }
    public void SetData(fcE_DECK_TYPE type, List<fcSkillSlotInfo> info_list = null)
    {
        _deck_type = type;
        ResetUILabel();
        _skill_deck.Clear();

        // Without a given list, the player's stored deck for this type is used. If that is also
        // null, the deck stays empty and every slot is cleared.
        if (info_list == null)
        {
            info_list = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.GetSkillDeckList(type);
        }
	
        if (info_list != null)
        {
            foreach (fcSkillSlotInfo item in info_list)
            {
                _skill_deck.Add(item);
            }
        }

        foreach (fcUISkillSlotInfo ui_info in _slot_list)
        {
        	// Each slot takes the first entry whose _slot_index equals its own index. Entries with
        	// indexes outside 0-8 are never shown.
        	fcSkillSlotInfo temp = _skill_deck.Find(item => item._slot_index == ui_info._index);          
            if (temp == null)
            { 
                ui_info._icon.mainTexture = null;
                ui_info._skill_key = 0;
                continue;
            }

            fcSkill skill = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.FindSkill(temp._skill_key);
            // Skills the player doesn't have, or whose grade is 0, show as empty slots.
            if (skill == null || skill.p_skill_grade == 0)
            {
                ui_info._icon.mainTexture = null;
                ui_info._skill_key = 0;
                continue;
            }

            if (CreateIcon(ui_info, temp._skill_key) == false)
            {
                continue;
            }

            ui_info._skill_key = temp._skill_key;     
        }
    }
    public void Event_Click(string name)
    {
        if (name == _btn_choice)
        {
            // B_Load hides the window and hands this row's deck list to the equip UI.
            if (fcSingleton<fcUIManager>.Instance.p_spare_skill.p_ui_type == fcUIG_Spare_Skill.UIType.B_Load)
            { 
                fcSingleton<fcUIManager>.Instance.p_spare_skill.Show(false, fcUIG_Spare_Skill.UIType.B_Load);

                fcSingleton<fcUIManager>.Instance.p_select_skill.p_equip_ui.SetSpareDeck(_skill_deck);
            }         
            else if (fcSingleton<fcUIManager>.Instance.p_spare_skill.p_ui_type == fcUIG_Spare_Skill.UIType.B_Save)
            {
                // B_Save stores the equip UI's deck under this spare type and calls Show(true) on
                // the open window, which reloads the rows so this row shows the saved deck. It
                // then flags the deck for sending when the window closes.
                fcSingleton<fcUIManager>.Instance.p_select_skill.p_equip_ui.SaveDeck(_deck_type);
                fcSingleton<fcUIManager>.Instance.p_spare_skill.Show(true, fcUIG_Spare_Skill.UIType.B_Save);
                fcSingleton<fcUIManager>.Instance.p_spare_skill.ChaneDeck(_deck_type, true);
            }
            else if (fcSingleton<fcUIManager>.Instance.p_spare_skill.p_ui_type == fcUIG_Spare_Skill.UIType.M_Save)
            {
                // M_Save opens the equip UI on this spare deck and flags the deck as changed.
                fcSingleton<fcUIManager>.Instance.p_select_skill.p_equip_ui.Show(true, _deck_type);
                fcSingleton<fcUIManager>.Instance.p_spare_skill.ChaneDeck(_deck_type, true);
            }         
        }    
    }

    bool CreateIcon(fcUISkillSlotInfo info, int key)
    {
        if (info == null)
        {
            return false;
        }

        // Key 0 means an empty slot, so the icon and key are cleared and no data lookup is made.
        if (key == 0)
        {
            info._icon.mainTexture = null;
            info._skill_key = 0 ;
            return false;
        }
    
        fcDataInfoSkill data_info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(key, fcE_DATAINFO_TYPE.Skill);        
        if (data_info == null)
        {
            return false;
        }

        fcSingleton<fcUIManager>.Instance.CreateTexture(info._icon, data_info._icon_name, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
       
        info._skill_key = key;

        return true;
    }

    void Event_Press(string name)
    {
        foreach (fcUISkillSlotInfo info in _slot_list)
        {
            if (info._name != name)
            {
                continue;
            }

            // An empty slot starts no tooltip. The loop stops at the first slot whose name
            // matches.
            if (info._skill_key <= 0)
            {
                break;
            }

            _cur_skill = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.FindSkill(info._skill_key);          
			if (_cur_skill == null)
			{
				 break;
			}
			// The tooltip appears only if the press lasts 0.3 seconds; Event_Up cancels the
			// pending call.
			Invoke("SetTooltip" , 0.3f);

            break;
        }     
        
    }

    void Event_Up(string name)
    {
          CancelInvoke("SetTooltip");
    }

    void SetTooltip()
    {
        string t_skill_level_string = string.Empty;
        // Uses the skill stored by the press that scheduled this call, together with the hero's
        // level.
        string t_string_skill_info = _cur_skill.p_data_skill.ToGameText_Skill(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level, _cur_skill, out t_skill_level_string);
        fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(t_string_skill_info, t_skill_level_string);
    }  
}
