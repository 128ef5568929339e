/*
 * Fills one death-match result row: the name, a marker on the player's own hero, the hero icon,
 * and either the kill count or ranking information. Up, Down and Rank_Label are reset first, so
 * only the ranking branch can show them.
 */
using UnityEngine;

public class fcUIB_DeathMatch_Result_Item : MonoBehaviour 
{
    public void SetData(fcCharacter hero, int kill = 0)
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "ID", hero.p_name);

        GameObject obj = fcGameObject.FindChild(this.gameObject, "Mark");
        if (hero.p_battle_uid == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_battle_uid)
        {
            obj.SetActive(true);
        }
        else
        {
            obj.SetActive(false);
        }

        obj = fcGameObject.FindChild(this.gameObject, "HeroIcon");
        fcSingleton<fcUIManager>.Instance.CreateTexture(obj,fcDataManager.GetHeroIconName(hero.p_CharacterKey), fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);

        //initialize 
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(this.gameObject, "Up", false);
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(this.gameObject, "Down", false);
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Rank_Label", string.Empty);
         
        // In a ranking match, the KillCount label shows a rank instead of kills and stays "-"
        // unless the player's team won. The kill argument is not used in this branch.
        if (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.RankingMatch)
        {
            string str = "-";
            if (fcSingleton<fcUIManager>.Instance.p_battle_ui.p_win_team_id == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id)
            {
                fcPacket_RankingMatchResultAck rd = fcSingleton<fcUIManager>.Instance.p_battle_ui.p_deathmatch_result.p_rankingmatch_data;
                // Up marks rows on the winning team; Down marks all others.
                if (fcSingleton<fcUIManager>.Instance.p_battle_ui.p_win_team_id == hero.p_team_id) //승리 팀.
                {
                    fcSingleton<fcUIManager>.Instance.SetGameObjectActive(this.gameObject, "Up", true);
                }
                else
                {
                    fcSingleton<fcUIManager>.Instance.SetGameObjectActive(this.gameObject, "Down", true);
                }

                int rank_gap = 0;
                // Rows on the player's team show the player's new rank and before minus after, so
                // 120 to 100 gives 20. Other rows show the opponent's new rank and after minus
                // before, so 50 to 60 gives 10.
                if (hero.p_team_id == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id)
                {
                    str = fcSingleton<fcGameText>.Instance.GetNumberComma(rd.after_player_rank);
                    rank_gap = rd.before_player_rank - rd.after_player_rank;
                }
                else
                {
                    str = fcSingleton<fcGameText>.Instance.GetNumberComma(rd.after_opponent_rank);
                    rank_gap = rd.after_opponent_rank - rd.before_opponent_rank;
                }

                fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Rank_Label", fcSingleton<fcGameText>.Instance.GetNumberComma(rank_gap));
            }
            fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "KillCount", str);
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "KillCount", kill.ToString());
        }
    }
}
