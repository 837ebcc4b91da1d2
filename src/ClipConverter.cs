using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;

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
        /// Values are ActualWidth and ActualHeight; Top gives the upper half and Bottom the lower
        /// half, as Geometry.GetGeometry does for an element.
        /// </summary>
        public object? Convert(object[] values, Type targetType, object? parameter, CultureInfo culture)
        {
            double width = (double)values[0], height = (double)values[1];
            if (Position == ClipConverterPosition.Top)
                return new RectangleGeometry(new Rect(0, 0, width, height / 2));
            else
                return new RectangleGeometry(new Rect(0, height / 2, width, height / 2));
        }

        public object[] ConvertBack(object? value, Type[] targetTypes, object? parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public override object? ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
