/*
 * A chip name paired with its data sheet link and its English-language link.
 */
namespace DordaTia.CodeAssistant.Shared.Models.DataSheet
{
    public class DataSheetItemDto
    {
        public string ChipName { get; set; }

        public string DataSheetLink { get; set; }

        public string DataSheetLinkEn { get; set; }
    }
}
