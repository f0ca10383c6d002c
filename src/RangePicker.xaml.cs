/*
 * A begin/end date range control that opens a popup holding a DatePicker for each end. Opening a
 * popup calls that picker's Init so it copies the current dates. When a popup closes, Uninit
 * commits the picker's working dates. A picker's close event closes its own popup. Both date
 * properties replace DateTime.MinValue with today's date.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace hpUIFramework
{
    public partial class RangePicker : UserControl
    {
        /// <summary>
        /// The change callback replaces a MinValue assignment with today's date.
        /// </summary>
        public static readonly DependencyProperty BeginDateProperty = DependencyProperty.Register("BeginDate", typeof(DateTime),
                                                                                                typeof(RangePicker),
                                                                                                new PropertyMetadata(DateTime.Today, OnBeginDateChanged));

        public static readonly DependencyProperty EndDateProperty = DependencyProperty.Register("EndDate", typeof(DateTime),
                                                                                                typeof(RangePicker),
                                                                                                new PropertyMetadata(DateTime.Today, OnEndDateChanged));


        public RangePicker()
        {
            InitializeComponent();

            // Anchors each popup to its own field so it opens next to the date it edits.
            BeginDatePopup.PlacementTarget = BeginSP;
            EndDatePopup.PlacementTarget = EndSP;
        }


        /// <summary>
        /// Opens the popup and then initializes the picker, so its grid reflects the current range
        /// when it appears.
        /// </summary>
        private void HandleShowStartDatePicker(object sender, EventArgs e)
        {
            BeginDatePopup.IsOpen = true;
            BeginDatePicker.Init();
        }

        private void HandleShowEndDatePicker(object sender, EventArgs e)
        {
            EndDatePopup.IsOpen = true;
            EndDatePicker.Init();
        }

        /// <summary>
        /// Closing the popup by any route commits the picker's working range through Uninit.
        /// </summary>
        public void HandleBeginDatePopupClosed(object sender, EventArgs e) {
            BeginDatePicker.Uninit();
        }

        public void HandleEndDatePopupClosed(object sender, EventArgs e) {
            EndDatePicker.Uninit();
        }


        /// <summary>
        /// Handles a picker's DatePickerClose by closing the popup that hosts it.
        /// </summary>
        public void HandleBeginPickerClose(object sender, RoutedEventArgs e)
        {
            BeginDatePopup.IsOpen = false;
        }

        public void HandleEndPickerClose(object sender, RoutedEventArgs e)
        {
            EndDatePopup.IsOpen = false;
        }

        public DateTime BeginDate
        {
            get { return (DateTime)GetValue(BeginDateProperty); }
            set { SetValue(BeginDateProperty, value); }
        }

        /// <summary>
        /// Setting Today from inside this callback runs it again, but Today is not MinValue, so it
        /// stops after one pass.
        /// </summary>
        private static void OnBeginDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = d as RangePicker;

            if (picker.BeginDate == DateTime.MinValue)
            {
                picker.BeginDate = DateTime.Today;
            }
        }

        public DateTime EndDate
        {
            get { return (DateTime)GetValue(EndDateProperty); }
            set { SetValue(EndDateProperty, value); }
        }

        private static void OnEndDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = d as RangePicker;

            if (picker.EndDate == DateTime.MinValue)
            {
                picker.EndDate = DateTime.Today;
            }
        }
    }
}
