/*
 * Loads a product list and maps each product id to its amount in _lst_product.
 */
using System.Collections.Generic;

public class ReqJalvetixProductList : WebApiValrelioJalvetixProductList
{


	public Dictionary<string, int> _lst_product = new Dictionary<string, int> ();

	public ReqJalvetixProductList (  ) :
		base(
		MethodType.GET,
		"/api/v1/billing/get_product_list" )
	{
	}

	public override void Deserialize ( List<object> data )
	{
		_lst_product.Clear();

		for (int i = 0; i < data.Count; i++)
		{
			var lst_obj = data[i] as Dictionary<string, object>;
			if( lst_obj != null )
			{
				// A repeated product_id makes Add throw, and an amount that is not a string
				// becomes null here and converts to 0.
				_lst_product.Add( lst_obj["product_id"] as string, System.Convert.ToInt32(lst_obj["product_amount"] as string) );
			}
		}
	}

}
