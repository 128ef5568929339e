// Stand-in for the game's servers as a whole: packs the download files and starts the HTTP and TCP servers on this machine.
using System;
using StandIn;

namespace GameServer
{
    public static class StandIn
    {
        static HttpServer _http;

        public static string Host { get { return StandinSettings.Host; } }
        public static int Port { get { return StandinSettings.Port; } }
        public static string AppVersion { get { return StandinSettings.AppVersion; } }

        // Every address handed out to the client: http://HOST:PORT (no trailing slash).
        public static string HttpBase { get { return StandinSettings.HttpBase; } }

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
