/*
 * Lets the player queue up to ten artifacts for dismantling, shows them in slots with a total
 * material yield, and runs the dismantle through an animator-driven sequence. Inventory and slot
 * clicks go through SelectItem, which toggles items in _lst_items and asks for confirmation on
 * important items via ConfirmImportantItem. UpdateInfo then redraws the slots, the yield and the
 * inventory markers. The process button opens a confirm box whose OK sets the animator's
 * do_process flag. Update then reacts once to each new animator state: it sends the request and
 * clears the queue at Dismatle_Process, and shows the result box at Dismatle_End. SelectItem,
 * UpdateInfo and UpdateMaker do nothing while the object is inactive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 성물 해체 뷰
/// </summary>
public class fcUIM_HeroInfo_View_Smithing_Artifact_Dismantle : MonoBehaviour
{
    // 버튼
    private string _str_btn_close = "Btn_Close";
    private string _str_btn_process = "Btn_Process";
    private string _str_btn_tip = "Btn_Tip";

    /// <summary>
    /// Set when an important item awaits the OK/Cancel answer; ConfirmImportantItem adds it on OK
    /// and clears it on Cancel.
    /// </summary>
    private fcItemInfo _ask_item;                                   ///< 해체 확인을 기다리는 아이템
    /// <summary>
    /// Queue of items to dismantle, in selection order; that order decides which slot each item
    /// fills and the order of the UIDs sent in the request.
    /// </summary>
    private List<fcItemInfo> _lst_items = new List<fcItemInfo>();                            ///< 해체 예정인 아이템들

    /// <summary>
    /// Static initialisers run before any instance field initialiser, so these arrays get
    /// TAGET_SLOT_COUNT (10) and METERIAL_SLOT_COUNT (5) elements even though the constants are
    /// declared below.
    /// </summary>
    private fcUIM_ItemSlot[] _item_slot = new fcUIM_ItemSlot[TAGET_SLOT_COUNT];                 ///< 아이템 슬롯
    private UITexture[] _meterial_texture = new UITexture[METERIAL_SLOT_COUNT];                 ///< 하단부 텍스쳐 슬롯
    private UILabel[] _meterial_count = new UILabel[METERIAL_SLOT_COUNT];                       ///< 하단부 카운트 슬롯
    private static int TAGET_SLOT_COUNT = 10;                                           ///< 해체 예정 아이템 슬롯 숫자
    private static int METERIAL_SLOT_COUNT = 5;                                         ///< 획득 가능한 재료 슬롯 숫자

    private GameObject _btn_process;                                ///< 처리 버튼
    private Animator _ani_item_taget;                               ///< 연출용 애니메이터
    /// <summary>
    /// Short name hash of the animator state handled in the last Update, which lets Update act once
    /// per state entry rather than every frame.
    /// </summary>
    private int _index_last_anim_state;                             ///< 마지막 애니메이션 상태값
    /// <summary>
    /// Effect spawned when Dismantle_Ani starts; it is destroyed before a new one is made and again
    /// at Dismatle_End.
    /// </summary>
    private fcEffectObject _smithing_effect;                        ///< 대장간 이펙트
    private GameObject _go_effect_position;                         ///< 이펙트 포지션

    /// <summary>
    /// Awake
    /// </summary>
    private void Awake()
    {
        // Animator that drives the dismantle sequence watched in Update.
        fcGameObject.FindComponent(gameObject, "Item_Taget", out _ani_item_taget, false);

        // 이펙트 포지션
        _go_effect_position = fcGameObject.FindChild(gameObject, "Effect_Position");

        // 대장간에서 해체할 아이템 세팅
        for (int i = 0; i < TAGET_SLOT_COUNT; i++)
        {
            // Each slot is a fresh prefab instance moved onto the matching Item_0 to Item_9 child.
            // Clicking one toggles its item through SelectItem, which is how a queued item is
            // taken back out.
            GameObject go = fcResourceManager.Instance.LoadPrefabAndInstantiate("UIM_ItemSlot");
            _item_slot[i] = go.GetComponent<fcUIM_ItemSlot>();
            _item_slot[i].ReplaceTransform(fcGameObject.FindChild(gameObject, "Item_" + i.ToString()).transform);

            _item_slot[i]._on_click_callback = (fcUIM_ItemSlot slot) =>
            {
                SelectItem(slot.p_item_info);
            };
        }

        // 하단 재료 정보
        for (int i = 0; i < METERIAL_SLOT_COUNT; i++)
        {
            // Material icons and counts start blank; UpdateInfo only ever refills slot 0.
            fcGameObject.FindComponent(gameObject, "Icon_Meterial_" + i.ToString(), out _meterial_texture[i], false);
            fcGameObject.FindComponent(gameObject, "Label_MeterialCount_" + i.ToString(), out _meterial_count[i], false);

            _meterial_texture[i].mainTexture = null;
            _meterial_count[i].text = string.Empty;
        }

        fcUIEventButton.EventClick(gameObject, _str_btn_close, fcE_SOUND_TYPE.Button);
        // The process button object is kept so UpdateInfo can enable or disable it.
        _btn_process = fcUIEventButton.EventClick(gameObject, _str_btn_process, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(gameObject, _str_btn_tip, fcE_SOUND_TYPE.Button);

        // The view starts hidden, and selection and refresh calls are ignored until it is
        // activated.
        gameObject.SetActive(false);

        ResetUILabel();
    }

    /// <summary>
    /// Enable
    /// </summary>
    private void OnEnable()
    {
        // Clearing do_process on activation keeps a leftover flag from restarting the sequence,
        // and the queue starts empty each time the view opens.
        _ani_item_taget.SetBool("do_process", false);

        _lst_items.Clear();
    }

    /// <summary>
    /// Disable
    /// </summary>
    private void OnDisable()
    {
        _lst_items.Clear();
    }

    /// <summary>
    /// UI 기본 글귀 세팅
    /// </summary>
    public void ResetUILabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Title", "GT_Artifact_Smithing_Dismantle", true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_About", "GT_ITEM_DISMANTLE_ABOUT_1", true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Result", "GT_ITEM_DISMANTLE_FORECAST_RESULT", true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_Process", "GT_Artifact_Smithing_Dismantle", true);
    }

    /// <summary>
    /// 해체할 아이템 선택
    /// </summary>
    /// <param name="send_item"></param>
    public void SelectItem(fcItemInfo send_item)
    {
        // 비활성화 상황에선 셀렉트 불가
        if (gameObject.activeSelf == false)
            return;

        // Selecting a queued item again removes it, so both slot clicks and inventory clicks act
        // as toggles.
        if (_lst_items.Contains(send_item))
        {
            _lst_items.Remove(send_item);
        }
        else if (IsCanDismantle(send_item))
        {
            // Once ten items are queued, new selections are ignored, which keeps UpdateInfo's slot
            // index inside _item_slot.
            if (_lst_items.Count >= TAGET_SLOT_COUNT)
                return;

            // An important item is not added yet. It is parked in _ask_item and the method returns
            // without redrawing, leaving ConfirmImportantItem to finish.
            if (send_item.IsImportantItem())
            {
                _ask_item = send_item;
                string str = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_DISMANTLE_ASK_MESSAGE");
                str = str.Replace("{value}", send_item.p_item_name + "[FFFFFF]");
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(str, fcE_MESSAGE_BOX_TYPE.OK_CANCEL
                    , new Callback_1(ConfirmImportantItem));
                return;
            }
            else
            {
                send_item._show_equip_effect = true;
                _lst_items.Add(send_item);
            }
        }

        // Reached after a removal, an addition or a rejected item; each case redraws from the
        // list.
        UpdateInfo();
    }

    /// <summary>
    /// 중요 항목을 체크하는 메세지 박스
    /// </summary>
    /// <param name="type"></param>
    public void ConfirmImportantItem(fcE_MESSAGE_BOX_CONFIRM_TYPE type)
    {
        // 그대로 진행하기
        if (type == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
        {
            // OK appends the parked item. Either answer ends in a full refresh through UpdateView.
            _lst_items.Add(_ask_item);
        }
        else
        {
            _ask_item = null;
        }

        UpdateView();
    }

    /// <summary>
    /// 상태 정보 업데이트(메인에서 호출)
    /// </summary>
    private void UpdateInfo()
    {
        // 비활성화 상황에선 업데이트 불가
        if (gameObject.activeSelf == false)
            return;

        // 혹시 버린 아이템을 갖고있을까봐...
        for (int i = 0; i < _lst_items.Count; i++)
        {
            // Drops queued items the player no longer owns, matched by UID. The i-- re-checks the
            // index that RemoveAt shifted the next item into. Example: with A, B, C queued and B
            // gone, B is removed at index 1, i returns to 1 and C is checked next.
            if (fcSingleton<fcPlayerInfo>.Instance.FindItem(_lst_items[i].p_uid) == null)
            {
                _lst_items.RemoveAt(i);
                i--;
            }
        }

        // 무조건 기본화
        for (int i = 0; i < METERIAL_SLOT_COUNT; i++)
        {
            // Material slots and item slots are blanked every time, so entries left from a longer
            // earlier list do not linger.
            _meterial_texture[i].mainTexture = null;
            _meterial_count[i].text = string.Empty;
        }

        // 무조건 리셋
        for (int i = 0; i < TAGET_SLOT_COUNT; i++)
            _item_slot[i].SetItem(null);

        // 내용을 넣자
        if (_lst_items.Count > 0)
        {
            // 버튼 활성화
            fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_btn_process, true, true);

            // Yield is the sum of GetArtifactDismantleResult over every queued item, keyed by
            // grade, special type, transcendence level and reinforce level. For example, two items
            // giving 3 and 4 show 7.
            int meterial_value = 0;
            int list_index = 0;
            foreach (fcItemInfo item in _lst_items)
            {
                // 아이템 슬롯 셋업
                _item_slot[list_index].SetItem(item);
                ++list_index;

                // 재료 수량 셋업
                meterial_value += fcSingleton<fcDataManager>.Instance._other_data.GetArtifactDismantleResult
                    (item.p_data.p_item_grade, item.p_data._special_item_type, item.p_transcendence_level, item.p_reinforce_level);
            }
            // list_index is reused for the material slots. Only one material kind exists, so the
            // total goes into slot 0, and only when it is positive.
            list_index = 0;

            // 재료는 옛날 문서 하나로 고정
            if (meterial_value > 0)
            {
                fcSingleton<fcUIManager>.Instance.CreateTexture(_meterial_texture[list_index], 
                    fcSingleton<fcDataManager>.Instance._other_data._artifact_ancient_material._resouce_icon,
                    fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);

                _meterial_count[list_index].text = meterial_value.ToString();
                ++list_index;
            }
        }
        // 버튼 비활성화
        else
        {
            fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_btn_process, false, true);
        }

        // Inventory markers are refreshed after every info update so they match the queue.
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

        // Markers are rebuilt from scratch: cleared, each queued item marked red, then
        // DisableMaker_ArtifactDismantle applied.
        fcSingleton<fcUIManager>.Instance.p_inven_view.ClearItemMaker();

        foreach (fcItemInfo item in _lst_items)
            fcSingleton<fcUIManager>.Instance.p_inven_view.SetItemMaker(item, Color.red);

        fcSingleton<fcUIManager>.Instance.p_inven_view.DisableMaker_ArtifactDismantle();
    }

    /// <summary>
    /// 해체 화면 전환시 셋업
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
            // 컨텐츠가 막혔을 경우
            if (fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.MatchGameMode) == true)
            {
                // When the MatchGameMode content check returns true, only an OK notice appears and
                // nothing is dismantled.
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText(
                   "GT_Not_Public_Contents_2", fcE_MESSAGE_BOX_TYPE.OK, null);
            }
            else
            {
                // Confirming sends nothing by itself. It opens the dismantle result screen and
                // sets do_process, and the animator states picked up in Update perform the
                // request.
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_ArtifactDismantle"
                    , fcE_MESSAGE_BOX_TYPE.OK_CANCEL, new Callback_1
                    (
                        (fcE_MESSAGE_BOX_CONFIRM_TYPE eType) =>
                        {
                            if (eType != fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
                                return;

                            fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_result.Show_Dismantle();

                            _ani_item_taget.SetBool("do_process", true);      // 지정
                        }
                    )
                );
            }
        }
        else if (event_name == _str_btn_tip)
        {
            fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(
                fcSingleton<fcGameText>.Instance.GetText("GT_Help_Tip_ArtifactDismantle"), string.Empty);
        }
    }

    /// <summary>
    /// 해체 진행할 아이템 리스트
    /// </summary>
    public ulong[] p_item_taget_uid
    {
        get
        {
            if (_lst_items.Count > 0)
            {
                // UIDs are copied in queue order; an empty queue yields null rather than an empty
                // array.
                ulong[] uids = new ulong[_lst_items.Count];

                for (int i = 0; i < _lst_items.Count; ++i)
                    uids[i] = _lst_items[i].p_uid;

                return uids;
            }
            else
                return null;
        }
    }

    /// <summary>
    /// 아이템이 해체 가능한 물건인지 체크
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    private bool IsCanDismantle(fcItemInfo item)
    {
        if (item == null)
            return false;

        // Items found in neither the inventory nor the warehouse are rejected.
        if
        (
            fcSingleton<fcPlayerInfo>.Instance.p_inven_item_manamger.FindItem(item) == null &&
            fcSingleton<fcPlayerInfo>.Instance.p_warehouse_item_manamger.FindItem(item) == null
        )
            return false;

        if (_lst_items.Contains(item))
            return false;

        return true;
    }

    /// <summary>
    /// 해체 진행
    /// </summary>
    private void Process_Dismantle()
    {
        // The UID array is built before the queue is cleared; swapping these lines would send
        // null. The refresh that follows empties the slots and the yield.
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_DismantleReq(p_item_taget_uid);
        _lst_items.Clear();
        UpdateInfo();
    }

    /// <summary>
    /// Unity - Update
    /// </summary>
    private void Update()
    {
        AnimatorStateInfo state = _ani_item_taget.GetCurrentAnimatorStateInfo(0);

        // States are ignored mid-transition, and a state already handled is skipped, so each
        // branch below runs once per entry into its state.
        if (_ani_item_taget.IsInTransition(0))
            return;

        if (state.shortNameHash == _index_last_anim_state)
            return;

        if (state.IsName("Idle") == true)
        {
            // 아무것도 안함
        }
        else if (state.IsName("Dismatle_End") == true)
        {
            // End of the sequence: the effect is removed, do_process is reset so the animator can
            // return to Idle, and the result box is shown.
            fcSingleton<fcEffectManager>.Instance.DestroyEffect(_smithing_effect);
            _ani_item_taget.SetBool("do_process", false);       // 재지정
            fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_result.Show_Dismantle_MessageBox();
        }
        else if (state.IsName("Dismatle_Process") == true)
        {
            // Runs once on entering this state; it sends the request and clears the queue.
            Process_Dismantle();
        }
        else if (state.IsName("Dismantle_Ani") == true)
        {
            fcSingleton<fcEffectManager>.Instance.DestroyEffect(_smithing_effect);
            // Any earlier effect is destroyed before the dismantle effect is spawned at
            // Effect_Position, so _smithing_effect holds one at a time.
            _smithing_effect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.Smithing_Dismantle_A, _go_effect_position, 70);
            fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.ResultSmithing_Dismantle, true);
        }

        // Every handled state is recorded, Idle included, so a later return to Idle and back
        // through the sequence triggers the branches again.
        _index_last_anim_state = state.shortNameHash;
    }

    /// <summary>
    /// 액션에서 처리를 명령
    /// </summary>
    public void Process()
    {
        // Goes through the same content check and confirmation as a click on the process button.
        Event_Click(_str_btn_process);
    }
}
