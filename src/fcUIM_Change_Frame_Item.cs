/*
 * Shows one tile of the frame picker, with a frame's icon and name plus an overlay when the player
 * owns none of it. Tapping the icon passes the frame key to the frame window, which sets tile
 * highlights through SelectIcon. Tapping the overlay shows a tooltip of game text for that frame.
 * Both handlers use the item stored by SetData.
 */
using UnityEngine;

public class fcUIM_Change_Frame_Item : MonoBehaviour 
{
    const string _icon = "Icon";
    const string _disble = "Disble";

    private UITexture _tex;
    private GameObject _go_select;
    private GameObject _go_disble;

    private fcDataInfoItem _data;
    public fcDataInfoItem p_data
    {
        get { return _data; }
    }

    private void Awake()
    {
        fcGameObject.FindComponent( this.gameObject, _icon, ref _tex, false );

		// The overlay is also a click target, and is kept so SetData can show or hide it.
		_go_disble  = fcUIEventButton.EventClick(this.gameObject, _disble, fcE_SOUND_TYPE.Button);
		_go_select= fcGameObject.FindChild(this.gameObject, "Select");

		fcUIEventButton.EventClick(this.gameObject, _icon, fcE_SOUND_TYPE.Button);
    }

    void Event_Click(string strName)
    {
        if (strName == _icon)
        {
			fcSingleton<fcUIManager>.Instance.p_main_ui.p_change_frame_window.SelectIcon(_data._key);
        }
        else if (strName == _disble)
        {
			if (_data == null)
				return;

			string strMessage = string.Empty;
			strMessage = fcSingleton<fcGameText>.Instance.GetText("GT_GetInfo", true) + "\n";
			// The description key is built from the frame key, e.g. key 7 reads
			// GT_Frame_Contents_7.
			string strNowKey = "GT_Frame_Contents_" + _data._key;
			strMessage += fcSingleton<fcGameText>.Instance.GetText(strNowKey, true);

			fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(strMessage, string.Empty);
        }
    }

    public void SetData(fcDataInfoItem data)
    {
		if (data == null)
		{
			// A null item removes the whole tile.
			Destroy(this.gameObject);
			return;
		}

        _data = data;

		bool bDisble = fcSingleton<fcPlayerInfo>.Instance.FindItemCountByKey(data._key) > 0 ? false : true;

		// The normal frame is never shown as locked, even with no copy owned.
		if (fcSingleton<fcDataManager>.Instance._other_data._normal_frame_key == _data._key)
		{
			bDisble = false;
		}

		_go_disble.SetActive(bDisble);
		_go_select.SetActive(false);

        fcSingleton<fcUIManager>.Instance.CreateTexture(_tex, data._resouce_icon, fcE_CREATE_TEXTRUE_OPETION.Transparant_With_Alpha_Texture );
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Name", data.p_name, false);
    }
	public void SelectIcon(bool active)
	{
		_go_select.SetActive(active);
	}
}
