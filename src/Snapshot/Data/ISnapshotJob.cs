/*
 * Describes one snapshot request: the requesting user and connection, the culture and capsule path
 * to use, the target screen with its width and height, and the list of tasks to run.
 */
#region Using Directives

using System;
using System.Collections.Generic;

#endregion

namespace Board.Reporting.Snapshot.Data
{
    public interface ISnapshotJob
    {
		Guid Id { get; set; }
        string Username { get; set; }
        string ConnectionId { get; set; }

        string Culture { get; set; }
        string CapsulePath { get; set; }
        
        Guid ScreenId { get; set; }

        int Width { get; set; }
        int Height { get; set; }
        
        List<SnapshotTask> Tasks { get; set; }
    }
}
