/*
 * A description paired with a date, both kept as text.
 */
namespace DordaTia.CodeAssistant.Shared.Models.FilesStore
{
    public class FilesStoreDto
    {
        public string Description { get; set; }

        public string Date { get; set; }
    }
}
