/*
 * A month-grid date picker that edits one end of a begin/end range. Init copies the bound
 * BeginDate and EndDate into private working fields, picks the month to view from PickerType, and
 * builds the day grid. Clicks in the grid arrive through HandleSelectionChange, which moves the
 * working begin or end date and refreshes the existing day items in place. Previous and Next
 * rebuild the grid for another month. Done raises DatePickerClose and writes the working dates
 * back through Uninit. Cancel first resets the working dates, so a later Uninit writes back the
 * values that were there before.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;


namespace hpUIFramework
{
    public partial class DatePicker : UserControl, INotifyPropertyChanged
    {

        #region enums

        /// <summary>
        /// Chooses which end of the range this picker edits and which date it opens on.
        /// </summary>
        public enum PickerTypes
        {
            BeginningDate,
            EndingDate
        }

        #endregion

        #region Statics

        /// <summary>
        /// Direct routing means the close event is raised only on this picker and does not bubble
        /// to its parents.
        /// </summary>
        public static readonly RoutedEvent DatePickerCloseEvent = EventManager.RegisterRoutedEvent("DatePickerClose",
                                                                                                    RoutingStrategy.Direct,
                                                                                                    typeof(RoutedEventHandler),
                                                                                                    typeof(DatePicker));


        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(String),
                                                                                              typeof(DatePicker),
                                                                                              new PropertyMetadata("Select a Date"));

        /// <summary>
        /// The default is DateTime.Today as read once when the type's statics initialize, not a
        /// fresh value for each instance.
        /// </summary>
        public static readonly DependencyProperty BeginDateProperty = DependencyProperty.Register("BeginDate", typeof(DateTime),
                                                                                                typeof(DatePicker),
                                                                                                new PropertyMetadata(DateTime.Today));

        public static readonly DependencyProperty EndDateProperty = DependencyProperty.Register("EndDate", typeof(DateTime),
                                                                                                typeof(DatePicker),
                                                                                                new PropertyMetadata(DateTime.Today));

        /// <summary>
        /// No metadata is given, so the default is the enum's zero value, BeginningDate.
        /// </summary>
        public static readonly DependencyProperty PickerTypeProperty = DependencyProperty.Register("PickerType", typeof (PickerTypes),
                                                                                              typeof (DatePicker));

        #endregion

        #region Privates

        /// <summary>
        /// The month shown in the grid; only its year and month are used to lay out the days.
        /// </summary>
        private DateTime _currentViewingDate;
        /// <summary>
        /// Size of one day cell; the grid is sized to 7 of these across and one row per week.
        /// </summary>
        private Size _dayItemSize = new Size(45, 39);
        /// <summary>
        /// The last date chosen in the grid; HandleSelectionChange ignores a selection of this same
        /// date.
        /// </summary>
        private DateTime _currentSelectedDate;
        /// <summary>
        /// Working copy of the range start, edited while the picker is open and only pushed to
        /// BeginDate by Uninit.
        /// </summary>
        private DateTime _currentBeginDate;
        private DateTime _currentEndDate;

        private DoubleAnimation _shower = new DoubleAnimation(0, 1, new Duration(TimeSpan.FromMilliseconds(150)));
        private DoubleAnimation _hider = new DoubleAnimation(0, new Duration(TimeSpan.FromMilliseconds(150)));
        /// <summary>
        /// One collection is reused: BindDaysList clears and refills it, and UpdateDayList changes
        /// its items in place by index.
        /// </summary>
        private ObservableCollection<DatePickerDayItem> _dates = new ObservableCollection<DatePickerDayItem>();


        #endregion

        #region Properties

        /// <summary>
        /// Raises PropertyChanged so anything bound to the viewed month is refreshed after Init,
        /// Previous or Next.
        /// </summary>
        public DateTime  CurrentViewingDate
        {
            get { return _currentViewingDate; }
            set
            {
                _currentViewingDate = value;
                NotifyPropertyChanged("CurrentViewingDate");
            }
        }

        /// <summary>
        /// Must run before the grid is used, because BindDaysList reads the working dates set here.
        /// A Beginning picker opens on the begin date's month, an Ending picker on the end date's
        /// month.
        /// </summary>
        public void Init()
        {
            _currentBeginDate = BeginDate;
            _currentEndDate = EndDate;

            if (PickerType == PickerTypes.BeginningDate)
            {
                CurrentViewingDate = _currentSelectedDate = BeginDate;
            }
            else
            {
                CurrentViewingDate = _currentSelectedDate = EndDate;
            }

            BindDaysList();
        }

        /// <summary>
        /// Commits the working range to the bound properties; after HandleCancel these equal the
        /// old values, so nothing changes.
        /// </summary>
        public void Uninit()
        {
            BeginDate = _currentBeginDate;
            EndDate = _currentEndDate;
        }

        /// <summary>
        /// Read-only; the cell size cannot be changed from outside.
        /// </summary>
        public Size DayItemSize
        {
            get {return _dayItemSize;}
        }
        #endregion

        public DatePicker()
        {
            InitializeComponent();
        }

        #region Methods

        /// <summary>
        /// Binds the days list.
        /// Rebuilds the day items for the month being viewed.
        /// </summary>
        private void BindDaysList()
        {
            //Clear the dates and repopulate them
            _dates.Clear();

            //Account for rolling over the set
            Boolean isSelectedToShow = false;
            // Stays -1 when the edited date is not in the grid, which clears the list's selection
            // below.
            Int32 indexOfSelected = -1;
            Boolean currentMonth = false;

            Boolean isInRange = false;

            //1st Day
            var cal = CultureInfo.InvariantCulture.Calendar;
            // Grid cell count: days in the month plus leading cells back to Sunday plus trailing
            // cells to Saturday. A 31-day month starting on Wednesday (3) and ending on Friday (5)
            // gives 31 + 3 + 1 = 35 cells, five weeks.
            Int32 lastDayNumber = cal.GetDaysInMonth(CurrentViewingDate.Year, CurrentViewingDate.Month);
            //Get the number of the day of week of the first of the month
            var dayOfWeekNumberFirstOfMonth = (Int32)new DateTime(CurrentViewingDate.Year, CurrentViewingDate.Month, 1).DayOfWeek;
            //Get the number of the day of week of the last day of the month
            var dayOfWeekNumberLastOfMonth = (Int32)new DateTime(CurrentViewingDate.Year, CurrentViewingDate.Month, lastDayNumber).DayOfWeek;
            //Find out how many days this calendar month will take up
            //(it's the number of days this month + the beginning leading number + the number of days to fill)
            lastDayNumber = lastDayNumber + dayOfWeekNumberFirstOfMonth + (6 - dayOfWeekNumberLastOfMonth);

            //First day of the first week
            var firstDayFirstWeek = new DateTime(CurrentViewingDate.Year, CurrentViewingDate.Month, 1).Subtract(TimeSpan.FromDays(dayOfWeekNumberFirstOfMonth));


            // The first cell is the Sunday on or before the 1st, so each cell i is that Sunday
            // plus i days.
            for (int i = 0; i < lastDayNumber; i++)
            {
                var date = firstDayFirstWeek.AddDays(i);
                // The range test is inclusive at both ends; a cell equal to the begin or end date
                // counts as in range.
                if ((date.CompareTo(_currentBeginDate) == 0 || date.CompareTo(_currentBeginDate) > 0) && (date.CompareTo(_currentEndDate) == 0 || date.CompareTo(_currentEndDate) < 0))
                {
                    isInRange = true;
                }
                else
                {
                    isInRange = false;
                }

                if (date.Month == CurrentViewingDate.Month)
                {
                    currentMonth = true;
                }
                else
                {
                    currentMonth = false;
                }

                // Both range ends are drawn as selected. Only the end this picker edits becomes
                // the list's SelectedIndex. When begin and end are the same date, that cell is
                // chosen for either picker type.
                if (date.CompareTo(_currentBeginDate) == 0)
                {
                    isSelectedToShow = true;

                    if (PickerType == PickerTypes.BeginningDate || date.CompareTo(_currentEndDate) == 0)
                    {
                        indexOfSelected = i;
                    }
                    
                }
                else if (date.CompareTo(_currentEndDate) == 0)
                {
                    isSelectedToShow = true;
                    if (PickerType == PickerTypes.EndingDate)
                    {
                        indexOfSelected = i;
                    }
                }
                else
                {
                    isSelectedToShow = false;
                }

                _dates.Add(new DatePickerDayItem(date, isInRange, currentMonth, isSelectedToShow));
            }

            //Resize so it'll fit in 7xN grid
            DaysList.Width = 7 * _dayItemSize.Width;
            // The cell count is always a multiple of 7, so this integer division is exact; 35
            // cells give 5 rows of 39, a height of 195.
            DaysList.Height = (lastDayNumber / 7) * _dayItemSize.Height;

            //Set the days list to the dates
            DaysList.ItemsSource = _dates;

            //Set the selected date
            DaysList.SelectedIndex = indexOfSelected;
        }

        /// <summary>
        /// Updates the day list.
        /// Refreshes the range and selection state of the existing day items without rebuilding the view.
        /// </summary>
        private void UpdateDayList()
        {
            //Account for rolling over the set
            Boolean isSelectedToShow = false;
            // Same grid arithmetic as BindDaysList, so the cells line up one-to-one with the items
            // already in _dates.
            Boolean currentMonth = false;

            Boolean isInRange = false;


            //1st Day
            var cal = CultureInfo.InvariantCulture.Calendar;
            Int32 lastDayNumber = cal.GetDaysInMonth(CurrentViewingDate.Year, CurrentViewingDate.Month);
            //Get the number of the day of week of the first of the month
            var dayOfWeekNumberFirstOfMonth = (Int32)new DateTime(CurrentViewingDate.Year, CurrentViewingDate.Month, 1).DayOfWeek;
            //Get the number of the day of week of the last day of the month
            var dayOfWeekNumberLastOfMonth = (Int32)new DateTime(CurrentViewingDate.Year, CurrentViewingDate.Month, lastDayNumber).DayOfWeek;
            //Find out how many days this calendar month will take up
            //(it's the number of days this month + the beginning leading number + the number of days to fill)
            lastDayNumber = lastDayNumber + dayOfWeekNumberFirstOfMonth + (6 - dayOfWeekNumberLastOfMonth);

            //First day of the first week
            var firstDayFirstWeek = new DateTime(CurrentViewingDate.Year, CurrentViewingDate.Month, 1).Subtract(TimeSpan.FromDays(dayOfWeekNumberFirstOfMonth));


            // Assumes _dates was built by BindDaysList for the same viewed month; a different cell
            // count would index past the end or leave stale items.
            for (int i = 0; i < lastDayNumber; i++)
            {
                var date = firstDayFirstWeek.AddDays(i);

                if ((date.CompareTo(_currentBeginDate) == 0 || date.CompareTo(_currentBeginDate) > 0) && (date.CompareTo(_currentEndDate) == 0 || date.CompareTo(_currentEndDate) < 0))
                {
                    isInRange = true;
                }
                else
                {
                    isInRange = false;
                }

                if (date.Month == CurrentViewingDate.Month)
                {
                    currentMonth = true;
                }
                else
                {
                    currentMonth = false;
                }

                // Unlike BindDaysList, this does not touch the list's SelectedIndex; it only
                // redraws both range ends as selected.
                if (date.CompareTo(_currentBeginDate) == 0)
                {
                    isSelectedToShow = true;
                }
                else if (date.CompareTo(_currentEndDate) == 0)
                {
                    isSelectedToShow = true;
                }
                else
                {
                    isSelectedToShow = false;
                }

                // Changing the items' dependency properties lets their visuals update without
                // replacing the ItemsSource.
                _dates[i].IsInRange = isInRange;
                _dates[i].IsInCurrentMonth = currentMonth;
                _dates[i].IsSelected = isSelectedToShow;
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Maps the CLR event to the routed DatePickerCloseEvent so XAML handlers can attach to it.
        /// </summary>
        public event RoutedEventHandler DatePickerClose
        {
            add { AddHandler(DatePickerCloseEvent, value); }
            remove { RemoveHandler(DatePickerCloseEvent, value); }
        }

        public String  Title
        {
            get { return (String)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public DateTime BeginDate
        {
            get { return (DateTime)GetValue(BeginDateProperty); }
            set { SetValue(BeginDateProperty, value); }
        }

        public DateTime EndDate
        {
            get { return (DateTime)GetValue(EndDateProperty); }
            set { SetValue(EndDateProperty, value); }
        }


        public PickerTypes PickerType
        {
            get { return (PickerTypes)GetValue(PickerTypeProperty); }
            set { SetValue(PickerTypeProperty, value); }
        }

        /// <summary>
        /// Moving to another month rebuilds the items, because the cell count and dates differ from
        /// month to month.
        /// </summary>
        private void HandlePrevious(object sender, RoutedEventArgs e)
        {
            CurrentViewingDate = CurrentViewingDate.AddMonths(-1);
            BindDaysList();
        }

        private void HandleNext(object sender, RoutedEventArgs e)
        {
            CurrentViewingDate = CurrentViewingDate.AddMonths(1);
            BindDaysList();
        }

        /// <summary>
        /// Handles the selection change.
        /// Just updates the selected item.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The selection change arguments.</param>
        public void HandleSelectionChange(object sender, SelectionChangedEventArgs args)
        {
            // Clears the flag on the item that lost selection, so only the new choice shows as
            // selected in the list.
            if (args.RemovedItems.Count > 0)
            {
                ((DatePickerDayItem) args.RemovedItems[0]).IsSelected = false;
            }

            if (args.AddedItems.Count > 0)
            {
                // Skips the update when the chosen date is already the current one, such as when
                // BindDaysList sets SelectedIndex back to the edited date.
                if (_currentSelectedDate.CompareTo(((DatePickerDayItem)args.AddedItems[0]).Date) != 0)
                {
                    ((DatePickerDayItem)args.AddedItems[0]).IsSelected = true;
                    _currentSelectedDate = ((DatePickerDayItem)args.AddedItems[0]).Date;
                    // The other end is pushed so begin never passes end. A Beginning picker with
                    // end on the 10th and a click on the 15th moves both to the 15th.
                    if (PickerType == PickerTypes.BeginningDate)
                    {
                        _currentBeginDate = _currentSelectedDate;

                        if (_currentSelectedDate.CompareTo(_currentEndDate) > 0)
                        {
                            _currentEndDate = _currentSelectedDate;
                        }
                    }
                    else if (PickerType == PickerTypes.EndingDate)
                    {
                        _currentEndDate = _currentSelectedDate;

                        // Same rule in the other direction: picking an end before the begin date
                        // pulls the begin date back to it.
                        if (_currentSelectedDate.CompareTo(_currentBeginDate) < 0)
                        {
                            _currentBeginDate = _currentSelectedDate;
                        }
                    }

                    // Recomputes range shading and both end markers on the existing items.
                    UpdateDayList();
                }
            }
        }

        /// <summary>
        /// Resets the working range before closing, so a later Uninit writes back the unchanged
        /// bound values.
        /// </summary>
        private void HandleCancel(object sender, RoutedEventArgs e)
        {
            _currentBeginDate = BeginDate;
            _currentEndDate = EndDate;

            RaiseEvent(new RoutedEventArgs(DatePickerCloseEvent, null));
        }


        /// <summary>
        /// The close event goes out first and then the working range is committed to BeginDate and
        /// EndDate.
        /// </summary>
        private void HandleDone(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(DatePickerCloseEvent, null));

            Uninit();
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies nothing; a null check guards against raising with no subscribers.
        /// </summary>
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
