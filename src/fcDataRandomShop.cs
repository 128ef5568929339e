/*
 * Carries shop product entries: fcShopProductData pairs a reward (type, value, count) with how it
 * is bought, and fcDataRandomShop only collects fcDataInfoShop rows in the order they are added.
 */
using System.Collections.Generic;

public struct fcShopProductData
{
	public fcE_REWARD_TYPE type;
	public int value;
	public int count;

	//	아이템 구입 타입
	public fcE_RANDOMSHOP_BUY_TYPE buy_type;
	public int buy_value;

	public fcShopProductData(fcE_REWARD_TYPE type_param = fcE_REWARD_TYPE.None, int value_param = 0, int count_param = 0, fcE_RANDOMSHOP_BUY_TYPE buy_type_param = fcE_RANDOMSHOP_BUY_TYPE.None, int buy_value_param = 1)
	{
		type = type_param;
		value = value_param;
		count = count_param;

		buy_type = buy_type_param;
		// The buy value defaults to 1 both here and in Reset, so a reset entry matches a
		// default-constructed one.
		buy_value = buy_value_param;
	}

	public void Reset()
	{
		type = fcE_REWARD_TYPE.None;
		value = 0;
		count = 0;

		buy_type = fcE_RANDOMSHOP_BUY_TYPE.None;
		buy_value = 1;
	}

	/// <summary>
	/// Copies the reward fields; the buy settings fall back to None and 1 unless given.
	/// </summary>
	public void SetRewardType(fcRewardData reward_data, fcE_RANDOMSHOP_BUY_TYPE buy_type_param = fcE_RANDOMSHOP_BUY_TYPE.None, int buy_value_param = 1)
	{
		type = reward_data.type;
		value = reward_data.value;
		count = reward_data.count;

		buy_type = buy_type_param;
		buy_value = buy_value_param;
	}
}

public class fcDataRandomShop
{
	private List<fcDataInfoShop> _product_list = new List<fcDataInfoShop>();
	//	구입 재화 넣기용
	private fcE_RANDOMSHOP_BUY_TYPE _base_buy_type = fcE_RANDOMSHOP_BUY_TYPE.Carat;

	public void AddProductData(fcDataInfoShop product)
	{
		_product_list.Add(product);
	}
}
