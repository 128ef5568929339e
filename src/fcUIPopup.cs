/*
 * Base popup component whose Show does nothing until a subclass overrides it.
 */
using UnityEngine;

public class fcUIPopup : MonoBehaviour
{
    //-------------------------------
    public virtual void Show(bool bShow)
    {

    }
}
