using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace ZenroLix.Palette {

    /// <summary>
    /// Shows Text as a row of PaletteCharControls, one per character.
    /// </summary>
    public class PaletteStringControl : Control {
        private StackPanel panel = null;

        /// <summary>
        /// Raised once every char control that started a move has ended it.
        /// </summary>
        public event EndAnimationEventHandler CompletAnim;

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(PaletteStringControl), new PropertyMetadata(null,
                (ss, ee) => (ss as PaletteStringControl)?.UpdateText(), (ss, ee) => {
                    // Coercion runs on every set: the same text again moves nothing and raises no
                    // change, so its end is reported here.
                    PaletteStringControl a = ss as PaletteStringControl;
                    if (a.panel != null && Equals(ee, a.Text)) a.CharCompletAnim();
                    return ee;
                }));

        [Category("Palette")]
        public string Text {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        static PaletteStringControl() {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PaletteStringControl), new FrameworkPropertyMetadata(typeof(PaletteStringControl)));
        }

        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            panel = GetTemplateChild("PART_Element") as StackPanel;
            UpdateText();
        }

        /// <summary>
        /// Makes the number of char controls match the length of Text and sets each one's Char.
        /// </summary>
        private void UpdateText() {
            // Until the template is applied there is no panel; OnApplyTemplate shows the text then.
            if (panel == null) return;
            string text = Text ?? string.Empty;
            while (panel.Children.Count > text.Length) {
                PaletteCharControl last = (PaletteCharControl)panel.Children[panel.Children.Count - 1];
                last.CompletAnim -= CharCompletAnim;
                panel.Children.Remove(last);
            }
            while (panel.Children.Count < text.Length) {
                PaletteCharControl added = new PaletteCharControl();
                added.CompletAnim += CharCompletAnim;
                panel.Children.Add(added);
            }
            for (int i = 0; i < text.Length; i++) {
                ((PaletteCharControl)panel.Children[i]).Char = text[i].ToString();
            }
            // When no character moves, no char control ends a move, so the end is reported here.
            CharCompletAnim();
        }

        /// <summary>
        /// Once no char control moves any more, CompletAnim is raised on a later dispatcher turn, so
        /// a handler that sets Text again runs neither inside the Text setter nor inside the last
        /// char control's move.
        /// </summary>
        private void CharCompletAnim() {
            if (!panel.Children.OfType<PaletteCharControl>().Any(c => c.OnAnim)) {
                Dispatcher.BeginInvoke(DispatcherPriority.Background, () => CompletAnim?.Invoke());
            }
        }
    }
}
