/*
 * Describes one node of a tree of business processes: numeric ids tie a node to its parent,
 * strings carry view and title text, a brush and an image path set its look, and several
 * collections hold child nodes of the same type. Nothing here builds or fills the tree; other code
 * assigns every value.
 */
using GalaSoft.MvvmLight;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace MenuModule.Classes
{
    public class BusinessProcessTreeNew
    {
        /// <summary>
        /// Points at the parent node's BusinessProcessId; nothing here checks that such a node
        /// exists.
        /// </summary>
        public int ParentBusinessProcessId { get; set; }
        public int BusinessProcessId { get; set; }
        public string BusinessProcess { get; set; }
        public string ViewName { get; set; }
        public string TabTitleHin { get; set; }
        public string TabTitleEng { get; set; }
        public int WorkFlowId { get; set; }
        public string ViewTitleHin { get; set; }
        public string ViewTitleEng { get; set; }
        public string PageTitle { get; set; }
        /// <summary>
        /// Defaults to black, so a node whose brush is never set still has a colour.
        /// </summary>
        private Brush _Brush = Brushes.Black;
        public Brush Brush
        {
            get { return _Brush; }
            set { _Brush = value; }
        }

        public string ImageSource { get; set; }
        /// <summary>
        /// None of these collections has an initializer, so each stays null until assigned and
        /// callers must check before enumerating.
        /// </summary>
        public ObservableCollection<BusinessProcessTreeNew> systemBusinessProcessTree { get; set; }
        public ObservableCollection<BusinessProcessTreeNew> ControlPanelBusinessProcessTree { get; set; }
        public ObservableCollection<BusinessProcessTreeNew> masterBusinessProcessTree { get; set; }
        public ObservableCollection<BusinessProcessTreeNew> ficTranBusinessProcessTree { get; set; }
        public ObservableCollection<BusinessProcessTreeNew> fpsTranBusinessProcessTree { get; set; }
        public ObservableCollection<BusinessProcessTreeNew> commodityTranBusinessProcessTree { get; set; }
        public ObservableCollection<BusinessProcessTreeNew> wmTranBusinessProcessTree { get; set; }
        public ObservableCollection<BusinessProcessTreeNew> favoriteBusinessProcessTree { get; set; }
        public ObservableCollection<BusinessProcessTreeNew> SCPrintBusinessProcessTree { get; set; }
        public ObservableCollection<BusinessProcessTreeNew> ReportsBusinessProcessTree { get; set; }
        public ObservableCollection<BusinessProcessTreeNew> OtherBusinessProcessTree { get; set; }
    }
}
