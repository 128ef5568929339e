/*
 * Shows one buff's icon and, when clicked, a tooltip. SetData looks up the item data by the buff
 * key and loads its icon into the BG texture, which is also the click target.
 */
using UnityEngine;

public class fcUIM_Buff_List_Item : MonoBehaviour
{
    const string _popup = "BG";
    private BuffInfo _data;
    private UITexture _icon;
    private fcDataInfoItem _data_item;

	void Awake ()
	{
		fcUIEventButton.EventClick(this.gameObject, _popup, fcE_SOUND_TYPE.Button);
        fcGameObject.FindComponent<UITexture>(this.gameObject, _popup, ref _icon);
	}

    void Event_Click(string strName)
    {
        if (strName == _popup)
        {
            // Nothing happens until SetData has found item data.
            if (_data_item == null)
                return;

            // The text is the buff's effect, then a remaining-time line whose "{Time}" is filled
            // from buff_time; an empty result shows no tooltip.
            if (_data_item._item_buff_data != null)
            {
                fcGameText.Reset();

                fcGameText.Append(_data_item._item_buff_data.ToGameText_Abnormal(1,1,1));
                fcGameText.Append("\n(" + fcSingleton<fcGameText>.Instance.GetText("GT_Remain_Time") + ")");
                fcGameText.Replace("{Time}", fcSingleton<fcGameText>.Instance.GetTwoPartTimeString(_data.buff_time));

                if (fcGameText.p_temp_text == string.Empty)
                    return;

                fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(fcGameText.p_temp_text);
            }
        }
    }

    public void SetData(BuffInfo data)
    {
        _data = data;

        _data_item = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(_data.buff_key, fcE_DATAINFO_TYPE.Item);
        if (_data_item != null)
            fcSingleton<fcUIManager>.Instance.CreateTexture(_icon, _data_item._resouce_icon, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
    }
}
