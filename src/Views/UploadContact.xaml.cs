/*
 * Code-behind for the contact upload window; it loads its XAML and exposes LocalTemplateFile, a
 * byte array that callers can set or read.
 */
using Common;
using Common.Controls;
using System.Windows;

namespace Client.Base.Views
{
    /// <summary>
    /// UploadContact.xaml 的交互逻辑
    /// </summary>
    public partial class UploadContact : Window
    {
        public byte[] LocalTemplateFile { get; set; }
        public UploadContact()
        {
            InitializeComponent();
        }
    }
}
