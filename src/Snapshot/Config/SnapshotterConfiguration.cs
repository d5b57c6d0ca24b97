/*
 * Resolved snapshotter settings: URLs, pool sizes, paths, logging, timeouts, rendering cadence and
 * debugging options. Instances built by the Convert extension already carry defaults for missing
 * keys, absolute paths, and URLs that end in a slash.
 */
using System;

namespace Board.Reporting.Snapshot.Config
{
    public class SnapshotterConfiguration
    {
        public string Host { get; set; }
        public string ApplicationUrl { get; set; }
        public int MinPoolSize { get; set; }
        public int MaxPoolSize { get; set; }
        public string WorkingFolderPath { get; set; }
        public LoggerLevel LogLevel { get; set; }
        public string LogPath { get; set; }
        public string CefLogPath { get; set; }
        public TimeSpan OperationTimeout { get; set; }
        public int RenderingRefreshMilliseconds { get; set; }
        public int FrameRate { get; set; }
        public bool DiagnosticMode { get; set; }
        public int CefRemoteDebuggingPort { get; set; }

        public SnapshotterConfiguration()
        {
        }
    }
}
