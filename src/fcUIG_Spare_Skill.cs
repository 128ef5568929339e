/*
 * Controls the spare skill deck window, which has three modes: B_Save, B_Load and M_Save. Show
 * opens the window with a tween, sets the panel depths for the mode, refreshes the ten deck rows
 * through the scroll view and sets the title. Rows mark saved decks through ChaneDeck in a
 * per-deck flag table. The close button and the back key both go through UpdateDeckReq, which
 * sends at most one flagged deck per call. The window hides only when no flag is set.
 */
using UnityEngine;
using System.Collections.Generic;
public class fcUIG_Spare_Skill : fcUIGlobal
{
    public enum UIType
    {
        B_Save,
        B_Load,
        M_Save,
    }

    private const string _btn_close = "BTN_Close";

    private fcUIG_Spare_Skill_ScrollView _sv;

    private fcUITween _ts;

    fcUIG_Spare_Skill.UIType _ui_type;
    public UIType p_ui_type { get { return _ui_type; } }

    /// <summary>
    /// Holds one flag for each spare deck from Spare_01 to Spare_10, added in Awake. True means the
    /// deck was changed and UpdateDeckReq still has it to send.
    /// </summary>
    Dictionary<fcE_DECK_TYPE, bool> _spare_deck_change = new Dictionary<fcE_DECK_TYPE, bool>();
    // Use this for initialization
    void Awake()
    {
        fcGameObject.FindComponent<fcUIG_Spare_Skill_ScrollView>(gameObject, "SpareSkill_ScrollView", ref _sv);
        fcGameObject.FindComponent<fcUITween>(gameObject, "SpareSkillWindow", ref _ts, true);
        fcUIEventButton.EventClick(gameObject, _btn_close, fcE_SOUND_TYPE.Button);

        // The loop walks the enum values from Spare_01 to Spare_10 inclusive, so every value in
        // that numeric range gets a key.
        for (int i = (int)fcE_DECK_TYPE.Spare_01; i <= (int)fcE_DECK_TYPE.Spare_10; i++)
        {
            _spare_deck_change.Add((fcE_DECK_TYPE)i, false);
        }

        // The window starts hidden; Show activates it.
        gameObject.SetActive(false);
    }
    
    private void ResetUILabel()
    {
        if (_ui_type == fcUIG_Spare_Skill.UIType.B_Save || _ui_type == fcUIG_Spare_Skill.UIType.M_Save)
        {
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Title", "GT_Spare_Skil_Deck_Save", true);
        }
        else if (_ui_type == fcUIG_Spare_Skill.UIType.B_Load)
        {
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Title", "GT_Spare_Skil_Deck_Load", true);
        }
    }
    public void Show(bool show, fcUIG_Spare_Skill.UIType type)
    {

        if (show == true)
        {
            // The opening tween plays only if the window was hidden. Calling Show(true) while the
            // window is open just updates the mode, depths, rows and title.
            if (gameObject.activeSelf == false)
            {

                gameObject.SetActive(true);
                _ts.Forward();
            }
        }
        else
        {
             // The object is deactivated only when the closing tween finishes. The early return
             // leaves the mode, depths and rows unchanged when hiding.
             _ts.Reverse(()=>
              {
                 gameObject.SetActive(false);          
              });
            return;
        }

        _ui_type = type;
        if (type == fcUIG_Spare_Skill.UIType.B_Save || type == fcUIG_Spare_Skill.UIType.B_Load)
        {
            // SetPanelDepth puts the scroll view panel one above the window panel. B_ modes get 28
            // and 29, and M_Save gets 21 and 22.
            SetPanelDepth(28);
        }
        else if (type == fcUIG_Spare_Skill.UIType.M_Save)
        {
            SetPanelDepth(21);
        }
     
        _sv.Init();
        ResetUILabel();
    }
    public void Event_Click(string name)
    {
        if (name == _btn_close)
        {
            UpdateDeckReq();
        }
    }

    public override bool OnBack()
    {
        if (gameObject.activeSelf == true)
        {
            UpdateDeckReq();
            return true;
        }

        return false;
    }   

    /// <summary>
    /// Returns false if either panel is missing. If only the scroll view panel is missing, the
    /// window panel's depth has already been changed.
    /// </summary>
    bool SetPanelDepth(int depth)
    {
        UIPanel panel = gameObject.GetComponent<UIPanel>();
        if (panel == null)
        {
            return false;
        }

        panel.depth = depth;

        UIPanel sv_panel = null;
        fcGameObject.FindComponent<UIPanel>(gameObject, "SpareSkill_ScrollView", ref sv_panel);
        if (sv_panel == null)
        {
            return false;
        }

        sv_panel.depth = depth + 1;

        return true;
    }

    /// <summary>
    /// Sends the first changed deck and stops there. A deck with no local list has its flag cleared
    /// and the search restarts, so each call sends at most one request.
    /// </summary>
    public void UpdateDeckReq()
    {
        if (_spare_deck_change.ContainsValue(true))
        {
            foreach (KeyValuePair<fcE_DECK_TYPE, bool> e in _spare_deck_change)
            {
                if (e.Value == true)
                {
                    List<fcSkillSlotInfo> skil_deck = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.GetSkillDeckList(e.Key);

                    if (skil_deck == null)
                    {
                        // The flag is cleared before recursing, so each pass has one fewer true
                        // flag and the recursion ends. Returning right after stops enumeration of
                        // the dictionary that was just changed.
                        ChaneDeck(e.Key, false);
                        UpdateDeckReq();
                        return;
                    }

                    fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_UpdateDeckInfoReq(skil_deck,e.Key);
                    break;
                }
            }
        }
        else
        {
            // With nothing pending, the window closes in its current mode.
            if (gameObject.activeSelf)
            {
                Show(false, _ui_type);
            }
        }
        
    }

    public void ChaneDeck(fcE_DECK_TYPE type, bool is_change)
    {
        // Types outside the spare range are ignored, so no new key is ever added.
        if (_spare_deck_change.ContainsKey(type) == false)
        {
            return;
        }

        _spare_deck_change[type] = is_change;
    }
}
