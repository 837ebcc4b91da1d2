/*
 * Shows one character from AllowedChars and changes it by stepping through that list with MoveTo
 * from BasePaletteDefinition. Assigning Char first coerces the value to a single allowed
 * character. It then either sets Text at once, before initialization or in the designer, or
 * animates from the old character to the new one. Matching ignores case unless CaseSensitive is
 * set: both the list and incoming values are lowercased, while Text shows the character as written
 * in AllowedChars.
 */
using System.ComponentModel;
using System.Windows;
using static ZenroLix.Palette.BasePaletteAnimation;

namespace ZenroLix.Palette {

    public class PaletteCharControl : BasePaletteDefinition {

        /// <summary>
        /// The default list holds 37 characters with a space first, so an unknown or empty Char
        /// becomes a space.
        /// </summary>
        public static readonly DependencyProperty AllowedCharsProperty =
            DependencyProperty.Register("AllowedChars", typeof(string), typeof(PaletteCharControl), new PropertyMetadata(" 0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ"));

        public static readonly DependencyProperty CaseSensitiveProperty =
            DependencyProperty.Register("CaseSensitive", typeof(bool), typeof(PaletteCharControl), new PropertyMetadata(false));

        public static readonly DependencyProperty CharProperty =
            DependencyProperty.Register("Char", typeof(string), typeof(PaletteCharControl), new PropertyMetadata(null,
                (ss, ee) => {
                    PaletteCharControl a = (ss as PaletteCharControl);
                    if (a != null) {
                        if (!a.IsInitialized || DesignerProperties.GetIsInDesignMode(a)) {
                            //...just set it
                            int b = 0;
                            if (ee.NewValue != null) {
                                string s = a.Convert(ee.NewValue.ToString());
                                // The coerced value is already lowercased when matching ignores
                                // case, so it is looked up in DefinitionNoCase and shown from
                                // DefinitionCase; for example, "a" with the default list is index
                                // 11 and shows "A".
                                b = a.DefinitionNoCase.IndexOf(s);
                            }
                            // DisableAnim is raised only around this Text assignment, and SetAll
                            // then refreshes the faces and the size.
                            a.DisableAnim = true;
                            a.Text = a.DefinitionCase[b].ToString();
                            a.DisableAnim = false;
                            a.SetAll();
                        } else {
                            // When there is no old value, the move starts from the first allowed
                            // character.
                            string from = a.Convert(a.DefinitionCase[0].ToString());
                            if (ee.OldValue != null) {
                                from = a.Convert(ee.OldValue.ToString());
                            }
                            // NewValue is null only if the coerce callback returned null for a null
                            // value; the card then steps back to the first allowed character.
                            string to = a.Convert((ee.NewValue ?? a.DefinitionCase[0]).ToString());
                            // Equal converted values mean no move, so two inputs that coerce to
                            // the same character never start a flip.
                            if (!from.Equals(to))
                                a.MoveTo(from, to);
                        }
                    }
                }, (ss, ee) => {
                    // Coercion keeps only the first character and replaces an empty or unknown one
                    // with the first allowed character. The lookup is ordinal, as in MoveTo, so a
                    // character that a culture comparison ignores counts as unknown.
                    if (ee == null) return null;
                    PaletteCharControl a = (ss as PaletteCharControl);
                    string n = a.DefinitionCase[0].ToString();
                    try {
                        // For "hello" with case ignored, this keeps "h"; the stored Char is the
                        // lowercased form, not the form written in AllowedChars.
                        n = a.Convert(((string)ee)[0].ToString());
                        if (a.DefinitionNoCase.IndexOf(n, StringComparison.Ordinal) == -1)
                            n = a.DefinitionCase[0].ToString();
                    } catch {
                    }
                    return n;
                }));

        [Category("Palette")]
        public string AllowedChars {
            get { return (string)GetValue(AllowedCharsProperty); }
            set { SetValue(AllowedCharsProperty, value); }
        }

        [Category("Palette")]
        public bool CaseSensitive {
            get { return (bool)GetValue(CaseSensitiveProperty); }
            set { SetValue(CaseSensitiveProperty, value); }
        }

        [Category("Palette")]
        public string Char {
            get => (string)GetValue(CharProperty);
            set => SetValue(CharProperty, value);
        }

        /// <summary>
        /// Lowercased with the current culture, the same way Convert does it, so both sides of each
        /// lookup agree.
        /// </summary>
        protected override string DefinitionNoCase { get => CaseSensitive ? AllowedChars : AllowedChars.ToLower(); }

        protected override string DefinitionCase { get => AllowedChars; }

        protected string Convert(string s) => CaseSensitive ? s : s.ToLower();

        /// <summary>
        /// A control that never receives Char still shows the first allowed character once its
        /// template exists.
        /// </summary>
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            if (Char == null) {
                //...start from init value
                Text = DefinitionCase[0].ToString();
            }
        }
    }
}
