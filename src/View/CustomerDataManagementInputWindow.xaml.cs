/*
 * Code-behind for the customer data management input window; its constructor just loads the XAML
 * layout through InitializeComponent.
 */
using System.Windows;

namespace Client.Base.View
{
    /// <summary>
    /// CustomerDataManagementInputWindow.xaml 的交互逻辑
    /// </summary>
    public partial class CustomerDataManagementInputWindow : Window
    {
        public CustomerDataManagementInputWindow()
        {
            InitializeComponent();
        }
    }
}
