/*
 * Maps a bool to Visibility; returning itself from ProvideValue lets XAML use it inline as a
 * converter.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace ZenroLix.Palette
{
    /// <summary>
    /// Convert bool to visibility
    /// </summary>
    public class BoolToVisibility : MarkupExtension, IValueConverter
    {
        public override object? ProvideValue(IServiceProvider serviceProvider) => this;

        /// <summary>
        /// False yields Collapsed, not Hidden, so no layout space is kept; null fails the cast.
        /// </summary>
        public object? Convert(object? value, Type targetType, object parameter, CultureInfo culture) => ((bool)value) ? Visibility.Visible : Visibility.Collapsed;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }
}
