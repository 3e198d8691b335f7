using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Common.Utils
{
    public static class Toast
    {
        /// <summary>
        /// Shows the message in a small window that closes by itself after two seconds.
        /// </summary>
        public static void Show(string message)
        {
            var win = new Window
            {
                Content = new TextBlock { Text = message, Margin = new Thickness(16) },
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                ShowInTaskbar = false,
                Topmost = true
            };
            var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(2) };
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                win.Close();
            };
            win.Show();
            timer.Start();
        }
    }
}
