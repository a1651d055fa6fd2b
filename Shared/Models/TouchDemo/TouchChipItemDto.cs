/*
 * A touch chip demo entry: chip name, title, defined text and load path.
 */
namespace DordaTia.CodeAssistant.Shared.Models.TouchDemo
{
    public class TouchChipItemDto
    {
        public string ChipName { get; set; }

        public string Title { get; set; }

        public string Defined { get; set; }

        public string LoadPath { get; set; }
    }
}
