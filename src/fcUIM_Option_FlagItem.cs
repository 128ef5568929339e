/*
 * Shows one language row in the options list. Awake hooks the ToggleBox click and hides the
 * Checkmark child. SetData stores the language, writes its label and ticks the mark when that
 * language is the current one. A click opens an OK/Cancel message box, and only OK passes the
 * stored language to the option UI's language part.
 */
using UnityEngine;

/**
 * @brief	국가 선택 아이템 클래스.
 */
public class fcUIM_Option_FlagItem : MonoBehaviour {
	//-----------------------------------------------------------------------------
	const string _btn_toggle = "ToggleBox";
	public fcE_LANGUAGE_TYPE _item_type;
	GameObject _mark;
	/// <summary>
	/// The Checkmark child found in Awake, where it is switched off; SetData only ever switches it
	/// on, never off.
	/// </summary>
	public GameObject p_mark {set{_mark = value;} get{return _mark;}}
	//-----------------------------------------------------------------------------
	void Awake() {
		fcUIEventButton.EventClick(gameObject, _btn_toggle, fcE_SOUND_TYPE.Button);
		_mark = fcGameObject.FindChild(gameObject, "Checkmark");
		_mark.SetActive(false);
	}
	
	//-----------------------------------------------------------------------------
	/**
	 * @brief		국가 데이터를 설정한다.
	 * @param[in]	Data : 국가 타입
	 * @return		없음.
	 */
	public void SetData(fcE_LANGUAGE_TYPE Data) {
		_item_type = Data;

		UpdateLabel ();

		// 현재 언어로 설정되어 있으면 체크 표시
		if(minoNiaerviceType.LANGUAGE_TYPE == _item_type) {
			fcGameObject.FindChild( this.gameObject, "Checkmark" ).SetActive(true);
		}
	}

	public void UpdateLabel() {
		// The text key is the prefix joined with the enum member's name, so each language type
		// needs a matching GT_Language_Type_ entry in the game text.
		fcSingleton<fcUIManager>.Instance.SetUILabel (gameObject, "Language", "GT_Language_Type_" + _item_type);
	}
	
	//-----------------------------------------------------------------------------
	void Event_Click(string strName) {
		if (strName == _btn_toggle) {
			// Nothing changes on the click itself; _CheckToLanguage is the box callback and acts
			// only on confirmation.
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText ("GT_Option_Language_Change", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, _CheckToLanguage);
		}
	}

	void _CheckToLanguage(fcE_MESSAGE_BOX_CONFIRM_TYPE confirm)
	{
		if (confirm == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK) {
			fcSingleton<fcUIManager>.Instance.p_option_ui.p_language.ChangeLanguage (_item_type);
		}
	}

	//-----------------------------------------------------------------------------
}
