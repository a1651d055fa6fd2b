/*
 * A tool name with its sheet link and its English-language link.
 */
namespace DordaTia.CodeAssistant.Shared.Models.ToolSheet
{
    public class ToolSheetItemDto
    {
        public string Name { get; set; }

        public string ToolSheetLink { get; set; }

        public string ToolSheetLinkEn { get; set; }
    }
}
