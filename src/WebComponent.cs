/*
 * Sends a packet's request with Unity's WWW inside a coroutine and routes the parsed JSON reply
 * back to the packet. GET parameters go in the query string, while other methods send them as a
 * JSON body. Methods other than GET and POST are tunneled through a path suffix plus an
 * original_action field. A reply with data is passed to Deserialize, and a reply with error
 * becomes packet.Error; both then call OnResponded, while transport failures and unrecognized
 * replies go to OnExceptionOccurred.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WebComponent : MonoBehaviour
{
    public IEnumerator request(WebApiPacket packet)
    {
        Dictionary<string, string> headers = new Dictionary<string, string>();
        byte[] body = null;
		string path = packet.RequestUri;
		if (packet.Method != WebApiPacket.MethodType.GET) {
			if(packet.Method != WebApiPacket.MethodType.POST)
			{
				// For DELETE with URI .../items the path becomes .../items/action/DELETE, and the
				// non-null body makes WWW send a POST; Add throws if original_action is already
				// present, so the same packet cannot be sent this way twice.
				path += ("/action/" + packet.Method);
				packet.Parameters.Add("original_action", packet.Method.ToString());
			}
			string json = MiniJSON.Json.Serialize(packet.Parameters);
			body = System.Text.Encoding.UTF8.GetBytes(json);
			headers.Add("Content-Type", "application/json");
		}
		else if (!string.IsNullOrEmpty(packet.QueryString))
		{
			path += ('?' + packet.QueryString);
		}
		
		if (packet.Authorized) {
			headers.Add("Authorization", packet.CreateAuthorizeParameter());
		}
		
        WWW www = new WWW(path, body, headers);

        yield return www;

        string error = www.error;
        string response = www.text;

        if (!string.IsNullOrEmpty(error))
        {
            packet.OnExceptionOccurred("exception occurred in the request.");
            yield break;
        }

        if (!string.IsNullOrEmpty(response))
        {
			// The reply must be a JSON object, because the cast throws otherwise.
			Dictionary<string, object> root = (Dictionary<string, object>)MiniJSON.Json.Deserialize(response);
            bool exception = false;
            object dataObject;
            if (root.TryGetValue("data", out dataObject))
            {
                Dictionary<string, object> data = dataObject as Dictionary<string, object>;
                if (data != null)
                {
                    packet.Deserialize(data);
                    packet.OnResponded();
                }
                else
                {
                    List<object> dataArray = dataObject as List<object>;
                    if (dataArray != null)
                    {
                        packet.Deserialize(dataArray);
                        packet.OnResponded();
                    }
                    else
                    {
						exception = true;
                    }
                }
            }
            else
            {
				object errorObject = null;
                if (root.TryGetValue("error", out errorObject))
                {
                    Dictionary<string, object> errorInfo = errorObject as Dictionary<string, object>;
                    if (errorInfo != null)
                    {
                        sbyte code = 0;
                        object codeObject;
                        if (errorInfo.TryGetValue("code", out codeObject))
                        {
							// Convert.ToSByte throws for values outside -128 to 127; a missing
							// code, subcode or message defaults to 0, 0 or empty.
							code = Convert.ToSByte(codeObject);
						}
                        sbyte subcode = 0;
                        object subcodeObject = null;
                        if (errorInfo.TryGetValue("subcode", out subcodeObject))
                        {
							subcode = Convert.ToSByte(subcodeObject);
						}
						string message = string.Empty;
                        object messageObject = null;
                        if (errorInfo.TryGetValue("message", out messageObject))
                        {
							message = Convert.ToString(messageObject);
						}
						packet.Error = new WebApiPacket.ErrorProperty(code, subcode, message);
                        packet.OnResponded();
                    }
                    else
                    {
                        exception = true;
                    }
                }
                else
                {
                    exception = true;
                }
            }
            if (exception)
            {
                // Neither data nor a usable error object was found, so the status header is
                // reported instead.
                packet.OnExceptionOccurred("response code :" + www.responseHeaders["STATUS"]);
            }
        }
        else
        {
            // An empty body counts as a successful reply with nothing to deserialize.
            packet.OnResponded();
        }
    }

    public void Request(WebApiPacket packet, bool show_loading)
    {
        // Stored on the packet so that OnResponded or OnExceptionOccurred hides the indicator
        // shown here.
        packet._show_loading = show_loading;
        if (show_loading)
        {
            fcSingleton<fcUIManager>.Instance.p_loading.Show(true, false, 10.0f);
        }
        StartCoroutine(request(packet));
    }
}
