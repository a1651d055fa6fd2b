/*
 * Latest release info: version text, download links in two languages, and popup and force flags.
 */
namespace DordaTia.CodeAssistant.Shared.Models.LatestVersion
{
    public class LatestVersionDto
    {
        public string LatestVersion { get; set; }

        public string DownLoadUri { get; set; }

        public string DownLoadUriEn { get; set; }

        public bool IsPopup { get; set; }

        public bool IsForce { get; set; }
    }
}
