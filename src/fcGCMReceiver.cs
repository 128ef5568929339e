using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The push receiver object ("PushMessageReceiver"): the push plug-in sends its events here by
/// message; each is handed to the callback fcGCM set.
/// </summary>
public class fcGCMReceiver : MonoBehaviour
{
	public static Action<string> _onError;
	public static Action<Dictionary<string, object>> _onMessage;
	public static Action<string> _onRegistered;
	public static Action<string> _onUnregistered;
	public static Action<int> _onDeleteMessages;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void OnError(string error_id)
	{
		if (_onError != null)
			_onError(error_id);
	}

	/// <summary>
	/// The message comes as a JSON object.
	/// </summary>
	void OnMessage(string json)
	{
		if (_onMessage != null)
			_onMessage(MiniJSON.Json.Deserialize(json) as Dictionary<string, object>);
	}

	void OnRegistered(string registration_id)
	{
		if (_onRegistered != null)
			_onRegistered(registration_id);
	}

	void OnUnregistered(string registration_id)
	{
		if (_onUnregistered != null)
			_onUnregistered(registration_id);
	}

	void OnDeleteMessages(string total)
	{
		int count = 0;
		int.TryParse(total, out count);
		if (_onDeleteMessages != null)
			_onDeleteMessages(count);
	}
}
