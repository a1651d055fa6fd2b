/*
 * One release note: version, date and content text, plus a flag marking it as new.
 */
namespace DordaTia.CodeAssistant.Shared.Models.HistoryVersion
{
    public class HistoryVersionItemDto
    {
        public string Version { get; set; }

        public string Date { get; set; }

        public string Content { get; set; }

        public bool IsNew { get; set; }
    }
}
