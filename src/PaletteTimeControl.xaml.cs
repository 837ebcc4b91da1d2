using System.Collections.Concurrent;
using System.Windows.Media.Animation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZenroLix.Palette
{
    /// <summary>
    /// Basic time control
    /// </summary>
    /// <remarks>This version work fine without maximum performance</remarks>
    public class PaletteTimeControl : Control, INotifyPropertyChanged
    {
        /// <summary>
        /// Occurs when every second
        /// </summary>
        public event SecondTickEventHandler? SecondTick;
        /// <summary>
        /// Occurs when a property is changing
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        #region PropertyChanged
        /// <summary>
        /// CallerMemberName fills in the property name, so each setter raises PropertyChanged for
        /// itself.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string? propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        #endregion

        #region Second Tick Event
        /// <summary>
        /// This is a bubbling routed event raised once per refreshed second, alongside the plain
        /// SecondTick delegate.
        /// </summary>
        public static readonly RoutedEvent SecondTickEventEvent =
        EventManager.RegisterRoutedEvent("SecondTickEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(PaletteTimeControl));
        public event RoutedEventHandler SecondTickEvent
        {
            add { AddHandler(SecondTickEventEvent, value); }
            remove { RemoveHandler(SecondTickEventEvent, value); }
        }

        protected void OnSecondTickEvent() => RaiseEvent(new RoutedEventArgs(SecondTickEventEvent));
        #endregion

        #region Dependency Properties

        public static readonly DependencyProperty AnimationTimeProperty = DependencyProperty.Register
            ("AnimationTime", typeof(double), typeof(PaletteTimeControl), new PropertyMetadata(300.0));
        public static readonly DependencyProperty AdjustTopProperty = DependencyProperty.Register
            ("AdjustTop", typeof(double), typeof(PaletteTimeControl), new PropertyMetadata(0.0));
        public static readonly DependencyProperty ShowLineProperty = DependencyProperty.Register
            ("ShowLine", typeof(bool), typeof(PaletteTimeControl), new PropertyMetadata(true));
        public static readonly DependencyProperty LineColorProperty = DependencyProperty.Register
            ("LineColor", typeof(Brush), typeof(PaletteTimeControl), new PropertyMetadata(Brushes.White));
        public static readonly DependencyProperty ContentLineProperty = DependencyProperty.Register
            ("ContentLine", typeof(UIElement), typeof(PaletteTimeControl), new PropertyMetadata(null));

        public static readonly DependencyProperty NumericBackgroundProperty = DependencyProperty.Register
            ("NumericBackground", typeof(Brush), typeof(PaletteTimeControl), new PropertyMetadata(Brushes.Black));
        public static readonly DependencyProperty NumericCornerRadiusProperty = DependencyProperty.Register
            ("NumericCornerRadius", typeof(CornerRadius), typeof(PaletteTimeControl), new PropertyMetadata(new CornerRadius()));
        public static readonly DependencyProperty NumericBorderBrushProperty = DependencyProperty.Register
            ("NumericBorderBrush", typeof(Brush), typeof(PaletteTimeControl), new PropertyMetadata(null));
        public static readonly DependencyProperty NumericBorderThicknessProperty = DependencyProperty.Register
            ("NumericBorderThickness", typeof(Thickness), typeof(PaletteTimeControl), new PropertyMetadata(new Thickness()));
        /// <summary>
        /// The default is NaN, which leaves the box size to layout.
        /// </summary>
        public static readonly DependencyProperty NumericWidthProperty = DependencyProperty.Register
            ("NumericWidth", typeof(double), typeof(PaletteTimeControl), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty NumericHeightProperty = DependencyProperty.Register
            ("NumericHeight", typeof(double), typeof(PaletteTimeControl), new PropertyMetadata(double.NaN));
        /// <summary>
        /// Changing the mode calls UpdateTime(false), which redraws the digits only in design mode
        /// or before the control is initialized. Otherwise the next timer tick shows the new
        /// layout.
        /// </summary>
        public static readonly DependencyProperty NumberModeProperty = DependencyProperty.Register
            ("NumberMode", typeof(NumberMode), typeof(PaletteTimeControl), new PropertyMetadata(NumberMode.One, (ss, ee) =>
            {
                (ss as PaletteTimeControl)?.UpdateTime(false);
            }));
        public static readonly DependencyProperty ShowSecondProperty = DependencyProperty.Register
            ("ShowSecond", typeof(bool), typeof(PaletteTimeControl), new PropertyMetadata(true));

        public static readonly DependencyProperty MarginNumberProperty = DependencyProperty.Register
            ("MarginNumber", typeof(double), typeof(PaletteTimeControl), new PropertyMetadata(0.0));
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register
            ("CornerRadius", typeof(CornerRadius), typeof(PaletteTimeControl), new PropertyMetadata(new CornerRadius(2)));
        /// <summary>
        /// The separator inherits down the tree, and any change to it triggers a new measure,
        /// arrange and render of this control and its parent.
        /// </summary>
        public static readonly DependencyProperty SeparatorProperty = DependencyProperty.Register
            ("Separator", typeof(UIElement), typeof(PaletteTimeControl), new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange
                | FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange
                | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits
                | FrameworkPropertyMetadataOptions.OverridesInheritanceBehavior | FrameworkPropertyMetadataOptions.NotDataBindable));

        public static readonly DependencyProperty SeparatorHourProperty = DependencyProperty.Register
            ("SeparatorHour", typeof(UIElement), typeof(PaletteTimeControl), new PropertyMetadata(null));
        public static readonly DependencyProperty SeparatorSecondProperty = DependencyProperty.Register
            ("SeparatorSecond", typeof(UIElement), typeof(PaletteTimeControl), new PropertyMetadata(null));

        public static readonly DependencyProperty IsPausedProperty = DependencyProperty.Register
            ("IsPaused", typeof(bool), typeof(PaletteTimeControl), new PropertyMetadata(false));

        #endregion

        #region theradonly && Private Vars
        private StackPanel? panel = null;
        private DispatcherTimer? timer = null;
        /// <summary>
        /// This starts empty, so the first refresh fills the boxes whatever the second.
        /// </summary>
        private string lastTime = string.Empty;
        private string? _H0 = null;
        private string? _H1 = null;
        private string? _M0 = null;
        private string? _M1 = null;
        private string? _S0 = null;
        private string? _S1 = null;
        #endregion

        static PaletteTimeControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PaletteTimeControl), new FrameworkPropertyMetadata(typeof(PaletteTimeControl)));
        }

        public PaletteTimeControl()
        {
            // The timer stops while the control is out of the window and starts again when it is
            // back.
            Loaded += (ss, ee) => timer?.Start();
            Unloaded += (ss, ee) => timer?.Stop();
        }

        #region Use Functions
        /// <summary>
        /// When Template is apply, then search and update many internal vars.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // PART_Element is looked up by name; if the template has no StackPanel with that name,
            // panel is null.
            panel = GetTemplateChild("PART_Element") as StackPanel;

            // Fill the digit boxes right after the template is applied so they are not empty until
            // the first tick.
            UpdateTime(true);

            // The designer gets only the single refresh above and no running timer.
            if (DesignerProperties.GetIsInDesignMode(this) == false)
            {
                // This constructor overload starts the timer at once. Ticking every 100 ms keeps
                // the displayed second at most about 100 ms behind; UpdateTime itself skips ticks
                // that fall within the same second. The timer of an earlier template is stopped, so
                // only one ticks.
                timer?.Stop();
                timer = new DispatcherTimer(TimeSpan.FromMilliseconds(100), DispatcherPriority.Send, (ss, ee) =>
               {
                   UpdateTime();
               }, Dispatcher);
            }
        }

        /// <summary>
        /// Internal Update time every sencond and re-calculate bindings.
        /// </summary>
        private void UpdateTime(bool isRun = true)
        {
            string now = DateTime.Now.ToLongTimeString();
            // Refresh only when called with isRun true or in design mode, when not paused, and
            // when the long time string differs from the last one shown or the control is not yet
            // initialized. The string comparison means a 100 ms tick does no work unless the
            // displayed second has changed.
            if (((DesignerProperties.GetIsInDesignMode(this) == true) || isRun) && (IsPaused == false) && ((lastTime.Equals(now) == false) || (base.IsInitialized == false)))
            {
                // Remember the string now, so later ticks within the same second are skipped.
                lastTime = now;
                DateTime nowDate = DateTime.Now;

                // In Two mode, each of H0, M0 and S0 holds two digits and H1, M1 and S1 are not
                // written. For example, 09:05:07 gives H0 "09", M0 "05" and S0 "07".
                if (NumberMode == NumberMode.Two)
                {
                    H0 = nowDate.Hour.ToString("D2");
                    M0 = nowDate.Minute.ToString("D2");
                    S0 = nowDate.Second.ToString("D2");
                }
                else
                {
                    // In One mode, each value is split into a tens digit and a units digit. For
                    // example, hour 9 gives H0 "0" and H1 "9", and minute 45 gives M0 "4" and M1
                    // "5".
                    H0 = (nowDate.Hour / 10).ToString("D");
                    H1 = (nowDate.Hour % 10).ToString("D");
                    M0 = (nowDate.Minute / 10).ToString("D");
                    M1 = (nowDate.Minute % 10).ToString("D");
                    S0 = (nowDate.Second / 10).ToString("D");
                    S1 = (nowDate.Second % 10).ToString("D");
                }

                // Both notifications are raised only after every digit property is set, so
                // handlers see the new time.
                SecondTick?.Invoke();
                OnSecondTickEvent();
            }
        }
        #endregion

        #region Time Properties

        /// <summary>
        /// First hour box text
        /// </summary>
        [Browsable(false)]
        public string? H0
        {
            get { return _H0; }
            set { _H0 = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// Second hour box text
        /// </summary>
        [Browsable(false)]
        public string? H1
        {
            get { return _H1; }
            set { _H1 = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// First minute box text
        /// </summary>
        [Browsable(false)]
        public string? M0
        {
            get { return _M0; }
            set { _M0 = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// Second minute box text
        /// </summary>
        [Browsable(false)]
        public string? M1
        {
            get { return _M1; }
            set { _M1 = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// First second box text
        /// </summary>
        [Browsable(false)]
        public string? S0
        {
            get { return _S0; }
            set { _S0 = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// Second second box text
        /// </summary>
        [Browsable(false)]
        public string? S1
        {
            get { return _S1; }
            set { _S1 = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Internal clone
        /// </summary>
        public UIElement? RealContentLine => ContentLine?.CloneElement();

        /// <summary>
        /// Internal clone
        /// </summary>
        public UIElement? RealSeparator => Separator?.CloneElement();

        #endregion

        #region Dependency Properties Get & Set

        /// <summary>
        /// Get or set Animation Time when 0 = no animation.
        /// </summary>
        [Category("Palette")]
        public double AnimationTime
        {
            get { return (double)GetValue(AnimationTimeProperty); }
            set { SetValue(AnimationTimeProperty, value); }
        }

        /// <summary>
        /// Get or set used like adjust top (negative) or low (positive).
        /// </summary>
        [Category("Palette")]
        public double AdjustTop
        {
            get { return (double)GetValue(AdjustTopProperty); }
            set { SetValue(AdjustTopProperty, value); }
        }

        /// <summary>
        /// Get or set visibility of line.
        /// </summary>
        [Category("Palette")]
        public bool ShowLine
        {
            get { return (bool)GetValue(ShowLineProperty); }
            set { SetValue(ShowLineProperty, value); }
        }

        /// <summary>
        /// Get or set redefine brush of line color.
        /// </summary>
        [Category("Palette")]
        public Brush LineColor
        {
            get { return (Brush)GetValue(LineColorProperty); }
            set { SetValue(LineColorProperty, value); }
        }

        /// <summary>
        /// Get or set content line for assume visible or other like UIElement
        /// </summary>
        [Browsable(false)]
        public UIElement ContentLine
        {
            get { return (UIElement)GetValue(ContentLineProperty); }
            set { SetValue(ContentLineProperty, value); }
        }

        /// <summary>
        /// Get or set numeric boxes background.
        /// </summary>
        [Category("Palette")]
        public Brush NumericBackground
        {
            get { return (Brush)GetValue(NumericBackgroundProperty); }
            set { SetValue(NumericBackgroundProperty, value); }
        }

        /// <summary>
        /// Get or set numerci boxes corner radius.
        /// </summary>
        [Category("Palette")]
        public CornerRadius NumericCornerRadius
        {
            get { return (CornerRadius)GetValue(NumericCornerRadiusProperty); }
            set { SetValue(NumericCornerRadiusProperty, value); }
        }

        /// <summary>
        /// Get or set boorder brush of number box.
        /// </summary>
        [Category("Palette")]
        public Brush NumericBorderBrush
        {
            get { return (Brush)GetValue(NumericBorderBrushProperty); }
            set { SetValue(NumericBorderBrushProperty, value); }
        }

        /// <summary>
        /// Get or set border thickness of number box.
        /// </summary>
        [Category("Palette")]
        public Thickness NumericBorderThickness
        {
            get { return (Thickness)GetValue(NumericBorderThicknessProperty); }
            set { SetValue(NumericBorderThicknessProperty, value); }
        }

        /// <summary>
        /// Get or set width of number box.
        /// </summary>
        [Category("Palette")]
        public double NumericWidth
        {
            get { return (double)GetValue(NumericWidthProperty); }
            set { SetValue(NumericWidthProperty, value); }
        }

        /// <summary>
        /// Get or set height of number box.
        /// </summary>
        [Category("Palette")]
        public double NumericHeight
        {
            get { return (double)GetValue(NumericHeightProperty); }
            set { SetValue(NumericHeightProperty, value); }
        }

        /// <summary>
        /// Get or set number presentation: One = one digit per box, Two = two digits per box
        /// </summary>
        [Category("Palette")]
        public NumberMode NumberMode
        {
            get { return (NumberMode)GetValue(NumberModeProperty); }
            set { SetValue(NumberModeProperty, value); }
        }

        /// <summary>
        /// Get or set if show second
        /// </summary>
        [Category("Palette")]
        public bool ShowSecond
        {
            get { return (bool)GetValue(ShowSecondProperty); }
            set { SetValue(ShowSecondProperty, value); }
        }

        /// <summary>
        /// Get or set distance between numeric's
        /// </summary>
        [Category("Palette")]
        public double MarginNumber
        {
            get { return (double)GetValue(MarginNumberProperty); }
            set { SetValue(MarginNumberProperty, value); }
        }
        /// <summary>
        /// Get or set corner radius
        /// </summary>
        /// <remarks>This property work fine only when AnimationTime = 0</remarks>
        [Category("Palette")]
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        /// <summary>
        /// Get or set separator content 
        /// </summary>
        [Browsable(false)]
        public UIElement Separator
        {
            get { return (UIElement)GetValue(SeparatorProperty); }
            set { SetValue(SeparatorProperty, value); }
        }

        /// <summary>
        /// Get or set seprator content for hours
        /// </summary>
        [Browsable(false)]
        public UIElement SeparatorHour
        {
            get { return (UIElement)GetValue(SeparatorHourProperty); }
            set { SetValue(SeparatorHourProperty, value); }
        }

        /// <summary>
        /// Get or set scepartor content for seconds
        /// </summary>
        [Browsable(false)]
        public UIElement SeparatorSecond
        {
            get { return (UIElement)GetValue(SeparatorSecondProperty); }
            set { SetValue(SeparatorSecondProperty, value); }
        }

        /// <summary>
        /// Get or set when true the time is not refreshed
        /// </summary>
        [Browsable(false)]
        public bool IsPaused
        {
            get { return (bool)GetValue(IsPausedProperty); }
            set { SetValue(IsPausedProperty, value); }
        }
        #endregion
    }
}
