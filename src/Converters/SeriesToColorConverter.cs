/*
 * Maps a chip series name to a hex colour string for one-way bindings; unknown series, BLDC and
 * null all get the same red. ConvertBack always returns -1, so a two-way binding gives no series
 * back.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace DordaTia.CodeAssistant.Converters
{
    class SeriesToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // Comparisons use the value's ToString and are exact and case-sensitive, so "otp"
                // falls through to the default red.
                if (value.ToString() == "OTP")
                {
                    return "#87481f";
                }
                else if (value.ToString() == "MTP")
                {
                    return "#2A5CAA";
                }
                else if (value.ToString() == "EEPROM")
                {
                    return "#006665";
                }
                else if (value.ToString() == "CHARGER")
                {
                    return "#B937E9";
                }
                else if (value.ToString() == "BLDC")
                {
                    return "#ef4136";
                }
                else
                {
                    return "#ef4136";
                }
            }
            return "#ef4136";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return -1;
        }
    }
}
