/*
 * Tracks whether one key is held. The flag is set on the key's press event and cleared on its
 * release event. Update must run every frame, because a press or release that happens between
 * calls is never seen and the flag stays stale.
 */
using UnityEngine;

public class fcKeyCheck
{
//private: ============================================================================================================
    KeyCode _keyValue;
    bool _bDownKey;

//public: =============================================================================================================
    public bool p_bIspress
    {
        get { return _bDownKey; }
    }

    public fcKeyCheck(KeyCode k)
    {
        _keyValue = k;
    }

    public void Update()
    {
        if (Input.GetKeyDown(_keyValue) == true)
            _bDownKey = true;

        if (Input.GetKeyUp(_keyValue) == true)
            _bDownKey = false;
    }
}
