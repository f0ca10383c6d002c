/*
 * Opens the example window and lists the numbers 1 to 40 in Items.
 */
using System.Linq;
using System.Windows;

namespace hpUIFramework.Example
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            Items.ItemsSource = Enumerable.Range(1, 40);
        }
    }
}
