using System;
using System.Windows;
using System.Windows.Controls;

namespace Client.Base.Views
{
    /// <summary>
    /// The subscription list; its menu opens the window named by the clicked item's Tag.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void OpenWindow(object sender, RoutedEventArgs e)
        {
            var type = ((MenuItem)e.OriginalSource).Tag as Type;
            if (type != null) ((Window)Activator.CreateInstance(type)).Show();
        }
    }
}
