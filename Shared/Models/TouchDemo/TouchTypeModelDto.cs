/*
 * Specification of one touch chip model, with every column kept as a string, from name and FPPA
 * through key, memory and PWM to special and other notes.
 */
namespace DordaTia.CodeAssistant.Shared.Models.TouchDemo
{
    public class TouchTypeModelDto
    {
        public string Name { get; set; }

        public string FPPA { get; set; }

        public string Key { get; set; }

        public string IO { get; set; }

        public string ROM { get; set; }

        public string RAM { get; set; }

        public string PWM { get; set; }

        public string Special { get; set; }

        public string Other { get; set; }
    }
}
