/*
 * Adds or replaces one buff in the player's buff list, keyed by buff_key. The buff comes either
 * from the BuffInfo constructor or from SetData, which decodes the packet. Update writes it into
 * p_buff_list and refreshes the buff display when the main scene is showing UI type 56. If the
 * buff key also names an item in the data manager, Update shows an item-use-finished message with
 * that item's name.
 */
using UnityEngine;


/**
 * @brief buff 정보 추가 응답
 * @ref fcPacket_BuffAddAck
*/
public class fcGM_Packet_BuffAddAck : fcGameMessage
{
    /// <summary>
    /// This is the buff to apply. The constructor or SetData must set it before Update reads
    /// _data.buff_key.
    /// </summary>
    BuffInfo _data;

    //------------------------------------------------------------------------
    /// 생성자
    public fcGM_Packet_BuffAddAck()
    {
    }
    //------------------------------------------------------------------------
    public fcGM_Packet_BuffAddAck(BuffInfo add_data)
    {
        _data = add_data;
    }
    //------------------------------------------------------------------------
    /** 게임 메세지에 데이터 설정
     * @param pData 데이터 바이트 배열 포인터
    */
    public override void SetData(byte[] pData)
    {
        fcPacket_BuffAddAck packet = new fcPacket_BuffAddAck();
        packet.ByteToPacket(pData);

        _data = packet.buff_list;
    }
    //------------------------------------------------------------------------
    public override bool Update()
    {
        
        // Removing first lets a newer buff with the same key replace the old one, since
        // Dictionary.Add throws on a key that is already present.
        if (fcSingleton<fcPlayerInfo>.Instance.p_buff_list.ContainsKey(_data.buff_key) == true)
        {
            fcSingleton<fcPlayerInfo>.Instance.p_buff_list.Remove(_data.buff_key);
        }

        fcSingleton<fcPlayerInfo>.Instance.p_buff_list.Add(_data.buff_key, _data);

        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene)
        {
            if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == 56)
            {
                fcSingleton<fcUIManager>.Instance.p_main_ui.p_buff.UpdateBuff();
            }
        }

        // The buff key is also used as an item key, so a buff with no matching item entry gets no
        // message.
        fcDataInfoItem item_info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(_data.buff_key, fcE_DATAINFO_TYPE.Item);
        if (item_info != null)
        {
            // The {name} placeholder in the game text is replaced with the item's p_name.
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Item_Use_Finish").Replace("{name}", item_info.p_name), fcE_MESSAGE_BOX_TYPE.OK);
        }
        return false;
    }
    //------------------------------------------------------------------------
}
