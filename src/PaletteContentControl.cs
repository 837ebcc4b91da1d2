/*
 * Flips between arbitrary XAML content. Content is the XAML content property, and each change
 * after the first runs StartAnimation with the old content. The first assignment only fills the
 * faces, and in the designer the top and bottom faces receive the new content directly, without a
 * flip.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace ZenroLix.Palette {
    [DefaultProperty("Content")]
    [ContentProperty("Content")]
    public class PaletteContentControl : BasePaletteAnimation {
        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.Register("Content", typeof(object), typeof(PaletteContentControl), new PropertyMetadata(null,
                (ss, ee) => {
                    PaletteContentControl a = ss as PaletteContentControl;
                    if (a != null) {
                        // The minimum size follows the new content's ActualWidth and ActualHeight,
                        // or becomes 25 by 25 when Content is null or not a FrameworkElement.
                        a.UpdateSize();
                        if (ee.OldValue == null) {
                            //...initial set
                            a.SetAll();
                        } else {
                            if (DesignerProperties.GetIsInDesignMode(a)) {
                                a.paletteTop.Content = a.Content;
                                a.paletteBottom.Content = a.Content;
                            } else
                                a.StartAnimation(ee.OldValue as UIElement);
                        }
                    }
                }));

        [Browsable(false)]
        public object Content {
            get {
                return GetValue(ContentProperty);
            }
            set {
                SetValue(ContentProperty, value);
            }
        }

        /// <summary>
        /// Each read makes a separate CloneElement call on the content, so each face and each flip
        /// gets the result of its own call.
        /// </summary>
        protected override UIElement GetContent => (Content as UIElement).CloneElement();

        protected override bool HasContent => Content != null;

        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            UpdateSize();
        }

        private void UpdateSize() {
            if (Content is FrameworkElement fr) {
                MinWidth = fr.ActualWidth;
                MinHeight = fr.ActualHeight;
            } else {
                MinWidth = MinHeight = MINIMUM_SIZE;
            }
        }
    }
}
