using System.Windows;
using System.Windows.Media.Animation;

namespace ZenroLix.Palette {
    /// <summary>
    /// Steps through the allowed characters one per flip, wrapping around the end, until the target
    /// character is shown.
    /// </summary>
    public abstract class BasePaletteDefinition : PaletteTextControl {

        private bool _OnAnim = false;
        private int pos = -1, toValue = -1;
        private bool nextQuit = false;

        protected abstract string DefinitionCase { get; }
        protected abstract string DefinitionNoCase { get; }

        public event EndAnimationEventHandler CompletAnim;

        private void OnCompleteAnim() {
            CompletAnim?.Invoke();
        }

        public bool OnAnim {
            get => _OnAnim;
            private set {
                _OnAnim = value;
                OnPropertyChanged(nameof(OnAnim));
            }
        }

        protected override void SetAll(SetMode mode = SetMode.All) {
            base.SetAll(mode);
        }

        /// <summary>
        /// Maps the first characters of from and to to positions in the comparison string; an empty
        /// or null value, or a character missing from it (LastIndexOf gives -1), starts or ends at
        /// position 0 or -1.
        /// </summary>
        protected void MoveTo(string from, string to) {
            int fromIndex = 0, toIndex = 0;
            if (!string.IsNullOrEmpty(from)) {
                fromIndex = DefinitionNoCase.LastIndexOf(from[0]);
            }
            if (!string.IsNullOrEmpty(to)) {
                toIndex = DefinitionNoCase.LastIndexOf(to[0]);
            }
            MoveTo(fromIndex, toIndex);
        }

        protected void MoveTo(int from, int to) {
            // Starts one after from so the first flip already shows the next character; with 37
            // characters and from 36, pos is 0. A move that arrives while one is running keeps its
            // position, unless the last flip is under way, so the flips go on from the character
            // shown to the new target; if that is the character folding in, this flip is the last.
            if (!OnAnim || nextQuit) {
                pos = (from + 1) % DefinitionCase.Length;
                nextQuit = false;
            } else if ((pos + DefinitionCase.Length - 1) % DefinitionCase.Length == to) {
                pos = to;
                nextQuit = true;
            }
            toValue = to;
            EndAnimationEventHandler endA = null;
            endA = new EndAnimationEventHandler(() => {
                // Runs on the flip after the target was shown: detaches itself and reports the end
                // once.
                if (nextQuit) {
                    //...break the anim
                    EndAnim -= endA;
                    OnAnim = false;
                    RaiseEvents();
                    OnCompleteAnim();
                }

                // Each call sets Text, which starts the next flip whose end calls this handler
                // again.
                Text = DefinitionCase[pos].ToString();

                if (pos == toValue) {
                    nextQuit = true;
                } else {
                    pos = (pos + 1) % DefinitionCase.Length;
                }
            });

            // A move that arrives while one is running only gives it the new target above.
            if (OnAnim) {

            } else {
                OnAnim = true;
                EndAnim += endA;
                endA.Invoke();
            }
        }
    }
}
