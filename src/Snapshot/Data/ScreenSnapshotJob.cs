/*
 * Describes a snapshot job for a screen: its id, user name, connection, culture, capsule path,
 * screen id, target width and height, and a task list that starts empty.
 */
using System;
using System.Collections.Generic;

namespace Board.Reporting.Snapshot.Data
{
    public class ScreenSnapshotJob : ISnapshotJob
    {
        public Guid Id { get; set; }
        public string Username { get; set; }
        public string ConnectionId { get; set; }
        public string Culture { get; set; }
        public string CapsulePath { get; set; }
        public Guid ScreenId { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public List<SnapshotTask> Tasks { get; set; }

        public ScreenSnapshotJob()
        {
            Tasks = new List<SnapshotTask>();
        }
    }
}
