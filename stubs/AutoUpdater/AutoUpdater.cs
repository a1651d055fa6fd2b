// Stand-in for AutoUpdater.NET (not served here): the update information types the program names, and
// DownloadUpdate, which downloads the update file to the temporary folder and starts it.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;

namespace AutoUpdaterDotNET
{
    public enum Mode
    {
        Normal,
        Forced,
        ForcedDownload
    }

    public class Mandatory
    {
        public bool Value { get; set; }

        public Mode UpdateMode { get; set; }

        public string MinimumVersion { get; set; }
    }

    public class CheckSum
    {
        public string Value { get; set; }

        public string HashingAlgorithm { get; set; }
    }

    public class UpdateInfoEventArgs : EventArgs
    {
        public string CurrentVersion { get; set; }

        public Version InstalledVersion { get; set; }

        public string ChangelogURL { get; set; }

        public string DownloadURL { get; set; }

        public Mandatory Mandatory { get; set; } = new Mandatory();

        public CheckSum CheckSum { get; set; }

        public Exception Error { get; set; }

        public bool IsUpdateAvailable { get; set; }
    }

    public class ParseUpdateInfoEventArgs : EventArgs
    {
        public ParseUpdateInfoEventArgs(string remoteData)
        {
            RemoteData = remoteData;
        }

        public string RemoteData { get; }

        public UpdateInfoEventArgs UpdateInfo { get; set; }
    }

    public static class AutoUpdater
    {
        /// <summary>Downloads the update and starts it; true when it was started.</summary>
        public static bool DownloadUpdate(UpdateInfoEventArgs args)
        {
            var uri = new Uri(args.DownloadURL);
            string file = Path.Combine(Path.GetTempPath(), Path.GetFileName(uri.LocalPath));
            using (var client = new WebClient())
                client.DownloadFile(uri, file);
            using (var process = Process.Start(new ProcessStartInfo(file) { UseShellExecute = true }))
                return process != null;
        }
    }
}
