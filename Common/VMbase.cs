using Common.SmartePDSService;
using GalaSoft.MvvmLight;

namespace Common
{
    /// <summary>
    /// Base of the screens' view models.
    /// </summary>
    public class VMbase : ViewModelBase
    {
        private object _objView;
        private dbmlBusinessProcessView _CurrentItem;

        /// <summary>
        /// The view, handed over by the left menu after navigation.
        /// </summary>
        public object objView
        {
            get { return _objView; }
            set { _objView = value; RaisePropertyChanged("objView"); }
        }

        /// <summary>
        /// The business process the screen was opened for.
        /// </summary>
        public dbmlBusinessProcessView CurrentItem
        {
            get { return _CurrentItem; }
            set { _CurrentItem = value; RaisePropertyChanged("CurrentItem"); }
        }
    }
}
