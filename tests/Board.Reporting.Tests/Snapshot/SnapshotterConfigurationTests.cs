/*
 * Checks how SnapshotterConfigurationSection turns a config file's key/value pairs into a
 * SnapshotterConfiguration. Convert writes a complete config file that declares the section and
 * opens it with ConfigurationManager.OpenMappedExeConfiguration. It then hands the file's own path
 * to the section's Convert, so relative paths in the values resolve against the config folder. The
 * tests cover every key set, missing or bad values falling back to defaults, and remote debugging
 * changing other settings.
 */
using System;
using System.Configuration;
using System.IO;
using Board.Reporting.Snapshot.Config;
using Xunit;

namespace Board.Reporting.Tests.Snapshot
{
    public class SnapshotterConfigurationTests : TempFolderTests
    {
        private string Folder => PathOf("config");

        private SnapshotterConfiguration Convert(string keys)
        {
            // The config folder is created only here; relative values such as 'work' later resolve
            // beneath it.
            Directory.CreateDirectory(Folder);
            var path = Path.Combine(Folder, "snapshotter.config");
            File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><configSections>"
                + "<section name=\"snapshotter\" type=\"Board.Reporting.Snapshot.Config.SnapshotterConfigurationSection, Board.Reporting\" />"
                + "</configSections><snapshotter>" + keys + "</snapshotter></configuration>");
            var configuration = ConfigurationManager.OpenMappedExeConfiguration(
                new ExeConfigurationFileMap { ExeConfigFilename = path }, ConfigurationUserLevel.None);
            // The path argument serves as the base for relative folder and log paths in the
            // result.
            return ((SnapshotterConfigurationSection) configuration.GetSection("snapshotter")).Convert(path);
        }

        [Fact]
        public void Convert_ReadsEveryKey()
        {
            // An absolute log path, which is expected back unchanged while its folder is created.
            var logPath = PathOf(Path.Combine("logs", "s.log"));
            var result = Convert("<add key=\"host\" value=\"https://snap:9000/\" />"
                + "<add key=\"applicationUrl\" value=\"http://board/app\" />"
                + "<add key=\"minPoolSize\" value=\"2\" /><add key=\"maxPoolSize\" value=\"8\" />"
                + "<add key=\"workingFolderPath\" value=\"work\" />"
                + "<add key=\"logLevel\" value=\"debug\" />"
                + "<add key=\"logPath\" value=\"" + logPath + "\" />"
                + "<add key=\"cefLogPath\" value=\"cef/cef.log\" />"
                + "<add key=\"operationTimeout\" value=\"00:02:30\" />"
                + "<add key=\"renderingRefreshMilliseconds\" value=\"100\" />"
                + "<add key=\"frameRate\" value=\"30\" />"
                + "<add key=\"diagnosticMode\" value=\"true\" />"
                + "<add key=\"cefRemoteDebuggingPort\" value=\"9222\" />");

            Assert.Equal("https://snap:9000/", result.Host);
            // A trailing slash is appended to applicationUrl when it is missing.
            Assert.Equal("http://board/app/", result.ApplicationUrl);
            Assert.Equal(2, result.MinPoolSize);
            Assert.Equal(8, result.MaxPoolSize);
            // The relative 'work' resolves against the config folder, and the folder is created
            // during conversion.
            Assert.Equal(Path.Combine(Folder, "work"), result.WorkingFolderPath);
            Assert.True(Directory.Exists(result.WorkingFolderPath));
            // 'debug' maps to LoggerLevel.Debug, so level names are matched regardless of case.
            Assert.Equal(LoggerLevel.Debug, result.LogLevel);
            Assert.Equal(logPath, result.LogPath);
            Assert.True(Directory.Exists(Path.GetDirectoryName(logPath)));
            Assert.Equal(Path.Combine(Folder, "cef", "cef.log"), result.CefLogPath);
            Assert.True(Directory.Exists(Path.Combine(Folder, "cef")));
            // '00:02:30' parses as a TimeSpan of 2 minutes 30 seconds, which is 150 seconds.
            Assert.Equal(TimeSpan.FromSeconds(150), result.OperationTimeout);
            Assert.Equal(100, result.RenderingRefreshMilliseconds);
            Assert.Equal(30, result.FrameRate);
            Assert.True(result.DiagnosticMode);
            Assert.Equal(9222, result.CefRemoteDebuggingPort);
        }

        [Fact]
        public void Convert_MissingOrUnparsableValues_FallBackToDefaults()
        {
            var result = Convert("<add key=\"host\" value=\"ftp://snap/\" />"
                + "<add key=\"minPoolSize\" value=\"many\" />"
                + "<add key=\"logLevel\" value=\"Loud\" />"
                + "<add key=\"operationTimeout\" value=\"soon\" />"
                + "<add key=\"diagnosticMode\" value=\"maybe\" />"
                + "<add key=\"cefRemoteDebuggingPort\" value=\"port\" />");

            // An ftp host is rejected like an unparsable value, and the default host is used.
            Assert.Equal("http://localhost:8011/", result.Host);
            Assert.Equal("http://localhost/", result.ApplicationUrl);
            Assert.Equal(1, result.MinPoolSize);
            Assert.Equal(5, result.MaxPoolSize);
            // The default folders sit beside the config folder, one level up; the working folder
            // keeps a trailing separator.
            Assert.Equal(Path.GetFullPath(Path.Combine(Folder, "..", "reporting")) + Path.DirectorySeparatorChar, result.WorkingFolderPath);
            Assert.True(Directory.Exists(result.WorkingFolderPath));
            Assert.Equal(LoggerLevel.Error, result.LogLevel);
            Assert.Equal(Path.GetFullPath(Path.Combine(Folder, "..", "log", "Snapshotter", "cef.log")), result.CefLogPath);
            Assert.Equal(TimeSpan.FromMinutes(5), result.OperationTimeout);
            Assert.Equal(300, result.RenderingRefreshMilliseconds);
            Assert.Equal(24, result.FrameRate);
            Assert.False(result.DiagnosticMode);
            // 'port' does not parse, so the port stays 0, which leaves the 5-minute timeout and
            // diagnostic mode off above.
            Assert.Equal(0, result.CefRemoteDebuggingPort);
        }

        [Fact]
        public void Convert_RemoteDebugging_RaisesTimeoutAndTurnsOnDiagnosticMode()
        {
            // Only the port is set; the 30-minute timeout and diagnostic mode both follow from it
            // alone.
            var result = Convert("<add key=\"cefRemoteDebuggingPort\" value=\"9222\" />");

            Assert.Equal(TimeSpan.FromMinutes(30), result.OperationTimeout);
            Assert.True(result.DiagnosticMode);
        }
    }
}
