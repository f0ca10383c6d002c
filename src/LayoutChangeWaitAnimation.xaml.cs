/*
 * A loading overlay that fades in and out and, while loaded, plays an image sequence by swapping
 * CurrentImageUri on render ticks. AutoShow drives Show and Hide, which only animate Opacity and
 * restart the sequence. The Loaded handler hooks CompositionTarget.Rendering and Unloaded unhooks
 * it. Each frame step counts the image number up by 2 to TOTAL_IMAGES, then back down to 25, and
 * bounces between those bounds from then on. RenderSpeed sets how many render ticks pass between
 * image changes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;


namespace hpUIFramework
{
    public partial class LayoutChangeWaitAnimation : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Changing this property fades the control in or out through OnAutoShowChanged; the
        /// default false leaves it hidden.
        /// </summary>
        public static readonly DependencyProperty AutoShowProperty = DependencyProperty.Register("AutoShow",
           typeof(bool), typeof(LayoutChangeWaitAnimation), new FrameworkPropertyMetadata(false,
           new PropertyChangedCallback(OnAutoShowChanged)));

        #region Properties

        /// <summary>
        /// Image shown behind the animation frames; the constructor sets it to a component
        /// resource.
        /// </summary>
        public Uri BackingImageUri
        {
            get { return _backingImageUri; }
            set
            {
                if (_backingImageUri != value)
                {
                    _backingImageUri = value;
                    NotifyPropertyChanged("BackingImageUri");
                }
            }
        }

        /// <summary>
        /// Bound image for the current frame, replaced by the rendering handler.
        /// </summary>
        public Uri CurrentImageUri
        {
            get { return _currentImageUri; }
            set
            {
                if (_currentImageUri != value)
                {
                    _currentImageUri = value;
                    NotifyPropertyChanged("CurrentImageUri");
                }
            }
        }

        /// <summary>
        /// Number of skipped render ticks between frames; with the default 2, the image changes
        /// every third tick.
        /// </summary>
        public int RenderSpeed {
            get { return _renderSpeed; }
            set {
                if (_renderSpeed != value) {
                    _renderSpeed = value;
                    NotifyPropertyChanged("RenderSpeed");
                }
            }
        }


        public bool AutoShow
        {
            get { return (bool)GetValue(AutoShowProperty); }
            set { SetValue(AutoShowProperty, value); }
        }


        /// <summary>
        /// The callback runs on every change, so setting true restarts the sequence and setting
        /// false fades out.
        /// </summary>
        private static void OnAutoShowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var waitAnimation = d as LayoutChangeWaitAnimation;

            if (waitAnimation.AutoShow)
            {
                waitAnimation.Show();
            }
            else
            {
                waitAnimation.Hide();
            }
            
        }


        #endregion

        #region Private

        /// <summary>
        /// Frame number of the next image to show; it stays odd because it starts at 1 and moves by
        /// 2.
        /// </summary>
        private Int32 _currentImage = 1;
        /// <summary>
        /// Starts true but is set false by Loaded and Show; it turns true once the count passes 25,
        /// enabling the lower bounce bound.
        /// </summary>
        private Boolean _firstPassMade = true;
        private Boolean _countingUp;
        /// <summary>
        /// Stored so the same delegate that was added to Rendering can be removed on Unloaded.
        /// </summary>
        private readonly EventHandler _renderingHandler;
        private Uri _backingImageUri;
        private Uri _currentImageUri;
        private const Int32 TOTAL_IMAGES = 215;
        private Int32 _currentRenderSpeedStep;
        private Int32 _renderSpeed = 2;
        #endregion

        /// <summary>
        /// Opacity starts at 0, so the control is invisible until Show or AutoShow fades it in.
        /// </summary>
        public LayoutChangeWaitAnimation()
        {
            this.Opacity = 0;

            
            _renderingHandler = new EventHandler(CompositionTarget_Rendering);

            this.InitializeComponent();
            this.BackingImageUri = new Uri("/hpUIFramework;Component/Resources/Images/LoadWait/_BG.png", UriKind.RelativeOrAbsolute);
        }

        /// <summary>
        /// Resets the frame counters so the sequence restarts at image 1, then fades Opacity to 1
        /// over 150 ms.
        /// </summary>
        public void Show()
        {
            _currentImage = 1;
            _currentRenderSpeedStep = 0;
            _firstPassMade = false;
            _countingUp = true;
            var showAnimation = new DoubleAnimation(1, new Duration(TimeSpan.FromMilliseconds(150)));
            this.BeginAnimation(UserControl.OpacityProperty, showAnimation);
        }

        /// <summary>
        /// Only fades Opacity to 0 over 90 ms; the rendering handler keeps stepping frames while
        /// the control is loaded.
        /// </summary>
        public void Hide()
        {
            var hideAnimation = new DoubleAnimation(0, new Duration(TimeSpan.FromMilliseconds(90)));
            this.BeginAnimation(UserControl.OpacityProperty, hideAnimation);
        }


        #region Event Handlers

        /// <summary>
        /// Resets the sequence and subscribes to the per-frame rendering event, which drives the
        /// animation.
        /// </summary>
        private void LayoutChangeWaitAnimation_Loaded(object sender, RoutedEventArgs e) {
            _currentImage = 1;
            _currentRenderSpeedStep = 0;
            _firstPassMade = false;
            _countingUp = true;
            CompositionTarget.Rendering += _renderingHandler;
        }

        /// <summary>
        /// Unsubscribing stops the per-frame work once the control leaves the tree.
        /// </summary>
        private void LayoutChangeWaitAnimation_Unloaded(object sender, RoutedEventArgs e) {
            CompositionTarget.Rendering -= _renderingHandler;
        }

        /// <summary>
        /// A step of 0 shows a frame; other steps only count ticks until the step reaches
        /// RenderSpeed and wraps to 0.
        /// </summary>
        private void CompositionTarget_Rendering(object sender, EventArgs e) {
            if (_currentRenderSpeedStep == 0) {
                String imgID = _currentImage.ToString();
                // Pads the frame number to three digits: 1 becomes "001", 27 becomes "027", 215
                // stays "215".
                if (_currentImage < 10) {
                    imgID = "00" + _currentImage.ToString();
                }
                else if (_currentImage < 100) {
                    imgID = "0" + _currentImage.ToString();
                }


                this.CurrentImageUri = new Uri("/hpUIFramework;Component/Resources/Images/LoadWait/waiting_animation20" + imgID + ".png", UriKind.RelativeOrAbsolute);

                // At TOTAL_IMAGES the count turns down. At 25 or below it turns up again, but only
                // after the first upward pass, so the opening frames below 25 play just once.
                if (_currentImage >= TOTAL_IMAGES) {
                    _countingUp = false;
                }
                else if (_currentImage <= 25 && _firstPassMade) {
                    _countingUp = true;
                }

                // The step is 2, so from 1 upward the frames are 1, 3, ..., 215, then 213 down to
                // 25.
                if (_countingUp) {
                    _currentImage += 2;
                }
                else {
                    _currentImage -= 2;
                }

                // Marks the first pass as done after the count moves from 25 to 27.
                if (!_firstPassMade && _currentImage > 25) {
                    _firstPassMade = true;
                }
                _currentRenderSpeedStep++;
            }
            else {
                // With RenderSpeed 2 the step runs 0, 1, 2, 0, so a new frame appears every three
                // ticks.
                if (_currentRenderSpeedStep >= _renderSpeed) {
                    _currentRenderSpeedStep = 0;
                }
                else {
                    _currentRenderSpeedStep++;
                }
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
        #endregion
    }
}
