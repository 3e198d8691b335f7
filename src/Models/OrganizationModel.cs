/*
 * Holds one organization's record as a set of bindable properties for the client's views. Each
 * property follows the same pattern: a private field backs it, the getter returns the field, and
 * the setter stores the value and then calls RaisePropertyChanged, inherited from Selectable, with
 * the property's name. The properties do not depend on one another, so they can be set in any
 * order, and none of them checks or changes its input. Value-type fields are nullable, so an unset
 * Id, Type, CreateDate, ModifyDate or Status reads as null rather than as zero or a default date.
 */
using Common;

namespace Client.Base.Models
{
    #region - 企业信息 -
    /// <summary>
    /// 企业信息
    /// </summary>
    public class OrganizationModel : Selectable
    {
        #region - Id -
        /// <summary>
        /// Null and 0 are distinct values here, so a check for an unset Id must use HasValue rather
        /// than compare with 0.
        /// </summary>
        private int? _id;
        /// <summary>
        /// Id
        /// </summary>
        public int? Id
        {
            set 
            { 
                // The field is written before the notification, so a handler that reads Id back in
                // response already sees the new value; reversing the two lines would give
                // listeners the old one.
                this._id = value;
                // The string must match the property name exactly, because a misspelling still
                // compiles but bindings on Id would not refresh. There is no equality check, so
                // assigning the same value again still raises a notification.
                RaisePropertyChanged("Id");
            }
            get { return this._id; }
        }
        #endregion

        #region - Name -
        /// <summary>
        /// Strings are stored exactly as given, and null, empty or whitespace values are accepted
        /// without trimming; the same holds for every string property here.
        /// </summary>
        private string _name;
        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            set 
            { 
                this._name = value;
                RaisePropertyChanged("Name");
            }
            get { return this._name; }
        }
        #endregion

        #region - Alias -
        private string _alias;
        /// <summary>
        /// Alias
        /// </summary>
        public string Alias
        {
            set 
            { 
                this._alias = value;
                RaisePropertyChanged("Alias");
            }
            get { return this._alias; }
        }
        #endregion

        #region - Type -
        private short? _type;
        /// <summary>
        /// Type
        /// </summary>
        public short? Type
        {
            set 
            { 
                this._type = value;
                RaisePropertyChanged("Type");
            }
            get { return this._type; }
        }
        #endregion

        #region - Address -
        private string _address;
        /// <summary>
        /// Address
        /// </summary>
        public string Address
        {
            set 
            { 
                this._address = value;
                RaisePropertyChanged("Address");
            }
            get { return this._address; }
        }
        #endregion

        #region - Contact -
        private string _contact;
        /// <summary>
        /// Contact
        /// </summary>
        public string Contact
        {
            set 
            { 
                this._contact = value;
                RaisePropertyChanged("Contact");
            }
            get { return this._contact; }
        }
        #endregion

        #region - Phone -
        private string _phone;
        /// <summary>
        /// Phone
        /// </summary>
        public string Phone
        {
            set 
            { 
                this._phone = value;
                RaisePropertyChanged("Phone");
            }
            get { return this._phone; }
        }
        #endregion

        #region - CreateUser -
        private string _createUser;
        /// <summary>
        /// CreateUser
        /// </summary>
        public string CreateUser
        {
            set 
            { 
                this._createUser = value;
                RaisePropertyChanged("CreateUser");
            }
            get { return this._createUser; }
        }
        #endregion

        #region - CreateDate -
        /// <summary>
        /// The value is stored as given, with no time-zone conversion; null means no creation time
        /// is recorded.
        /// </summary>
        private System.DateTime? _createDate;
        /// <summary>
        /// CreateDate
        /// </summary>
        public System.DateTime? CreateDate
        {
            set 
            { 
                this._createDate = value;
                RaisePropertyChanged("CreateDate");
            }
            get { return this._createDate; }
        }
        #endregion

        #region - ModifyUser -
        private string _modifyUser;
        /// <summary>
        /// ModifyUser
        /// </summary>
        public string ModifyUser
        {
            set 
            { 
                this._modifyUser = value;
                RaisePropertyChanged("ModifyUser");
            }
            get { return this._modifyUser; }
        }
        #endregion

        #region - ModifyDate -
        private System.DateTime? _modifyDate;
        /// <summary>
        /// ModifyDate
        /// </summary>
        public System.DateTime? ModifyDate
        {
            set 
            { 
                this._modifyDate = value;
                RaisePropertyChanged("ModifyDate");
            }
            get { return this._modifyDate; }
        }
        #endregion

        #region - Status -
        /// <summary>
        /// The value is kept as a raw short with no range check, so any value, including a negative
        /// one, is accepted; Type behaves the same way.
        /// </summary>
        private short? _status;
        /// <summary>
        /// Status
        /// </summary>
        public short? Status
        {
            set 
            { 
                this._status = value;
                RaisePropertyChanged("Status");
            }
            get { return this._status; }
        }
        #endregion

        #region - Memo -
        private string _memo;
        /// <summary>
        /// Memo
        /// </summary>
        public string Memo
        {
            set 
            { 
                this._memo = value;
                RaisePropertyChanged("Memo");
            }
            get { return this._memo; }
        }
        #endregion
    }
    #endregion
}
