/*
 * Sets the UILabel on this object to the fcGameText entry for _text_hash_string at Start and on
 * each ResetUILabel call, leaving objects without a UILabel alone.
 */
using UnityEngine;

public class fcUISetGameText : MonoBehaviour
{
    #region Variable

    public string _text_hash_string = string.Empty;

    #endregion

    #region Function : Common Func.

    // Use this for initialization
    void Start()
    {
        ResetUILabel();
    }

    public void ResetUILabel()
    {
        UILabel mLabel = gameObject.GetComponent<UILabel>();
        if (mLabel != null)
        {
            mLabel.text = fcGameText.Instance.GetText(_text_hash_string, true);
        }
    }

    #endregion
}
