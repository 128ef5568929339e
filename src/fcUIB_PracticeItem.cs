/*
 * Shows one hero row in the training zone setup list, with level, name and icon, and a popup for
 * picking the hero's team: Red, Blue or Observer. The popup items carry the team enum as a short,
 * which p_team_id casts back for the setup request. Awake builds the popup and hooks its change
 * event to copy the chosen text into the label. SetData selects the entry for the hero's current
 * team. Event_Click moves the popup's drop-down list above or below the button, depending on where
 * the row sits on screen.
 */
using UnityEngine;

public class fcUIB_PracticeItem : MonoBehaviour
{
    const string _btn_select = "Btn_Select";

    fcCharacter _set_info;

    UIPopupList _team_popup;
    UILabel _team_text;
    UITexture _icon;

    public fcCharacter p_set_info { get { return _set_info; } }
    /// <summary>
    /// Casts the selected item's data, which Awake stores as a short enum value.
    /// </summary>
    public short p_team_id { get { return (short)_team_popup.data; } }

    void Awake()
    { 
        GameObject team_list = fcGameObject.FindChild(gameObject, "TeamSettingMenu1");

        fcGameObject.FindComponent<UIPopupList>(team_list, _btn_select, ref _team_popup);
        fcGameObject.FindComponent<UILabel>(team_list, "Label", ref _team_text);

        _team_popup.Clear();
        // Each label is the localized text whose key ends in the enum name, e.g. the Red entry
        // uses the key ending in Red.
        _team_popup.AddItem(fcSingleton<fcGameText>.Instance.GetText("GT_TrainingZone_Team_" + fcE_TrainingZoneTeam_Type.Red.ToString()), (short)fcE_TrainingZoneTeam_Type.Red);
        _team_popup.AddItem(fcSingleton<fcGameText>.Instance.GetText("GT_TrainingZone_Team_" + fcE_TrainingZoneTeam_Type.Blue.ToString()), (short)fcE_TrainingZoneTeam_Type.Blue);
        _team_popup.AddItem(fcSingleton<fcGameText>.Instance.GetText("GT_TrainingZone_Team_" + fcE_TrainingZoneTeam_Type.Observer.ToString()), (short)fcE_TrainingZoneTeam_Type.Observer);

        // Copies each selection into the visible label.
        EventDelegate.Add(_team_popup.onChange, () =>
        {
            _team_text.text = _team_popup.value;
        });

        fcGameObject.FindComponent<UITexture>(gameObject, "Icon", ref _icon);

        GameObject btn_select = fcUIEventButton.EventClick(gameObject, _btn_select, fcE_SOUND_TYPE.Button);

        if (null != btn_select)
        {
            fcUIEventButton event_btn = btn_select.GetComponent<fcUIEventButton>();

            if (null != event_btn)
                event_btn.m_delayTime = 0;
        }
    }

    public void SetData(fcCharacter set_info)
    {
        _set_info = set_info;
        if (null != _set_info )
        {
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Name_Label", "Lv." + _set_info.p_level + " " + _set_info.p_name);
            fcSingleton<fcUIManager>.Instance.CreateTexture(_icon, _set_info.p_strIcon, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
        }

        // Selects by display text, so it must match the localized string built the same way in
        // Awake.
        _team_popup.value = fcSingleton<fcGameText>.Instance.GetText("GT_TrainingZone_Team_" + ((fcE_TrainingZoneTeam_Type)set_info.p_team_id).ToString());
        _team_text.text = _team_popup.value;
    }

    void Event_Click(string click_name)
    { 
        switch (click_name)
        {
            case _btn_select:
                {
                    GameObject drop_down = fcGameObject.FindChild(gameObject, "Drop-down List");
                    if (null != drop_down)
                    {
                        bool is_bottom = false;

                        // Uses the camera for the selected object's layer, or for this row's layer
                        // if nothing is selected.
                        UICamera current = UICamera.FindCameraForLayer((UICamera.selectedObject ?? gameObject).layer);
                        if (current != null)
                        {
                            Vector3 pos = current.cachedCamera.WorldToViewportPoint(gameObject.transform.position);

                            // Viewport y runs from 0 at the bottom to 1 at the top, so a value
                            // below 0.5 means the row is in the lower half of the screen.
                            if (pos.y < 0.5f)
                                is_bottom = true;
                        }

                        float size_y = -52.0f; // 초기값 에서 수정이 필요하면 여기
                        UISprite sprite = null;
                        fcGameObject.FindComponent<UISprite>(drop_down, "Sprite", ref sprite);
                        if (null != sprite)
                        {
                            // In the lower half the list moves up by the sprite height, e.g. 120.
                            // In the upper half it moves down by one item's share, e.g. 120 over 3
                            // items gives -40. Without the sprite, -52 is used.
                            size_y = is_bottom? sprite.height : (-(float)sprite.height / _team_popup.items.Count );
                        }

                        drop_down.transform.localPosition = new Vector3(0.0f, size_y, 0.0f);
                    }
                }
                break;
        }
    }
}
