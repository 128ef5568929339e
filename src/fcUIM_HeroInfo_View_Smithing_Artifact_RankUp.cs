/*
 * Drives the artifact rank-up and combination screen, which pairs a target artifact with a
 * material artifact and previews the result. SetMode picks which of the two rules the view follows
 * and sets its texts. SelectItem fills the target slot and SelectMaterial toggles the material
 * slot, each only when the item passes the mode's eligibility check. Each selection change ends in
 * UpdateInfo, which redraws price, preview, info text and button state from the two slots, and
 * then UpdateMaker recolours the inventory markers. The process button runs Process_RankUp, which
 * checks both slots and gold, shows the result screen, sends the mode's request and clears the
 * slots.
 */
using System;
using UnityEngine;

/// <summary>
/// 성물 합성/상급진행 뷰
/// </summary>
public class fcUIM_HeroInfo_View_Smithing_Artifact_RankUp : MonoBehaviour
{
    // 버튼
    private string _str_btn_close = "Btn_Close";
    private string _str_btn_process = "Btn_Process";
    private string _str_btn_tip = "Btn_Tip";

    // 상태정보
    private fcUIM_HeroInfo_Scene_Smithing.eSmithingView _mode;     ///< 현재 화면 모드

    /// <summary>
    /// Target slot (Item_A); its item's grade sets the cost, the preview and the info text.
    /// </summary>
    private fcUIM_ItemSlot _item_taget;                             ///< 강화할 아이템
    /// <summary>
    /// Material slot (Item_B); it is filled only once a target exists.
    /// </summary>
    private fcUIM_ItemSlot _item_material;                          ///< 재료 아이템
    /// <summary>
    /// Preview slot (Item_C); it holds a generated item in rank-up mode and stays empty in
    /// combination mode.
    /// </summary>
    private fcUIM_ItemSlot _item_upgrade;                           ///< 강화될 미리보기 슬롯

    private UILabel _label_title;                                      ///< UI 타이틀
    private UILabel _label_process;                                    ///< 아래 Proces 글씨
    private UILabel _label_info;                                       ///< 정보
    private UILabel _label_result;                                     ///< 결과화면 라벨
    private UILabel _label_price;                                      ///< 가격
    private UILabel _label_count;                                      ///< 재료 갯수
    /// <summary>
    /// Placeholder sprites: with a target set, the grade sprite shows in both modes and the slot
    /// sprite only in combination mode.
    /// </summary>
    private UISprite _sprite_unknow_slot;                               ///< 미확인 슬롯선
    private UISprite _sprite_unknow_grade;                              ///< 미확인 정체
    private GameObject _go_btn_process;
    
    /// <summary>
    /// 업그레이드 대상 아이템 UID
    /// </summary>
    public UInt64 p_item_taget_uid
    {
        // 0 stands for an empty target slot.
        get { return ((_item_taget.p_item_info != null) ? _item_taget.p_item_info.p_uid : 0ul); }
    }

    /// <summary>
    /// 업그레이드 재료 아이템 UID
    /// </summary>
    public UInt64 p_item_material_uid
    {
        // 0 stands for an empty material slot.
        get { return ((_item_material.p_item_info != null) ? _item_material.p_item_info.p_uid : 0ul); }
    }

    /// <summary>
    /// Awake
    /// </summary>
    private void Awake()
    {
        // UI 슬롯
        _item_taget = fcUIManager.Instance.CreateUI<fcUIM_ItemSlot>(
            fcGameObject.FindChild(gameObject, "Item_A").transform, "UIM_ItemSlot");
        // Target click does nothing on an empty slot. Otherwise it opens the item popup, or closes
        // it if the popup already shows an item with the same key.
        _item_taget._on_click_callback = ((fcUIM_ItemSlot slot) =>
        {
            if (slot.p_item_info == null)
                return;
            else if (fcUIManager.Instance.p_smithing_ui._popup_result.p_item_key != slot.p_item_info.p_key)
                fcUIManager.Instance.p_smithing_ui._popup_result.ShowPopup(slot.p_item_info);
            else
                fcUIManager.Instance.p_smithing_ui._popup_result.ClosePopup();
        });

            _item_material = fcUIManager.Instance.CreateUI<fcUIM_ItemSlot>(
                fcGameObject.FindChild(gameObject, "Item_B").transform, "UIM_ItemSlot");
            // Clicking the material slot always empties it, closes the popup and redraws.
            _item_material._on_click_callback = ((fcUIM_ItemSlot slot) =>
            {
                _item_material.SetItem(null);
                fcUIManager.Instance.p_smithing_ui._popup_result.ClosePopup();
                UpdateInfo();
            });

        _item_upgrade = fcUIManager.Instance.CreateUI<fcUIM_ItemSlot>(
            fcGameObject.FindChild(gameObject, "Item_C").transform, "UIM_ItemSlot");
        // Preview click uses ShowSyncPopup with the target item alongside, and the same open/close
        // toggle by key.
        _item_upgrade._on_click_callback = ((fcUIM_ItemSlot slot) =>
        {
            if (slot.p_item_info == null)
                return;
            else if (fcUIManager.Instance.p_smithing_ui._popup_result.p_item_key != slot.p_item_info.p_key)
                fcUIManager.Instance.p_smithing_ui._popup_result.ShowSyncPopup(slot.p_item_info, _item_taget.p_item_info);
            else
                fcUIManager.Instance.p_smithing_ui._popup_result.ClosePopup();
        });

        fcUIEventButton.EventClick(gameObject, _str_btn_tip, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _str_btn_close, fcE_SOUND_TYPE.Button);
        // The process button object is kept so UpdateInfo can change its enabled look.
        _go_btn_process = fcUIEventButton.EventClick(gameObject, _str_btn_process, fcE_SOUND_TYPE.Button);

        fcGameObject.FindComponent(gameObject, "Label_Title", out _label_title, false);
        fcGameObject.FindComponent(gameObject, "Label_Process", out _label_process, false);
        fcGameObject.FindComponent(gameObject, "Label_Info", out _label_info, false);
        fcGameObject.FindComponent(gameObject, "Label_Result", out _label_result, false);
        fcGameObject.FindComponent(gameObject, "Label_Price", out _label_price, false);
        fcGameObject.FindComponent(gameObject, "Label_Count", out _label_count, false);
        fcGameObject.FindComponent(gameObject, "Unknow_Grade", out _sprite_unknow_grade, false);
        fcGameObject.FindComponent(gameObject, "Unknow_Slot", out _sprite_unknow_slot, false);

        // The view starts hidden; selection and refresh calls are ignored until it is activated.
        gameObject.SetActive(false);

        ResetUILabel();
    }

    /// <summary>
    /// Enable
    /// </summary>
    private void OnEnable()
    {
        // Slots and placeholder sprites are cleared on both enable and disable, so a reopened view
        // starts empty; UpdateInfo then draws the empty state.
        _item_taget.SetItem(null);
        _item_material.SetItem(null);
        _item_upgrade.SetItem(null);

        _sprite_unknow_grade.gameObject.SetActive(false);
        _sprite_unknow_slot.gameObject.SetActive(false);

        UpdateInfo();
    }

    /// <summary>
    /// Disable
    /// </summary>
    private void OnDisable()
    {
        _item_taget.SetItem(null);
        _item_material.SetItem(null);
        _item_upgrade.SetItem(null);

        _sprite_unknow_grade.gameObject.SetActive(false);
        _sprite_unknow_slot.gameObject.SetActive(false);
    }

    /// <summary>
    /// 대장간 모드
    /// </summary>
    /// <param name="mode"></param>
    public void SetMode(fcUIM_HeroInfo_Scene_Smithing.eSmithingView mode)
    {
        // Only the two supported modes set texts; any other mode leaves the labels as they were.
        _mode = mode;

        // UI 타이틀
        if (_mode == fcUIM_HeroInfo_Scene_Smithing.eSmithingView.Combination_Artifact)
        {
            _label_title.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_COMBINATION_ARTIFACT_TITLE");
            _label_process.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SMITHING_COMBINATION_ARTIFACT_PROCESS");
            _label_info.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SMITHING_COMBINATION_ARTIFACT_INFO");
        }
        else if (_mode == fcUIM_HeroInfo_Scene_Smithing.eSmithingView.RankUp_Artifact)
        {
            _label_title.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SMITHING_RANKUP_ARTIFACT_TITLE");
            _label_process.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SMITHING_RANKUP_ARTIFACT_PROCESS");
            _label_info.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SMITHING_RANKUP_ARTIFACT_INFO");
        }
        
        // The count label is hidden in every mode.
        _label_count.gameObject.SetActive(false);
    }

    /// <summary>
    /// UI 기본 글귀 세팅
    /// </summary>
    public void ResetUILabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Item", "GT_ITEM_SMITHING_RANKUP_ARTIFACT_ITEM", true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Item2", "GT_ITEM_SMITHING_RANKUP_ARTIFACT_ITEM2", true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Upgrade", "GT_ITEM_SMITHING_RANKUP_ARTIFACT_UPGRADE", true);
    }

    /// <summary>
    /// 강화할 아이템을 선택
    /// </summary>
    /// <param name="item"></param>
    public void SelectItem(fcItemInfo item)
    {
        // 비활성화 상황에선 셀렉트 불가
        if (gameObject.activeSelf == false)
            return;

        // Null clears both target and material, since a material is only judged against a target.
        if (item == null)
        {
            _item_taget.SetItem(null);
            _item_material.SetItem(null);
        }
        else
        {
            // An item that fails the mode's check leaves the current target as it is, though the
            // view still redraws. A successful pick closes any open popup.
            if ((_mode == fcUIM_HeroInfo_Scene_Smithing.eSmithingView.RankUp_Artifact && item.IsCanArtifactRankUp())
                || (_mode == fcUIM_HeroInfo_Scene_Smithing.eSmithingView.Combination_Artifact && item.IsCanArtifactCombination())
            )
            {
                item._show_equip_effect = true;
                _item_taget.SetItem(item);
                fcUIManager.Instance.p_smithing_ui._popup_result.ClosePopup();
            }
        }

        UpdateInfo();
    }

    /// <summary>
    /// 상/하급 진행할 아이템을 선택
    /// </summary>
    /// <param name="item"></param>
    public void SelectMaterial(fcItemInfo item)
    {
        // 비활성화 상황에선 셀렉트 불가
        if (gameObject.activeSelf == false)
            return;

        // Without a target the material slot is cleared, because eligibility is checked against
        // the target.
        if (item == null || _item_taget.p_item_info == null)
        {
            _item_material.SetItem(null);
        }
        else
        {
            if((_mode == fcUIM_HeroInfo_Scene_Smithing.eSmithingView.RankUp_Artifact 
                && item.IsCanArtifactMaterial_RankUp(_item_taget.p_item_info))
            || (_mode == fcUIM_HeroInfo_Scene_Smithing.eSmithingView.Combination_Artifact
                && item.IsCanArtifactMaterial_Combination(_item_taget.p_item_info))
            )
            {
                // Picking the material already in the slot (same UID) removes it; any other
                // eligible item replaces it.
                if(_item_material.p_item_info == null || _item_material.p_item_info.p_uid != item.p_uid)
                {
                    item._show_equip_effect = true;
                    _item_material.SetItem(item);
                }
                else
                {
                    _item_material.SetItem(null);
                }

                fcUIManager.Instance.p_smithing_ui._popup_result.ClosePopup();
            }   
        }

        UpdateInfo();
    }

    /// <summary>
    /// 상태 정보 업데이트(메인에서 호출)
    /// </summary>
    private void UpdateInfo()
    {
        // 비활성화 상황에선 업데이트 불가
        if (gameObject.activeSelf == false)
            return;

        // Three states: both slots filled, target only, or neither. With both filled, the info
        // text names the grade one step above the target's and the process button is enabled.
        if(_item_taget.p_item_info != null && _item_material.p_item_info != null)
        {
            if (_mode == fcUIM_HeroInfo_Scene_Smithing.eSmithingView.Combination_Artifact)
            {
                _label_info.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SMITHING_COMBINATION_ARTIFACT_INFO_2")
                    .Replace("{grade}", fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_GRADE_" + (_item_taget.p_item_info.p_data.p_item_grade + 1).ToString()));
            }
            else if (_mode == fcUIM_HeroInfo_Scene_Smithing.eSmithingView.RankUp_Artifact)
            {
                _label_info.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SMITHING_RANKUP_ARTIFACT_INFO_2")
                    .Replace("{grade}", fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_GRADE_" + (_item_taget.p_item_info.p_data.p_item_grade + 1).ToString()));
            }

            fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_process, true, true);
        }
        else if(_item_taget.p_item_info != null)
        {
            // 강화 케이스
            if (_mode == fcUIM_HeroInfo_Scene_Smithing.eSmithingView.RankUp_Artifact)
            {
                // Cost comes from GetArtifactRankUpCost on the target's grade. The comma-formatted
                // number gets a colour-tag prefix when the player's gold is below it.
                int cost = fcSingleton<fcDataManager>.Instance._other_data.GetArtifactRankUpCost(_item_taget.p_item_info.p_data.p_item_grade);
                string str_cost = fcSingleton<fcGameText>.Instance.GetNumberComma(cost);
                if (fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold < cost)
                {
                    _label_price.text = "[ff0000]" + str_cost;
                }
                else
                {
                    _label_price.text = str_cost;
                }

                // Rank-up preview: a new fcItemInfo built from the target data's _change_item_key
                // is shown, with its grade frame set by SetGrade. The unknown-grade sprite is
                // shown and the slot line is hidden.
                fcItemInfo material = new fcItemInfo(_item_taget.p_item_info.p_data._change_item_key);
                _item_upgrade.SetItem(material);
                _item_upgrade.SetGrade(fcE_ITEM_GRADE.Grade_C, fcE_ITEM_TYPE.Artifact);
                _sprite_unknow_grade.gameObject.SetActive(true);
                // The sprite name uses the target grade's int value plus two; a grade whose int
                // value is 3 selects ArtifactType_Grade5.
                _sprite_unknow_grade.spriteName = string.Format("ArtifactType_Grade{0}", (int)_item_taget.p_item_info.p_data.p_item_grade + 2);
                _sprite_unknow_grade.MakePixelPerfect();
                _sprite_unknow_slot.gameObject.SetActive(false);
                _label_info.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SMITHING_RANKUP_ARTIFACT_INFO_1")
                    .Replace("{grade}", fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_GRADE_" + (_item_taget.p_item_info.p_data.p_item_grade + 1).ToString()));
            }
            // 조합 케이스
            else if (_mode == fcUIM_HeroInfo_Scene_Smithing.eSmithingView.Combination_Artifact)
            {
                // Combination uses the same cost lookup and colouring as rank-up.
                int cost = fcSingleton<fcDataManager>.Instance._other_data.GetArtifactRankUpCost(_item_taget.p_item_info.p_data.p_item_grade);
                string str_cost = fcSingleton<fcGameText>.Instance.GetNumberComma(cost);
                if (fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold < cost)
                {
                    _label_price.text = "[ff0000]" + str_cost;
                }
                else
                {
                    _label_price.text = str_cost;
                }

                // The combination preview holds no item and shows both placeholder sprites
                // instead. Its info text uses the target's own grade, not grade plus one.
                _item_upgrade.SetItem(null);
                _sprite_unknow_grade.gameObject.SetActive(true);
                _sprite_unknow_grade.spriteName = string.Format("ArtifactType_Grade{0}", (int)_item_taget.p_item_info.p_data.p_item_grade + 2);
                _sprite_unknow_grade.MakePixelPerfect();
                _sprite_unknow_slot.gameObject.SetActive(true);
                _label_info.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SMITHING_COMBINATION_ARTIFACT_INFO_1")
                    .Replace("{grade}", fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_GRADE_"
                    + _item_taget.p_item_info.p_data.p_item_grade.ToString()));
            }
        }
        else
        {
            _label_count.gameObject.SetActive(false);
            _label_price.text = "0";
            _item_upgrade.SetItem(null);
            _sprite_unknow_grade.gameObject.SetActive(false);
            _sprite_unknow_slot.gameObject.SetActive(false);

            // This branch is reached only with no target, so the argument is false and the process
            // button is disabled here.
            fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_process, _item_taget.p_item_info != null, true);

            if (_mode == fcUIM_HeroInfo_Scene_Smithing.eSmithingView.Combination_Artifact)
                _label_info.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SMITHING_COMBINATION_ARTIFACT_INFO");
            else if (_mode == fcUIM_HeroInfo_Scene_Smithing.eSmithingView.RankUp_Artifact)
                _label_info.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SMITHING_RANKUP_ARTIFACT_INFO");
        }

        // 마커 적용
        UpdateMaker();
    }

    /// <summary>
    /// 아이템 마커 셋업
    /// </summary>
    public void UpdateMaker()
    {
        // 비활성화 상황에선 업데이트 불가
        if (gameObject.activeSelf == false)
            return;

        // Skipped when no inventory view exists. Otherwise markers are rebuilt: cleared, target
        // green, material red, then the mode's DisableMaker call with the target, which may be
        // null.
        if(fcUIManager.Instance.p_inven_view != null)
        {
            fcUIManager.Instance.p_inven_view.ClearItemMaker();
            
            if (_item_taget.p_item_info != null)
                fcUIManager.Instance.p_inven_view.SetItemMaker(_item_taget.p_item_info, Color.green);
                
            if (_item_material.p_item_info != null)
                fcUIManager.Instance.p_inven_view.SetItemMaker(_item_material.p_item_info, Color.red);

            if (_mode == fcUIM_HeroInfo_Scene_Smithing.eSmithingView.Combination_Artifact)
                fcUIManager.Instance.p_inven_view.DisableMaker_ArtifactCombination(_item_taget.p_item_info);
            else if (_mode == fcUIM_HeroInfo_Scene_Smithing.eSmithingView.RankUp_Artifact)
                fcUIManager.Instance.p_inven_view.DisableMaker_ArtifactRankUp(_item_taget.p_item_info);
        }        
    }

    /// <summary>
    /// 강화 화면 전환시 셋업
    /// </summary>
    public void UpdateView()
    {
        UpdateInfo();
    }

    /// <summary>
    /// 클릭시
    /// </summary>
    /// <param name="event_name"></param>
    private void Event_Click(string event_name)
    {
        if (event_name == _str_btn_close)
        {
            fcSingleton<fcUIManager>.Instance.p_smithing_ui.ChangeSmithingView(fcUIM_HeroInfo_Scene_Smithing.eSmithingView.None);
        }
        else if (event_name == _str_btn_process)
        {
            // Processing runs only in the two supported modes.
            if (_mode == fcUIM_HeroInfo_Scene_Smithing.eSmithingView.RankUp_Artifact
                || _mode == fcUIM_HeroInfo_Scene_Smithing.eSmithingView.Combination_Artifact)
            {
                Process_RankUp();
            }
        }
        else if (event_name == _str_btn_tip)
        {
            fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(
                fcSingleton<fcGameText>.Instance.GetText("GT_Help_Tip_Contents_Artifact_RankUp"), string.Empty);
        }
    }

    /// <summary>
    /// 상급/조합 처리
    /// </summary>
    private void Process_RankUp()
    {
        // 둘 중 하나라도 없으면.....
        if(_item_taget.p_item_info == null || _item_material.p_item_info == null)
        {
            // Both slots must be filled; otherwise an OK notice is shown and nothing is sent.
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText(
                "GT_ITEM_ERROR_NEED_ITEM", fcE_MESSAGE_BOX_TYPE.OK, null);
            return;
        }
        
        // 골드가 없으면...
        int cost = fcSingleton<fcDataManager>.Instance._other_data.GetArtifactRankUpCost(_item_taget.p_item_info.p_data.p_item_grade);
        // When gold is short, OK saves the current UI type and part as the reservation scene and
        // switches to the shop's gold section; Cancel does nothing. In both cases no request is
        // sent.
        if(fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold < cost)
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Not_Enough_Carat_Go_Gold",
                fcE_MESSAGE_BOX_TYPE.OK_CANCEL, new Callback_1((fcE_MESSAGE_BOX_CONFIRM_TYPE confirm) =>
                {
                    if (confirm != fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
                        return;

                    fcSingleton<fcUIManager>.Instance.SetReservationScene((fcE_UI_TYPE)fcSingleton<fcUIManager>.Instance.m_iCurUIType,
                        fcSingleton<fcUIManager>.Instance.m_iCurPart);
                    fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Shop, 0);
                    fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene(fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Gold));
                })
            );
            return;
        }

        // 결과 보여주기
        fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_result.ShowResultSmithing_Combination_Artifact(_item_taget.p_item_info);
        
        // 서버로 요청
        if (_mode == fcUIM_HeroInfo_Scene_Smithing.eSmithingView.RankUp_Artifact 
            && _item_material.p_item_info.IsCanArtifactMaterial_RankUp(_item_taget.p_item_info))
        {
            // Reached only when the material still passes the rank-up check against the target;
            // the result screen was already opened just above.
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Item
                .Packet_ArtifactGradeUpReq(_item_taget.p_item_info.p_uid, _item_material.p_item_info.p_uid);
        }
        else if (_mode == fcUIM_HeroInfo_Scene_Smithing.eSmithingView.Combination_Artifact
            && _item_material.p_item_info.IsCanArtifactMaterial_Combination(_item_taget.p_item_info))
        {
            // Same as the rank-up request, but gated by the combination material check.
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Item
                .Packet_ArtifactCombinationReq(_item_taget.p_item_info.p_uid, _item_material.p_item_info.p_uid);
        }

        // 결과보여준 뒤 클리어
        _item_taget.SetItem(null);
        // Slots and sprites are cleared right after the request without waiting for a reply. The
        // closing UpdateInfo then draws the empty state and disables the button.
        _item_material.SetItem(null);
        _sprite_unknow_grade.gameObject.SetActive(false);
        _sprite_unknow_slot.gameObject.SetActive(false);

        // 기타 마무리
        fcUIManager.Instance.p_smithing_ui._popup_result.ClosePopup();
        UpdateInfo();
    }
}
