/*
 * Adds request signing to a packet. Sign hashes the method, the full request URL and the
 * name-sorted, escaped parameters with HMAC-SHA512 under a constant key, then stores the Base64
 * result in Parameters as "signature". Sign must be called once, after every other parameter is
 * set: later additions are not covered, and a second call throws on the existing key.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
using System.Security.Cryptography;

public abstract class WebApiSignaturedPacket : WebApiPacket
{
    private const string _secretKey = "<SECRET_KEY>";
    
    protected WebApiSignaturedPacket(MethodType method, string baseAddress, string path)
        : base(method, baseAddress, path)
    {
    }

    public void Sign()
    {
        // Copying into a SortedDictionary fixes the order by name, so the same parameters always
        // give the same message whatever their insertion order.
        SortedDictionary<string, object> orderedParameters = new SortedDictionary<string, object>(Parameters);

        string_Expension.Reset(_string_builder);
        bool firstFlag = true;
        foreach (var pair in orderedParameters)
        {
            string escapedParamName = WWW.EscapeURL(pair.Key);
            string escapedParamValue = WWW.EscapeURL(pair.Value.ToString());
            if (!firstFlag)
            {
                _string_builder.Append('&');
            }
            else
            {
                firstFlag = false;
            }
            _string_builder.Append(escapedParamName);
            _string_builder.Append('=');
            _string_builder.Append(escapedParamValue);
        }

        // Escaping the joined list again encodes its own '&' and '=' so they stay apart from the
        // message separators.
        string escapedParametersString = WWW.EscapeURL(_string_builder.ToString());
		
		
		
        // The full base plus path is signed, not just the path. RequestPath resets the shared
        // builder, so it is read before the key string is started.
        string escapedRequestPath = WWW.EscapeURL(RequestPath);

        // make key string
		string_Expension.Reset(_string_builder);
        _string_builder.Append(Method.ToString());
        _string_builder.Append('&');
        _string_builder.Append(escapedRequestPath);
        _string_builder.Append('&');
        _string_builder.Append(escapedParametersString);
        string s = _string_builder.ToString();

        // hmac
        byte[] keyBytes = Encoding.UTF8.GetBytes(_secretKey);

        using (HMACSHA512 hmac = new HMACSHA512(keyBytes))
        {
            byte[] msgBytes = Encoding.UTF8.GetBytes(s);
            byte[] hashed = hmac.ComputeHash(msgBytes);
			Parameters.Add("signature", Convert.ToBase64String(hashed));
        }
    }
	
}
