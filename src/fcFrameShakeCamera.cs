/*
 * A frame action that starts camera-shake timers with power, phase, frequency and duration read
 * from XML. The three-argument Execute decides whether the shake applies. With no parent it
 * shakes. Otherwise it shakes only for a visible object with an fcAnimationController that is
 * either the player hero's object or maps to a battle character not marked as player hero. The
 * parameterless Execute then starts one timer, or two when IsBoth is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcFrameShakeCamera : fcFrameEdit
    , fcFrameBase
{
    private float   _fTime;

    private bool    _is_both;
    private bool    _is_horizontal;

    private float   _power          = 1.0f;
    private float   _phase          = 1.0f;
    private float   _freq           = 1.0f;

    private float   _phase_b        = 1.0f;
    private float   _freq_b         = 1.0f;

    private float   _duration       = 1.0f;

    public fcFrameShakeCamera(string name, fcXmlNode node)
        : base(name, node)
    {
        
    }
    public float p_fTime { get { return _fTime; } set { _fTime = value; } }

    protected override fcFrameEdit _AddChild(fcXmlNode node, string strType, string strName)
    {
        return null;
    }
    protected override bool _Load(fcXmlNode node)
    {
        node.GetAttr("Time", ref _fTime);
        node.GetAttr("Power", ref _power);
        node.GetAttr("Phase", ref _phase);
        node.GetAttr("Freq", ref _freq);
        node.GetAttr("Duration", ref _duration);

        node.GetAttr("IsBoth", ref _is_both);
        // Phase_b and Freq_b are read only when IsBoth is set; otherwise they stay at 1.
        if (_is_both)
        {
            node.GetAttr("Phase_b", ref _phase_b);
            node.GetAttr("Freq_b", ref _freq_b);
        }

        node.GetAttr("IsHorizontal", ref _is_horizontal);

        return true;
    }
    public void Execute(GameObject parent, float current_time, bool is_visible)
    {
        if (parent == null)
        {
            Execute();
            return;
        }

        if (!is_visible)
            return;

        fcAnimationController control = parent.GetComponent<fcAnimationController>();
        if (control == null)
            return;

        // An object other than the player hero's shakes only if it maps to a battle character that
        // is not a player hero.
        if (parent != fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.m_GameObject)
        {
            fcCharacter character = fcSingleton<fcBattleManager>.Instance.GetCharacter(control.p_BattleUid);
            if (character == null || character.p_IsPlayerHero)
                return;
        }

        Execute();
    }

    public void Execute()
    {
        if (_is_both)
        {
            // In both mode, one timer gets true with the first phase and frequency and one gets
            // false with the _b pair, so IsHorizontal is not used.
            fcTimer_ShakeCamera.Begin(_duration, _power, _phase, _freq, true);
            fcTimer_ShakeCamera.Begin(_duration, _power, _phase_b, _freq_b, false);
        }
        else
        {
            fcTimer_ShakeCamera.Begin(_duration, _power, _phase, _freq, _is_horizontal);
        }
    }

    public void EndProcess(GameObject parent)
    {

    }

    public List<string> GetPreloadList()
    {
        return null;
    }
}
