/*
 * Loading screen for death match and ranking match. SetTeamInfo picks the panel for the current
 * mission type, hides the other and fills each slot from the party manager's loading info. Each
 * slot gets a nickname, class icons and, in ranking matches, a battle point, and then WaitParty
 * starts. WaitParty polls every frame until the battle loading UI reports completion, then sets
 * the loading label that Awake cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Function : fcUIB_DeathMatch_Loading
/// Content : DeathMatch Loading 화면
/// Create: 2014.11.12
/// </summary>
public class fcUIB_DeathMatch_Loading : MonoBehaviour
{
	void Awake()
	{
		// The loading label stays empty until WaitParty fills it.
		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Loading_Label", string.Empty );
	}

	void OnDisable()
	{
		StopCoroutine( WaitParty() );
	}

	/// <summary>
	/// 팀 정보를 보여준다.
	/// </summary>
	public void SetTeamInfo()
	{
		GameObject go	= null;
		// Other mission types leave go null and the method returns without starting WaitParty.
		if( fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.DeathMatch ) {
			go			= fcGameObject.FindChild( gameObject, "DeathMatch" );
			fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject, "RankingMatch", false );
		}
		else if( fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.RankingMatch ) {
			go			= fcGameObject.FindChild( gameObject, "RankingMatch" );
			fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject, "DeathMatch", false );
		}

		if( go == null ) {
			return;
		}

		if( fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.DeathMatch ) {
			List< DeathMatchPlayer > list = fcSingleton<fcPartyManager>.Instance.p_death_match_loading_info;
			if( list == null ) {
				return;
			}

			// Slot i fills Nickname_(i+1) and Icon_(i+1); the local player's name is wrapped in
			// the NGUI colour tags [FFFF00]…[-] so it shows in yellow.
			for( int i = 0; i < list.Count; i++ ) {
				// name
				string name = fcNetManager.ConvertString( list[ i ].name );
				if( name == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_name ) {
					name = "[FFFF00]" + name + "[-]";
				}
				fcSingleton<fcUIManager>.Instance.SetUILabel( go, "Nickname_" + ( i + 1 ), name );

				// icon
				GameObject go_icon = fcGameObject.FindChild( go, "Icon_" + ( i + 1 ) );
				// A missing icon only skips the icon; the nickname is already set.
				if( go_icon == null ) {
					continue;
				}

				SetCharaterIcon( go_icon, list[ i ].hero_key, i );
			}
		}
		else if( fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.RankingMatch ) {
			List< RankingMatchPlayer > list = fcSingleton<fcPartyManager>.Instance.p_ranking_match_loading_info;
			if( list == null ) {
				return;
			}

			for( int i = 0; i < list.Count; i++ ) {
				// name
				string name = fcNetManager.ConvertString( list[ i ].name );
				// An empty name is replaced with the dummy-name text.
				if( name.Length <= 0 ) {
					name = fcSingleton<fcGameText>.Instance.GetText( "GT_DummyName" );
				} else if( name == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_name ) {
					name = "[FFFF00]" + name + "[-]";
				}
				fcSingleton<fcUIManager>.Instance.SetUILabel( go, "Nickname_" + ( i + 1 ), name );

				// battle_point
				fcGameText.SetText( "GT_BattlePoint" );
				fcGameText.Replace( "{Point}", fcSingleton<fcGameText>.Instance.GetNumberComma( list[ i ].battle_point ) );
				fcSingleton<fcUIManager>.Instance.SetUILabel( go, "BattlePoint_" + ( i + 1 ), fcGameText.p_temp_text );

				// icon
				GameObject go_icon = fcGameObject.FindChild( go, "Icon_" + ( i + 1 ) );
				if( go_icon == null ) {
					continue;
				}

				SetCharaterIcon( go_icon, list[ i ].hero_key, i );
			}
		}

		StartCoroutine( WaitParty() );
	}

	/// <summary>
	/// 캐릭터 아이콘을 설정한다.
	/// </summary>
	void SetCharaterIcon( GameObject go, int type, int idx )
	{
		string prefix = string.Empty;
		// hero_key values 1, 2 and 3 choose the material prefix; any other value leaves the icon
		// unchanged.
		if( type == 1 ) {
			prefix	+= "M_Knight_Man_";
		}
		else if( type == 2 ) {
			prefix	+= "M_Ranger_Woman_";
		}
		else if( type == 3 ) {
			prefix	+= "M_Wizard_Woman_";
		}
		else {
			return;
		}
		
		// Team letter comes from the slot index: in a ranking match only slot 0 is R, otherwise
		// slots 0–2 are R; e.g. death match idx 3 with key 3 gives "M_Wizard_Woman_B".
		int next_index = 0;
		if( fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.RankingMatch ) {
			next_index = 1;
		}
		else {
			next_index = 3;
		}

		if( idx < next_index ) {
			prefix += "R";
		}
		else {
			prefix += "B";
		}

		// Children named "01" to "09" and "10" each get the material; missing ones are skipped.
		for( int i = 1; i <= 10; i++ ) {
			string name = "0" + i;
			if( i >= 10 ){
				name = i.ToString();
			}

			GameObject icon = fcGameObject.FindChild( go, name );
			if( icon == null ){
				continue;
			}
			fcSingleton<fcUIManager>.Instance.ChangeMaterial( icon, prefix );
		}
	}

	/// <summary>
	/// 파티 정보를 기다린다.
	/// </summary>
	/// <returns></returns>
	IEnumerator WaitParty()
	{
		// Checked once per frame.
		while( !fcSingleton<fcUIManager>.Instance.p_battle_loading_ui.p_load_complete ) {
			yield return null;
		}

		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Loading_Label", "GT_Party_Loading" );
	}
}

/// <summary>
/// Plain field holder for new and added rating and each team's hp, with no behavior of its own.
/// </summary>
public class fcDeathmacthResultInfo
{
	public int _new_rating;
	public int _add_rating;
	public int _red_hp;
	public int _blue_hp;
}
