// Stand-in helper: the one machine setting (STANDIN_HOST, STANDIN_PORT, STANDIN_ACCOUNT, STANDIN_APP_VERSION) that the stand-ins read.
using System;

namespace StandIn
{
    public static class StandinSettings
    {
        public static string Host { get { return Get("STANDIN_HOST", "127.0.0.1"); } }
        public static int Port { get { return int.Parse(Get("STANDIN_PORT", "18100")); } }
        public static string Account { get { return Get("STANDIN_ACCOUNT", "player1"); } }
        public static string AppVersion { get { return Get("STANDIN_APP_VERSION", "1.0.0"); } }

        // http://HOST:PORT without a trailing slash.
        public static string HttpBase { get { return "http://" + Host + ":" + Port; } }

        static string Get(string name, string fallback)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }
    }
}
