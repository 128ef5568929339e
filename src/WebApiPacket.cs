/*
 * Base class for one web request. It holds the HTTP method, base address, path and parameter map,
 * builds the query string and URL from them, and reports the outcome through the Responded and
 * ExceptionOccurred events. WebComponent reads these members to send the request; it sets Error
 * and calls Deserialize before OnResponded, or calls OnExceptionOccurred on failure. Both
 * callbacks first hide the loading indicator if this request showed one. Static helpers convert
 * between strings, Base64 and URL-safe Base64.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;

public abstract class WebApiPacket
{
    /// <summary>
    /// Shared scratch buffer: QueryString, RequestPath and the signing code in subclasses each
    /// reset it before use, so one of them must finish before another begins.
    /// </summary>
    protected StringBuilder _string_builder;

    public bool _show_loading { get; set; }

    protected WebApiPacket(MethodType method, string baseAddress, string path)
    {
		Authorized = false;
        Method = method;
        BaseAddress = baseAddress;
        Path = path;
        Parameters = new Dictionary<string, object>();
        _string_builder = new StringBuilder();        
    }

    public enum MethodType
    {
        GET,
        PUT,
        POST,
        DELETE,
        HEAD,
        OPTIONS,
        TRACE
    }

	public bool Authorized { get; protected set; }
    public MethodType Method { get; private set; }

    public string BaseAddress { get; private set; }
    public string Path { get; protected set; }

    /// <summary>
    /// Keys are appended as they are and only values are URL-escaped; pairs follow the Dictionary's
    /// enumeration order, and an empty map gives an empty string.
    /// </summary>
    public string QueryString
    {
        get
        {
            string_Expension.Reset(_string_builder);
            bool firstFlag = true;
            foreach (var pair in Parameters)
            {
                if (!firstFlag)
                {
                    _string_builder.Append('&');
                }
                else
                {
                    firstFlag = false;
                }
                _string_builder.Append(pair.Key);
                _string_builder.Append('=');
                _string_builder.Append(WWW.EscapeURL(pair.Value.ToString()));
            }
            return _string_builder.ToString();
        }
    }

    public string RequestPath
    {
        get
        {
            string_Expension.Reset(_string_builder);
			_string_builder.Append(BaseAddress);
			_string_builder.Append(Path);
            return _string_builder.ToString();
        }
    }

	/// <summary>
	/// Holds only the base address plus the path; WebComponent appends the query string for GET
	/// requests.
	/// </summary>
	public string RequestUri {
		get {
			return RequestPath;
		}
	}
	
	public Dictionary<string, object> Parameters { get; private set; }

    public event Action<bool> Responded;
    public event Action<string> ExceptionOccurred;

	public ErrorProperty Error {get; set;}
	public class ErrorProperty {
		public ErrorProperty(sbyte code, sbyte subcode, string message) {
			Code = code;
			Subcode = subcode;
			Message = message;
		}
		
		public sbyte Code{get; private set;}
		public sbyte Subcode{get; private set;}
		public string Message{get; private set;}
	}

    /// <summary>
    /// Responded gets true only when no Error was set, so an error reply still arrives here but
    /// reports false; clearing _show_loading stops the indicator from being hidden twice.
    /// </summary>
    public void OnResponded()
    {
        if (_show_loading)
        {
            fcSingleton<fcUIManager>.Instance.p_loading.Show(false, false);
            _show_loading = false;
        }

        if (Responded != null)
        {
			Responded(null == Error);
        }
    }

    public void OnExceptionOccurred(string exception)
    {
        if (_show_loading)
        {
            fcSingleton<fcUIManager>.Instance.p_loading.Show(false, false);
            _show_loading = false;
        }

        if (ExceptionOccurred != null)
        {
            ExceptionOccurred(exception);
        }
    }

    public virtual void Deserialize(Dictionary<string, object> data)
    {
    }

    public virtual void Deserialize(List<object> data)
    {
    }

    /// <summary>
    /// WebComponent calls this only when Authorized is true, so a subclass that sets Authorized
    /// must override it.
    /// </summary>
    public virtual string CreateAuthorizeParameter()
    {
        throw new NotSupportedException("CreateAuthorizeParameter");
    }

    protected static string EncodeString(string rawString)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(rawString));
    }

    protected static string DecodeString(string encodedString)
    {
        return new string(Encoding.UTF8.GetChars(Convert.FromBase64String(encodedString)));
    }

    public static string Base64UrlEncode(byte[] bytes) {
        var encoded = Convert.ToBase64String(bytes);
        // Remove any trailing '='s
        encoded = encoded.Split('=')[0];
        // 62nd char of encoding is '-'
        encoded = encoded.Replace('+', '-');
        // 63rd char of encoding is '_'
        encoded = encoded.Replace('/', '_');
        return encoded;
    }
    public static byte[] Base64UrlDecode(string encoded) {
        var converted = encoded;
        // Part of the unmentioned "URL Safe" specification from JWT.
        converted = converted.Replace('-', '+');
        // Part of the unmentioned "URL Safe" specification from JWT.
        converted = converted.Replace('_', '/');
        // A remainder of 1 cannot come from Base64 and throws; a 6-character input has remainder 2
        // and gets '==' to reach 8.
        switch (converted.Length % 4) {
            case 0: break; // No pad chars in this case
            case 2: converted += "=="; break; // Two pad chars
            case 3: converted += "="; break; // One pad char
            default: throw new System.Exception("Illegal base64url string!");
        }
        return Convert.FromBase64String(converted); // Standard base64 decoder
    }
}
