/*
 * Builds a Base64 HMAC-SHA512 signature from an HTTP method, a request path and a set of named
 * parameters. AddParameter and RemoveParameter edit a name-sorted map. Create joins that map with
 * the method and path given at construction into one message and hashes it with the key. It
 * reflects the parameters present at each call.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class SignatureCreator
{
    private readonly string _method;

    private readonly string _requestPath;

    private readonly string _key;

    /// <summary>
    /// Sorted by name with the default string comparer, so Create joins parameters in a fixed order
    /// whatever the insertion order.
    /// </summary>
    private readonly SortedDictionary<string, object> _arrangedParameters = new SortedDictionary<string, object>();

    public SignatureCreator(string method, string requestPath, string key)
    {
        _method = method;
        _requestPath = requestPath;
        _key = key;
    }

    public int ParamterCount { get { return _arrangedParameters.Count; } }

    public object GetParameter(string name)
    {
        object parameter = null;
        _arrangedParameters.TryGetValue(name, out parameter);
        return parameter;
    }

    public bool AddParameter(string name, object parameter)
    {
        if (_arrangedParameters.ContainsKey(name))
        {
            return false;
        }
        _arrangedParameters.Add(name, parameter);
        return true;
    }

    public bool RemoveParameter(string name)
    {
        return _arrangedParameters.Remove(name);
    }

    public string Create()
    {
        // convert parameters
        StringBuilder paramBuilder = new StringBuilder();
        bool firstFlag = true;
        foreach (var pair in _arrangedParameters)
        {
            string escapedParamName = WWW.EscapeURL(pair.Key);
            // Every value must be non-null, because ToString is called on it.
            string escapedParamValue = WWW.EscapeURL(pair.Value.ToString());
            if (!firstFlag)
            {
                paramBuilder.Append('&');
            }
            else
            {
                firstFlag = false;
            }
            paramBuilder.Append(escapedParamName);
            paramBuilder.Append('=');
            paramBuilder.Append(escapedParamValue);
        }

        // The joined list is escaped again as a whole, so its own '&' and '=' are encoded and stay
        // apart from the message separators below.
        string escapedParametersString = WWW.EscapeURL(paramBuilder.ToString());

        // make key string
        StringBuilder keyBuilder = new StringBuilder();
        keyBuilder.Append(_method);
        keyBuilder.Append('&');
        string escapedRequestPath = WWW.EscapeURL(_requestPath);
        keyBuilder.Append(escapedRequestPath);
        keyBuilder.Append('&');
        keyBuilder.Append(escapedParametersString);
        // For GET, path /p and parameters b=2 and a=1, the message is GET, '&', escaped /p, '&',
        // then the escaped form of a=1&b=2.
        string s = keyBuilder.ToString();

        // hmac
        byte[] keyBytes = Encoding.UTF8.GetBytes(_key);

        using (HMACSHA512 hmac = new HMACSHA512(keyBytes))
        {
            byte[] msgBytes = Encoding.UTF8.GetBytes(s);
            byte[] hashed = hmac.ComputeHash(msgBytes);
            return Convert.ToBase64String(hashed);
        }
    }
}
