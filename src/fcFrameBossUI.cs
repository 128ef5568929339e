/*
 * A frame event that flashes the boss cutscene UI with a character's display name. Execute finds
 * the scene object named by _target_name and reads its battle uid from fcAnimationController. It
 * looks up the matching fcCharacter in the battle manager and passes that character's name to the
 * battle UI. An optional sub target is appended as "Main & Sub". Nothing is shown if the battle UI
 * or the main character cannot be resolved.
 */
using UnityEngine;
using System.Collections.Generic;


public class fcFrameBossUI : fcFrameEdit, fcFrameBase
{
    private float _fTime;

    public string _target_name = string.Empty;

    public string _target_name_sub = string.Empty;


    public fcFrameBossUI(string name, fcXmlNode node)
        : base(name, node)
    {
    }


    public float p_fTime
    {
        get { return _fTime; }
        set { _fTime = value; }
    }


    protected override fcFrameEdit _AddChild(fcXmlNode node, string strType, string strName)
    {
        return null;
    }


    protected override bool _Load(fcXmlNode node)
    {
        node.GetAttr("Time", ref _fTime);

        node.GetAttr("TargetName", ref _target_name);
        node.GetAttr("TargetNameSub", ref _target_name_sub);

        return true;
    }


    public void Execute(GameObject parent, float current_time, bool is_visible)
    {
        if (fcSingleton<fcUIManager>.Instance.p_battle_ui == null)
        {
            return;
        }

        // 0.이름 부터 찾기
        fcDataInfoCharacter main = _FindCharacterData(_target_name);
        if (main == null)
        {
            return;
        }

        // 1.이름 편집
        string out_name = main.p_name;

        // 2.서브 있는 경우
        if (_target_name_sub.Length > 0)
        {
            fcDataInfoCharacter sub = _FindCharacterData(_target_name_sub);

            // A missing sub character is ignored, and only the main name is shown.
            if (sub != null)
            {
                out_name = out_name + " & " + sub.p_name;
            }
        }

        // 3.UI 번쩍
        fcSingleton<fcUIManager>.Instance.p_battle_ui.ShowCutSceneBossUI(out_name, true);
    }


    public void EndProcess(GameObject parent)
    {
    }


    public List<string> GetPreloadList()
    {
        // Returns null rather than an empty list; the preload collectors in fcFrameCharacter skip
        // null.
        return null;
    }


    // 캐릭터 검색
    private fcDataInfoCharacter _FindCharacterData(string target_name)
    {
        // 메인 정보 구하기
        GameObject main_obj = GameObject.Find(target_name);
        // GameObject.Find only returns active objects. Any failed step in this chain (object,
        // controller, battle character) returns null.
        if(main_obj == null)
        {
            return null;
        }

        fcAnimationController main_ani_controller = main_obj.GetComponent<fcAnimationController>();
        if(main_ani_controller == null)
        {
            return null;
        }

        fcCharacter main_character = fcSingleton<fcBattleManager>.Instance.GetCharacter(main_ani_controller.p_BattleUid);
        if(main_character == null)
        {
            return null;
        }


        return main_character.p_data_character;
    }
}
