/*
 * Lists customer message subscriptions and opens the dialogs that add, edit and delete them. The
 * filter fields ClientName, ManagerName and PageCount go to the subscribe query endpoint on a
 * BackgroundWorker, and the returned DataTable either replaces DataList or is appended to it. Row
 * holds the grid's current row and must be set before edit or delete can run, while delete acts on
 * the row whose IsSelected column is true. When an add or edit dialog closes with a true
 * DialogResult, the list reloads in replace mode, so the dialog view models report success only
 * through that result.
 */
using Client.Base.Data;
using Client.Base.Views;
using Common.Utils;
using DataAccess;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;

namespace Client.Base.ViewModel
{
    public class CustomerMessageSubViewModel : NotificationObject
    {

        #region Property
        public DelegateCommand ClientCommand { get; private set; }
        public DelegateCommand<string> MenuCommand { get; private set; }
        public DelegateCommand<string> QueryCommand { get; private set; }
        public DelegateCommand DeleteCommand { get; private set; }

        #endregion



        #region 属性

        private int? _clientId;
        public int? ClientId
        {
            get { return this._clientId; }
            set
            {
                this._clientId = value;
                this.RaisePropertyChanged("ClientId");
            }
        }

        private string _clientName;
        /// <summary>
        /// 客户名称
        /// </summary>
        public string ClientName
        {
            get { return this._clientName; }
            set
            {
                this._clientName = value;
                this.RaisePropertyChanged("ClientName");
            }
        }

        private string _managerName;
        /// <summary>
        /// 客户经理
        /// </summary>
        public string ManagerName
        {
            get { return this._managerName; }
            set
            {
                this._managerName = value;
                this.RaisePropertyChanged("ManagerName");
            }
        }

        private DataTable _dataList;
        public DataTable DataList
        {
            get { return this._dataList; }
            set
            {
                this._dataList = value;
                this.RaisePropertyChanged("DataList");
            }
        }

        /// <summary>
        /// Current grid row. The edit branch of SelectMenu and Delete both stop with the same
        /// prompt while it is null.
        /// </summary>
        private DataRowView _row;
        public DataRowView Row
        {
            get { return this._row; }
            set
            {
                this._row = value;
                this.RaisePropertyChanged("Row");
            }
        }

        /// <summary>
        /// Query sets this true when its background work starts and false at the end of its
        /// completion handler, whether or not rows came back.
        /// </summary>
        private bool? _isLoading = false;
        public bool? IsLoading
        {
            get { return this._isLoading; }
            set
            {
                this._isLoading = value;
                this.RaisePropertyChanged("IsLoading");
            }
        }

        /// <summary>
        /// Sent unchanged as pageCount in every query, and nothing in this class changes it.
        /// </summary>
        private int _pageCount;
        public int PageCount { get { return this._pageCount; } set { this._pageCount = value; RaisePropertyChanged("PageCount"); } }

        #endregion

        public CustomerMessageSubViewModel()
        {
            // MenuCommand and QueryCommand take a string command parameter: it picks the add or
            // edit branch, or the replace or append mode.
            ClientCommand = new DelegateCommand(Client);
            MenuCommand = new DelegateCommand<string>(SelectMenu);
            QueryCommand = new DelegateCommand<string>(Query);
            DeleteCommand = new DelegateCommand(Delete);
        }

        /// <summary>
        /// Only a true result from the picker copies the chosen client's Id and Name, so cancelling
        /// keeps the previous filter values.
        /// </summary>
        private void Client()
        {
            var win = new ClientSelectWindow();
            if (win.ShowDialog() == true)
            {
                ClientId = win.Client.Id;
                ClientName = win.Client.Name;
            }
        }

        /// <summary>
        /// Any value other than "Add" is treated as edit. The edit window's DataContext is cast to
        /// the update view model and given the row's ID and NAME before ShowDialog, so it can load
        /// by Id and pass its client-name check.
        /// </summary>
        private void SelectMenu(string type)
        {
            if ("Add".Equals(type))
            {
                CustomerMessageSubscripEditWindow win = new CustomerMessageSubscripEditWindow();
                var result = win.ShowDialog();
                if (result == true)
                {
                    // Mode "1" replaces the whole DataList, so the grid shows the server's current
                    // rows after an add.
                    Query("1");
                }
            }
            else
            {
                if (this.Row == null)
                {
                    Toast.Show(Language.Get("Lang.PleaseCheckTheSata"));
                    return;
                }
                CustomerMessageSubscripUpdateWindow win = new CustomerMessageSubscripUpdateWindow();
                var obj=win.DataContext as ViewModel.CustomerMessageSubscripUpdateViewModel;
                obj.Id = Converter.Convert<int?>(Row["ID"]);
                obj.ClientName = Converter.Convert<string>(Row["NAME"]);
                var result = win.ShowDialog();
                if (result == true)
                {
                    Query("1");
                }
            }
        }

        /// <summary>
        /// type "1" replaces DataList with the result and "2" appends its rows. Any other value
        /// still runs the request but drops the table.
        /// </summary>
        private void Query(string type)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (object sender, DoWorkEventArgs e) =>
            {
                this.IsLoading = true;

                // Null filters become empty strings and the manager name is trimmed, so all three
                // keys are always in the JSON body.
                var param = new { clientName = this.ClientName == null ? "": this.ClientName, managerName = this.ManagerName == null ? "" : this.ManagerName.Trim(),
                    pageCount = this.PageCount
                };
                string content = JsonConvert.SerializeObject(param);
                var table = DataRequest.QueryForDataTable("/tms/client/subscribe/query", content, DataColumnUtils.IsSelectedDefaultFalse,true);

                e.Result = table;

            };
            worker.RunWorkerCompleted += (object sender, RunWorkerCompletedEventArgs e) =>
            {


                var table = e.Result as DataTable;
                if (table != null)
                {
                    if (type == "1")
                    {
                        this.DataList = table;
                       
                    }
                    if (type == "2")
                    {
                        // Append mode: with no table yet, the result becomes DataList. Otherwise
                        // each row is copied by ItemArray, which DataRowCollection.Add matches by
                        // column position, so both tables need the same column order.
                        if (this.DataList == null) DataList = table;
                        else
                        {
                            foreach (var row in table.Rows)
                            {
                                this.DataList.Rows.Add((row as DataRow).ItemArray);
                            }
                        }

                    }
                }
                // The empty notice looks at DataList as a whole, so an append that returns nothing
                // on top of existing rows shows no notice.
                if (this.DataList == null || this.DataList.Rows.Count == 0)
                {
                    Toast.Show(Language.Get("Lang.QueryEmpty"));
                }

                this.IsLoading = false;
            };
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Deletes exactly one checked row. Row must be non-null, but the record deleted is the one
        /// whose IsSelected is true, which need not be Row. Zero or several checked rows make the
        /// method end with no message.
        /// </summary>
        private void Delete()
        {
            try
            {
                if (this.Row == null)
                {
                    Toast.Show(Language.Get("Lang.PleaseCheckTheSata"));
                    return;
                }
                // bool.Parse throws on any IsSelected text that is not true or false, and that
                // exception is shown by the catch below.
                var list = this.DataList.AsEnumerable().Where(i => bool.Parse(i["IsSelected"].ToString())).ToList();
                // The two bounds together mean exactly one checked row.
                if (list.Count > 0 && list.Count <= 1)
                {
                    var dataRows = new List<DataRow>();
                    var dialogResult = MessageBox.Show(Language.Get("Lang.ConfirmDeleteSelected"), Language.Get("Lang.Title.Alert"), MessageBoxButton.OKCancel, MessageBoxImage.Question);
                    if (dialogResult == MessageBoxResult.OK)
                    {
                        foreach (var item in list)
                        {
                            var param = new { id = Converter.Convert<long>(item["ID"]) };
                            dataRows.Add(item);
                            string content = JsonConvert.SerializeObject(param);
                            var result = DataRequest.Post<int?>("/tms/client/subscribe/delete", content);
                            if (result.Status == "success")
                            {
                                Toast.Show(Language.Get("Lang.DeleteSuccess"));
                                foreach (var row in dataRows)
                                {
                                    this.DataList.Rows.Remove(row);
                                }
                                // Removing the rows and then rebuilding through
                                // DefaultView.ToTable() assigns a new table to DataList, which
                                // raises its change notification so bound views refresh.
                                DataList = DataList.DefaultView.ToTable();
                            }
                            else
                            {
                                MessageBox.Show(Language.Get("Lang.DeleteFailed") + ":" + result.Message);
                            }
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                // Exceptions from parsing, conversion or the server call all end here as a plain
                // message box.
                MessageBox.Show(ex.Message);
            }
        }

    }
}
