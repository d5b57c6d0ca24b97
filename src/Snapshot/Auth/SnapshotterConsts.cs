/*
 * Fixed client id and secret constants for the snapshotter.
 */
namespace Board.Reporting.Snapshot.Auth
{
    public class SnapshotterConsts
    {
        public const string ClientId = "board.externalTools.snapshotter";
        public const string ClientSecret = "<CLIENT_SECRET>";
    }
}
