/*
 * Visit count for one period, with its date kept as text.
 */
namespace DordaTia.CodeAssistant.Shared.Models.RequestCount
{
    public class RequestCountDto
    {
        public string Date { get; set; }

        public int Count { get; set; }
    }
}
