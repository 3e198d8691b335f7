using Microsoft.Practices.Prism.ViewModel;

namespace Common
{
    /// <summary>
    /// Base of a model that can be checked in a list.
    /// </summary>
    public class Selectable : NotificationObject
    {
        private bool _isSelected;
        public bool IsSelected
        {
            get { return this._isSelected; }
            set
            {
                this._isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }
    }
}
