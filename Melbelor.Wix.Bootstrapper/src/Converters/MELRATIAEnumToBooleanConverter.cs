using System;
using System.Globalization;
using System.Windows.Data;

namespace Melbelor.Wix.Bootstrapper.Converters
{
    /// <summary>
    /// Binds a radio button to one value of an enum: the ConverterParameter names that value, e.g.
    /// "Custom" for SetupMode.
    /// </summary>
    public class MELRATIAEnumToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && value.ToString() == parameter as string;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only the button being checked writes back; the one being cleared changes nothing.
            return true.Equals(value) ? Enum.Parse(targetType, parameter as string) : Binding.DoNothing;
        }
    }
}
