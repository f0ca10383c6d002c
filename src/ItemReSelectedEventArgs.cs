using System.Windows;

namespace hpUIFramework
{
    /// <summary>
    /// ItemReSelectedEventArgs. Contains event data for recall ItemSelectEvent if selected item changed.
    /// </summary>
    public class ItemReSelectedEventArgs : RoutedEventArgs
    {
        private object _reSelectedItem;
        public object ReSelectedItem
        {
            get { return _reSelectedItem; }
        }

        /// <summary>
        /// The routed event is set here so the args can be raised without naming the event again.
        /// </summary>
        public ItemReSelectedEventArgs(RoutedEvent id, object reSelectedItem)
        {
            this.RoutedEvent = id;
            _reSelectedItem = reSelectedItem;
        }
    }
}
