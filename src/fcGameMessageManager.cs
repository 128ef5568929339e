using System;
using System.Collections.Generic;

/// <summary>
/// Queues game messages and runs them once per frame. Battle messages that arrive while a battle is
/// loading are parked and replayed by AddLoadingMessage.
/// </summary>
public class fcGameMessageManager : fcSingleton<fcGameMessageManager>
{
    private bool _is_message_loop = false;
    private bool _is_battle_loading = false;

    private List<fcGameMessage> _message_list = new List<fcGameMessage>();
    /// <summary>
    /// Messages queued for a later frame collect here and are copied into _message_list at the end
    /// of Update, so _message_list is never changed while it is being enumerated.
    /// </summary>
    private List<fcGameMessage> _save_message_list = new List<fcGameMessage>(); //메세지 루프 시 추가하기 위한 백업용 리스트
    private List<fcGameMessage> _loading_message_list = new List<fcGameMessage>();

    public fcGameMessageManager() { }

    /// <summary>
    /// 배틀씬 로딩 상태 체크
    /// </summary>
    public bool p_is_battle_loading
    {
        set { _is_battle_loading = value; }
    }

    public void Update()
    {
        if (_message_list.Count > 0)
        {
            _is_message_loop = true;

            // Every message is taken out of _message_list once it is processed; only those passed
            // to _AddNextMessage run again next frame.
            foreach (fcGameMessage msg in _message_list)
            {
                if (_is_battle_loading && msg.p_is_battle_message) //전투로딩중에 들어온 메세지는 따로 리스트에 넣어둔다
                {
                    _loading_message_list.Add(msg);
                    continue;
                }

                bool is_remove = true;

                // While the delay has not elapsed, is_remove stays true, so the message is
                // requeued and checked again next frame.
                if (msg.UpdateDelayTime())
                {
                    try
                    {
                        is_remove = msg.Update();
                    }
                    catch (Exception)
                    {
                        // A message whose Update throws is dropped rather than retried every
                        // frame.
                        is_remove = false;
                    }
                }

                // A true result from Update means "run again", so the message is carried into the
                // next frame.
                if (is_remove)
                    _AddNextMessage(msg);
            }

            _message_list.Clear();
            _is_message_loop = false;
        }

        // Runs even when _message_list was empty, so messages queued from outside the loop start
        // on the next Update call.
        foreach (fcGameMessage next_msg in _save_message_list)
        {
            _message_list.Add(next_msg);
        }

        _save_message_list.Clear();
    }

    /// <summary>
    /// 모든 메시지 리스트 초기화
    /// </summary>
    public void Clear()
    {
        _message_list.Clear();
        _save_message_list.Clear();
        _loading_message_list.Clear();
        _is_message_loop = false;
    }

    /// <summary>
    /// 메세지 리스트 추가
    /// </summary>
    /// <param name="gm">추가될 메세지</param>
    public void AddMessage(fcGameMessage gm)
    {
        if (_is_battle_loading && gm.p_is_battle_message) //전투로딩중에 들어온 메세지는 따로 리스트에 넣어둔다
        {
            _loading_message_list.Add(gm);
            return;
        }

        // While other messages are still queued, a battle message always goes to the back of the
        // queue and is never run at once, so it cannot overtake messages that arrived earlier.
        if (_message_list.Count > 0 && gm.p_is_battle_message) // 전투결과시 이전에 들어온 콜백에 의해 추가되지 않도록 무조건 추가
        {
            _AddNextMessage(gm);
            return;
        }

        // Runs at once only outside the Update loop and only when the message has no pending
        // delay. Otherwise it is queued for the next frame.
        if (!_is_message_loop && !gm.IsDelayRun())
        {
            if (gm._hide_indicator)
                fcSingleton<fcUIManager>.Instance.p_loading.Show(false);

            //즉시 처리 메시지 처리
            try
            {
                if (gm.Update())
                {
                    // Queued for another frame only when Update returns true and the message now
                    // reports a delay, as FinishBattleAck does by setting _delay_time.
                    if (!gm.IsDelayRun()) return;
                }
                else
                {
                    return;
                }
            }
            catch (Exception) { return; }
        }

        _AddNextMessage(gm);
    }

    /// <summary>
    /// 다음 게임 핸들러 추가
    /// </summary>
    /// <param name="gm"></param>
    private void _AddNextMessage(fcGameMessage gm)
    {
        _save_message_list.Add(gm);
    }

    /// <summary>
    /// 로딩중에 들어온 메세지들을 다시 추가
    /// </summary>
    public void AddLoadingMessage()
    {
        // AddMessage may divert a message back into _loading_message_list if p_is_battle_loading
        // is still true. Clear the flag before calling this, or the list is changed during
        // enumeration.
        foreach (fcGameMessage msg in _loading_message_list)
        {
            AddMessage(msg);
        }

        _loading_message_list.Clear();
    }
}
