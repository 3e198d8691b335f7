using Client.Base.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace Client.Base.Views
{
    /// <summary>
    /// CustomerMessageSubscripUpdateWindow.xaml 的交互逻辑
    /// </summary>
    public partial class CustomerMessageSubscripUpdateWindow : Window
    {
        public CustomerMessageSubscripUpdateWindow()
        {
            // InitializeComponent loads the paired XAML; named elements are null before this call.
            InitializeComponent();
            // The caller sets the view model's Id before ShowDialog, so the query waits for Loaded.
            Loaded += (sender, e) => ((CustomerMessageSubscripUpdateViewModel)DataContext).QueryCommand.Execute(null);
        }
    }
}
