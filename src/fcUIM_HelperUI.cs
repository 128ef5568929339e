/*
 * Shows a helper-request button and, on click, runs stamina, raid skill deck and item-slot checks
 * before opening the raid skill selection. ShowHelperUI must run before a click means anything,
 * because it reveals the button and loads the stamina cost that Event_Click compares against.
 * Confirming the skill window clears party and mission selection and then sends the help-raid
 * request.
 */
using UnityEngine;

public class fcUIM_HelperUI : MonoBehaviour {
	
	GameObject	_go_helper_btn;
	
	const string	_btn_helper_req	=	"Btn_HelperReq";
	
	int	_stamian_value;
	
	void	Awake()
	{
		fcUIEventButton.EventClick(this.gameObject, _btn_helper_req, fcE_SOUND_TYPE.Button);
		_go_helper_btn	=	fcGameObject.FindChild(this.gameObject, "ButtonIcon");
		// Hidden until ShowHelperUI is called.
		_go_helper_btn.SetActive(false);
	}
	
	void	Event_Click(string	strName)
	{
		if(strName == _btn_helper_req)
		{
			// Too little stamina opens the raid stamina counting box instead of continuing.
			if (fcSingleton<fcPlayerInfo>.Instance.p_base_info._stamina[3] < _stamian_value)
			{
				fcSingleton<fcUIManager>.Instance.p_counting_box.Show(fcE_STAMINA_TYPE.Raid, false);
	
				return;
			}
			
			var skill_list = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.GetSkillDeckList(fcE_DECK_TYPE.Raid);
			
			// With no raid skills there is nothing to choose, so the click is dropped without a
			// message.
			if (skill_list == null || skill_list.Count == 0)
				return;

			if (fcSingleton<fcPlayerInfo>.Instance.CheckItemSlot() == false)	return;
			
			// The callback runs on confirmation. It closes this window, resets party and mission
			// state, and only then sends the request.
			fcSingleton<fcUIManager>.Instance.p_select_skill.Show(	true,
																			fcE_DECK_TYPE.Raid,
																			() =>
																			{
																				fcSingleton<fcUIManager>.Instance.p_select_skill.Show(false, fcE_DECK_TYPE.None, null);
																				fcSingleton<fcPartyManager>.Instance.Clear();
																				
																				fcSingleton<fcPartyManager>.Instance.p_party_info.Clear();
																				fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data	=	null;
																				fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.HelpRaidReq();
																			});
		}
	}
	
	
	public	void	ShowHelperUI()
	{
		_go_helper_btn.SetActive(true);
		
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(	this.gameObject, _btn_helper_req, "GT_Helper_Request", true);
		
		// Cached here so the click handler checks against the same value the label shows.
		_stamian_value	=	fcSingleton<fcDataManager>.Instance._other_data._helper_stamina_value;
		
		fcSingleton<fcUIManager>.Instance.SetUILabel(	this.gameObject	,
															"StaminaLabel",
															_stamian_value.ToString(),
															false
															);
	}
	
	public	void	CloseHelperUI()
	{
		_go_helper_btn.SetActive(false);
	}
	
	/// <summary>
	/// Reports false while the button has not been found.
	/// </summary>
	public	bool	p_is_active	{	get { return _go_helper_btn == null ? false : _go_helper_btn.activeSelf; } }
}
