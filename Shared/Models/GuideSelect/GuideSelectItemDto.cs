/*
 * One row of the chip selection table, with every spec column held as text. Rows come from the
 * server as JSON or from offline XML attributes whose names match these properties, and Series is
 * the value the per-series filters compare.
 */
using System.ComponentModel;

namespace DordaTia.CodeAssistant.Shared.Models.GuideSelect
{
    /// <summary>
    /// 选型表的一行；DataSheetLink 在行显示后才填入，所以发出变更通知
    /// </summary>
    public class GuideSelectItemDto : INotifyPropertyChanged
    {
        private string dataSheetLink;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Series { get; set; }

        public string ChipName { get; set; }

        public string FPPA { get; set; }

        public string ADC { get; set; }

        public string IO { get; set; }

        public string ROM { get; set; }

        public string RAM { get; set; }

        public string LCD { get; set; }

        public string PWM { get; set; }

        public string EEPROM { get; set; }

        public string Special { get; set; }

        public string DataSheetLink
        {
            get => dataSheetLink;
            set
            {
                dataSheetLink = value;
                // Fires on each set, even when the value is unchanged; with no handlers the call
                // does nothing.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DataSheetLink)));
            }
        }
    }
}
