using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Battle panel listing what has dropped for the player so far (fcPlayerInfo.p_drop_item_list),
/// one line per reward. Opened from the drop button, the pause menu and the result screen; its own
/// close button is shown only when the caller lets the player close it.
/// </summary>
public class fcUIB_DropItemInfo : MonoBehaviour
{
    const string _btn_close = "Btn_Close";

    UILabel _list_label;

    public bool p_is_show { get { return gameObject.activeSelf; } }

    void Awake()
    {
        fcGameObject.FindComponent<UILabel>(gameObject, "Item_Label", ref _list_label, Define.ContainInactive);
        fcUIEventButton.EventClick(gameObject, _btn_close, fcE_SOUND_TYPE.Button);
    }

    public void Show(bool show, bool can_close = true)
    {
        gameObject.SetActive(show);
        if (show == false)
            return;

        if (_list_label == null)
            fcGameObject.FindComponent<UILabel>(gameObject, "Item_Label", ref _list_label, Define.ContainInactive);

        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, _btn_close, can_close);

        StringBuilder text = new StringBuilder();
        foreach (fcRewardData reward in fcSingleton<fcPlayerInfo>.Instance.p_drop_item_list)
        {
            string name = reward.type.ToString();
            if (reward.type == fcE_REWARD_TYPE.Item)
            {
                fcDataInfoItem item = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(reward.value, fcE_DATAINFO_TYPE.Item);
                if (item != null)
                    name = item.p_name;
            }

            if (text.Length > 0)
                text.Append("\n");
            text.Append(name).Append(" x").Append(reward.count);
        }

        if (_list_label != null)
            _list_label.text = text.ToString();
    }

    void Event_Click(string strName)
    {
        if (strName == _btn_close)
            Show(false);
    }
}
