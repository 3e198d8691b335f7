/*
 * Code-behind for the batch customer update window; its constructor just loads the XAML layout
 * through InitializeComponent.
 */
using Client.Base.Models;
using System.Windows;

namespace Client.Base.Views
{
    /// <summary>
    /// CustomerUpdateBatchWindow.xaml 的交互逻辑
    /// </summary>
    public partial class CustomerUpdateBatchWindow : Window
    {
        public CustomerUpdateBatchWindow()
        {
            InitializeComponent();
        }
    }
}
