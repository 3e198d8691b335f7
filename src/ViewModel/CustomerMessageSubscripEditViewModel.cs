/*
 * Collects a new subscription and posts it to the subscribe add endpoint: a client, phone numbers
 * or email addresses, and at least one of three message types. Phones and emails are edited as
 * multi-line text. Verify checks each line against a pattern, and Save then splits the same text
 * again into trimmed, non-blank lists for the JSON body. A successful post sets the dialog
 * window's DialogResult to true, which the listing view model takes as its signal to reload.
 */
using DataAccess;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using Client.Base.Data;
using Client.Base.Views;
using Common;
using Common.Utils;

namespace Client.Base.ViewModel
{
    public class CustomerMessageSubscripEditViewModel : NotificationObject
    {
        #region Property
        public DelegateCommand<Window> SaveCommand { get; private set; }
        public DelegateCommand ClientCommand { get; private set; }
        public DelegateCommand<Window> CancelCommand { get; private set; }
        #endregion

        #region 属性

        /// <summary>
        /// Stores a value without a change notification, and Save here does not send it.
        /// </summary>
        private int? _id;
        public int? Id
        {
            get { return this._id; }
            set { _id = value; }
        }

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

        private string _mobliePhone;
        public string MobliePhone
        {
            get { return this._mobliePhone; }
            set
            {
                this._mobliePhone = value;
                this.RaisePropertyChanged("MobliePhone");
            }
        }

        private string _email;
        public string Email
        {
            get { return this._email; }
            set
            {
                this._email = value;
                this.RaisePropertyChanged("Email");
            }
        }

        /// <summary>
        /// The three flags map in Save to the codes BILL_PUBLISH, FBA_PACKAGE_ABNORMAL and
        /// SKU_ABNORMAL.
        /// </summary>
        private bool _billPublish;
        public bool BillPublish
        {
            get { return this._billPublish; }
            set
            {
                this._billPublish = value;
                this.RaisePropertyChanged("BillPublish");
            }
        }

        private bool _fbaPackageAbnormal;
        public bool FbaPackageAbnormal
        {
            get { return this._fbaPackageAbnormal; }
            set
            {
                this._fbaPackageAbnormal = value;
                this.RaisePropertyChanged("FbaPackageAbnormal");
            }
        }

        private bool _SkuAbnormal;
        public bool SkuAbnormal
        {
            get { return this._SkuAbnormal; }
            set
            {
                this._SkuAbnormal = value;
                this.RaisePropertyChanged("SkuAbnormal");
            }
        }

        #endregion


        /// <summary>
        /// Matches exactly 11 digits: a leading 1, a second and third digit from the listed ranges,
        /// then 8 more. Inner spaces or a country prefix fail the match.
        /// </summary>
        String telReg = "^(13[0-9]|14[01456879]|15[0-35-9]|16[2567]|17[0-8]|18[0-9]|19[0-35-9])\\d{8}$";
        /// <summary>
        /// The local part may hold letters, digits, underscore, hyphen, dot and characters in the
        /// 一-龥 range. The domain allows the same ASCII set and must end in a dot followed by 2 to 8
        /// letters.
        /// </summary>
        String emailReg = "^([A-Za-z0-9_\\-\\.一-龥])+\\@([A-Za-z0-9_\\-\\.])+\\.([A-Za-z]{2,8})$";

        public CustomerMessageSubscripEditViewModel()
        {
            SaveCommand = new DelegateCommand<Window>(Save);
            ClientCommand = new DelegateCommand(SelectClient);
            CancelCommand = new DelegateCommand<Window>(Cancel);
        }

        /// <summary>
        /// Only a true picker result sets both fields. Verify checks ClientName, while Save sends
        /// ClientId.
        /// </summary>
        private void SelectClient()
        {
            var win = new ClientSelectWindow();
            if (win.ShowDialog() == true)
            {
                ClientId = win.Client.Id;
                ClientName = win.Client.Name;
            }
        }

        /// <summary>
        /// Verify shows its own message, so a failed check returns here silently. The raw text is
        /// split again here rather than reusing Verify's pieces.
        /// </summary>
        private void Save(Window win)
        {
            try
            {
                if (!Verify()) return;

                List<string> phoneList = new List<string>();
                if (!string.IsNullOrWhiteSpace(MobliePhone))
                {
                    // The pattern tries \r before \r\n, so "a\r\nb" splits into "a", "" and "b".
                    // The blank check below drops the empty piece and leaves "a" and "b".
                    var phones = Regex.Split(MobliePhone, "\r|\r\n|\n", RegexOptions.IgnoreCase);
                    foreach (var phone in phones)
                    {
                        if (phone.Trim().Equals(""))
                        {
                            continue;
                        }
                        else
                        {
                            phoneList.Add(phone.Trim());
                        }
                    }
                }

                List<string> emailList = new List<string>();
                if (!string.IsNullOrWhiteSpace(Email))
                {
                    var emails = Regex.Split(Email, "\r|\r\n|\n", RegexOptions.IgnoreCase);
                    foreach (var email in emails)
                    {
                        if (email.Trim().Equals(""))
                        {
                            continue;
                        }
                        else
                        {
                            emailList.Add(email.Trim());
                        }
                    }
                }

                // Codes are added in a fixed order for the flags that are set. Verify has already
                // required at least one.
                List<string> itemValue = new List<string>();
                if (BillPublish) itemValue.Add("BILL_PUBLISH");
                if (FbaPackageAbnormal) itemValue.Add("FBA_PACKAGE_ABNORMAL");
                if (SkuAbnormal) itemValue.Add("SKU_ABNORMAL");

                // The JSON keys use these exact names: clientId, itemValue, phoneList and
                // emailList.
                var param = new { clientId=ClientId, itemValue=itemValue, phoneList = phoneList, emailList = emailList };
                string content = JsonConvert.SerializeObject(param);
                var result = DataRequest.Post<int?>("/tms/client/subscribe/add", content);
                if (result.Status == "success")
                {
                    Toast.Show(Language.Get("Lang.SaveSuccess"));
                    // Setting DialogResult on a window shown with ShowDialog closes it and makes
                    // ShowDialog return true, which starts the listing's reload.
                    win.DialogResult = true;
                }
                else
                {
                    MessageBox.Show(Language.Get("Lang.SaveFail") + ":" + result.Message);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Closing without a DialogResult makes ShowDialog return false, so the caller does not
        /// reload.
        /// </summary>
        private void Cancel(Window win)
        {
            if (win != null) win.Close();
        }

        /// <summary>
        /// Gathers every failing label into one toast, each label followed by a space and the whole
        /// ending with the tips text, instead of stopping at the first failure. Phone and email
        /// text lose every \n and are trimmed before splitting on \r, so "a\r\nb\r\n" becomes
        /// "a\rb", then "a" and "b". A blank line between entries leaves an empty piece that fails
        /// the pattern. A label is added once for each failing entry, so two bad numbers add it
        /// twice.
        /// </summary>
        private bool Verify()
        {
            bool pass = true;
            var sb = new System.Text.StringBuilder();

            if (string.IsNullOrEmpty(ClientName))
            {
                sb.Append(Language.Get("Lang.ClientName"));
                sb.Append(" ");
                pass = false;
            }

            if (!string.IsNullOrWhiteSpace(MobliePhone))
            {
                var phones = Regex.Split(MobliePhone.Replace("\n", "").Trim(), "\r|\r\n", RegexOptions.IgnoreCase);
                foreach (var phone in phones)
                {
                    if (!Regex.IsMatch(phone.Trim(), telReg))
                    {
                        sb.Append(Language.Get("Lang.ContactPhone"));
                        sb.Append(" ");
                        pass = false;
                    }
                }
            }

            if (!string.IsNullOrWhiteSpace(Email))
            {
                var emails = Regex.Split(Email.Replace("\n", "").Trim(), "\r|\r\n", RegexOptions.IgnoreCase);
                foreach (var email in emails)
                {
                    if (!Regex.IsMatch(email.Trim(), emailReg))
                    {
                        sb.Append(Language.Get("Lang.Email"));
                        sb.Append(" ");
                        pass = false;
                    }
                }
            }

            // At least one contact channel is required. The pattern checks above are skipped for
            // blank fields.
            if (string.IsNullOrWhiteSpace(MobliePhone) && string.IsNullOrWhiteSpace(Email))
            {
                sb.Append(Language.Get("Lang.PhoneAndEmail"));
                sb.Append(" ");
                pass = false;
            }
            if (!BillPublish && !FbaPackageAbnormal && !SkuAbnormal)
            {
                sb.Append(Language.Get("Lang.MessageType"));
                sb.Append(" ");
                pass = false;
            }
            if (!pass)
            {
                sb.Append(Language.Get("Lang.VerifyTips"));
                Toast.Show(sb.ToString());
            }
            return pass;
        }
    }
}
