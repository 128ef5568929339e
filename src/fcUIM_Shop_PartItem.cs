/*
 * One tab button in the shop's part list. SetData stores the part, labels the tab from it and
 * hides the select, notice, sale and best markers. Clicking the background asks the shop UI to
 * switch to that part.
 */
using UnityEngine;

public class fcUIM_Shop_PartItem : MonoBehaviour
{
	private const string _btn_bg = "Background";


	private fcE_UI_PART _part;

	private void Awake()
	{
		fcUIEventButton.EventClick(gameObject, _btn_bg, fcE_SOUND_TYPE.Button);
	}

	public void ResetUILabel()
	{
		fcUIManager.Instance.SetUILabel(gameObject, "Label", "GT_ShopName_" + _part.ToString(), true);
	}

	void Event_Click(string strName)
	{
		if (strName == _btn_bg)
		{
			// For the carat tab, a click is dropped when ChageSceneCheck(part) returns false;
			// every other tab always calls ChangeScene.
			fcE_UI_PART part = fcDataManager.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Carat);

			if (part == _part && fcUIManager.Instance.p_shop_ui.ChageSceneCheck(part) == false)
			{
				return;
			}
			fcUIManager.Instance.p_shop_ui.ChangeScene(_part);
		}
	}

	public void SetData(fcE_UI_PART part)
	{
		_part = part;

		ResetUILabel();
		SetActive(false);
		SetNotice(false);
		SetSaleLabel(false);
		SetBestLabel(false);
	}

	public void SetActive(bool active)
	{
		fcUIManager.Instance.SetGameObjectActive(gameObject, "Select", active);
	}

	public void SetNotice(bool active)
	{
		fcUIManager.Instance.SetGameObjectActive(gameObject, "IsNotice", active);
	}

	public void SetSaleLabel(bool active)
	{
		fcUIManager.Instance.SetGameObjectActive(gameObject, "SaleLabel", active);
	}

	public void SetBestLabel(bool active)
	{
		fcUIManager.Instance.SetGameObjectActive(gameObject, "BestLabel", active);
	}
}
