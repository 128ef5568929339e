// Stand-in for the game's servers as a whole: packs the download files and starts the HTTP and TCP servers on this machine.
using StandIn;

namespace GameServer
{
    public static class StandIn
    {
        static HttpServer _http;

        // Packs assetsPath (the Assets folder), then starts every server; returns once they listen.
        public static void Start(string assetsPath)
        {
            Stop();
            CdnPack files = CdnPack.Build(assetsPath);
            _http = new HttpServer(StandinSettings.Host, StandinSettings.Port, files);
            _http.Start();
            TcpServers.Start(StandinSettings.Host, StandinSettings.Port);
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
