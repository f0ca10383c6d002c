using System.Windows;

namespace hpUIFramework
{
    /// <summary>
    /// ItemSelectedEventArgs. Contains event data for ListBox selected item change.
    /// </summary>
    public class ItemSelectedEventArgs : RoutedEventArgs
    {
        private object _selectedItem;
        public object SelectedItem
        {
            get { return _selectedItem; }
        }

        /// <summary>
        /// Stores the routed event so the args know which event they belong to.
        /// </summary>
        public ItemSelectedEventArgs(RoutedEvent id, object selectedItem)
            : base()
        {
            this.RoutedEvent = id;
            _selectedItem = selectedItem;
        }
    }
}
