/*
 * Code-behind for the customer registration input window; its constructor just loads the XAML
 * layout through InitializeComponent.
 */
using System.Windows;

namespace Client.Base.View
{
    /// <summary>
    /// CustomerRegistrationInputWindow.xaml 的交互逻辑
    /// </summary>
    public partial class CustomerRegistrationInputWindow : Window
    {
        public CustomerRegistrationInputWindow()
        {
            InitializeComponent();
        }
    }
}
