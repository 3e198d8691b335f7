/*
 * Edits an existing subscription picked by Id. Query loads it from the subscribe get endpoint into
 * the phone, email and message-type fields, and Save posts the edited values to the update
 * endpoint. The caller sets Id and ClientName before showing the window, and the fields stay empty
 * until Query runs. Stored numbers are sorted by numberType into phone or email text, with
 * comma-separated values turned into one line each, so Verify and Save read them the same way as
 * typed lines. Validation, and success reported through DialogResult, follow the add dialog.
 */
using DataAccess;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using Client.Base.Data;
using Common;
using Common.Utils;
using System.Linq;

namespace Client.Base.ViewModel
{
    public class CustomerMessageSubscripUpdateViewModel : NotificationObject
    {
        #region Property
        public DelegateCommand QueryCommand { get; private set; }
        public DelegateCommand<Window> SaveCommand { get; private set; }
        public DelegateCommand ClientCommand { get; private set; }
        public DelegateCommand<Window> CancelCommand { get; private set; }
        #endregion

        #region 属性

        /// <summary>
        /// The record key for both get and update. It raises no change notification and is set by
        /// the listing before the window opens.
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
        /// <summary>
        /// Filled by the caller from the list row. Nothing in this class sets it, yet Verify
        /// requires it, so an empty name blocks every save.
        /// </summary>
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

        /// <summary>
        /// Holds the last loaded record. Only its two lists are read, and their values are copied
        /// into the editable fields.
        /// </summary>
        private ClientSubscribe _clientSubscribe;
        public ClientSubscribe ClientSubscrp
        {
            get { return this._clientSubscribe; }
            set
            {
                this._clientSubscribe = value;
                this.RaisePropertyChanged("ClientSubscrp");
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
        /// The three flags start false. Query sets them true only for codes found in the record.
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
        /// Same patterns as the add dialog: 11-digit numbers with the listed prefixes, and
        /// addresses that end in a dot plus 2 to 8 letters.
        /// </summary>
        String telReg = "^(13[0-9]|14[01456879]|15[0-35-9]|16[2567]|17[0-8]|18[0-9]|19[0-35-9])\\d{8}$";
        String emailReg = "^([A-Za-z0-9_\\-\\.一-龥])+\\@([A-Za-z0-9_\\-\\.])+\\.([A-Za-z]{2,8})$";

        public CustomerMessageSubscripUpdateViewModel()
        {
            QueryCommand = new DelegateCommand(Query);
            SaveCommand = new DelegateCommand<Window>(Save);
            CancelCommand = new DelegateCommand<Window>(Cancel);

        }

        /// <summary>
        /// Posts { id } to the get endpoint. A failed status shows the server message. Exceptions,
        /// including a null record or a null list, end in the catch's message box.
        /// </summary>
        private void Query()
        {
            try
            {
                var param = new { id = Id };
                var content = JsonConvert.SerializeObject(param);
                var result = DataRequest.Query<ClientSubscribe>("/tms/client/subscribe/get", content);
                if (result.Status == "success")
                {
                    ClientSubscrp = result.Data;
                    if (ClientSubscrp.clientSubscribeNumberList.Count > 0)
                    {
                        var clientMobliePhoneList = new List<string>();
                        var clientEmailList = new List<string>();

                        foreach (var item in ClientSubscrp.clientSubscribeNumberList)
                        {
                            if (item != null)
                            {
                                // numberType 1 marks a phone. Every other value goes to the email
                                // list, and null entries are skipped.
                                if (item.numberType == 1) clientMobliePhoneList.Add(item.numberValue);
                                else clientEmailList.Add(item.numberValue);
                            }
                        }

                        if (clientMobliePhoneList.Count > 0)
                        {
                            foreach(var item in clientMobliePhoneList)
                            {
                                // += appends to whatever MobliePhone already holds, so a second
                                // Query adds the numbers again after the first set. A stored "a,b"
                                // adds "a\r\nb\r\n".
                                this.MobliePhone += ParsingPhoneOrEmail(item);
                            }
                        }

                        if (clientEmailList.Count > 0)
                        {
                            foreach (var item in clientEmailList)
                            {
                                this.Email += ParsingPhoneOrEmail(item);
                            }
                        }
                    }
                    if (ClientSubscrp.clientSubscribeItemList.Count > 0)
                    {
                        foreach (var item in ClientSubscrp.clientSubscribeItemList)
                        {
                            // Matching is by substring. The else-if chain lets one item set at
                            // most one flag, the first code it contains. Flags are only turned on
                            // here, never cleared.
                            if (item.itemValue.Contains("BILL_PUBLISH")) this.BillPublish = true;
                            else if (item.itemValue.Contains("FBA_PACKAGE_ABNORMAL")) this.FbaPackageAbnormal = true;
                            else if (item.itemValue.Contains("SKU_ABNORMAL")) this.SkuAbnormal = true;
                        }
                    }
                }
                else
                {
                    MessageBox.Show(Language.Get("Lang.CustomerMessageSubscrip") + ":" + result.Message);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same flow as the add dialog's Save, but the body carries the record id instead of
        /// clientId and goes to the update endpoint.
        /// </summary>
        private void Save(Window win)
        {
            try
            {
                if (!Verify()) return;

                List<string> phoneList = new List<string>();
                if (!string.IsNullOrWhiteSpace(MobliePhone))
                {
                    // Text built by Query ends in \r\n, so the split leaves empty trailing pieces,
                    // which the blank check drops.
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
                if(!string.IsNullOrWhiteSpace(Email))
                {
                    var emails= Regex.Split(Email, "\r|\r\n|\n", RegexOptions.IgnoreCase);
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

                List<string> itemValue = new List<string>();
                if (BillPublish) itemValue.Add("BILL_PUBLISH");
                if (FbaPackageAbnormal) itemValue.Add("FBA_PACKAGE_ABNORMAL");
                if (SkuAbnormal) itemValue.Add("SKU_ABNORMAL");

                // Only the record id ties this body to a subscription. No client value is sent.
                var param = new { id=Id, itemValue=itemValue, phoneList = phoneList, emailList = emailList };
                string content = JsonConvert.SerializeObject(param);
                var result = DataRequest.Post<int?>("/tms/client/subscribe/update", content);
                if (result.Status == "success")
                {
                    Toast.Show(Language.Get("Lang.SaveSuccess"));
                    // A true DialogResult makes the listing reload with Query("1").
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
        /// Closing without a DialogResult makes ShowDialog return false, so the listing skips its
        /// reload.
        /// </summary>
        private void Cancel(Window win)
        {
            if (win != null) win.Close();
        }

        /// <summary>
        /// Same checks and messages as the add dialog. Text loaded by Query splits cleanly:
        /// "a\r\nb\r\n" loses its \n characters, Trim removes the final \r, and splitting "a\rb"
        /// gives "a" and "b".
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

        /// <summary>
        /// 解析逗号分割的号码
        /// </summary>
        /// <param name="s">号码</param>
        /// <returns></returns>
        private string ParsingPhoneOrEmail(string s)
        {
            // Splits one stored value on commas and returns each piece followed by \r\n: "a,b"
            // becomes "a\r\nb\r\n" and "a" becomes "a\r\n". Null or empty input returns null,
            // which += in Query adds as nothing. Pieces are not trimmed here, so "a, b" gives a
            // line with a leading space that Verify and Save trim later.
            string str = null;
            if (!string.IsNullOrEmpty(s))
            {
                var list = new List<string>(s.Split(new char[] {',' }));
                if (list.Count>0)
                {
                    foreach(var item in list)
                    {
                        str=str + item+"\r\n";
                    }
                }
            }
            return str;
        }

        public class PhoneList
        {
            private string _phoneNum;
            public string PhoneNum
            {
                get { return this._phoneNum; }
                set { this._phoneNum = value; }
            }
        }

        public class EmailList
        {
            private string _emailNum;
            public string EmailNum
            {
                get { return this._emailNum; }
                set { this._emailNum = value; }
            }
        }

        /// <summary>
        /// The result type of the get endpoint. Query reads only its two lists.
        /// </summary>
        public class ClientSubscribe
        {
            public long? id;
            public string clientName;
            public List<ClientSubscribeNumber> clientSubscribeNumberList;
            public List<ClientSubscribeItem> clientSubscribeItemList;
        }

        /// <summary>
        /// numberValue may hold several comma-separated values. Query reads numberType 1 as phone
        /// and any other value as email.
        /// </summary>
        public class ClientSubscribeNumber
        {
            public string numberValue;
            public short numberType;
        }

        /// <summary>
        /// itemValue is matched by substring against BILL_PUBLISH, FBA_PACKAGE_ABNORMAL and
        /// SKU_ABNORMAL.
        /// </summary>
        public class ClientSubscribeItem
        {
            public string itemValue;
        }
    }
}
