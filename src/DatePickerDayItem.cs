/*
 * A day cell for DatePicker's grid that holds one fixed date plus three display flags: inside the
 * selected range, inside the viewed month, and marked as a range end. DatePicker creates these in
 * BindDaysList and later flips the flags in place, so the flags are dependency properties that
 * visuals can bind to or trigger on.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace hpUIFramework
{
    public class DatePickerDayItem : ContentControl
    {
        /// <summary>
        /// True when the date lies between the picker's begin and end dates, both ends included.
        /// </summary>
        public static readonly DependencyProperty IsInRangeProperty = DependencyProperty.Register("IsInRange", typeof(Boolean),
                                                                                                typeof(DatePickerDayItem),
                                                                                                new PropertyMetadata(false));

        /// <summary>
        /// False for the leading and trailing cells that belong to the months before and after.
        /// </summary>
        public static readonly DependencyProperty IsInCurrentMonthProperty = DependencyProperty.Register("IsInCurrentMonth", typeof(Boolean),
                                                                                                 typeof(DatePickerDayItem),
                                                                                                 new PropertyMetadata(false));

        /// <summary>
        /// Set for the begin and end dates and by the picker's selection handler; separate from the
        /// list's own selection state.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(Boolean),
                                                                                                 typeof(DatePickerDayItem),
                                                                                                 new PropertyMetadata(false));

        /// <summary>
        /// Assigned only in the constructor; the cell's date never changes after creation.
        /// </summary>
        private DateTime _date;

        public DateTime Date {
            get { return _date; }
        }

        public Boolean IsInRange
        {
            get { return (Boolean)GetValue(IsInRangeProperty); }
            set { SetValue(IsInRangeProperty, value); }
        }

        public Boolean IsInCurrentMonth
        {
            get { return (Boolean)GetValue(IsInCurrentMonthProperty); }
            set { SetValue(IsInCurrentMonthProperty, value); }
        }

        public Boolean IsSelected
        {
            get { return (Boolean)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        /// <summary>
        /// The constructor sets all three flags, so every cell starts with state computed by the
        /// picker rather than the false defaults.
        /// </summary>
        public DatePickerDayItem(DateTime date, Boolean isInSelectedRange, Boolean isInCurrentMonth, Boolean isSelected)
        {
            _date = date;
            IsInRange = isInSelectedRange;
            IsInCurrentMonth = isInCurrentMonth;
            IsSelected = isSelected;
        }


    }
}
