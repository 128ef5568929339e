/*
 * Tests the client's party, tutorial and event managers by feeding them server acks through a
 * LoopbackGame and polling their state. Each test builds an ack with its field values in wire
 * order, sends it, and uses RunUntil to wait until the handler has changed the manager before
 * asserting on it. The managers are process-wide fcSingleton instances, so every test resets them
 * before it starts and again when it ends. That keeps one test's party, tutorials or events from
 * leaking into another test.
 */
using Xunit;

public class ManagerTests
{
    [Fact]
    public void TheRaidPartyAcksFormAPartyAndReadyThePlayer()
    {
        using (LoopbackGame server = new LoopbackGame())
        {
            fcPartyManager party = fcSingleton<fcPartyManager>.Instance;
            party.Clear();
            // The local player number 1001 differs from the added member's 2002, so the ready ack
            // can be checked against the local party state without touching the member entry.
            fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no = 1001;
            try
            {
                // The fields are the leading 0UL, the success result and party number 55, which
                // the next line waits for.
                server.Send(new fcPacket_CreateRaidPartyAck(), 0UL, (byte)fcPacket_CreateRaidPartyAck.result_type.success, 55UL);
                Assert.True(server.RunUntil(() => party.p_party_info._no == 55));

                RaidPartyPlayerInfo member = new RaidPartyPlayerInfo();
                member.account_no = 77;
                member.player_no = 2002;
                server.Send(new fcPacket_AddRaidPartyPlayerAck(), 0UL, 55UL, member);
                // Member 2002 is keyed by its player number, and the assertion after it checks
                // that account_no 77 came through from the ack's RaidPartyPlayerInfo.
                Assert.True(server.RunUntil(() => party.p_party_info.p_member_info.ContainsKey(2002)));
                Assert.Equal(77UL, party.p_party_info.p_member_info[2002].player_info.account_no);

                server.Send(new fcPacket_RaidPartyPlayerReadyAck(), 0UL, true);
                Assert.True(server.RunUntil(() => party.is_ready));
                // The ready ack sets the manager's own is_ready, while the added member's ready
                // flag stays false.
                Assert.False(party.p_party_info.p_member_info[2002].player_info.ready);
            }
            finally
            {
                party.Clear();
                fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no = 0;
            }
        }
    }

    [Fact]
    public void TheLoginListCompletesTutorialsAndTheFirstOneOpensChat()
    {
        using (LoopbackGame server = new LoopbackGame())
        {
            fcTutorialManager tutorials = fcSingleton<fcTutorialManager>.Instance;
            tutorials.AllClear();
            fcSingleton<fcPlayerInfo>.Instance.p_connect_chat = false;
            try
            {
                uint[] keys = new uint[100];
                keys[0] = 1;
                keys[1] = 2;
                keys[2] = 3;
                // Only key_count of the hundred slots count.
                server.Send(new fcPacket_TutorialCompleteListAck(), 0UL, keys, (byte)2);
                Assert.True(server.RunUntil(() => tutorials.IsComplete(2)));
                Assert.True(tutorials.IsComplete(1));
                Assert.False(tutorials.IsComplete(3));
                Assert.True(fcSingleton<fcPlayerInfo>.Instance.p_connect_chat);
            }
            finally
            {
                tutorials.AllClear();
                fcSingleton<fcPlayerInfo>.Instance.p_connect_chat = false;
            }
        }
    }

    /// <summary>
    /// Builds a NoCondition event whose first reward slot carries the given reward type and value,
    /// which is what GetEvent later reports for that type.
    /// </summary>
    static EventComposition Composition(int no, fcE_EVENT_REWARD_TYPE reward, int value)
    {
        EventComposition composition = new EventComposition();
        composition.no = no;
        composition.type = (short)fcE_EVENT_TYPE.NoCondition;
        composition.rewards[0].type = (short)reward;
        composition.rewards[0].values[0] = value;
        return composition;
    }

    /// <summary>
    /// Lays out a GetActiveEventsAck as 0UL, the start flag, the end flag, the real count and then
    /// always five composition slots. Unused slots are filled with empty compositions. For example,
    /// Page(true, false, c) gives [0UL, true, false, 1, c, empty, empty, empty, empty].
    /// </summary>
    static object[] Page(bool start, bool end, params EventComposition[] listed)
    {
        object[] fields = new object[4 + 5];
        fields[0] = 0UL;
        fields[1] = start;
        fields[2] = end;
        fields[3] = listed.Length;
        for (int i = 0; i < 5; i++)
            fields[4 + i] = i < listed.Length ? listed[i] : new EventComposition();
        return fields;
    }

    [Fact]
    public void TheEventAcksKeepTheActiveEventsThatGetEventReads()
    {
        using (LoopbackGame server = new LoopbackGame())
        {
            fcEventManager events = fcSingleton<fcEventManager>.Instance;
            events.p_is_get_event_info = false;
            int value = 0;

            // The client's own request goes out first, and Receive takes it off the loopback
            // before any ack is sent back.
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Event.Packet_GetActiveEventsReq();
            server.Receive(new fcPacket_GetActiveEventsReq());

            // The list comes in pages: the first replaces the list, the last completes it.
            server.Send(new fcPacket_GetActiveEventsAck(), Page(true, false, Composition(1, fcE_EVENT_REWARD_TYPE.AddExp, 50)));
            server.Send(new fcPacket_GetActiveEventsAck(), Page(false, true, Composition(2, fcE_EVENT_REWARD_TYPE.RandomshopDiscount, 10)));
            Assert.True(server.RunUntil(() => events.p_is_get_event_info));
            Assert.True(events.GetEvent(fcE_EVENT_REWARD_TYPE.AddExp, ref value));
            Assert.Equal(50, value);
            Assert.True(events.GetEvent(fcE_EVENT_REWARD_TYPE.RandomshopDiscount, ref value));
            Assert.Equal(10, value);
            Assert.False(events.GetEvent(fcE_EVENT_REWARD_TYPE.AddMissionGold, ref value));

            server.Send(new fcPacket_NotifyEventActivatedAck(), Composition(3, fcE_EVENT_REWARD_TYPE.AddMissionGold, 20));
            Assert.True(server.RunUntil(() => events.GetEvent(fcE_EVENT_REWARD_TYPE.AddMissionGold, ref value)));
            Assert.Equal(20, value);

            server.Send(new fcPacket_NotifyEventDeactivatedAck(), 1);
            Assert.True(server.RunUntil(() => !events.GetEvent(fcE_EVENT_REWARD_TYPE.AddExp, ref value)));
            Assert.True(events.GetEvent(fcE_EVENT_REWARD_TYPE.RandomshopDiscount, ref value));

            // A new list starts from its own first page.
            server.Send(new fcPacket_GetActiveEventsAck(), Page(true, true));
            Assert.True(server.RunUntil(() => !events.GetEvent(fcE_EVENT_REWARD_TYPE.RandomshopDiscount, ref value)));
            // The flag lives in a singleton and this test has no finally block, so it is reset
            // here to leave the manager as the test found it.
            events.p_is_get_event_info = false;
        }
    }
}
