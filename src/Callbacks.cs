//=====================================================================
// class fcTable.
public delegate void CB_ChangeScene(fcE_UI_TYPE type);
/// <summary>
/// Callback with no parameters and no return value.
/// </summary>
public delegate void Callback();
/// <summary>
/// Callback that receives one fcE_MESSAGE_BOX_CONFIRM_TYPE value as eType.
/// </summary>
public delegate void Callback_1(fcE_MESSAGE_BOX_CONFIRM_TYPE eType);
/// <summary>
/// Callback that receives a single fcCharacter.
/// </summary>
public delegate void Callback_Character(fcCharacter character);
/// <summary>
/// Callback that receives one string key.
/// </summary>
public delegate void Callback_string(string key);
//=====================================================================

//=====================================================================
// class fcNetwork.
public delegate void DownCallback(fcDownInfo downInfo, bool bError);
//=====================================================================

//=====================================================================
// class fcpResource.
public delegate void LoadAsyncCallback(string strUpperName, UnityEngine.Object obj, object param);
/// <summary>
/// Gets strUpperName, an fcE_Preload_Type and the loaded UnityEngine.Object. Unlike
/// LoadAsyncCallback, it takes a load type instead of a free object param.
/// </summary>
public delegate void PreloadCallback(string strUpperName, fcE_Preload_Type eLoadType, UnityEngine.Object obj);
//=====================================================================
