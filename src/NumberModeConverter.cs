/*
 * Shows an element only when NumberMode is One, collapsing it for Two; ProvideValue returns the
 * instance so XAML can use it inline.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace ZenroLix.Palette
{
    /// <summary>
    /// Convert NumberMode to visibility need for last second numeric
    /// </summary>
    public class NumberModeConverter : MarkupExtension, IValueConverter
    {
        public override object? ProvideValue(IServiceProvider serviceProvider) => this;

        public object? Convert(object? value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value throws on the unboxing cast; any NumberMode other than One collapses.
            return ((NumberMode)value == NumberMode.One) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
