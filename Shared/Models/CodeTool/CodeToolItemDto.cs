/*
 * One code tool entry: title, description, path, window and program text, all kept as strings.
 */
namespace DordaTia.CodeAssistant.Shared.Models.CodeTool
{
    public class CodeToolItemDto
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public string Path { get; set; }

        public string Window { get; set; }

        public string Program { get; set; }
    }
}
