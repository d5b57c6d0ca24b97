/*
 * Holds a client's access token with its type, its expiry value and the time it was issued.
 */
using System;

namespace Board.Reporting.Snapshot.Auth
{
    public class SnapshotterToken
    {
        public string ClientId { get; set; }
        public string AccessToken { get; set; }
        public long ExpiresIn { get; set; }
        public string TokenType { get; set; }
        public DateTime Issued { get; set; }
    }
}
