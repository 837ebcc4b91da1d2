using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ZenroLix.Palette {
    /// <summary>
    /// Shows a string; each change of Text flips the old text away.
    /// </summary>
    public class PaletteTextControl : BasePaletteAnimation {
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(PaletteTextControl), new PropertyMetadata(null,
                (ss, ee) => {
                    PaletteTextControl a = ss as PaletteTextControl;
                    // With DisableAnim set the caller shows the text itself.
                    if (a != null && !a.DisableAnim) {
                        // Before loading or in the designer the text is shown at once, with no
                        // flip.
                        if (!a.IsInitialized || DesignerProperties.GetIsInDesignMode(a)) {
                            a.SetAll();
                        } else {
                            a.StartAnimation(new TextBlock() { Text = (string)ee.OldValue });
                        }
                    }
                }));

        [Category("Palette")]
        public string Text {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        protected override UIElement GetContent => new TextBlock() { Text = Text };

        protected override bool HasContent => Text != null;
    }
}
