/*
 * Describes a slide snapshot job with the same fields as the screen job plus a presentation id and
 * a scenario id; Tasks starts as an empty list.
 */
using System;
using System.Collections.Generic;

namespace Board.Reporting.Snapshot.Data
{
    public class SlideSnapshotJob : ISnapshotJob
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
        public Guid PresentationId { get; set; }
        public Guid ScenarioId { get; set; }

        public SlideSnapshotJob()
        {
            Tasks = new List<SnapshotTask>();
        }
    }

    /// <summary>
    /// One unit of work within a job: a name, a disabled flag, a rectangle given by top, left,
    /// width and height, a screenshot flag, the id it was requested for, and a set of toolbox ids.
    /// </summary>
    public class SnapshotTask
    {
        public string Name { get; set; }
        public bool Disabled { get; set; }
        public int Top { get; set; }
        public int Left { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool IsScreenshot { get; set; }
        public Guid RequestedFor { get; set; }
        public Guid[] Toolboxes { get; set; }
    }
}
