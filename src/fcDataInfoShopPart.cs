/*
 * Loads a shop category row: its UI part, shop type, sort, active and best flags, and its
 * translated name. Shop rows find their _part by matching their PartKey against this row's key.
 */
using UnityEngine;

public class fcDataInfoShopPart : fcDataInfoBase
{
	public fcE_UI_PART _part;

	public fcE_SHOP_TYPE _type;

	public int _sort;

	public bool _active;

	public bool _best;

	public string _shop_name = string.Empty;



	/// <summary>
	/// Returns false at the first missing column. tempStr is reused for PartType and ShopType.
	/// </summary>
	public override bool Load(fcDataSheet dataSheet)
	{
		if(!base.Load(dataSheet))
		{
			return false;
		}

		// [[ Business Run ]]
		string tempStr = string.Empty;

		// PartType
		if(!dataSheet.GetData<string>("PartType", ref tempStr, false))
		{
			return false;
		}

		this._part = fcUIScene.GetUIPartType(tempStr);

		// ShopType
		if(!dataSheet.GetData<string>("ShopType", ref tempStr, false))
		{
			return false;
		}

		this._type = fcDataType.GetShopType(tempStr);

		// sort
		if(!dataSheet.GetData<int>("Sort", ref this._sort, false))
		{
			return false;
		}

		// active
		if(!dataSheet.GetData<bool>("Active", ref this._active, false))
		{
			return false;
		}


		// best
		if(!dataSheet.GetData<bool>("Best", ref this._best, false))
		{
			return false;
		}

		return true;
	}

	public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
	{
		// Name
		base.Load_Trans_String(dataSheet, "Name", ref this._name_key, ref this._name, load_text);

		return true;
	}
}
