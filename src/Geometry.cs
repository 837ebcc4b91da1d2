using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace ZenroLix.Palette
{
    /// <summary>
    /// A pal geometry position
    /// </summary>
    public enum GeometryPosition
    {
        Top, Bottom
    }

    /// <summary>
    /// Our own Geometry Converter just with simplified parameters because populating geometry is a bit compliceted 
    /// </summary>
    public class Geometry : MarkupExtension
    {
        private static readonly ConditionalWeakTable<DependencyObject, Geometry> targets = new ConditionalWeakTable<DependencyObject, Geometry>();

        private static DependencyProperty ReferenceBindingSinkProperty = DependencyProperty.RegisterAttached("ReferenceBindingSink",
            typeof(object), typeof(Geometry), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits, (dependencyObject, e) =>
            {
                // The Reference binding often resolves only after ProvideValue, once the target is in
                // its tree, so the referenced element is taken here, whenever the sink gets one.
                // The clip is rebuilt on every size change of the referenced element. Until the
                // first change, no clip is set.
                if (targets.TryGetValue(dependencyObject, out Geometry? geometry) && e.NewValue is FrameworkElement element)
                {
                    element.SizeChanged += (a, b) =>
                    {
                        UIElement ui = dependencyObject as UIElement;
                        ui.Clip = geometry.GetGeometry(element);
                    };
                }
            }));

        public BindingBase? Reference { get; set; }

        public override object? ProvideValue(IServiceProvider serviceProvider)
        {
            // Without a dependency object and dependency property as target, such as inside a
            // template, the extension returns itself so it is evaluated again later.
            if (serviceProvider.GetService(typeof(IProvideValueTarget)) is not IProvideValueTarget target || target == null)
                return this;

            if (target.TargetObject is not DependencyObject
              || target.TargetProperty is not DependencyProperty)

                return this;

            try
            {
                DependencyObject dependencyObject = (DependencyObject)target.TargetObject;

                // The Reference binding is resolved through a private inherited attached property,
                // so it can be evaluated in the target's own context; the sink's callback finds this
                // extension for the target.
                targets.AddOrUpdate(dependencyObject, this);
                BindingOperations.SetBinding(dependencyObject, ReferenceBindingSinkProperty, this.Reference);

                // null is returned as the property value because the clip is applied by the
                // handler instead.
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Sample geometry creator
        /// </summary>
        /// <param name="element">Target element</param>
        /// <returns>Modified `RectangleGeometry</returns>
        protected virtual System.Windows.Media.Geometry GetGeometry(FrameworkElement element)
        {
            var rect = new RectangleGeometry();

            // Top keeps the upper half of the element and Bottom the lower half. For example, a
            // 40x60 element gives (0,0,40,30) or (0,30,40,30).
            if (Position == GeometryPosition.Top)
                rect.Rect = new Rect(0, 0, element.ActualWidth, element.ActualHeight / 2);
            else
                rect.Rect = new Rect(0, element.ActualHeight / 2, element.ActualWidth, element.ActualHeight / 2);

            return rect;
        }

        /// <summary>
        /// Get or set specify position
        /// </summary>
        public GeometryPosition Position { get; set; } = GeometryPosition.Top;
    }
}
