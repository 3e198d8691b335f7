using System.Data;

namespace Client.Base.Data
{
    public static class DataColumnUtils
    {
        /// <summary>
        /// A new "IsSelected" column at each read, since a column belongs to one table only.
        /// </summary>
        public static DataColumn IsSelectedDefaultFalse
        {
            get { return new DataColumn("IsSelected", typeof(bool)) { DefaultValue = false }; }
        }
    }
}
