/*
 * Code-behind for the customer message subscription edit window; its constructor just loads the
 * XAML layout through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Client.Base.Views
{
    /// <summary>
    /// CustomerMessageSubscripEditWindow.xaml 的交互逻辑
    /// </summary>
    public partial class CustomerMessageSubscripEditWindow : Window
    {
        public CustomerMessageSubscripEditWindow()
        {
            InitializeComponent();
        }

    }
}
