/*
 * Runs a flip animation for WPF content. A template supplies a back face (PART_Back), top and
 * bottom faces (PaletteTop, PaletteBottom) and two front borders, and subclasses supply the
 * content through GetContent and HasContent. OnApplyTemplate finds the parts, fills them with
 * SetAll and ties the control's minimum size to the back face. StartAnimation puts the new content
 * on the back face and folds the top border flat over AnimationTime, hiding the bottom border at
 * the end. DoEndAnim then moves the content onto the top and bottom faces, restores both borders
 * and, when the flip finished on its own, raises EndAnim and EndAnimation. IsInitialized turns
 * true only after Loaded, and subclasses use it to choose between setting content at once and
 * animating it.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace ZenroLix.Palette {
    public abstract class BasePaletteAnimation : Control, INotifyPropertyChanged {
        /// <summary>
        /// Floor in device-independent pixels for MinWidth, and for MinHeight when the computed
        /// height is exactly zero; PaletteContentControl also uses it.
        /// </summary>
        protected const double MINIMUM_SIZE = 25;

        /// <summary>
        /// Raised by PaletteCharControl around a Text assignment that should not animate; this
        /// class itself never reads it.
        /// </summary>
        protected bool DisableAnim = false;
        /// <summary>
        /// This member hides FrameworkElement.IsInitialized inside the derived classes, and it is
        /// false until the work queued from Loaded has run.
        /// </summary>
        protected bool IsInitialized { get; set; } = false;
        /// <summary>
        /// These are template parts found by name in OnApplyTemplate; each is null when the
        /// template lacks it or it has another type. SetAll and SizeChanged check each part for
        /// null, while StartAnimation checks only paletteBack.
        /// </summary>
        protected BasePaletteControl paletteBack = null;
        protected BasePaletteControl paletteTop = null;
        protected BasePaletteControl paletteBottom = null;
        /// <summary>
        /// These are the front borders driven by the storyboards. frontTop is animated through
        /// RenderTransform.ScaleY, so its RenderTransform has to be a ScaleTransform, and
        /// frontBottom is animated through Visibility.
        /// </summary>
        protected Border frontBottom = null;
        protected Border frontTop = null;
        /// <summary>
        /// Holds the flip storyboard from the most recent StartAnimation call.
        /// </summary>
        private Storyboard storyboard = null;

        /// <summary>
        /// Raised together with the routed EndAnimation by RaiseEvents; BasePaletteDefinition
        /// chains its character steps on this event.
        /// </summary>
        public event EndAnimationEventHandler EndAnim;
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void OnEndAnim() {
            EndAnim?.Invoke();
        }

        /// <summary>
        /// This is the bubbling routed counterpart of EndAnim, so an ancestor element can handle
        /// the end of a flip.
        /// </summary>
        public static readonly RoutedEvent EndAnimationEvent =
            EventManager.RegisterRoutedEvent("EndAnimation", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BasePaletteAnimation));

        public event RoutedEventHandler EndAnimation {
            add { AddHandler(EndAnimationEvent, value); }
            remove { RemoveHandler(EndAnimationEvent, value); }
        }

        protected void OnEndAnimation() => RaiseEvent(new RoutedEventArgs(EndAnimationEvent));

        public static readonly DependencyProperty ShowLineProperty =
            DependencyProperty.Register("ShowLine", typeof(bool), typeof(BasePaletteAnimation), new PropertyMetadata(false));

        [Category("Palette")]
        public bool ShowLine {
            get { return (bool)GetValue(ShowLineProperty); }
            set { SetValue(ShowLineProperty, value); }
        }

        public static readonly DependencyProperty LineColorProperty =
            DependencyProperty.Register("LineColor", typeof(Brush), typeof(BasePaletteAnimation), new PropertyMetadata(Brushes.White));

        [Category("Palette")]
        public Brush LineColor {
            get { return (Brush)GetValue(LineColorProperty); }
            set { SetValue(LineColorProperty, value); }
        }

        public static readonly DependencyProperty ContentLineProperty =
            DependencyProperty.Register("ContentLine", typeof(UIElement), typeof(BasePaletteAnimation), new PropertyMetadata(null));

        [Browsable(false)]
        public UIElement ContentLine {
            get { return (UIElement)GetValue(ContentLineProperty); }
            set { SetValue(ContentLineProperty, value); }
        }

        public static readonly DependencyProperty AdjustTopProperty =
            DependencyProperty.Register("AdjustTop", typeof(double), typeof(BasePaletteAnimation), new PropertyMetadata(0.0));

        [Category("Palette")]
        public double AdjustTop {
            get { return (double)GetValue(AdjustTopProperty); }
            set { SetValue(AdjustTopProperty, value); }
        }

        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(BasePaletteAnimation), new PropertyMetadata(new CornerRadius(2)));

        [Category("Palette")]
        public CornerRadius CornerRadius {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        /// <summary>
        /// AnimationTime is in milliseconds. It sets the length of the fold and also the delay
        /// before frontBottom changes visibility in both storyboards, so a complete change takes
        /// about twice this value.
        /// </summary>
        public static readonly DependencyProperty AnimationTimeProperty =
            DependencyProperty.Register("AnimationTime", typeof(double), typeof(BasePaletteAnimation), new PropertyMetadata(300d));

        [Category("Palette")]
        public double AnimationTime {
            get { return (double)GetValue(AnimationTimeProperty); }
            set { SetValue(AnimationTimeProperty, value); }
        }

        /// <summary>
        /// Points the default style key at this type, so the control takes its template from the
        /// theme style keyed by BasePaletteAnimation.
        /// </summary>
        static BasePaletteAnimation() {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BasePaletteAnimation), new FrameworkPropertyMetadata(typeof(BasePaletteAnimation)));
        }

        /// <summary>
        /// SetAll runs before the SizeChanged subscription so the parts get content and a minimum
        /// size at once. PART_Back must be present, since the subscription dereferences paletteBack
        /// without a check.
        /// </summary>
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            paletteBack = GetTemplateChild("PART_Back") as BasePaletteControl;
            paletteTop = GetTemplateChild("PaletteTop") as BasePaletteControl;
            paletteBottom = GetTemplateChild("PaletteBottom") as BasePaletteControl;
            frontBottom = GetTemplateChild("PART_FrontBottom") as Border;
            frontTop = GetTemplateChild("PART_FrontTop") as Border;

            SetAll();
            paletteBack.SizeChanged += SizeChanged;
            // The flag is queued on the dispatcher, so it turns true after the Loaded handler has
            // returned, not during it.
            Loaded += (a, b) => {
                Dispatcher.BeginInvoke(() => {
                    IsInitialized = true;
                });
            };
        }

        /// <summary>
        /// Fills the faces chosen by mode, calling GetContent once per face, and only when
        /// HasContent is true; the minimum size is refreshed in either case. For example,
        /// SetMode.Top (2) fills the top and bottom faces and leaves the back face as it was.
        /// </summary>
        protected virtual void SetAll(SetMode mode = SetMode.All) {
            if (HasContent) {
                if ((mode & SetMode.Back) != 0) {
                    if (paletteBack != null) {
                        paletteBack.Content = GetContent;
                    }
                }
                if ((mode & SetMode.Top) != 0) {
                    if (paletteTop != null) paletteTop.Content = GetContent;
                    if (paletteBottom != null) paletteBottom.Content = GetContent;
                }
            }
            SizeChanged();
        }

        /// <summary>
        /// Derives the minimum size from the back face, with AdjustTop added to the height, and
        /// works both as the back face's SizeChanged handler and as a call with no arguments. If
        /// any face part is missing, both values start at zero. Example: a 0 by 30 face with
        /// AdjustTop -40 gives height -10, which is clamped to 0, and width 0, which becomes 25. A
        /// 0 by 0 face with AdjustTop 0 gives 25 by 25, because only an exact zero height is
        /// raised.
        /// </summary>
        protected void SizeChanged(object sender = null, SizeChangedEventArgs e = null) {
            double width = 0, height = 0;
            if ((paletteBack != null && paletteBottom != null && paletteTop != null)) {
                width = paletteBack?.ActualWidth ?? 0;
                height = (paletteBack?.ActualHeight ?? 0) + AdjustTop;
            }
            if (width <= 0) width = MINIMUM_SIZE;
            if (height < 0) height = 0;
            else if (height == 0) height = MINIMUM_SIZE;
            MinHeight = height;
            MinWidth = width;
        }

        /// <summary>
        /// GetContent supplies the element for a face and is read once per face in SetAll and again
        /// on each flip. HasContent decides whether SetAll fills any face.
        /// </summary>
        protected abstract UIElement GetContent { get; }
        protected abstract bool HasContent { get; }

        #region ANIMATIONS

        /// <summary>
        /// Starts a flip to the current content. The old argument is the content being replaced,
        /// and it is used only to reset the faces when an earlier storyboard is stopped. The back
        /// face receives the new content before the fold begins.
        /// </summary>
        protected void StartAnimation(UIElement old) {
            // The minimum size is refreshed before the paletteBack check, so it runs even when no
            // template has been applied.
            SizeChanged();

            if (paletteBack == null) return;
            // Once a flip has run, this field stays set, so each later call stops that storyboard
            // and resets the top and bottom faces to old through DoEndAnim. Passing a non-null
            // element there keeps RaiseEvents from firing for the interrupted flip.
            if (storyboard != null) {
                storyboard.Stop();
                DoEndAnim(old);
            }

            paletteBack.Content = GetContent;
            storyboard = new Storyboard();

            // Folds frontTop from full height (ScaleY 1) to flat (0) over AnimationTime, starting
            // immediately.
            DoubleAnimation doubleAnimation = new DoubleAnimation();
            Storyboard.SetTargetProperty(doubleAnimation, new PropertyPath("RenderTransform.ScaleY"));
            Storyboard.SetTarget(doubleAnimation, frontTop);
            doubleAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(AnimationTime));
            doubleAnimation.BeginTime = TimeSpan.Zero;
            doubleAnimation.From = 1;
            doubleAnimation.To = 0;
            storyboard.Children.Add(doubleAnimation);

            // A zero-length key frame at AnimationTime hides frontBottom as the fold finishes;
            // with the default value of 300, both happen at 300 ms.
            ObjectAnimationUsingKeyFrames objectAnimationUsingKeyFrames = new ObjectAnimationUsingKeyFrames();
            objectAnimationUsingKeyFrames.BeginTime = TimeSpan.FromMilliseconds(AnimationTime);
            objectAnimationUsingKeyFrames.Duration = TimeSpan.Zero;
            Storyboard.SetTargetProperty(objectAnimationUsingKeyFrames, new PropertyPath("Visibility"));
            Storyboard.SetTarget(objectAnimationUsingKeyFrames, frontBottom);
            DiscreteObjectKeyFrame discreteObjectKeyFrame = new DiscreteObjectKeyFrame(Visibility.Hidden, TimeSpan.Zero);
            objectAnimationUsingKeyFrames.KeyFrames.Add(discreteObjectKeyFrame);
            storyboard.Children.Add(objectAnimationUsingKeyFrames);

            // On completion, DoEndAnim runs with no element, so the faces take the current content
            // and the end events are raised.
            storyboard.Completed += (a, b) => {
                DoEndAnim();
            };
            storyboard.Begin();
        }

        /// <summary>
        /// Puts element, or the current content when element is null, on the top and bottom faces
        /// through separate CloneElement calls. It then snaps frontTop back to ScaleY 1 and shows
        /// frontBottom again after AnimationTime. paletteTop and paletteBottom are used without a
        /// null check. Events fire only when element is null; with AnimationTime 300, that is about
        /// 600 ms after StartAnimation.
        /// </summary>
        protected void DoEndAnim(UIElement element = null) {
            UIElement clone = element ?? GetContent;
            paletteTop.Content = clone.CloneElement();
            paletteBottom.Content = clone.CloneElement();

            Storyboard storyboard = new Storyboard();
            DoubleAnimation doubleAnimation = new DoubleAnimation();
            Storyboard.SetTargetProperty(doubleAnimation, new PropertyPath("RenderTransform.ScaleY"));
            Storyboard.SetTarget(doubleAnimation, frontTop);
            doubleAnimation.Duration = new Duration(TimeSpan.Zero);
            doubleAnimation.BeginTime = TimeSpan.Zero;
            doubleAnimation.From = 0;
            doubleAnimation.To = 1;
            storyboard.Children.Add(doubleAnimation);

            ObjectAnimationUsingKeyFrames objectAnimationUsingKeyFrames = new ObjectAnimationUsingKeyFrames();
            objectAnimationUsingKeyFrames.BeginTime = TimeSpan.FromMilliseconds(AnimationTime);
            objectAnimationUsingKeyFrames.Duration = TimeSpan.Zero;
            Storyboard.SetTargetProperty(objectAnimationUsingKeyFrames, new PropertyPath("Visibility"));
            Storyboard.SetTarget(objectAnimationUsingKeyFrames, frontBottom);
            DiscreteObjectKeyFrame discreteObjectKeyFrame = new DiscreteObjectKeyFrame(Visibility.Visible, TimeSpan.Zero);
            objectAnimationUsingKeyFrames.KeyFrames.Add(discreteObjectKeyFrame);
            storyboard.Children.Add(objectAnimationUsingKeyFrames);

            storyboard.Completed += (a, b) => {
                storyboard = null;
                if (element == null)
                    RaiseEvents();
            };
            storyboard.Begin();
        }

        /// <summary>
        /// Fires the plain EndAnim delegate first and then the routed EndAnimation event; derived
        /// classes also call it directly when they end a chain of flips.
        /// </summary>
        protected void RaiseEvents() {
            OnEndAnim();
            OnEndAnimation();
        }

        #endregion ANIMATIONS

        /// <summary>
        /// Flags that tell SetAll which faces to fill: Back is the back face, Top covers both the
        /// top and bottom faces, and All (3) is Back combined with Top.
        /// </summary>
        [Flags]
        protected enum SetMode {
            Back = 0b00000001, //--1
            Top = 0b00000010, //--2
            All = 0b00000011
        }
    }
}
