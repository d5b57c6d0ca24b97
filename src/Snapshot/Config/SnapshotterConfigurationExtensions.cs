/*
 * Turns a key/value configuration section into a SnapshotterConfiguration. Convert first settles
 * on a config file location, whose directory anchors all relative paths. It then reads each key
 * through a typed loader that falls back to a default when the key is missing or does not parse.
 * Every loader tolerates a null section, so a null section yields a configuration built from
 * defaults alone.
 */
using System;
using System.IO;

namespace Board.Reporting.Snapshot.Config
{
    public static class SnapshotterConfigurationExtensions
    {
        private const string SectionKeyHost = "host", SectionKeyApplicationUrl = "applicationUrl", SectionKeyMinPoolSize = "minPoolSize",
            SectionKeyMaxPoolSize = "maxPoolSize", SectionKeyWorkingFolderPath = "workingFolderPath", SectionKeyLogLevel = "logLevel", SectionKeyLogPath = "logPath",
            SectionKeyCefLogPath = "cefLogPath", SectionKeyOperationTimeout = "operationTimeout", SectionKeyRenderingRefreshMilliseconds = "renderingRefreshMilliseconds",
            SectionKeyFrameRate = "frameRate", SectionKeyDiagnosticMode = "diagnosticMode", SectionKeyCefRemoteDebuggingPort = "cefRemoteDebuggingPort";

        public static SnapshotterConfiguration Convert(this SnapshotterConfigurationSection section, string sourceFile = null)
        {
            // The source file is taken, in order, from the argument, from the file the section was
            // loaded from, or from snapshotter.config in the application base folder.
            if (string.IsNullOrEmpty(sourceFile))
                sourceFile = string.IsNullOrEmpty(section?.ElementInformation.Source)
                    ? Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "snapshotter.config")
                    : section.ElementInformation.Source;
            var directory = Path.GetDirectoryName(Path.GetFullPath(sourceFile));
            // A path with no directory part, such as a drive root, leaves nothing to resolve
            // relative paths against, so conversion stops with an exception.
            if (string.IsNullOrEmpty(directory))
                throw new Exception();
            var cefRemoteDebuggingPort = section.LoadInt(SectionKeyCefRemoteDebuggingPort, default(int));
            // A positive debugging port raises the timeout default from 5 to 30 minutes and turns
            // DiagnosticMode on by default; values present in the section still take precedence.
            var useRemoteDebugging = cefRemoteDebuggingPort > 0;
            return new SnapshotterConfiguration
            {
                Host = section.LoadUrl(SectionKeyHost, "http://localhost:8011/"),
                ApplicationUrl = section.LoadUrl(SectionKeyApplicationUrl, "http://localhost/"),
                MinPoolSize = section.LoadInt(SectionKeyMinPoolSize, 1),
                MaxPoolSize = section.LoadInt(SectionKeyMaxPoolSize, 5),
                WorkingFolderPath = section.LoadPath(SectionKeyWorkingFolderPath, directory, "..\\reporting\\", true),
                LogLevel = section.LoadEnum(SectionKeyLogLevel, LoggerLevel.Error),
                LogPath = section.LoadPath(SectionKeyLogPath, directory, "..\\log\\Snapshotter\\{Date}.log"),
                CefLogPath = section.LoadPath(SectionKeyCefLogPath, directory, "..\\log\\Snapshotter\\cef.log"),
                OperationTimeout =
                    section.LoadTimeSpan(SectionKeyOperationTimeout, useRemoteDebugging ? TimeSpan.FromMinutes(30) : TimeSpan.FromMinutes(5)),
                RenderingRefreshMilliseconds = section.LoadInt(SectionKeyRenderingRefreshMilliseconds, 300),
                FrameRate = section.LoadInt(SectionKeyFrameRate, 24),
                DiagnosticMode = section.LoadBool(SectionKeyDiagnosticMode, useRemoteDebugging),
                CefRemoteDebuggingPort = cefRemoteDebuggingPort
            };
        }

        /// <summary>
        /// Relative values, the default included, are resolved against the config file's directory,
        /// so with the config in C:\app\bin the value ..\reporting\ becomes C:\app\reporting\. A
        /// missing folder is created: the value itself when directory is true, otherwise the file's
        /// parent folder.
        /// </summary>
        private static string LoadPath(this SnapshotterConfigurationSection section, string key, string sourceDirectory,
            string defaultValue, bool directory = false)
        {
            var value = section?.Configurations[key]?.Value;
            if (string.IsNullOrEmpty(value))
                value = defaultValue;
            if (!Path.IsPathRooted(value))
                value = Path.GetFullPath(Path.Combine(sourceDirectory, value));
            var directoryName = directory ? value : Path.GetDirectoryName(value);
            if (!string.IsNullOrEmpty(directoryName) && !Directory.Exists(directoryName))
                Directory.CreateDirectory(directoryName);
            return value;
        }

        /// <summary>
        /// Parsing ignores case, so "error" and "Error" both match; a missing key parses as an
        /// empty string, which fails and returns the default.
        /// </summary>
        private static T LoadEnum<T>(this SnapshotterConfigurationSection section, string key, T defaultValue) where T : struct
        {
            if (!Enum.TryParse((section?.Configurations[key]?.Value ?? string.Empty), true, out T value))
                return defaultValue;
            return value;
        }

        /// <summary>
        /// Parses with the current culture; any text that is not an integer, an empty one included,
        /// returns the default.
        /// </summary>
        private static int LoadInt(this SnapshotterConfigurationSection section, string key, int defaultValue)
        {
            if (!int.TryParse(section?.Configurations[key]?.Value ?? string.Empty, out var value))
                return defaultValue;
            return value;
        }

        private static bool LoadBool(this SnapshotterConfigurationSection section, string key, bool defaultValue)
        {
            if (!bool.TryParse(section?.Configurations[key]?.Value ?? string.Empty, out var value))
                return defaultValue;
            return value;
        }

        /// <summary>
        /// Accepts TimeSpan text such as "00:10:00" for ten minutes; anything else returns the
        /// default.
        /// </summary>
        private static TimeSpan LoadTimeSpan(this SnapshotterConfigurationSection section, string key, TimeSpan defaultValue)
        {
            if (!TimeSpan.TryParse(section?.Configurations[key]?.Value ?? string.Empty, out var value))
                return defaultValue;
            return value;
        }

        /// <summary>
        /// Keeps only absolute http or https URLs and uses the default otherwise. Either way a
        /// trailing slash is appended when missing, so callers can append relative paths directly.
        /// </summary>
        private static string LoadUrl(this SnapshotterConfigurationSection section, string key, string defaultValue)
        {
            var value = section?.Configurations[key]?.Value ?? string.Empty;
            var result = string.IsNullOrEmpty(value) || !Uri.TryCreate(value, UriKind.Absolute, out var uri)
                          || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
                ? defaultValue
                : value;
            if (!result.EndsWith("/"))
                result = $"{result}/";
            return result;
        }
    }
}
