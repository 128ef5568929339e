/*
 * Two GET requests to the address in fcVersionInfo.s_Web_Url, both keyed by world number. One
 * reads a count of new notices, and the other collects in-game notice message strings.
 */
using System;
using System.Collections.Generic;

// 새소식 수 체크
public class NewNoticeNumber : WebApiPacket
{
    public int new_notice_no { get; private set; }

    public NewNoticeNumber(int world_no) : base(MethodType.GET, fcVersionInfo.s_Web_Url, string.Format("Board/Notice/CheckNewNotice/{0}", world_no))
    {
    }

    public override void Deserialize(Dictionary<string, object> data)
    {
        // A missing NewNoticeNo key throws KeyNotFoundException.
        this.new_notice_no = System.Convert.ToInt32(data["NewNoticeNo"]);
    }
}

// 인게임 내부 상단 공지 사항 리스트
public class TopNotice : WebApiPacket
{
    public List<string> NoticeMessages = new List<string>();

    public TopNotice(int world_no) : base
    (
        MethodType.GET,
        fcVersionInfo.s_Web_Url,
        string.Format(
            "InGame/NoticeList/{0}",
            world_no     
        )
    )
    {
    }

    public override void Deserialize(Dictionary<string, object> data)
    {
        object buffer;
        // A missing NoticeMessage key leaves NoticeMessages as it was. Each call appends items
        // rather than replacing the list, and each item is converted with Convert.ToString.
        if (data.TryGetValue("NoticeMessage", out buffer) == true)
        {
            List<object> value = (List<object>)buffer;
            foreach (var item in value)
            {
                NoticeMessages.Add(System.Convert.ToString(item));
            }
        }
    }
}
