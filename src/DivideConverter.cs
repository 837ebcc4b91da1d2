using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;

namespace ZenroLix.Palette
{
    /// <summary>
    /// Convert value by divid value.
    /// </summary>
    [ValueConversion(typeof(double), typeof(double))]
    public class DivideConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Initialize default value for powerful divid.
        /// </summary>
        public DivideConverter()
        {

        }

        /// <summary>
        /// Initialize converter with divid value.
        /// </summary>
        /// <param name="divid">Value for division </param>
        public DivideConverter(double divid)
        {
            // This overrides the default of 2.0 that the property initializer sets.
            Divid = divid;
        }

        /// <summary>
        /// Get or set initilizated value
        /// </summary>
        [ConstructorArgument("Divid")]
        public double Divid { get; set; } = 2.0;

        public override object? ProvideValue(IServiceProvider serviceProvider) => this;

        /// <summary>
        /// For example, 30.0 with the default Divid of 2 gives 15.0. A Divid of 0 gives Infinity or
        /// NaN, and a non-double value throws on the cast.
        /// </summary>
        public object? Convert(object value, Type targetType, object? parameter, CultureInfo culture) => ((double)value) / Divid;

        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotImplementedException();
    }
}
