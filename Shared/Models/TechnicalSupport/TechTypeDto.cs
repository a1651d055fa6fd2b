/*
 * A support article type: a numeric TypeId and its description text.
 */
namespace DordaTia.CodeAssistant.Shared.Models.TechnicalSupport
{
    public class TechTypeDto
    {
        public int TypeId { get; set; }

        public string Description { get; set; }
    }
}
