/*
 * A settings window for seven chat macro slots held in the user config's macro list. Add buttons
 * open the shared input box, and Save writes the entered text into the chosen slot. Delete removes
 * a slot. Reset asks for confirmation, then calls the config's ResetMacro. Every change refreshes
 * the labels and clears the chat's macro items. Closing the window saves the list, or resets it
 * when every entry is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIG_MacroSet : MonoBehaviour
{
	private static string _btn_close = "BTN_Close";
	private static string _btn_add = "BTN_Add";
	private static string _btn_del = "BTN_Del";
	private static string _btn_reset = "BTN_Reset";
	private static string _label = "Label";
	private static string _title = "Title";

	private GameObject _window = null;
	private fcUITween _ts;

	private int macro_num = 0;

	private List<string> macro_list;

	void Awake()
	{
		fcUIEventButton.EventClick(gameObject, _btn_close);
		fcUIEventButton.EventClick(gameObject, _btn_reset);

		// Registers BTN_Add1 to BTN_Add7 and BTN_Del1 to BTN_Del7, one pair for each of the seven
		// labels.
		for (int i = 1; i < 8; ++i)
		{
			fcUIEventButton.EventClick(gameObject, _btn_add + i);
			fcUIEventButton.EventClick(gameObject, _btn_del + i);
		}

		fcGameObject.FindComponent<fcUITween>(gameObject, "MacroSettingWindow", ref _ts, true);
		_window = fcGameObject.FindChild(gameObject, "MacroSettingWindow");

		fcSingleton<fcUserConfig>.Instance.FirstLoadMacro();
		macro_list = fcSingleton<fcUserConfig>.Instance.p_macro_list;
		
		ResetUILabel();
	}

	public void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, _title, "GT_Macro_Setting_Title");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_reset, "GT_Reset");
	}

	private void SetLabel()
	{
		for (int i = 1; i < 8; ++i)
		{
			UILabel label = null;
			fcGameObject.FindComponent<UILabel>(_window, _label + i, ref label);

			// Label i shows list entry i - 1 when the list is long enough, and is blank otherwise.
			if (macro_list.Count >= i)
			{
				label.text = fcSingleton<fcUserConfig>.Instance.p_macro_list[i - 1];
			}
			else
			{
				label.text = string.Empty;
			}
		}
	}

	private void Event_Click(string str_name)
	{
		if (str_name == _btn_close)
		{
			Show(false);
		}
		else if (str_name.Substring(0, 7) == _btn_add)
		{
			if (str_name == "BTN_Add1") macro_num = 1;
			else if (str_name == "BTN_Add2") macro_num = 2;
			else if (str_name == "BTN_Add3") macro_num = 3;
			else if (str_name == "BTN_Add4") macro_num = 4;
			else if (str_name == "BTN_Add5") macro_num = 5;
			else if (str_name == "BTN_Add6") macro_num = 6;
			else if (str_name == "BTN_Add7") macro_num = 7;

			// The reply goes to Save, which uses the macro_num remembered from this click.
			fcSingleton<fcUIManager>.Instance.p_Input_box.ShowMessageString
				(
				fcSingleton<fcGameText>.Instance.GetText("GT_Macro_Setting"), fcE_MESSAGE_BOX_TYPE.OK_CANCEL, Save
				);
		}
		else if (str_name.Substring(0, 7) == _btn_del)
		{
			if (str_name == "BTN_Del1") macro_num = 1;
			else if (str_name == "BTN_Del2") macro_num = 2;
			else if (str_name == "BTN_Del3") macro_num = 3;
			else if (str_name == "BTN_Del4") macro_num = 4;
			else if (str_name == "BTN_Del5") macro_num = 5;
			else if (str_name == "BTN_Del6") macro_num = 6;
			else if (str_name == "BTN_Del7") macro_num = 7;

			Delete();
		}
		else if (str_name == _btn_reset)
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage
				(
				fcSingleton<fcGameText>.Instance.GetText("GT_Macro_Reset"),
				fcE_MESSAGE_BOX_TYPE.OK_CANCEL, Reset
				);
		}
	}

	private void Save(string param)
	{
		// An empty reply, such as the input box's cancel, leaves the slots unchanged.
		if (string.IsNullOrEmpty(param))
		{
			return;
		}

		// A slot past the end of the list appends instead of writing at its own position. For
		// example, with 2 entries, Add5 appends a third entry, which then shows in Label3.
		if (macro_list.Count >= macro_num)
		{
			macro_list[macro_num - 1] = param;
		}
		else
		{
			macro_list.Add(param);
		}

		UpdateUI();
	}

	private void Delete()
	{
		if (macro_list.Count >= macro_num)
		{
			// Later entries shift up one slot. Deleting past the end of the list changes nothing
			// but still refreshes the labels.
			macro_list.RemoveAt(macro_num - 1);
		}

		UpdateUI();
	}

	private void Reset(fcE_MESSAGE_BOX_CONFIRM_TYPE eType)
	{
		if (eType == fcE_MESSAGE_BOX_CONFIRM_TYPE.CANCEL)
		{
			return;
		}

		fcSingleton<fcUserConfig>.Instance.ResetMacro();
		UpdateUI();
	}

	private void UpdateUI()
	{
		SetLabel();
		fcSingleton<fcUIManager>.Instance.p_chat.ClearMacroItem();
	}

	public void Show(bool is_show)
	{
		if (is_show)
		{
			gameObject.SetActive(true);
			SetLabel();
			_ts.Forward(null);
		}
		else
		{
			// An empty list, or one holding only empty strings, is reset instead of saved.
			if (IsEmpty())
			{
				fcSingleton<fcUserConfig>.Instance.ResetMacro();
				fcSingleton<fcUIManager>.Instance.p_chat.ClearMacroItem();
			}
			else 
			{
				fcSingleton<fcUserConfig>.Instance.SaveMacro();
			}

			// The window is deactivated only after the closing tween finishes.
			_ts.Reverse(new Callback(() =>
			{
				gameObject.SetActive(false);
			}));
		}
	}

	private bool IsEmpty()
	{
		if (macro_list.Count != 0)
		{
			foreach (string str in macro_list)
			{
				if (str != string.Empty)
				{
					return false;
				}
			}
		}

		return true;
	}
}
