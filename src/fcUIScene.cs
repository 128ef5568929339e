/*
 * Manages the parts of one UI scene, registered by integer id, and switches which one is visible.
 * ChangeScene closes the previous part, hides all, runs the _ChangeScene hook and then shows and
 * activates the new part. CloseScene hides and closes every part before its own hook runs. Two
 * static helpers map a name to a part or scene enum value.
 */
using System.Collections.Generic;
using UnityEngine;

//-----------------------------------------
//  fcUIScene
//-----------------------------------------
public class fcUIScene : MonoBehaviour
{
    //---------------------------------
    protected int _cur_part;
    public int p_cur_part { get { return _cur_part; } }
    public Dictionary<int, fcUIPart> m_UIPartList = new Dictionary<int, fcUIPart>();
    //---------------------------------
    public void ChangeScene(int iPrevPartType,int iPartType)
    {
        // The previous part is closed only when it differs from the new one and is registered, so
        // re-entering the same part skips ClosePart.
        if(iPrevPartType != iPartType &&
           m_UIPartList.ContainsKey(iPrevPartType))
        {
            m_UIPartList[iPrevPartType].ClosePart();
        }
        AllHide();
        _cur_part = iPartType;
        _ChangeScene(iPartType);
        // Runs after the hook, so a subclass can register or adjust the part before it is shown.
        ShowPart(iPartType);
    }
    public void CloseScene()
    {
        AllHide();
        AllClose();
        _CloseScene();
    }
    //---------------------------------
    public T FindPart<T>(int iPart, string strUIName) where T : Component
    {
        T csPart = null;
        fcGameObject.FindComponent<T>(this.gameObject, strUIName, ref csPart);
        // T must derive from fcUIPart. The part is registered under iPart, and Dictionary.Add
        // throws if that id is already taken.
        fcUIPart csUIPart = csPart as fcUIPart;
        csUIPart.p_scene = this;
        m_UIPartList.Add(iPart, csUIPart);
        return csPart;
    }
    public T AddPart<T>(int iPart, string prefab) where T : Component
    {
        // Works like FindPart, but creates the part from a prefab under this scene through
        // fcUIManager.
        T csPart = fcSingleton<fcUIManager>.Instance.CreateUI<T>(this.gameObject.transform, prefab);

        fcUIPart csUIPart = csPart as fcUIPart;
        csUIPart.p_scene = this;
        m_UIPartList.Add(iPart, csUIPart);
        return csPart;
    }
    //---------------------------------
    public void AllHide()
    {
        foreach (fcUIPart csPart in m_UIPartList.Values)
        {
            csPart.Show(false);
        }
    }
    void AllClose()
    {
        foreach (fcUIPart csPart in m_UIPartList.Values)
        {
            csPart.ClosePart();
        }
    }
    public void ShowPart(int iPart)
    {
        fcUIPart csPart = null;
        // Ids that are not registered are ignored.
        if (m_UIPartList.TryGetValue(iPart, out csPart) == false)
        {
            return;
        }

        csPart.Show(true);
        csPart.ChangePart();
    }
    //--------------------------------
    public static fcE_UI_PART GetUIPartType(string strType)
    {
        // Tries each value from 0 up to Count - 1 by name, and a name that matches nothing returns
        // None.
        for (int i = 0; i < (int)fcE_UI_PART.Count; ++i )
        {
            fcE_UI_PART ePartType = (fcE_UI_PART)i;
            if (ePartType.ToString() == strType)
                return ePartType;
        }
        return fcE_UI_PART.None;
    }
    //--------------------------------
    public static fcE_UI_TYPE GetUISceneType(string strType)
    {
        System.Array arryTyep = System.Enum.GetValues(typeof(fcE_UI_TYPE));
        foreach(fcE_UI_TYPE eUIType in arryTyep)
        {
            if (eUIType.ToString() == strType)
                return eUIType;
        }
        return fcE_UI_TYPE.None;
    }
    //--------------------------------
    virtual public void _ChangeScene(int iPartType) { }
    virtual public void _CloseScene() { }
    virtual public bool OnBack() { return false; }
    //--------------------------------
}
