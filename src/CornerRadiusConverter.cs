using System.Windows;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Markup;

namespace ZenroLix.Palette
{
    /// <summary>
    /// Simple position setting for Corner Radius Converting
    /// </summary>
    public enum CornerRadiusConvertPosition
    {
        Top, Bottom
    }

    /// <summary>
    /// Convert corner radius for numeric couple by setting position Top or Bottom
    /// </summary>
    public class CornerRadiusConverter : MarkupExtension, IValueConverter
    {
        private CornerRadiusConvertPosition _Position = CornerRadiusConvertPosition.Top;

        /// <summary>
        /// Get or set conversion position : Top or Bottom
        /// </summary>
        public CornerRadiusConvertPosition Position
        {
            get { return _Position; }
            set { _Position = value; }
        }

        public object? Convert(object value, Type targetType, object? parameter, CultureInfo culture)
        {
            // Keep only the two corners on the chosen side. For example, (4,4,4,4) with Top gives
            // (4,4,0,0), and with Bottom gives (0,0,4,4).
            CornerRadius cornerRadius = (CornerRadius)value;
            if (Position == CornerRadiusConvertPosition.Top)
                return new CornerRadius(cornerRadius.TopLeft, cornerRadius.TopRight, 0, 0);
            else
                return new CornerRadius(0, 0, cornerRadius.BottomRight, cornerRadius.BottomLeft);
        }

        public object ConvertBack(object value, Type targetType, object? parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public override object? ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
