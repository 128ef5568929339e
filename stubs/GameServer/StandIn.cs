// Stand-in for the game's servers as a whole: packs the download files and starts the HTTP and TCP servers on this machine.
using System;

namespace GameServer
{
    public static class StandIn
    {
        static HttpServer _http;

        public static string Host { get { return Setting("STANDIN_HOST", "127.0.0.1"); } }
        public static int Port { get { return int.Parse(Setting("STANDIN_PORT", "18100")); } }
        public static string AppVersion { get { return Setting("STANDIN_APP_VERSION", "1.0.0"); } }

        // Every address handed out to the client: http://HOST:PORT (no trailing slash).
        public static string HttpBase { get { return "http://" + Host + ":" + Port; } }

        static string Setting(string name, string fallback)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        // Packs assetsPath (the Assets folder), then starts every server; returns once they listen.
        public static void Start(string assetsPath)
        {
            Stop();
            CdnPack files = CdnPack.Build(assetsPath);
            _http = new HttpServer(Host, Port, files);
            _http.Start();
            TcpServers.Start(Host, Port);
        }

        public static void Stop()
        {
            TcpServers.Stop();
            if (_http != null)
            {
                _http.Stop();
                _http = null;
            }
        }
    }
}
