using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows;
using System.Windows.Markup;

namespace ZenroLix.Palette
{
    /// <summary>
    /// Position used by ClipConverter
    /// </summary>
    public enum ClipConverterPosition
    {
        Top, Bottom
    }

    /// <summary>
    /// Convert ActualWidth , ActualHeight 
    /// </summary>
    /// <remarks>In real live is mix two converters GetGeometry and GetRecTranslate</remarks>
    public class ClipConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// Get or set position : Top or Bottom
        /// </summary>
        public ClipConverterPosition Position { get; set; } = ClipConverterPosition.Top;

        /// <summary>
        /// This always returns null, whatever the values or Position are.
        /// </summary>
        public object? Convert(object[] values, Type targetType, object? parameter, CultureInfo culture)
        {
            return null;
        }

        public object[] ConvertBack(object? value, Type[] targetTypes, object? parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public override object? ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
