/*
 * Presents one face of a palette as a ContentControl whose template holds a canvas (PART_Canvas)
 * and a content presenter (PART_Content). The canvas is sized to the presented content. Its height
 * adds AdjustTop, and the same amount goes onto the presenter's top margin, shifting the content
 * down inside the canvas. Resizing follows the presenter's SizeChanged event and changes to
 * AdjustTop, and it takes effect only after the template has been applied.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ZenroLix.Palette {
    [TemplatePart(Name = "PART_Canvas", Type = typeof(Canvas))]
    public class BasePaletteControl : ContentControl {
        /// <summary>
        /// Smallest canvas width and height while the presenter has no content; this is separate
        /// from the 25 used by BasePaletteAnimation.
        /// </summary>
        private const double MINIMUM_SIZE = 50;

        private Canvas canvas = null;
        private ContentPresenter content = null;

        public static readonly DependencyProperty ShowLineProperty =
            DependencyProperty.Register("ShowLine", typeof(bool), typeof(BasePaletteControl), new PropertyMetadata(false));

        [Category("Palette")]
        public bool ShowLine {
            get { return (bool)GetValue(ShowLineProperty); }
            set { SetValue(ShowLineProperty, value); }
        }

        public static readonly DependencyProperty LineColorProperty =
            DependencyProperty.Register("LineColor", typeof(Brush), typeof(BasePaletteControl), new PropertyMetadata(Brushes.White));

        [Category("Palette")]
        public Brush LineColor {
            get { return (Brush)GetValue(LineColorProperty); }
            set { SetValue(LineColorProperty, value); }
        }

        public static readonly DependencyProperty ContentLineProperty =
            DependencyProperty.Register("ContentLine", typeof(UIElement), typeof(BasePaletteControl), new PropertyMetadata(null));

        [Browsable(false)]
        public UIElement ContentLine {
            get { return (UIElement)GetValue(ContentLineProperty); }
            set { SetValue(ContentLineProperty, value); }
        }

        /// <summary>
        /// A change re-runs UpdateSize through UpdateSizeStatic; before the template is applied the
        /// canvas is null, so nothing happens.
        /// </summary>
        public static readonly DependencyProperty AdjustTopProperty =
            DependencyProperty.Register("AdjustTop", typeof(double), typeof(BasePaletteControl), new PropertyMetadata(0.0, UpdateSizeStatic));

        [Category("Palette")]
        public double AdjustTop {
            get { return (double)GetValue(AdjustTopProperty); }
            set { SetValue(AdjustTopProperty, value); }
        }

        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(BasePaletteControl), new PropertyMetadata(new CornerRadius(2)));

        [Category("Palette")]
        public CornerRadius CornerRadius {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        static BasePaletteControl() {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BasePaletteControl), new FrameworkPropertyMetadata(typeof(BasePaletteControl)));
        }

        public BasePaletteControl() {
        }

        /// <summary>
        /// PART_Content must exist, since the SizeChanged subscription dereferences it; a missing
        /// PART_Canvas only leaves UpdateSize doing nothing.
        /// </summary>
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();

            canvas = GetTemplateChild("PART_Canvas") as Canvas;
            content = GetTemplateChild("PART_Content") as ContentPresenter;
            content.SizeChanged += (a, b) => UpdateSize();

            UpdateSize();
        }

        private static void UpdateSizeStatic(object sender, DependencyPropertyChangedEventArgs args = default) => (sender as BasePaletteControl).UpdateSize();

        /// <summary>
        /// Example: content of 80 by 40 with AdjustTop 10 gives an 80 by 50 canvas and a top margin
        /// of 10. With no content and a 20 by 0 presenter, the canvas becomes 50 by 50 and
        /// AdjustTop is ignored.
        /// </summary>
        protected virtual void UpdateSize() {
            if (canvas != null) {
                // Any exception inside is swallowed and leaves whatever was assigned before it,
                // for example a negative canvas height when AdjustTop is below minus the content
                // height.
                try {
                    double w = content.ActualWidth, h = content.ActualHeight, t = AdjustTop;
                    if (content.Content == null) {
                        if (w < MINIMUM_SIZE) w = MINIMUM_SIZE;
                        if (h < MINIMUM_SIZE) h = MINIMUM_SIZE;
                        t = 0;
                    }
                    canvas.Width = w;
                    canvas.Height = h + t;
                    // The minimum size follows the canvas only along an axis whose Width or Height
                    // is unset (NaN); an explicit size drops that minimum to 0.
                    if (double.IsNaN(Width))
                        MinWidth = canvas.Width;
                    else MinWidth = 0;
                    if (double.IsNaN(Height))
                        MinHeight = canvas.Height;
                    else MinHeight = 0;
                    content.Margin = new Thickness(0, t, 0, 0);
                } catch {
                }
            }
        }
    }
}
