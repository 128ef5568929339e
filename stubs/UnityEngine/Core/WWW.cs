// Stand-in for UnityEngine.WWW: real HTTP through HttpClient (file:// reads a local file); results are read on the main thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient s_http = new HttpClient();

        readonly string _url;
        volatile bool _done;
        byte[] _bytes;
        string _error;
        Dictionary<string, string> _responseHeaders = new Dictionary<string, string>();
        AssetBundle _bundle;
        Hash128? _cacheHash;

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            _url = url;
            Task.Run(() => Fetch(postData, headers));
        }

        WWW(string url, Hash128 hash, byte[] cached)
        {
            _url = url;
            _cacheHash = hash;
            if (cached != null)
            {
                _bytes = cached;
                _done = true;
            }
            else Task.Run(() => Fetch(null, null));
        }

        // The game's log server (the fixed address of WebApiValrelioLogPacket) resolves to the servers' stand-in's
        // HTTP port on this machine (STANDIN_HOST, STANDIN_PORT), as an entry of the device's hosts file would.
        static string OnThisMachine(string url)
        {
            UriBuilder uri = new UriBuilder(url);
            if (uri.Host != "api.game-log.example")
                return url;
            uri.Scheme = "http";
            uri.Host = StandIn.StandinSettings.Host;
            uri.Port = StandIn.StandinSettings.Port;
            return uri.Uri.AbsoluteUri;
        }

        async Task Fetch(byte[] postData, Dictionary<string, string> headers)
        {
            byte[] bytes = null;
            string error = null;
            Dictionary<string, string> responseHeaders = new Dictionary<string, string>();
            try
            {
                if (_url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    bytes = File.ReadAllBytes(new Uri(_url).LocalPath);
                }
                else
                {
                    HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, OnThisMachine(_url));
                    if (postData != null)
                    {
                        req.Content = new ByteArrayContent(postData);
                        req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                    }
                    if (headers != null)
                        foreach (KeyValuePair<string, string> h in headers)
                        {
                            if (req.Content != null && h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                            {
                                req.Content.Headers.Remove(h.Key);
                                req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                            }
                            else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                    using (HttpResponseMessage resp = await s_http.SendAsync(req))
                    {
                        bytes = await resp.Content.ReadAsByteArrayAsync();
                        responseHeaders["STATUS"] = "HTTP/" + resp.Version + " " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
                        foreach (KeyValuePair<string, IEnumerable<string>> h in resp.Headers)
                            responseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                        foreach (KeyValuePair<string, IEnumerable<string>> h in resp.Content.Headers)
                            responseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                        if ((int)resp.StatusCode >= 400) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            _bytes = bytes ?? new byte[0];
            _error = error;
            _responseHeaders = responseHeaders;
            if (error == null && _cacheHash != null) Caching.Store(_url, _cacheHash.Value, _bytes);
            _done = true;
        }

        public string url { get { return _url; } }
        public bool isDone { get { return _done; } }
        /// <summary>
        /// Only 0 before the end and 1 after it, unlike Unity, whose progress climbs through the
        /// values in between while the download runs.
        /// </summary>
        public float progress { get { return _done ? 1f : 0f; } }
        public string error { get { return _done ? _error : null; } }
        public byte[] bytes { get { return _done ? _bytes : new byte[0]; } }
        public Dictionary<string, string> responseHeaders { get { return _done ? _responseHeaders : new Dictionary<string, string>(); } }

        public string text
        {
            get
            {
                if (!_done || _bytes == null) return "";
                int skip = _bytes.Length >= 3 && _bytes[0] == 0xEF && _bytes[1] == 0xBB && _bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(_bytes, skip, _bytes.Length - skip);
            }
        }

        /// <summary>
        /// Always a placeholder texture named after the URL's file name; the downloaded bytes are
        /// never decoded, while Unity turns downloaded JPG or PNG data into the texture's pixels.
        /// </summary>
        public Texture2D texture
        {
            get
            {
                Texture2D t = (Texture2D)AssetSource.Placeholder(typeof(Texture2D));
                t.name = Path.GetFileNameWithoutExtension(_url);
                return t;
            }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (!_done || _error != null) return null;
                // The downloaded bytes are read as a zip archive, not as Unity's own asset bundle
                // format, and the bundle is built once and then reused.
                if (_bundle == null) _bundle = AssetBundle.FromZip(_bytes, Path.GetFileName(_url));
                return _bundle;
            }
        }

        /// <summary>
        /// Does nothing here, while Unity's Dispose stops a download that is still running and
        /// frees the request.
        /// </summary>
        public void Dispose() { }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }

        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s.Replace("+", " ")); }

        public static WWW LoadFromCacheOrDownload(string url, Hash128 hash)
        {
            return new WWW(url, hash, Caching.Get(url, hash));
        }
    }
}
