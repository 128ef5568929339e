/*
 * One selectable icon in the guild icon picker: it draws its icon texture and sends clicks to the
 * scroll view two levels up. The FullBG child marks selection and starts hidden.
 */
using UnityEngine;

public class fcUIM_Guild_Icon_Item : MonoBehaviour
{
    const string _icon = "Icon";

    UITexture _icon_tex = null;
    fcDataInfoGuildIcon _item_info = null;

    public fcDataInfoGuildIcon p_item_info
    {
        get { return _item_info; }
        set { _item_info = value; }
    }

    void Awake()
    {
        fcUIEventButton.EventClick(gameObject, _icon, fcE_SOUND_TYPE.Button);

        fcGameObject.FindComponent(gameObject, _icon, ref _icon_tex);

        fcGameObject.FindChild(gameObject, "FullBG").SetActive(false);
    }

    void Event_Click(string strName)
    {
        if (strName == _icon)
        {
            // The item's grandparent must hold the scroll view component.
            gameObject.transform.parent.transform.parent.GetComponent<fcUIM_Guild_IconScollView>().SelectItem(_item_info);
        }
    }

    public void SetData(fcDataInfoGuildIcon Data)
    {
        _item_info = Data;
        fcSingleton<fcUIManager>.Instance.CreateTexture(_icon_tex, Data._texture_name, fcE_CREATE_TEXTRUE_OPETION.Transparant_With_Alpha_Texture);
    }

    public void SetBlindOnOff(bool Value)
    {
        // FullBG is looked up by name on each call rather than cached.
        fcGameObject.FindChild(gameObject, "FullBG").SetActive(Value);
    }
}
