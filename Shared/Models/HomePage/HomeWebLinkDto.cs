/*
 * A home page link tile: name, description, color, icon and target link, all as strings.
 */
namespace DordaTia.CodeAssistant.Shared.Models.HomePage
{
    public class HomeWebLinkDto
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string Color { get; set; }

        public string Icon { get; set; }

        public string Link { get; set; }
    }
}
