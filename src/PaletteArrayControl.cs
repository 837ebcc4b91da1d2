/*
 * Shows the strings of a string array one after another, putting each into Text. Assigning Array
 * resets or starts the sequence. Before the control is initialized, or in the designer, only the
 * next string is set. Afterwards, StartText shows the first string and chains a CompletAnim
 * handler that shows each following string after Pause milliseconds and removes itself after the
 * last one.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;

namespace ZenroLix.Palette {

    public class PaletteArrayControl : PaletteStringControl {
        /// <summary>
        /// Index of the string last shown; -1 means none has been shown yet.
        /// </summary>
        private int pos = -1;
        private bool onAnimation = false;
        /// <summary>
        /// The handler of the running sequence, kept so a new Array or a clear can detach it.
        /// </summary>
        private EndAnimationEventHandler chain = null;

        /// <summary>
        /// Pause is in milliseconds and is passed to Thread.Sleep, which blocks the thread raising
        /// CompletAnim for that long. A negative value other than -1 throws there, and -1 waits
        /// forever.
        /// </summary>
        public static readonly DependencyProperty PauseProperty =
            DependencyProperty.Register("Pause", typeof(int), typeof(PaletteArrayControl), new PropertyMetadata(1000));

        public int Pause {
            get { return (int)GetValue(PauseProperty); }
            set { SetValue(PauseProperty, value); }
        }

        public static readonly DependencyProperty ArrayProperty =
            DependencyProperty.Register("Array", typeof(object), typeof(PaletteArrayControl), new PropertyMetadata(null,
                (ss, ee) => {
                    PaletteArrayControl a = ss as PaletteArrayControl;
                    if (ee.NewValue == null) {
                        a.ClearText();
                    } else {
                        Type type = ee.NewValue.GetType();
                        // Anything but a string array with at least one string clears the text.
                        if (!type.IsArray || !type.GetElementType().Equals(typeof(string)) || ((string[])ee.NewValue).Length == 0) {
                            a.ClearText();
                        } else {
                            if (!a.IsInitialized || DesignerProperties.GetIsInDesignMode(a)) {
                                a.SetText();
                            } else {
                                a.StartText();
                            }
                        }
                    }
                }));

        public object Array {
            get => GetValue(ArrayProperty);
            set => SetValue(ArrayProperty, value);
        }

        /// <summary>
        /// Advances pos before reading, so after a reset to -1 the first call shows element 0; an
        /// empty array never gets here.
        /// </summary>
        private void SetText() {
            string[] strings = (string[])Array;
            Text = strings[++pos];
        }

        private void StartText() {
            // The chain of an earlier Array stops, so that only this one advances pos.
            CompletAnim -= chain;
            pos = -1;
            string[] strings = (string[])Array;
            EndAnimationEventHandler d = null;
            d = new EndAnimationEventHandler(() => {
                // Example with {"A", "B"}: StartText shows "A" (pos 0). The first CompletAnim sees
                // 1 < 2 and shows "B", and the next one sees 2 < 2 is false and detaches.
                if (pos + 1 < strings.Length) {
                    Thread.Sleep(Pause);
                    SetText();
                } else {
                    CompletAnim -= d;
                }
            });
            CompletAnim += d;
            chain = d;

            SetText();
        }

        /// <summary>
        /// Detaches the running sequence before resetting, so a later CompletAnim cannot show a
        /// string from the cleared array.
        /// </summary>
        private void ClearText() {
            CompletAnim -= chain;
            pos = -1;
            Text = null;
        }
    }
}
