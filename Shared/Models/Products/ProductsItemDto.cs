/*
 * One product page entry: an integer index plus name, image, title, date, summary and system and
 * CPU feature texts, all strings.
 */
namespace DordaTia.CodeAssistant.Shared.Models.Products
{
    public class ProductsItemDto
    {
        public int Index { get; set; }

        public string Name { get; set; }

        public string Image { get; set; }

        public string Title { get; set; }

        public string Date { get; set; }

        public string Summary { get; set; }

        public string SysFeature { get; set; }

        public string CpuFeature { get; set; }
    }
}
