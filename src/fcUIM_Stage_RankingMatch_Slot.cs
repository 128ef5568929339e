/*
 * One candidate row in the ranking-match list. SetData shows the rank, battle point, name, fame
 * and icons. For entries with no hero number it uses dummy character data looked up by rank from
 * the data manager. The battle button forwards the rank to the stage panel's StartMission, and the
 * info button either requests hero info from the server or shows the dummy character.
 */
using UnityEngine;

public class fcUIM_Stage_RankingMatch_Slot : MonoBehaviour
{
    /* member variables */

    private const string _btn_battle = "Btn_Battle";
    private const string _btn_info = "Btn_Info";

    private UITexture _frame_icon;
    private UITexture _icon;
    private UITexture _flag;

    void Awake()
    {
        fcGameObject.FindComponent<UITexture>(gameObject, "PlayerBG", ref _frame_icon);
        fcGameObject.FindComponent<UITexture>(gameObject, "PlayerIcon", ref _icon);
        fcGameObject.FindComponent<UITexture>(gameObject, "Flag", ref _flag);

        fcUIEventButton.EventClick(gameObject, _btn_battle);
        fcUIEventButton.EventClick(gameObject, _btn_info);
    }

    /* button event fucntions */
    void Event_Click(string strName)
    {
        // Clicks do nothing on a slot without data, for example after Init or after dummy data
        // failed to load.
        if (_data == null)
            return;

        if (strName == _btn_battle)
        {
            fcSingleton<fcUIManager>.Instance.p_stage_ui.p_ranking_match.StartMission(_data.rank);
        }
        else if (strName == _btn_info)
        {
            // Server hero info needs both numbers to be positive. Otherwise only a dummy character
            // is shown, and only when a positive player number exists.
            if (_data.player_no <= 0 || _data.hero_no <= 0)
            {
                if (_dummy_data != null && _data.player_no > 0)
                {
                    fcSingleton<fcUIManager>.Instance.p_titlebar.SetOtherHeroInfo(_dummy_data, _data.player_no, true);
                }
                return;
            }

            fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_GetHeroInfoReq(_data.player_no,
                _data.hero_no, fcE_HERO_INFO_TYPE.Ranking, fcE_PLAYER_INFO_TYPE.InfoPopup);
        }
    }

    /// <summary>
    /// The same candidate object the stage panel holds in its list. For dummy entries SetData
    /// writes battle_point, hero_level and hero_key into it, so the panel sees those values too.
    /// </summary>
    private RankingMatchCandidateInfo _data;

    /// <summary>
    /// Character built from dummy data for entries without a real hero. It is used by the info
    /// button.
    /// </summary>
    private fcCharacter _dummy_data;

    public RankingMatchCandidateInfo p_data { get { return _data; } }

    public void SetData(RankingMatchCandidateInfo data)
    {
        _data = data;

        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_battle, "GT_Ranking_Battle", true);

        bool success = true;
        string name = string.Empty;
        // A hero number of zero or less marks a placeholder entry, which is filled from dummy data
        // keyed by rank.
        if (_data.hero_no <= 0)
        {
            if (fcSingleton<fcDataManager>.Instance._other_data.GetRankingMatchDummyData(_data.rank, ref _dummy_data,
                ref _data.battle_point) == false || _dummy_data == null)
            {
                // If the dummy lookup fails, the slot clears its data and labels and stops there.
                // It stays active, but its buttons are ignored.
                Init();
                success = false;
            }
            else
            {
                _data.hero_level = (short)_dummy_data.p_level;
                _data.hero_key = (short)_dummy_data.p_CharacterKey;
                _dummy_data.p_name = fcSingleton<fcGameText>.Instance.GetText("GT_DummyName");
                name = _dummy_data.p_name;
            }
        }
        else
        {
            name = fcNetManager.ConvertString(_data.name);
        }

        if (success == false)
            return;

        fcGameText.SetText("GT_BattlePoint");
        fcGameText.Replace("{Point}", fcSingleton<fcGameText>.Instance.GetNumberComma(_data.battle_point));
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "BattlePoint_Label", fcGameText.p_temp_text);

        fcGameText.SetText("GT_Th");
        fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma(_data.rank));
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Rank_Label", fcGameText.p_temp_text);

        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Name_Label", "Lv." + _data.hero_level
            + " " + fcSingleton<fcUIManager>.Instance.GetVIPNameColor( name, (int)data.vip ));

        if (_data.level > 0)
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Fame_Label", _data.level.ToString());

        GameObject go_fameback;

        go_fameback = fcGameObject.FindChild(gameObject, "FameBG");
        go_fameback.SetActive(_data.level > 0 ? true : false);

        // Flag, frame and icon come from the candidate even when it is a dummy entry. The hero key
        // was overwritten from the dummy above.
        fcSingleton<fcUIManager>.Instance.SetFlagDataUI(_flag, data.nation_code);
        fcSingleton<fcUIManager>.Instance.SetFrameDataUI(_frame_icon, (int)data.frame);

        fcSingleton<fcUIManager>.Instance.CreateTexture(_icon, fcDataManager.GetHeroIconName(_data.hero_key), fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
    }

    /// <summary>
    /// Clears the data and text labels only. Textures and the active state are reset by the stage
    /// panel's _InitPlayerInfo.
    /// </summary>
    public void Init()
    {
        _data = null;
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "BattlePoint_Label", string.Empty);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Level_Label", string.Empty);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Fame_Label", string.Empty);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Rank_Label", string.Empty);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Name_Label", string.Empty);
    }
}
