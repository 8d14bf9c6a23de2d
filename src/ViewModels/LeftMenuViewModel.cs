/*
 * Builds the left navigation menu for the signed-in user. A WCF agent returns a flat list of
 * business processes, which is grouped into ten section trees by fixed root parent ids, and a flag
 * is set for each section that has any entries so the view can show or hide it. Loading starts on
 * a background worker from the constructor and runs again when F5 is pressed; both paths use one
 * loader, which stores the list in a shared static before building the trees. Clicking a tree node
 * or the inbox command navigates Prism's "MainRegion" to a view by name, passing
 * BusinessProcessId, DocId and AckNo as a query string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using CommonServiceLocator;
using Common.SmartePDSService;
using MenuModule.Services;
using MenuModule.Models;
using Common;
using Microsoft.Practices.Prism.Commands;
using System.Windows.Input;
using MenuModule.Classes;
using GalaSoft.MvvmLight.Command;
using System.Collections.ObjectModel;
using System.Windows;
using Microsoft.Practices.Prism;



namespace MenuModule.ViewModels
{
    /// <summary>
    /// Derives from VMbase, which supplies RaisePropertyChanged and the objView property that tree
    /// navigation sets on the target view's model.
    /// </summary>
    public class LeftMenuViewModel : VMbase
    {
        private readonly IDataService _dataService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IRegionManager _regionManager;
        private readonly DataItems _model;
        /// <summary>
        /// Its parameter must be a BusinessProcessTreeNew node. Any other type fails the cast
        /// inside the handler and is reported in a message box.
        /// </summary>
        public DelegateCommand<object> TreeClickCommand { private set; get; }
        /// <summary>
        /// Receives key events, but only F5 triggers a reload; every other key is ignored.
        /// </summary>
        public DelegateCommand<KeyEventArgs> cmdRefereshMenu { private set; get; }

        /// <summary>
        /// Service agent used by the loader. The constructor assigns it before starting the
        /// background load, so it is never null on the first call.
        /// </summary>
        private Common.ServiceAgent.MasterWCFAgent.IMasterWCFagent _Agent;
        public Common.ServiceAgent.MasterWCFAgent.IMasterWCFagent Agent
        {
            get { return _Agent; }
            set { _Agent = value; }
        }

        /// <summary>
        /// True from construction until the first background load returns. An F5 reload does not
        /// change it.
        /// </summary>
        private bool _isBusy;
        public bool isBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                RaisePropertyChanged("isBusy");
            }
        }

        /// <summary>
        /// Each of the ten Visible*NavBar flags below starts false. The loader resets all ten to
        /// false before every rebuild, because TreeNodeRecursive only ever sets them to true.
        /// Without that reset, a section emptied on refresh would stay visible. Each setter raises
        /// PropertyChanged even when the value does not change.
        /// </summary>
        private bool _VisibleOtherNavBar = false;
        public bool VisibleOtherNavBar
        {
            get
            {
                return _VisibleOtherNavBar;
            }
            set
            {
                _VisibleOtherNavBar = value;
                this.RaisePropertyChanged("VisibleOtherNavBar");
            }
        }
        private bool _VisibleMasterNavBar = false;
        public bool VisibleMasterNavBar
        {
            get
            {
                return _VisibleMasterNavBar;
            }
            set
            {
                _VisibleMasterNavBar = value;
                this.RaisePropertyChanged("VisibleMasterNavBar");
            }
        }

        private bool _VisibleFICNavBar = false;
        public bool VisibleFICNavBar
        {
            get
            {
                return _VisibleFICNavBar;
            }
            set
            {
                _VisibleFICNavBar = value;
                this.RaisePropertyChanged("VisibleFICNavBar");
            }
        }

        private bool _VisibleFPSNavBar = false;
        public bool VisibleFPSNavBar
        {
            get
            {
                return _VisibleFPSNavBar;
            }
            set
            {
                _VisibleFPSNavBar = value;
                this.RaisePropertyChanged("VisibleFPSNavBar");
            }
        }

        private bool _VisibleCommodityNavBar = false;
        public bool VisibleCommodityNavBar
        {
            get
            {
                return _VisibleCommodityNavBar;
            }
            set
            {
                _VisibleCommodityNavBar = value;
                this.RaisePropertyChanged("VisibleCommodityNavBar");
            }
        }

        private bool _VisibleWMNavBar = false;
        public bool VisibleWMNavBar
        {
            get
            {
                return _VisibleWMNavBar;
            }
            set
            {
                _VisibleWMNavBar = value;
                this.RaisePropertyChanged("VisibleWMNavBar");
            }
        }

        private bool _VisibleSystemNavBar = false;
        public bool VisibleSystemNavBar
        {
            get
            {
                return _VisibleSystemNavBar;
            }
            set
            {
                _VisibleSystemNavBar = value;
                this.RaisePropertyChanged("VisibleSystemNavBar");
            }
        }

        private bool _VisibleControlPanelNavBar = false;
        public bool VisibleControlPanelNavBar
        {
            get
            {
                return _VisibleControlPanelNavBar;
            }
            set
            {
                _VisibleControlPanelNavBar = value;
                this.RaisePropertyChanged("VisibleControlPanelNavBar");
            }
        }

        private bool _VisibleSCPrintNavBar = false;
        public bool VisibleSCPrintNavBar
        {
            get
            {
                return _VisibleSCPrintNavBar;
            }
            set
            {
                _VisibleSCPrintNavBar = value;
                this.RaisePropertyChanged("VisibleSCPrintNavBar");
            }
        }

        private bool _VisibleReportsNavBar = false;
        public bool VisibleReportsNavBar
        {
            get
            {
                return _VisibleReportsNavBar;
            }
            set
            {
                _VisibleReportsNavBar = value;
                this.RaisePropertyChanged("VisibleReportsNavBar");
            }
        }


        /// <summary>
        /// Flat list from the last successful load, which every TreeNodeRecursive call filters by
        /// parent id. It must be assigned before the trees are built. If it is null, each section
        /// build throws inside its own try block and returns an empty tree.
        /// </summary>
        private ObservableCollection<dbmlBusinessProcessView> _objdbmlBusinessProcess;
        public ObservableCollection<dbmlBusinessProcessView> objdbmlBusinessProcess
        {
            get { return _objdbmlBusinessProcess; }
            set
            {
                _objdbmlBusinessProcess = value;
                RaisePropertyChanged("objdbmlBusinessProcess");
            }
        }

        /// <summary>
        /// Each section tree below is replaced by a new collection on every load. Bindings
        /// therefore see the change through PropertyChanged on the property, not through collection
        /// events.
        /// </summary>
        private ObservableCollection<BusinessProcessTreeNew> _wmTranBusinessProcessTree;
        public ObservableCollection<BusinessProcessTreeNew> wmTranBusinessProcessTree
        {
            get { return _wmTranBusinessProcessTree; }
            set
            {
                _wmTranBusinessProcessTree = value;
                RaisePropertyChanged("wmTranBusinessProcessTree");
            }
        }

        private ObservableCollection<BusinessProcessTreeNew> _MasterBusinessProcessTree;
        public ObservableCollection<BusinessProcessTreeNew> masterBusinessProcessTree
        {
            get { return _MasterBusinessProcessTree; }
            set
            {
                _MasterBusinessProcessTree = value;
                RaisePropertyChanged("masterBusinessProcessTree");
            }
        }

        private ObservableCollection<BusinessProcessTreeNew> _OtherBusinessProcessTree;
        public ObservableCollection<BusinessProcessTreeNew> OtherBusinessProcessTree
        {
            get { return _OtherBusinessProcessTree; }
            set
            {
                _OtherBusinessProcessTree = value;
                RaisePropertyChanged("OtherBusinessProcessTree");
            }
        }

        private ObservableCollection<BusinessProcessTreeNew> _ficTranBusinessProcessTree;
        public ObservableCollection<BusinessProcessTreeNew> ficTranBusinessProcessTree
        {
            get { return _ficTranBusinessProcessTree; }
            set
            {
                _ficTranBusinessProcessTree = value;
                RaisePropertyChanged("ficTranBusinessProcessTree");
            }
        }

        private ObservableCollection<BusinessProcessTreeNew> _fpsTranBusinessProcessTree;
        public ObservableCollection<BusinessProcessTreeNew> fpsTranBusinessProcessTree
        {
            get { return _fpsTranBusinessProcessTree; }
            set
            {
                _fpsTranBusinessProcessTree = value;
                RaisePropertyChanged("fpsTranBusinessProcessTree");
            }
        }

        private ObservableCollection<BusinessProcessTreeNew> _commodityTranBusinessProcessTree;
        public ObservableCollection<BusinessProcessTreeNew> commodityTranBusinessProcessTree
        {
            get { return _commodityTranBusinessProcessTree; }
            set
            {
                _commodityTranBusinessProcessTree = value;
                RaisePropertyChanged("commodityTranBusinessProcessTree");
            }
        }

        private ObservableCollection<BusinessProcessTreeNew> _systemBusinessProcessTree;
        public ObservableCollection<BusinessProcessTreeNew> systemBusinessProcessTree
        {
            get { return _systemBusinessProcessTree; }
            set
            {
                _systemBusinessProcessTree = value;
                RaisePropertyChanged("systemBusinessProcessTree");
            }
        }

        private ObservableCollection<BusinessProcessTreeNew> _ControlPanelBusinessProcessTree;
        public ObservableCollection<BusinessProcessTreeNew> ControlPanelBusinessProcessTree
        {
            get { return _ControlPanelBusinessProcessTree; }
            set
            {
                _ControlPanelBusinessProcessTree = value;
                RaisePropertyChanged("ControlPanelBusinessProcessTree");
            }
        }
        

        private ObservableCollection<BusinessProcessTreeNew> _SCPrintBusinessProcessTree;
        public ObservableCollection<BusinessProcessTreeNew> SCPrintBusinessProcessTree
        {
            get { return _SCPrintBusinessProcessTree; }
            set
            {
                _SCPrintBusinessProcessTree = value;
                RaisePropertyChanged("SCPrintBusinessProcessTree");
            }
        }

        private ObservableCollection<BusinessProcessTreeNew> _ReportsBusinessProcessTree;
        public ObservableCollection<BusinessProcessTreeNew> ReportsBusinessProcessTree
        {
            get { return _ReportsBusinessProcessTree; }
            set
            {
                _ReportsBusinessProcessTree = value;
                RaisePropertyChanged("ReportsBusinessProcessTree");
            }
        }

        /// <summary>
        /// Wires the commands and then starts the first menu load off the calling thread. The
        /// constructor returns before the menu is filled.
        /// </summary>
        public LeftMenuViewModel(IDataService dataService, IEventAggregator eventAggregator, IRegionManager regionManager)
        {
            _regionManager = regionManager;


            // Must come before RunWorkerAsync, since the worker calls straight into the loader,
            // which uses Agent.
            Agent = new Common.ServiceAgent.MasterWCFAgent.MasterWCFagent();
            // CanExecuteTreeClickCommand returns true, so the command is never disabled.
            TreeClickCommand = new DelegateCommand<object>(TreeClickCommandExecute, CanExecuteTreeClickCommand);
            cmdInbox = new RelayCommand<RoutedEventArgs>((obj) => oncmdInbox(obj));
            cmdRefereshMenu = new DelegateCommand<KeyEventArgs>(OncmdRefereshMenu);
            
            // Set before the worker starts so the busy state already shows while the load is
            // pending.
            isBusy = true;
            BackgroundWorker bw = new BackgroundWorker();
            // The loader has its own catch. This outer empty catch only swallows what escapes that
            // handler, so the worker always completes and clears isBusy.
            bw.DoWork += (o, ea) => { try { BusinessProcessGetByUserIdOfficeIdCompleted(); }
                    catch { } };
            // Runs after DoWork returns, whether the load succeeded, showed an error or threw.
            bw.RunWorkerCompleted += (o, ea) => {  isBusy = false; };
            bw.RunWorkerAsync();
        }

        void OncmdRefereshMenu(KeyEventArgs e)
        {
            // The reload runs synchronously on the thread that handled the key. Unlike the
            // constructor, it does not set isBusy.
            if (e.Key == Key.F5)
            {
                BusinessProcessGetByUserIdOfficeIdCompleted();
            }
        }

        /// <summary>
        /// The RoutedEventArgs is ignored; every invocation opens the same view.
        /// </summary>
        public RelayCommand<RoutedEventArgs> cmdInbox { private set; get; }
        void oncmdInbox(object obj)
        {
            try
            {
                // Goes through CallView. If the dashboard business process id is absent from the
                // shared list, for example before the first load succeeds, nothing happens and no
                // message is shown.
                CallView(Common.CommonHardCodeFunctions.GetDashBoardBPId(), 0, 0, "InboxView");              
              
            }
            catch (Exception ex)
            {
                // The handler receives the assembly name, class name, method name and exception
                // message. The catch blocks in the other methods pass the same four values.
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }


        /// <summary>
        /// Navigates the main region to the view named by the clicked node, then hands that view to
        /// its view model.
        /// </summary>
        private void TreeClickCommandExecute(object commandParameter)
        {
            try
            {
                // A null parameter, such as a click with no node, does nothing.
                if (commandParameter != null)
                {
                    IRegionManager regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();

                    // Both casts throw InvalidCastException if the parameter is not a
                    // BusinessProcessTreeNew. The catch below reports it.
                    int intBPId = ((BusinessProcessTreeNew)commandParameter).BusinessProcessId;
                    string strViewName = ((BusinessProcessTreeNew)commandParameter).ViewName;
                    UriQuery myQuery = new UriQuery();
                    // Nodes with id 0 or no ViewName are skipped, so clicking them does not
                    // navigate. DocId and AckNo are always sent as "0" from this path.
                    if (intBPId != 0 && !String.IsNullOrEmpty(strViewName))
                    {
                        myQuery.Add("BusinessProcessId", intBPId.ToString());
                        myQuery.Add("DocId", "0");
                        myQuery.Add("AckNo", "0");

                        // With id 42 and ViewName "X", Prism's UriQuery builds the relative URI
                        // "X?BusinessProcessId=42&DocId=0&AckNo=0".
                        regionManager.RequestNavigate("MainRegion", new Uri(strViewName + myQuery.ToString(), UriKind.Relative));
                        // Reads whichever view is active right after the request. SingleOrDefault
                        // throws if more than one view is active. If none is active, the following
                        // cast yields null and the DataContext access throws. Both cases end in
                        // the catch. The active view must be a UserControl whose DataContext
                        // derives from VMbase.
                        var CurrentPage = regionManager.Regions["MainRegion"].ActiveViews.SingleOrDefault();
                        ((VMbase)((System.Windows.Controls.UserControl)CurrentPage).DataContext).objView = CurrentPage;
                    }
                }
            }
            catch (Exception ex)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        private bool CanExecuteTreeClickCommand(object commandParameter)
        {
            //We always return 'true' but you could add your own additional logic here as well
            return true;
        }


        /// <summary>
        /// Loads the business processes for the signed-in user and office, then rebuilds every
        /// section tree and its visibility. It runs on a background thread from the constructor and
        /// on the UI thread from F5, and it raises property changes from whichever thread calls it.
        /// Any exception, including a failed service call, is shown in a message box, and the menu
        /// keeps its previous state.
        /// </summary>
        void BusinessProcessGetByUserIdOfficeIdCompleted()
        {
            try
            {
                // Blocking call to the service on the current thread, keyed by the signed-in user
                // and office ids.
                returndbmlBusinessProcessView result = Agent.BusinessProcessGetByUserIdOfficeId(SecurityInfoClient.UserId, SecurityInfoClient.OfficeId);
                // StatusId 1 is the only case that rebuilds the menu. Any other status shows its
                // Status text and leaves the trees and flags as they were.
                if (result.objdbmlStatus.StatusId == 1)
                {
                    // The shared static copy is what CallView checks. It is only refreshed here,
                    // on a successful load.
                    commonStatic.dbmlBusinessProcessList = result.objdbmlBusinessProcessView;
                    objdbmlBusinessProcess = result.objdbmlBusinessProcessView;
                    // Assigned before the ten rebuilds below because TreeNodeRecursive only sets
                    // flags to true. A section is visible after the rebuild only if its root has
                    // at least one child.
                    VisibleMasterNavBar = false;
                    VisibleSystemNavBar = false;
                    VisibleCommodityNavBar = false;
                    VisibleFICNavBar = false;
                    VisibleFPSNavBar = false;
                    VisibleWMNavBar = false;
                    VisibleControlPanelNavBar = false;
                    VisibleSCPrintNavBar = false;
                    VisibleReportsNavBar = false;
                    VisibleOtherNavBar = false;



                    // Each section's top level is the set of entries whose ParentBusinessProcessId
                    // equals the given root id. The string chooses which flag and which child
                    // property TreeNodeRecursive fills.
                    systemBusinessProcessTree = TreeNodeRecursive(-600, "System");
                    ControlPanelBusinessProcessTree = TreeNodeRecursive(-1000, "ControlPanel");
                    masterBusinessProcessTree = TreeNodeRecursive(-400, "Master");
                    ficTranBusinessProcessTree = TreeNodeRecursive(-101, "FICTrans");
                    fpsTranBusinessProcessTree = TreeNodeRecursive(-201, "FPSTrans");
                    commodityTranBusinessProcessTree = TreeNodeRecursive(-301, "CommodityTrans");
                    wmTranBusinessProcessTree = TreeNodeRecursive(-501, "WMTrans");
                    SCPrintBusinessProcessTree = TreeNodeRecursive(-700, "SCPrint");
                    ReportsBusinessProcessTree = TreeNodeRecursive(-900, "Reports");
                    OtherBusinessProcessTree = TreeNodeRecursive(-901, "Other");
                }
                else
                {
                    // Shows the service's Status text. The shared list, the trees and the
                    // visibility flags keep their previous values.
                    MessageBox.Show(result.objdbmlStatus.Status.ToString());
                }

            }
            catch (Exception ex)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }

        void BusinessProcessGetAllCompleted(object sender, Common.SmartePDSService.BusinessProcessGetAllCompletedEventArgs e)
        {
        }
        
      


        /// <summary>
        /// Builds one level of a section tree from the flat list and recurses depth-first for every
        /// entry that has children. The parent ids must form a tree: a chain that loops back to
        /// itself would recurse until the stack overflows. Example: entries A (id 10, parent -400),
        /// B (id 11, parent 10) and C (id 12, parent -600). TreeNodeRecursive(-400, "Master") finds
        /// only A and sets VisibleMasterNavBar. Because A has a child, it sets
        /// A.masterBusinessProcessTree to TreeNodeRecursive(10, "Master"), which returns [B]. The
        /// result is [A].
        /// </summary>
        private ObservableCollection<BusinessProcessTreeNew> TreeNodeRecursive(int intBPId, string strBusinessProcessTree)
        {
            ObservableCollection<BusinessProcessTreeNew> objBusinessProcessTreeView = new ObservableCollection<BusinessProcessTreeNew>();

            try
            {
                // Lazy filter over the whole flat list. Entries with a null parent never match a
                // root id.
                IEnumerable<dbmlBusinessProcessView> list = objdbmlBusinessProcess.Where(p => p.ParentBusinessProcessId == intBPId);

                foreach (dbmlBusinessProcessView item in list)
                {
                    // Any match marks the section visible. An unrecognised section name matches no
                    // case, so it sets no flag here and attaches no children below.
                    switch (strBusinessProcessTree)
                    {
                        case "Master":
                            VisibleMasterNavBar = true;
                            break;
                        case "ControlPanel":
                            VisibleControlPanelNavBar = true;
                            break;
                        case "System":
                            VisibleSystemNavBar = true;
                            break;
                        case "FICTrans":
                            VisibleFICNavBar = true;
                            break;
                        case "CommodityTrans":
                            VisibleCommodityNavBar = true;
                            break;
                        case "FPSTrans":
                            VisibleFPSNavBar = true;
                            break;
                        case "WMTrans":
                            VisibleWMNavBar = true;
                            break;
                        case "SCPrint":
                            VisibleSCPrintNavBar = true;
                            break;
                        case "Reports":
                            VisibleReportsNavBar = true;
                            break;
                        case "Other":
                            VisibleOtherNavBar = true;
                            break;
                    }

                    // Copies the entry into a tree node. The English and Hindi titles are kept
                    // side by side.
                    BusinessProcessTreeNew objBusinessProcessTreeNew = new BusinessProcessTreeNew();
                    objBusinessProcessTreeNew.BusinessProcess = item.BusinessProcessName;
                    objBusinessProcessTreeNew.BusinessProcessId = item.BusinessProcessId;
                    // A null ParentBusinessProcessId cannot reach here, since the filter matched
                    // it to intBPId. An entry with no WorkFlowId gets 0.
                    objBusinessProcessTreeNew.ParentBusinessProcessId = item.ParentBusinessProcessId.Value;
                    objBusinessProcessTreeNew.ViewName = item.ViewName;
                    objBusinessProcessTreeNew.TabTitleHin = item.TabTitleHindi;
                    objBusinessProcessTreeNew.TabTitleEng = item.TabTitle;
                    objBusinessProcessTreeNew.WorkFlowId = item.WorkFlowId ?? 0;
                    objBusinessProcessTreeNew.ViewTitleHin = item.ViewTitleHindi;
                    objBusinessProcessTreeNew.ViewTitleEng = item.ViewTitle;
                    // Falls back to BusinessProcessName when the entry has no PageTitle.
                    objBusinessProcessTreeNew.PageTitle = item.PageTitle != null ? item.PageTitle : item.BusinessProcessName;

                    // Scans the full list again for each entry to decide whether it has children.
                    // Cost grows with entries times list length.
                    if (objdbmlBusinessProcess.Where(p => p.ParentBusinessProcessId == objBusinessProcessTreeNew.BusinessProcessId).Count() > 0)
                    {
                        // Children go into the node property that matches the section name, so
                        // each node only fills the child collection of its own section.
                        switch (strBusinessProcessTree)
                        {
                            case "System":
                                objBusinessProcessTreeNew.systemBusinessProcessTree = TreeNodeRecursive(item.BusinessProcessId, strBusinessProcessTree);
                                break;
                            case "ControlPanel":
                                objBusinessProcessTreeNew.ControlPanelBusinessProcessTree = TreeNodeRecursive(item.BusinessProcessId, strBusinessProcessTree);
                                break;
                            case "Master":
                                objBusinessProcessTreeNew.masterBusinessProcessTree = TreeNodeRecursive(item.BusinessProcessId, strBusinessProcessTree);
                                break;
                            case "FICTrans":
                                objBusinessProcessTreeNew.ficTranBusinessProcessTree = TreeNodeRecursive(item.BusinessProcessId, strBusinessProcessTree);
                                break;
                            case "FPSTrans":
                                objBusinessProcessTreeNew.fpsTranBusinessProcessTree = TreeNodeRecursive(item.BusinessProcessId, strBusinessProcessTree);
                                break;
                            case "CommodityTrans":
                                objBusinessProcessTreeNew.commodityTranBusinessProcessTree = TreeNodeRecursive(item.BusinessProcessId, strBusinessProcessTree);
                                break;
                            case "WMTrans":
                                objBusinessProcessTreeNew.wmTranBusinessProcessTree = TreeNodeRecursive(item.BusinessProcessId, strBusinessProcessTree);
                                break;
                            case "SCPrint":
                                objBusinessProcessTreeNew.SCPrintBusinessProcessTree = TreeNodeRecursive(item.BusinessProcessId, strBusinessProcessTree);
                                break;
                            case "Reports":
                                objBusinessProcessTreeNew.ReportsBusinessProcessTree = TreeNodeRecursive(item.BusinessProcessId, strBusinessProcessTree);
                                break;
                            case "Other":
                                objBusinessProcessTreeNew.OtherBusinessProcessTree = TreeNodeRecursive(item.BusinessProcessId, strBusinessProcessTree);
                                break;
                        }
                    }
                    // Added only after the node and its subtree are fully built. An entry whose
                    // build throws is left out.
                    objBusinessProcessTreeView.Add(objBusinessProcessTreeNew);
                }
            }
            catch (Exception ex)
            {
                // On an exception, the error is shown and the entries added before the failure are
                // still returned, so a section can come back partly filled.
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            // Never null; a root with no children yields an empty collection.
            return objBusinessProcessTreeView;
        }

        /// <summary>
        /// Navigates the main region by view name for a business process the current user was
        /// given, with caller-supplied DocId and AckNo. Unlike a tree click, it does not set
        /// objView on the new view's model.
        /// </summary>
        private void CallView(int intBPId, int intDocId, int intAckNo, string strViewName)
        {

            // Nothing happens, and no message is shown, when no load has succeeded yet or when
            // intBPId is not in the shared list.
            if (commonStatic.dbmlBusinessProcessList != null && commonStatic.dbmlBusinessProcessList.FirstOrDefault(item => item.BusinessProcessId == intBPId) != null)
            {
                IRegionManager regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();

                // For example, CallView(7, 0, 0, "InboxView") builds
                // "InboxView?BusinessProcessId=7&DocId=0&AckNo=0".
                UriQuery myQuery = new UriQuery();

                myQuery.Add("BusinessProcessId", intBPId.ToString());
                myQuery.Add("DocId", intDocId.ToString());
                myQuery.Add("AckNo", intAckNo.ToString());

                // A null or empty view name skips navigation even when the business process id is
                // valid.
                if (!String.IsNullOrEmpty(strViewName))
                {
                    regionManager.RequestNavigate("MainRegion", new Uri(strViewName + myQuery.ToString(), UriKind.Relative)); 
                }
            }
        }
    }
}
