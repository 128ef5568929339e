/*
 * Reads a flag row's icon file name in Load. In Load_Trans it fills the country name key and its
 * translated text from the CountryName column.
 */
using UnityEngine;

public class fcDataInfoFlag : fcDataInfoBase
{
    public string _country_name = string.Empty; // 나라 이름
    public string _country_key = string.Empty; // 나라 이름 키
    
    public string _icon = string.Empty;	// 나라 전용 아이콘 파일 이름

	public fcDataInfoFlag()
        : base()
    {
    }

	public override bool Load(fcDataSheet dataSheet)
	{
		if (base.Load(dataSheet) == false) return false;

		if (false == dataSheet.GetData("Icon", ref _icon)) return false;

		return true;
	}

	public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
		Load_Trans_String(dataSheet, "CountryName", ref _country_key, ref _country_name, load_text);

        return true;
    }
}
