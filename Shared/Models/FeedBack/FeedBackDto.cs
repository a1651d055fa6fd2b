/*
 * Title and content of one feedback message, sent as JSON.
 */
namespace DordaTia.CodeAssistant.Shared.Models.FeedBack
{
    public class FeedBackDto
    {
        public string Title { get; set; }

        public string Content { get; set; }
    }
}
