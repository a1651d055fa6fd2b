/*
 * A plain pair of an integer value and its result text.
 */
namespace DordaTia.CodeAssistant.Models
{
    public class Config
    {
        public int Value { get; set; }
        public string Result { get; set; }
    }
}
