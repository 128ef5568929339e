//-------------------------------------------------
//	Debug
//-------------------------------------------------

using System;
using System.Diagnostics;
using UnityEngine;

public static class Debug
{
    /// <summary>
    /// Time of the previous Log call in seconds since startup; it starts at 0, so the first Log
    /// reports the time since the app began.
    /// </summary>
    private static float    _last_time = 0;


	public static bool isDebugBuild { get { return UnityEngine.Debug.isDebugBuild; } }

	#region -- 스페셜 디버그용 --
	/// <summary>
	/// 디버그용, 앞에 시간을 붙임 
	/// </summary>
	/// <returns></returns>
	static string GetTakeTime()
	{
		// Only the two Log overloads call this, so errors and warnings neither show the gap nor
		// move the mark forward.
		float take_time = Time.realtimeSinceStartup - _last_time;
		_last_time = Time.realtimeSinceStartup;

		// Gaps under half a second print plainly; e.g. logs at 10.00 and 10.30 give "(0.30sec) ",
		// while a 1.2 second gap gets the OutofTime tag.
		if(take_time < 0.5f)
			return "(" + take_time.ToString("F2") + "sec) ";
		return "<<<OutofTime>>>(" + take_time.ToString("F2") + "sec) ";
	}
	#endregion





	#region -- Assert --

	/// <summary>
	/// Every method here carries this attribute, so each call and its argument expressions are left
	/// out unless the calling code defines _USE_DEBUG_LOG_.
	/// </summary>
	[Conditional("_USE_DEBUG_LOG_")]
	public static void Log(object message)                                                                          {
	UnityEngine.Debug.Log( GetTakeTime() + message);}

	[Conditional("_USE_DEBUG_LOG_")]
	public static void Log(object message, UnityEngine.Object context)                                             {
	UnityEngine.Debug.Log(GetTakeTime() + message, context);}

	[Conditional("_USE_DEBUG_LOG_")]
	public static void LogError(object message)                                                                     {
	UnityEngine.Debug.LogError(message);}

	[Conditional("_USE_DEBUG_LOG_")]
	public static void LogError(object message, UnityEngine.Object context)                                        {
	UnityEngine.Debug.LogError(message, context);}

	[Conditional("_USE_DEBUG_LOG_")]
	public static void LogWarning(object message)                                                                   {
	// ToString is called on the message, so a null message throws here, while Log's string
	// concatenation turns null into an empty string.
	UnityEngine.Debug.LogWarning( message.ToString());}

	[Conditional("_USE_DEBUG_LOG_")]
	public static void LogWarning(object message, UnityEngine.Object context)                                      {
	UnityEngine.Debug.LogWarning(message.ToString(), context);}

	[Conditional("_USE_DEBUG_LOG_")]
	public static void LogException(Exception exception)                                                            {
	UnityEngine.Debug.LogException(exception);}

	[Conditional("_USE_DEBUG_LOG_")]
	public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0.0f, bool depthTest = true) {
	UnityEngine.Debug.DrawLine(start, end, color, duration, depthTest);}

	[Conditional("_USE_DEBUG_LOG_")]
	public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0.0f, bool depthTest = true) {
	UnityEngine.Debug.DrawRay(start, dir, color, duration, depthTest);}

	/// <summary>
	/// Throws a plain Exception with no message when the condition is false; with the symbol
	/// undefined the condition is not evaluated at all.
	/// </summary>
	[Conditional("_USE_DEBUG_LOG_")]
	public static void Assert(bool condition) {	if( !condition) { throw new Exception();}}
	#endregion
}
