/*
 * One technical support article entry: ids for itself and its type, an index, a title, a count, a
 * date, a hot flag and foreground text.
 */
namespace DordaTia.CodeAssistant.Shared.Models.TechnicalSupport
{
    public class TechItemDto
    {
        public int Id { get; set; }

        public int TypeId { get; set; }

        public int Index { get; set; }

        public string Title { get; set; }

        public int Count { get; set; }

        public string Date { get; set; }

        public bool IsHot { get; set; }

        public string Foreground { get; set; }
    }
}
