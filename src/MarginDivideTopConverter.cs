using System.Windows;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Markup;

namespace ZenroLix.Palette
{
    /// <summary>
    /// Calculate margin only for top border.
    /// </summary>
    /// <remarks>This margin is used for events that make effect of animation</remarks>
    [ValueConversion(typeof(double), typeof(double))]
    public class MarginDivideTopConverter : MarkupExtension, IValueConverter
    {
        public override object? ProvideValue(IServiceProvider serviceProvider) => this;

        /// <summary>
        /// Initialize default value for powerful divid.
        /// </summary>
        public MarginDivideTopConverter()
        {

        }

        /// <summary>
        /// Initialize converter with divid value.
        /// </summary>
        /// <param name="divid">Value for division </param>
        public MarginDivideTopConverter(double divid)
        {
            Divid = divid;
        }

        /// <summary>
        /// Get or set initilizated value
        /// </summary>
        [ConstructorArgument("Divid")]
        public double Divid { get; set; } = 2.0;

        /// <summary>
        /// For example, 40 with Divid 2 gives Thickness(0,-20,0,0), which moves the element up by
        /// half the value.
        /// </summary>
        public object? Convert(object value, Type targetType, object? parameter, CultureInfo culture) => new Thickness(0, -((double)value) / Divid, 0, 0);

        public object ConvertBack(object value, Type targetType, object? parameter, CultureInfo culture) => throw new NotImplementedException();
    }
}
