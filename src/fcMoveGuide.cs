/*
 * Shows a pulsing ring beside the player hero that points toward the nearest live enemy or the
 * next sector spawn. Next picks the destination and activates the ring, creating it on first use.
 * Update, called each frame, keeps the ring at twice the hero's radius in that direction and
 * refreshes or hides it every 0.3 s. Show switches the guide on or off; while it is off, Next does
 * nothing.
 */
using UnityEngine; 

public class fcMoveGuide
{
    GameObject _guide;
    Vector3 _dest_pos;
    TweenAlpha _ta;
    float _time;
    fcCharacter _target;
    /// <summary>
    /// True while no destination is pending; Next clears it and Receive sets it again.
    /// </summary>
    bool _receive = true;
    bool _is_active = true;
    public void Show(bool is_show = true)
    {
        _is_active = is_show;

        if (is_show)
        {
            // Only sectors after the first get a guide toward their spawn point.
            if (fcSingleton<fcBattleManager>.Instance.p_current_sector_index > 0)
            {
                Vector3 pos =fcSingleton<fcStageManager>.Instance.GetSectorSpawn( fcSingleton<fcBattleManager>.Instance.p_current_sector_index );
                Next(pos);
            }
        }
        else if (_guide != null)
        {
            _guide.SetActive(false);
        }
    }
    /// <summary>
    /// Returns true only when mission data exists and the mission is Normal or Raid.
    /// </summary>
    public bool CheckShow()
    {
        if( fcSingleton<fcBattleManager>.Instance._mission_data != null )
        {
            if(fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.Normal || 
                fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.Raid)
            {
                return true;
            }
        }
        return false;
    }
    public void Next(Vector3 dest)
    {
        if (!_is_active)
        {
            return;
        }

        if (_guide == null)
        {
            _guide = fcSingleton<fcResourceManager>.Instance.LoadPrefabAndInstantiate("Guide_Circle");
            _guide.GetComponent<Renderer>().material.mainTexture = fcSingleton<fcResourceManager>.Instance.Load("e_direction02.png") as Texture2D;
            _guide.GetComponent<Renderer>().material.SetColor("_Color", Color.yellow);

            // The tween pulses alpha between 1 and 0.1 every half second, and the zero Y scale
            // flattens the ring.
            _ta = _guide.AddComponent<TweenAlpha>();
            _ta.method = UITweener.Method.EaseInOut;
            _ta.style = UITweener.Style.PingPong;
            _ta.from = 1;
            _ta.to = 0.1f;
            _ta.duration = 0.5f;
            _guide.transform.localScale = new Vector3(3, 0, 3);
        }
        _guide.SetActive(true);

        _receive = false;
        fcSingleton<fcStageManager>.Instance.GetTerrainPosition(dest, out _dest_pos);

        // Searches enemies within 100 units that IsTarget accepts and keeps the closest one; a
        // found enemy replaces the terrain point as the destination.
        float fHeroLong = 100.0f;
        Vector3 vPlayerPosition = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Position;
        foreach (fcCharacter target in fcSingleton<fcBattleManager>.Instance.p_character_list.Values)
        {
            if (target.p_team_id == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id)
                continue;

            if (target.IsTarget(true, true) == false)
                continue;
            
            float fLong = (target.p_Position - vPlayerPosition).magnitude;
            if (fLong < fHeroLong)
            {
                fHeroLong = fLong;

                _target = target;
            }
        }

        if (fHeroLong > 0 && _target != null)
        {
            _dest_pos = _target.p_Position;
        }
    }
    void Receive()
    {
        _guide.SetActive(false);
        _receive = true;
        _time = 0;
        _target = null;
    }

    public void Update()
    {
        if (_guide == null)
        {
            return;
        }

        if (_guide.activeSelf == false)
        {
            return;
        }
        if (_receive == true)
        {
            return;
        }

        Vector3 vPlayerPosition = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Position;
        Vector3 vDir = _dest_pos - vPlayerPosition;
        _guide.transform.forward = vDir;
        _guide.transform.localPosition = vDir.normalized * fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_fRadiusSize * 2 + vPlayerPosition;

        // The checks below run only every 0.3 s. Without a target the guide hides at the first
        // check. With a target it follows the target's position and hides when the target dies or
        // the hero is within 6 units, measured before the refresh.
        _time += Time.deltaTime;
        if (_time < 0.3f)
        {
            return;
        }
        _time = 0;
        
        if (_target != null)
        {
            _dest_pos = _target.p_Position;

            if (_target.p_live == false)
            {
                Receive();
            }
        }
        else
        {
            Receive();
        }
        if (vDir.magnitude < 6)
        {
            Receive();
        }
    }
}
