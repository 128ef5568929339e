/*
 * Fills one row of the guild ranking and opens a member popup when the row is clicked. SetData
 * fills the points, grade, name, level, rank, flag, hero icon, frame and rank sprite from a
 * GuildMemberInfo. Clicking does nothing for the player's own row or before SetData has run.
 */
using UnityEngine;

public class fcUIM_Guild_RankItem : MonoBehaviour
{
    private const string _info = "ClickBG";

    private UISprite _rank;
    private UITexture _icon;
    private UITexture _flag;
    /// <summary>
    /// The member from the last SetData call. Event_Click ignores clicks while it is null.
    /// </summary>
    GuildMemberInfo p_data;

    GameObject _go_player_level;
    UITexture _frame;

    private void Awake()
    {
        fcUIEventButton.EventClick(this.gameObject, _info, fcE_SOUND_TYPE.Button);
        fcGameObject.FindComponent<UISprite>(this.gameObject, "RankFlag", ref _rank, false);
        fcGameObject.FindComponent<UITexture>(this.gameObject, "PlayerIcon", ref _icon, false);
        fcGameObject.FindComponent<UITexture>(this.gameObject, "Flag", ref _flag, false);
        fcGameObject.FindComponent<UITexture>(this.gameObject, "Frame", ref _frame, false);
        // The FameBG object is shown only when player_level is above 0.
        _go_player_level = fcGameObject.FindChild(gameObject, "FameBG");
    }

    private void Event_Click(string strName)
    {
        if (strName == _info)
        {
            if (null == p_data)
            {
                return;
            }

            // The player's own row opens no popup.
            if (p_data.player_no == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no)
            {
                return;
            }

            // The popup starts under this row, offset 240 on x. AddData with is_rank true selects
            // the info-only layout, and _LoadPrefab then reparents the popup to the guild UI root.
            fcUIM_Guild_Popup go = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_Guild_Popup>(this.gameObject.transform, "UIM_Guild_Popup_Item", true);
            go.gameObject.transform.localPosition = new Vector3(240.0f,0.0f,0.0f);
            go.AddData(p_data, true);
        }
    }

    public void SetData(GuildMemberInfo data, int rank)
    {
        p_data = data;
        fcE_GUILD_MEMBER_GRADE grade = (fcE_GUILD_MEMBER_GRADE)p_data.grade;
        // Grade 0 gives an empty label. Any other grade builds a text key from the enum name, for
        // example "GT_Guild_" plus MASTER.
        string sGrade = (int)grade == 0 ? string.Empty : fcSingleton<fcGameText>.Instance.GetText("GT_Guild_" + grade, true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Point_Label", fcSingleton<fcGameText>.Instance.GetNumberComma(p_data.guild_point_accumulate), false);
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Grade_Label", sGrade, false);
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Player_Label", fcSingleton<fcUIManager>.Instance.GetVIPNameColor(fcNetManager.ConvertString(p_data.name), (int)p_data.vip_point), false);
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Fame_Label", data.player_level.ToString(), false);
        _go_player_level.SetActive(data.player_level > 0);

        string Rank = string.Empty;
        // A rank number is shown only for members with points. With 500 points and rank 3, the
        // "GT_Th" text gets "3" in place of {Value}; with 0 points the label shows "-".
        if (data.guild_point_accumulate > 0)
        {
            fcGameText.SetText("GT_Th");
            fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma(rank));
            Rank = fcGameText.p_temp_text;
        }
        else
        {
            Rank = "-";
        }
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Rank_Label", Rank, false);
        
        fcSingleton<fcUIManager>.Instance.SetFlagDataUI(_flag, (int)p_data.nation_code);
        fcSingleton<fcUIManager>.Instance.CreateTexture(_icon, fcDataManager.GetHeroIconName(p_data.leader_hero_key), fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
        fcSingleton<fcUIManager>.Instance.SetFrameDataUI(_frame, (int)p_data.frame_no);

        // The same rule picks the sprite: members with no points pass 0 instead of their rank.
        _rank.spriteName = fcSingleton<fcUIManager>.Instance.GetSpriteNameRankingType(p_data.guild_point_accumulate > 0 ? rank : 0);
    }
}
