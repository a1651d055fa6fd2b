/*
 * A news entry; Id is the key that single-news lookups match against.
 */
namespace DordaTia.CodeAssistant.Shared.Models.HomePage
{
    public class HomeNewsItemDto
    {
        public int Id { get; set; }

        public string Title { get; set; }

        public string Date { get; set; }

        public string Content { get; set; }
    }
}
