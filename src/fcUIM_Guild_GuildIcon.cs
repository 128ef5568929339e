/// <summary>
/// Runs a three-step guild icon picker in which each step, or part, fills one of three icon slots
/// by recording the chosen data key in _icon_list and showing that entry's texture. SetData plays
/// the panel tween forward, stores the completion callback and resets to the first part. The Save
/// button then advances one part at a time, and on the last part it runs the callback and closes,
/// but only if at least one slot holds a key. Random fills every slot at once from the icon data
/// that Awake groups by type, and p_icon_list exposes the chosen keys.
/// </summary>
public class fcUIM_Guild_GuildIcon : UnityEngine.MonoBehaviour {
    private enum Icon {
        FirstIcon, 
        SecondIcon, 
        ThirdIcon
    }
    /// <summary>
    /// Both arrays have four elements, but every loop here stops at Length - 1, so only indices 0
    /// to 2 are used, one for each Icon value.
    /// </summary>
    private UITexture[] _icon = new UITexture[4];
    /// <summary>
    /// Built in Awake, keyed by _icon_type; _GetRandomIcon looks up types 0 to 2 so that each type
    /// lines up with the slot of the same index.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<fcDataInfoGuildIcon>> _ran_list = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<fcDataInfoGuildIcon>>();
    private short[] _icon_list = new short[4];
    private const string _btn_back = "Btn_back";
    private const string _btn_reset = "Btn_ReSet";
    private const string _btn_save = "Btn_Save";
    private const string _btn_random = "Btn_Random";
    private const string _bg = "BlackBG";
    /// <summary>
    /// Its int value is the slot index that ChangeIcon writes into.
    /// </summary>
    private fcUIM_Guild_GuildIcon.Icon _now_part;
    private fcUIM_Guild_IconScollView _scr;
    protected fcUITween _ts;
    private Callback _handle;
    public short[] p_icon_list {
        get {
            return this._icon_list;
        }
    }
    private void Awake() {
        fcUIEventButton.EventClick(base.gameObject, "Btn_back", fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(base.gameObject, "Btn_ReSet", fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(base.gameObject, "Btn_Save", fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(base.gameObject, "Btn_Random", fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(base.gameObject, "BlackBG", fcE_SOUND_TYPE.Button);
        for (int i = 0; i < this._icon.Length - 1; i++) {
            fcGameObject.FindComponent<UITexture>(base.gameObject, "Guild_Icon_" + i, ref this._icon[i], false);
        }
        fcGameObject.FindComponent<fcUIM_Guild_IconScollView>(base.gameObject, "ScrollView", ref this._scr, false);
        this._ts = fcGameObject.FindComponent<fcUITween>(base.gameObject, "BG", ref this._ts, true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Title_Label", "GT_Guild_IconChoice", true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Change_Label", "GT_Guild_IconChange", true);
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(base.gameObject, "Btn_ReSet", "GT_Reset", true);
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(base.gameObject, "Btn_Save", "GT_Next", true);
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(base.gameObject, "Btn_Random", "GT_Guild_Icon_Random", true);
        // Groups each guild-icon data entry by its icon type; the Contains check keeps an entry
        // from being listed twice under the same type.
        foreach (fcDataInfoGuildIcon current in fcSingleton<fcDataManager>.Instance._data_list[20].Values) {
            int icon_type = (int)current._icon_type;
            if (!this._ran_list.ContainsKey(icon_type)) {
                this._ran_list.Add(icon_type, new System.Collections.Generic.List<fcDataInfoGuildIcon>());
            }
            if (!this._ran_list[icon_type].Contains(current)) {
                this._ran_list[icon_type].Add(current);
            }
        }
    }
    private void Event_Click(string strName) {
        if (strName == "Btn_back" || "BlackBG" == strName) {
            this.Close();
            return;
        }
        if (strName == "Btn_ReSet") {
            this._ChangePart(fcUIM_Guild_GuildIcon.Icon.FirstIcon);
            return;
        }
        if (strName == "Btn_Random") {
            // Jumping to the third part sets the Save button to its final save label, so one more
            // Save click stores the random result.
            this._ChangePart(fcUIM_Guild_GuildIcon.Icon.ThirdIcon);
            // Replaces the whole array; a slot stays 0 when its type has no entries, and such a
            // slot keeps its earlier texture because only nonzero keys are drawn below.
            this._icon_list = this._GetRandomIcon();
            for (int i = 0; i < this._icon.Length - 1; i++) {
                if (this._icon_list[i] != 0) {
                    fcDataInfoGuildIcon dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoGuildIcon>(this._icon_list[i], fcE_DATAINFO_TYPE.GuildIcon);
                    fcSingleton<fcUIManager>.Instance.CreateTexture(this._icon[i], dataInfo._texture_name, fcE_CREATE_TEXTRUE_OPETION.Transparant_With_Alpha_Texture);
                    this._icon[i].color = new UnityEngine.Color(255f, 255f, 255f, 255f);
                }
            }
            return;
        }
        if (strName == "Btn_Save") {
            this._NextPart(this._now_part);
        }
    }
    public void SetData(Callback handle) {
        if (this._ts != null) {
            this._ts.Forward(null);
        }
        this._handle = handle;
        this._ChangePart(fcUIM_Guild_GuildIcon.Icon.FirstIcon);
    }
    public void ChangeIcon(fcDataInfoGuildIcon ItemInfo, bool setting) {
        int now_part = (int)this._now_part;
        if (setting) {
            // Writes the entry key into the slot of the current part, so on SecondIcon it goes to
            // index 1.
            this._icon_list[now_part] = (short)ItemInfo._key;
            fcSingleton<fcUIManager>.Instance.CreateTexture(this._icon[now_part], ItemInfo._texture_name, fcE_CREATE_TEXTRUE_OPETION.Transparant_With_Alpha_Texture);
            this._icon[now_part].color = new UnityEngine.Color(255f, 255f, 255f, 255f);
            return;
        }
        // A cleared slot has key 0 and alpha 0, and _Save counts it as empty.
        this._icon_list[now_part] = 0;
        this._icon[now_part].color = new UnityEngine.Color(255f, 255f, 255f, 0f);
    }
    private void _NextPart(fcUIM_Guild_GuildIcon.Icon iPartType) {
        int now_part = (int)this._now_part;
        // FirstIcon (0) becomes SecondIcon (1); the value is used only when the current part isn't
        // ThirdIcon, so it stays within the enum.
        fcUIM_Guild_GuildIcon.Icon iPartType2 = (fcUIM_Guild_GuildIcon.Icon)(now_part + 1);
        if (this._now_part != fcUIM_Guild_GuildIcon.Icon.ThirdIcon) {
            this._ChangePart(iPartType2);
            return;
        }
        this._Save();
    }
    private void _ChangePart(fcUIM_Guild_GuildIcon.Icon iPartType) {
        this._now_part = iPartType;
        this._scr.InitItem();
        // Returning to the first part restarts the whole selection: the scroll view is
        // re-initialised, the button reads Next again, the textures are loaded from data entry 1
        // but hidden with alpha 0, and the keys are zeroed.
        if (iPartType == fcUIM_Guild_GuildIcon.Icon.FirstIcon) {
            this._scr.Init();
            fcSingleton<fcUIManager>.Instance.SetUILabelButton(base.gameObject, "Btn_Save", "GT_Next", true);
            for (int i = 0; i < this._icon.Length - 1; i++) {
                fcSingleton<fcUIManager>.Instance.CreateTexture(this._icon[i], fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoGuildIcon>(1, fcE_DATAINFO_TYPE.GuildIcon)._texture_name, fcE_CREATE_TEXTRUE_OPETION.Transparant_With_Alpha_Texture);
                this._icon[i].color = new UnityEngine.Color(255f, 255f, 255f, 0f);
            }
            for (int j = 0; j < this._icon_list.Length - 1; j++) {
                this._icon_list[j] = 0;
            }
        } else if (iPartType == fcUIM_Guild_GuildIcon.Icon.ThirdIcon) {
            fcSingleton<fcUIManager>.Instance.SetUILabelButton(base.gameObject, "Btn_Save", "GT_Save", true);
        }
        // The label key uses the one-based part number, so ThirdIcon (2) gives "GT_Guild_Icon_3".
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Choice_Label", "GT_Guild_Icon_" + (int)(iPartType + 1), true);
    }
    private short[] _GetRandomIcon() {
        short[] array = new short[4];
        System.Random random = new System.Random();
        for (int i = 0; i < array.Length - 1; i++) {
            if (this._ran_list.ContainsKey(i)) {
                // The upper bound of Next is exclusive, so a type with 5 entries yields an index
                // from 0 to 4.
                int index = random.Next(0, this._ran_list[i].Count);
                array[i] = (short)this._ran_list[i][index]._key;
            }
        }
        return array;
    }
    private void _Save() {
        bool flag = false;
        // Saving goes ahead if any of the three slots has a positive key; if all are empty, an
        // error message is shown and the panel stays open.
        for (int i = 0; i < this._icon_list.Length - 1; i++) {
            if (this._icon_list[i] > 0) {
                flag = true;
                break;
            }
        }
        if (flag) {
            this._handle();
            this.Close();
            return;
        }
        fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Guild_Error_Message_5", true), fcE_MESSAGE_BOX_TYPE.OK, null);
    }
    public void Close() {
        // The panel is deactivated only when the reverse tween completes, which needs _ts to have
        // been found in Awake.
        this._ts.Reverse(delegate {
            base.gameObject.SetActive(false);
        });
    }
}
