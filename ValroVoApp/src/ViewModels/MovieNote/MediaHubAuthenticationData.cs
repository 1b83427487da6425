/*
 * Keeps one session's identifiers, seed key and expiry, and computes the session token once in the
 * constructor. All properties are read-only afterwards.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace ValroVo.App.ViewModels.MovieNote
{
    public sealed class MediaHubAuthenticationData
    {
        private const string securityKey = "<SECURITY_KEY_PLACEHOLDER>";
        public string SessionToken { get; private set; }
        public string SessionId { get; private set; }
        public string UserId { get; private set; }
        public string SeedKey { get; private set; }
        public DateTime Expired { get; private set; }

        public MediaHubAuthenticationData(string sessionId, string userId, string seedKey, DateTime expired)
        {
            SessionId = sessionId;
            UserId = userId;
            SeedKey = seedKey;
            Expired = expired;
            SessionToken = GetSessionToken();
        }

        /// <summary>
        /// The token is 'SessionId+UserId+' followed by the lowercase hex SHA-1 of the UTF-8 text
        /// 'SeedKey+securityKey', which is 40 characters for the 20-byte hash.
        /// </summary>
        private string GetSessionToken()
        {
            StringBuilder token = new StringBuilder();
            token.AppendFormat(@"{0}+{1}+", SessionId, UserId);
            SHA1 sha1 = SHA1.Create();
            string tokenValue = string.Format(@"{0}+{1}", SeedKey, securityKey);
            byte[] buffer = sha1.ComputeHash(Encoding.UTF8.GetBytes(tokenValue));
            sha1.Dispose();
            for (int i = 0; i < buffer.Length; i++)
            {
                // Adding 0x100 forces three hex digits, so dropping the first digit keeps any
                // leading zero: byte 0x0a gives 0x10a, then '10a', then '0a'.
                var x = 0x100 + (buffer[i] & 0xff);
                token.Append(x.ToString(@"x").Substring(1));
            }
            return token.ToString();
        }
    }
}
