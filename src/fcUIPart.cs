/*
 * Base for one part of a UI scene. Show toggles the object's active state, while ChangePart,
 * ClosePart and OnBack are hooks that do nothing by default, with OnBack returning false.
 */
using UnityEngine;

public class fcUIPart : MonoBehaviour
{
    //-------------------------------------
    private fcUIScene _scene = null;
    /// <summary>
    /// Set by fcUIScene when the part is registered.
    /// </summary>
    public fcUIScene p_scene { get { return _scene; } set { _scene = value; } }
    //-------------------------------------
    #region --- 쇽땍변鑒 ---
    virtual public void Show(bool show)
    {
        gameObject.SetActive(show);
    }
    virtual public void ChangePart()
    {

    }
    virtual public void ClosePart()
    {

    }
    virtual public bool OnBack()
    {
        return false;
    }
    #endregion

}
