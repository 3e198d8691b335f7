using Client.Base.Models;
using Common.Utils;
using DataAccess;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Client.Base.Views
{
    /// <summary>
    /// Client picker: OK hands back the checked client in Client and closes with DialogResult true.
    /// </summary>
    public partial class ClientSelectWindow : Window
    {
        public OrganizationModel Client { get; private set; }

        public ClientSelectWindow()
        {
            InitializeComponent();
            try
            {
                var result = DataRequest.Query<List<OrganizationModel>>("/tms/client/query", "{}");
                dg.ItemsSource = result.Data;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void Ok(object sender, RoutedEventArgs e)
        {
            var clients = dg.ItemsSource as List<OrganizationModel>;
            Client = clients == null ? null : clients.FirstOrDefault(i => i.IsSelected);
            if (Client == null)
            {
                Toast.Show(Common.Utils.Language.Get("Lang.PleaseCheckTheSata"));
                return;
            }
            DialogResult = true;
        }
    }
}
