// Stand-in for the auth server's own records: which provider account belongs to which game account, link codes,
// id/password accounts with their access tokens, and the credentials handed out at login.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class WebAuth
    {
        class LinkCode
        {
            public Account Account;
            public DateTime Expires;
        }

        // "provider:account id" → account
        readonly Dictionary<string, Account> _links = new Dictionary<string, Account>();
        readonly Dictionary<string, LinkCode> _codes = new Dictionary<string, LinkCode>();
        readonly Dictionary<int, Account> _credentials = new Dictionary<int, Account>();
        readonly Dictionary<string, string> _passwords = new Dictionary<string, string>();
        readonly Dictionary<string, string> _tokens = new Dictionary<string, string>();   // access token → user id
        readonly Random _random = new Random();

        static object Sync { get { return GameState.Instance.Sync; } }

        static string LinkKey(int provider, string accountId)
        {
            return provider + ":" + accountId;
        }

        // Login with a provider: the linked account, else the account named by the provider's id (the SDK token is the account name).
        public Account Login(int provider, string accountId)
        {
            lock (Sync)
            {
                Account account;
                if (!_links.TryGetValue(LinkKey(provider, accountId), out account))
                {
                    account = GameState.Instance.Account(accountId);
                    _links[LinkKey(provider, accountId)] = account;
                }
                _credentials[account.Credentials] = account;
                return account;
            }
        }

        // The account linked to a provider account, or null when that provider account never signed in.
        public Account Linked(int provider, string accountId)
        {
            lock (Sync)
            {
                Account account;
                return _links.TryGetValue(LinkKey(provider, accountId), out account) ? account : null;
            }
        }

        public void Link(int provider, string accountId, Account account)
        {
            lock (Sync)
                _links[LinkKey(provider, accountId)] = account;
        }

        // Drops the link when it belongs to this account; false when there is none.
        public bool Unlink(int provider, string accountId, Account account)
        {
            lock (Sync)
            {
                Account linked;
                if (!_links.TryGetValue(LinkKey(provider, accountId), out linked) || linked != account)
                    return false;
                _links.Remove(LinkKey(provider, accountId));
                return true;
            }
        }

        public Account ByCredentials(int credentials)
        {
            lock (Sync)
            {
                Account account;
                return _credentials.TryGetValue(credentials, out account) ? account : null;
            }
        }

        // An upper-case code (the client upper-cases what is typed) that names the account for some minutes.
        public string NewLinkCode(Account account, int minutes)
        {
            const string letters = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
            lock (Sync)
            {
                string code;
                do
                {
                    char[] c = new char[8];
                    for (int i = 0; i < c.Length; i++)
                        c[i] = letters[_random.Next(letters.Length)];
                    code = new string(c);
                } while (_codes.ContainsKey(code));
                _codes[code] = new LinkCode { Account = account, Expires = DateTime.UtcNow.AddMinutes(minutes) };
                return code;
            }
        }

        // The account of a valid code; the code is used up.
        public Account UseLinkCode(string code)
        {
            lock (Sync)
            {
                LinkCode link;
                if (code == null || !_codes.TryGetValue(code, out link))
                    return null;
                _codes.Remove(code);
                return link.Expires >= DateTime.UtcNow ? link.Account : null;
            }
        }

        // Id/password accounts (the oauth family).
        public bool Register(string userId, string password)
        {
            lock (Sync)
            {
                if (_passwords.ContainsKey(userId))
                    return false;
                _passwords[userId] = password;
                return true;
            }
        }

        public string NewToken(string userId, string password)
        {
            lock (Sync)
            {
                string stored;
                if (!_passwords.TryGetValue(userId, out stored) || stored != password)
                    return null;
                string token = Guid.NewGuid().ToString("N");
                _tokens[token] = userId;
                return token;
            }
        }

        public string UserOfToken(string token)
        {
            lock (Sync)
            {
                string user;
                return token != null && _tokens.TryGetValue(token, out user) ? user : null;
            }
        }

        public void Unregister(string userId)
        {
            lock (Sync)
            {
                _passwords.Remove(userId);
                List<string> drop = new List<string>();
                foreach (KeyValuePair<string, string> t in _tokens)
                {
                    if (t.Value == userId)
                        drop.Add(t.Key);
                }
                foreach (string t in drop)
                    _tokens.Remove(t);
            }
        }
    }
}
