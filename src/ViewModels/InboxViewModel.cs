/*
 * Runs an inbox screen. It exposes data service queries for pending, accepted and executed tasks,
 * and fills alert and grievance grids from asynchronous agent calls whose completion handlers
 * replace observable collections. The commands created in the constructor route UI actions: a
 * refresh command picks a query or call from a string key, and the tab command loads the alert
 * grid for the tab just selected. Each asynchronous load sets a busy flag first, and its own
 * completion handler clears that flag. A double click on a task or alert row navigates
 * "MainRegion" to the view named by that row, and navigation back into this view sets the title
 * from the BusinessProcessId parameter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using DevExpress.Data.Async.Helpers;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Mvvm;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Regions;
using CommonServiceLocator;
using Common.ServiceAgent.CommonWCFAgent;
using MenuModule.Services;
using Common.SmartePDSService;
using MenuModule.Views;
using Common;
using Common.WCFDataServiceRefrence;
using System.Data.Services.Client;
using DevExpress.Xpf.NavBar;

namespace MenuModule.ViewModels
{
    public class InboxViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        InboxView objInboxView;

        private bool _isBusy;
        /// <summary>
        /// Drives the progress indicator for the workflow alert grid. The "GETALL" and "OWNGETALL"
        /// refresh keys and the alert task tab set it to true, and both workflow alert completion
        /// handlers set it back to false.
        /// </summary>
        public bool isBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; RaisePropertyChanged("isBusy"); }
        }

        private bool _isBusyGrv;
        /// <summary>
        /// Progress flag for the grievance alert grid, kept apart from isBusy so the two tabs show
        /// their loading state independently. The grievance tab sets it, and
        /// GrievanceAlertViewGetbyOfficeIdCompleted clears it.
        /// </summary>
        public bool isBusyGrv
        {
            get { return _isBusyGrv; }
            set { _isBusyGrv = value; RaisePropertyChanged("isBusyGrv"); }
        }

        #region variables


        /// <summary>
        /// A single agent instance serves every service call in this view model, and the completion
        /// callbacks are passed to it per call.
        /// </summary>
        CommonWCFAgent AgentCommon = new CommonWCFAgent();
        private bool blnGetAll = false;
        private bool blnUserGetAll = false;
        /// <summary>
        /// Backing value for the acknowledgement number search box. oncmdGetData reads it, and the
        /// "NewTaskGetAll" refresh key sets it to null.
        /// </summary>
        private string _strAckNo = "";
        private string _ViewTitle = "";
        /// <summary>
        /// Standard .NET 12-hour format with an AM/PM designator; for example, 14:05 renders as
        /// "02:05 PM".
        /// </summary>
        private string _TimeFormat = "hh:mm tt";

        private DataServiceContext _DSClient;
        private DataServiceQuery _DSQueryPendingTask;
        private DataServiceQuery _DSQueryAcceptedTask;
        private DataServiceQuery _DSQueryExecutedTask;
        #endregion

        #region constructor

        /// <summary>
        /// Only creates the commands; no data is loaded here. Loading waits for a refresh command,
        /// a tab change or navigation. If command creation throws, the error is shown in a message
        /// box and the object is still constructed, with only the commands assigned before the
        /// failure.
        /// </summary>
        public InboxViewModel(IDataService dataService, IEventAggregator eventAggregator, IRegionManager regionManager)
        {
            try
            {
                navigationInteractionRequest = new InteractionRequest<Confirmation>();
                cmdMouseDoubleClickInbox = new DelegateCommand<System.Windows.Input.MouseButtonEventArgs>(oncmdMouseDoubleClickInbox);

                cmdMouseDoubleClickAlert = new DelegateCommand<System.Windows.Input.MouseButtonEventArgs>(oncmdMouseDoubleClickAlert);

                cmdRefreshDashBoard = new DelegateCommand<object>(oncmdRefreshDashBoard);

                cmdGetData = new DelegateCommand<object>(oncmdGetData);

                cmdRCTabItemChanged = new RelayCommand<TabControlSelectionChangedEventArgs>(oncmdRCTabItemChanged);
            }
            catch (Exception ex) { ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, ex.Message.ToString()); }

        }

        #endregion

        #region properties
        /// <summary>
        /// Two-way text for the acknowledgement number. Setting it raises a change notification, so
        /// clearing it from code also clears the bound box.
        /// </summary>
        public string strAckNo
        {
            get { return _strAckNo; }
            set { _strAckNo = value; RaisePropertyChanged("strAckNo"); }
        }

        public string ViewTitle
        {
            get { return _ViewTitle; }
            set { _ViewTitle = value; RaisePropertyChanged("ViewTitle"); }
        }

        public string TimeFormat
        {
            get { return _TimeFormat; }
            set { _TimeFormat = value; RaisePropertyChanged("TimeFormat"); }
        }

        public DataServiceContext DSClient
        {
            get { return _DSClient; }
            set { _DSClient = value; RaisePropertyChanged("DSClient"); }
        }

        /// <summary>
        /// Replacing this query raises a property-changed notification for it. RefreshPendingTask
        /// and the acknowledgement search both write here, so the latest of the two wins.
        /// </summary>
        public DataServiceQuery DSQueryPendingTask
        {
            get { return _DSQueryPendingTask; }
            set { _DSQueryPendingTask = value; RaisePropertyChanged("DSQueryPendingTask"); }
        }

        public DataServiceQuery DSQueryAcceptedTask
        {
            get { return _DSQueryAcceptedTask; }
            set { _DSQueryAcceptedTask = value; RaisePropertyChanged("DSQueryAcceptedTask"); }
        }

        public DataServiceQuery DSQueryExecutedTask
        {
            get { return _DSQueryExecutedTask; }
            set { _DSQueryExecutedTask = value; RaisePropertyChanged("DSQueryExecutedTask"); }
        }

        #endregion



        #region RelayCommands

        // Command Mouse Double Click Inbox List
        public DelegateCommand<System.Windows.Input.MouseButtonEventArgs> cmdMouseDoubleClickInbox { get; private set; }
        /// <summary>
        /// Opens the document behind a double-clicked task row. The row data comes from the grid's
        /// focused row. The clicked row handle is used only to confirm that the click landed on a
        /// row rather than on a header or empty space.
        /// </summary>
        private void oncmdMouseDoubleClickInbox(System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (e != null)
                {

                    // Handle cell double-click event.
                    var view = e.Source as TableView;
                    // If the event source is not a TableView, view is null, and the resulting
                    // exception goes to the catch block's message box.
                    int rowHandle = view.GetRowHandleByMouseEventArgs(e);
                    if (rowHandle != GridControl.InvalidRowHandle)
                    {
                        // In DevExpress grids, group rows have negative handles, so this restricts
                        // navigation to data rows.
                        if (view.FocusedRowHandle >= 0)
                        {
                            // The cast assumes the grid is fed by an asynchronous source that
                            // wraps each row in a thread-safe proxy; OriginalRow exposes the
                            // underlying entity. Any other row type throws, and the catch block
                            // reports it.
                            ReadonlyThreadSafeProxyForObjectFromAnotherThread row = (ReadonlyThreadSafeProxyForObjectFromAnotherThread)view.FocusedRow;
                            edmxWorkFlowActivityView objrow = row.OriginalRow as edmxWorkFlowActivityView;
                            IRegionManager regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
                            UriQuery viewparameters = new UriQuery();

                            // These three parameters form the query string of the target URI and
                            // are read by the target view's OnNavigatedTo; this class reads
                            // BusinessProcessId the same way.
                            viewparameters.Add("BusinessProcessId", objrow.BPId.ToString());
                            viewparameters.Add("DocId", objrow.DocId.ToString());
                            viewparameters.Add("AckNo", objrow.DocumentNo);

                            string strViewName = objrow.ZZViewName;

                            if (!String.IsNullOrEmpty(strViewName))
                            {
                                // Builds a relative URI from the view name plus the query string.
                                // For example, view "DocView" with BusinessProcessId 5, DocId 12
                                // and AckNo "A1" gives
                                // "DocView?BusinessProcessId=5&DocId=12&AckNo=A1". A row with no
                                // view name navigates nowhere.
                                regionManager.RequestNavigate("MainRegion", new Uri(strViewName + viewparameters.ToString(), UriKind.Relative));
                            }
                        }
                    }
                }

            }
            catch (Exception ex) { ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, ex.Message.ToString()); }
        }

       
        // Command RCTabItem Data Changed
        public RelayCommand<TabControlSelectionChangedEventArgs> cmdRCTabItemChanged { get; private set; }
        /// <summary>
        /// Loads alert data lazily when its tab becomes selected, so each switch to an alert tab
        /// reloads it. Tabs with other names do nothing. Unlike the other handlers, this one has no
        /// try/catch.
        /// </summary>
        private void oncmdRCTabItemChanged(TabControlSelectionChangedEventArgs obj)
        {
            if (obj != null)
            {
                // The cast expects the selected tab item to be a DXTabItem; the item's Name
                // decides which grid is loaded.
                DXTabItem objDXTabItem = (DXTabItem)obj.NewSelectedItem;
                if (objDXTabItem.Name == "dxTabItmAlertTask")
                {
                    isBusy = true;
                    // The alert task tab loads alerts for the signed-in user within the office,
                    // which is the same call as the "OWNGETALL" refresh key.
                    AgentCommon.WorkFlowActivityViewForAlertViewGetByOfficeIdUserId(SecurityInfoClient.OfficeId, SecurityInfoClient.UserId, WorkFlowActivityViewForAlertViewGetByOfficeIdUserIdCompleted);
                }
                else if (objDXTabItem.Name == "dxTabItmAlertGrv")
                {
                    isBusyGrv = true;
                    // The grievance tab loads office-wide grievance alerts, and the callback fills
                    // objdbmlGrievanceAlertViewList.
                    AgentCommon.GrievanceAlertViewGetbyOfficeId(SecurityInfoClient.OfficeId,GrievanceAlertViewGetbyOfficeIdCompleted);
                }
            }
        }


        // Command Refresh DashBoard
        public ICommand cmdRefreshDashBoard { get; private set; }
        /// <summary>
        /// Dispatches a refresh by the command parameter's string form. A null parameter returns at
        /// once, and any key not listed below does nothing. The first three keys rebuild data
        /// service queries synchronously; the last two start asynchronous alert calls.
        /// </summary>
        private void oncmdRefreshDashBoard(object obj)
        {
            try
            {
                if (obj == null)
                    return;

                switch (obj.ToString())
                {
                    // Pending Task DataBind 
                    case "NewTaskGetAll":
                        // Clears any acknowledgement number typed for a search before restoring
                        // the full pending list, so the box and the grid agree.
                        strAckNo = null;
                        RefreshPendingTask();
                        break;

                    // Accepted Task DataBind 
                    case "AcceptTaskGetAll":
                        RefreshAcceptedTask();
                        break;

                    // Recent Processed Task DataBind 
                    case "RecentTask":
                        RefreshExecutedTask();
                        break;

                    // Pending Distribution Task DataBind 
                    case "GETALL":
                        //Start process indicator.
                        isBusy = true;
                        // Office-wide alerts for every user. The result lands in the same
                        // collection as "OWNGETALL", so the latest response replaces the grid
                        // content.
                        AgentCommon.WorkFlowActivityViewForAlertViewGetByOfficeId(SecurityInfoClient.OfficeId, WorkFlowActivityViewForAlertViewGetByOfficeIdCompleted);
                        break;

                    // Pending Distribution Task DataBind 
                    case "OWNGETALL":
                        //Start process indicator.
                        isBusy = true;
                        // Alerts limited to the current user in the office, handled by the same
                        // completion method as the alert task tab.
                        AgentCommon.WorkFlowActivityViewForAlertViewGetByOfficeIdUserId(SecurityInfoClient.OfficeId, SecurityInfoClient.UserId, WorkFlowActivityViewForAlertViewGetByOfficeIdUserIdCompleted);
                        break;
                }
            }
            catch (Exception ex) { ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, ex.Message.ToString()); }
        }


        // Command Get Data
        public ICommand cmdGetData { get; private set; }
        /// <summary>
        /// Searches pending tasks by acknowledgement number. The command parameter is ignored, and
        /// the value comes from strAckNo.
        /// </summary>
        private void oncmdGetData(object obj)
        {
            try
            {
                // A null, empty or blank entry is rejected; the number is sent after Trim.
                if (!String.IsNullOrWhiteSpace(strAckNo))
                {
                        // The filtered query replaces the pending task query, so the pending grid
                        // shows only the matching document until "NewTaskGetAll" restores the full
                        // list. If the agent's result is not a DataServiceQuery, the as-cast
                        // yields null.
                        DSQueryPendingTask = AgentCommon.DSPendingTaskGetByOfficeIdUserIdDocumentNo(SecurityInfoClient.OfficeId, SecurityInfoClient.UserId, strAckNo.Trim()) as DataServiceQuery;
                   
                }
                else
                {
                    commonStatic.MessageBoxInformation("Please enter Acknowledgement No.");
                }
            }
            catch (Exception ex) { ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, ex.Message.ToString()); }
        }

        /// <summary>
        /// Rebuilds the unfiltered pending query for the current office and user. Assigning the
        /// property raises its change notification; the same pattern applies to the accepted and
        /// executed queries below.
        /// </summary>
        private void RefreshPendingTask()
        {
            //____________Pending Task_________________
            DSQueryPendingTask = AgentCommon.DSPendingTaskGetByOfficeIdUserId(SecurityInfoClient.OfficeId, SecurityInfoClient.UserId) as DataServiceQuery;
        }

        private void RefreshAcceptedTask()
        {
            //____________Accepted Task_________________
            DSQueryAcceptedTask = AgentCommon.DSAcceptedTaskGetByOfficeIdUserId(SecurityInfoClient.OfficeId,SecurityInfoClient.UserId) as DataServiceQuery;
        }

        private void RefreshExecutedTask()
        {
            //____________Completed Task_________________
            DSQueryExecutedTask = AgentCommon.DSExecutedTaskGetByOfficeIdUserId(SecurityInfoClient.OfficeId,SecurityInfoClient.UserId) as DataServiceQuery;
        }


        #region Navigation 
        /// <summary>
        /// Carries the "Confirm Navigation" prompt from ConfirmNavigationRequest to the view, which
        /// must answer it through the Confirmation object.
        /// </summary>
        private readonly InteractionRequest<Confirmation> navigationInteractionRequest;

        public IInteractionRequest NavigationInteractionRequest
        {
            get
            {
                return this.navigationInteractionRequest;
            }
        }

        private bool _confirmNavigation;
        /// <summary>
        /// When true, leaving this view asks the user first; when false, navigation proceeds
        /// without a prompt.
        /// </summary>
        public bool ConfirmNavigation
        {
            get { return this._confirmNavigation; }
            set
            {
                this._confirmNavigation = value;
                this.RaisePropertyChanged<bool>(() => this.ConfirmNavigation);
            }
        }

        //This interface will have a ConfirmNavigationRequest to which you can add custom navigation handling logic. They will be triggered when the Region Framework tries to navigate away from the current view.
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {         
            // Prism holds the navigation until continuationCallback runs. The prompt branch passes
            // on the user's Confirmed answer, and the other branch allows it at once.
            if (ConfirmNavigation)
            {
                // The lambda runs when the view completes the interaction, and Confirmed false
                // cancels the navigation away.
                this.navigationInteractionRequest.Raise(new Confirmation { Content = "Proceed with navigation?", Title = "Confirm Navigation" },
                    c => continuationCallback(c.Confirmed));
            }
            else
                continuationCallback(true);
        }

        //User for instance navigates from Inbox to Inbox
        //Gets a value indicating whether the region can navigate to the new instance. You can override this method to provide custom navigation handling logic for the implementing view and view model
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true makes Prism reuse this instance for every navigation to the view, so
            // OnNavigatedTo runs again with the new parameters instead of creating a fresh view
            // model.
            return true;
        }

        // Called when the implementer is being navigated away from.
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {

        }

        // View Navigated to 
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            try
            {
                // The indexer yields the parameter's string, or null when the URI carries no
                // BusinessProcessId; in that case the title stays as it was.
                var id = navigationContext.Parameters["BusinessProcessId"];

                if (!String.IsNullOrEmpty(id))
                {
                    // Convert.ToInt32 throws on a non-numeric id, and that exception reaches the
                    // catch block.
                    this.CurrentItem = commonStatic.dbmlBusinessProcessList.FirstOrDefault(item => item.BusinessProcessId == Convert.ToInt32(id));

                    // Title rule: both titles present gives "Hindi / English"; for example, "X"
                    // and "Inbox" give "X / Inbox". If a single title is present, that title is
                    // used; with neither, the BusinessProcessName is used. If no process matches
                    // the id, CurrentItem is null and the exception is reported by the catch
                    // block.
                    if ((!String.IsNullOrEmpty(this.CurrentItem.ViewTitleHindi)) && (!String.IsNullOrEmpty(this.CurrentItem.ViewTitle)))
                    {
                        this.ViewTitle = this.CurrentItem.ViewTitleHindi + " / " + this.CurrentItem.ViewTitle;
                    }
                    else
                    {
                        this.ViewTitle = (!String.IsNullOrEmpty(this.CurrentItem.ViewTitleHindi) ? this.CurrentItem.ViewTitleHindi : (!String.IsNullOrEmpty(this.CurrentItem.ViewTitle) ? this.CurrentItem.ViewTitle : this.CurrentItem.BusinessProcessName));
                    }
                }

            }
            catch (Exception ex) { ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, ex.Message.ToString()); }
        }
        #endregion

        #endregion

        #region ObservableCollections
        /// <summary>
        /// Bound collection for the workflow alert grid. Completion handlers replace the whole
        /// instance rather than editing its items, and the setter's notification makes the grid
        /// rebind.
        /// </summary>
        private ObservableCollection<dbmlWorkFlowActivityViewForAlertView> _objdbmlWorkFlowActivityViewForAlertViewList = new ObservableCollection<dbmlWorkFlowActivityViewForAlertView>();
        public ObservableCollection<dbmlWorkFlowActivityViewForAlertView> objdbmlWorkFlowActivityViewForAlertViewList
        {
            get { return _objdbmlWorkFlowActivityViewForAlertViewList; }
            set { _objdbmlWorkFlowActivityViewForAlertViewList = value; RaisePropertyChanged("objdbmlWorkFlowActivityViewForAlertViewList"); }
        }



        /// <summary>
        /// Row used by the alert double-click handler. It starts as an empty instance, so it is
        /// non-null before any selection.
        /// </summary>
        private dbmlWorkFlowActivityViewForAlertView _objdbmlWorkFlowActivityViewForAlertViewrow = new dbmlWorkFlowActivityViewForAlertView();
        public dbmlWorkFlowActivityViewForAlertView objdbmlWorkFlowActivityViewForAlertViewrow
        {
            get { return _objdbmlWorkFlowActivityViewForAlertViewrow; }
            set { _objdbmlWorkFlowActivityViewForAlertViewrow = value; RaisePropertyChanged("objdbmlWorkFlowActivityViewForAlertViewrow"); }
        }

        // Command Mouse Double Click Alert List
        public DelegateCommand<System.Windows.Input.MouseButtonEventArgs> cmdMouseDoubleClickAlert { get; private set; }
        /// <summary>
        /// Works like the task grid's double click, but the row data comes from
        /// objdbmlWorkFlowActivityViewForAlertViewrow rather than from the grid's focused row, so
        /// it navigates to whatever row was last assigned to that property.
        /// </summary>
        private void oncmdMouseDoubleClickAlert(System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (e != null)
                {

                    // Handle cell double-click event.
                    var view = e.Source as TableView;
                    int rowHandle = view.GetRowHandleByMouseEventArgs(e);
                    if (rowHandle != GridControl.InvalidRowHandle)
                    {
                        if (view.FocusedRowHandle >= 0)
                        {
                            // With a null row, nothing is navigated even though the click hit a
                            // data row.
                            if (objdbmlWorkFlowActivityViewForAlertViewrow != null)
                            {
                                IRegionManager regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
                                UriQuery viewparameters = new UriQuery();

                                // Same parameter names as the task grid, so the target view reads
                                // them the same way whichever grid opened it.
                                viewparameters.Add("BusinessProcessId", objdbmlWorkFlowActivityViewForAlertViewrow.BPId.ToString());
                                viewparameters.Add("DocId", objdbmlWorkFlowActivityViewForAlertViewrow.DocId.ToString());
                                viewparameters.Add("AckNo", objdbmlWorkFlowActivityViewForAlertViewrow.DocumentNo);

                                string strViewName = objdbmlWorkFlowActivityViewForAlertViewrow.ZZViewName;

                                if (!String.IsNullOrEmpty(strViewName))
                                {
                                    regionManager.RequestNavigate("MainRegion", new Uri(strViewName + viewparameters.ToString(), UriKind.Relative));
                                }
                            }

                        }
                    }

                }

            }
            catch (Exception ex) { ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, ex.Message.ToString()); }
        }

        #region AlertRegion Event Handling
        /// <summary>
        /// Handles the office-wide alert load. A StatusId of 1 is treated as success; any other
        /// status shows the server's Status text as an error.
        /// </summary>
        private void WorkFlowActivityViewForAlertViewGetByOfficeIdCompleted(object sender, WorkFlowActivityViewForAlertViewGetByOfficeIdCompletedEventArgs e)
        {

            try
            {
                // If the call failed, reading Result throws, and a null result throws on the next
                // line; both go to the catch block.
                returndbmlWorkFlowActivityViewForAlertView objRS = e.Result;

                if (objRS.objdbmlStatus.StatusId == 1)
                {
                    // A null or empty list becomes a fresh empty collection, so stale rows from an
                    // earlier load are cleared before the "Record not found !" message appears.
                    if (objRS.objdbmlWorkFlowActivityViewForAlertView != null && objRS.objdbmlWorkFlowActivityViewForAlertView.Count > 0)
                    {

                        // The grid is bound to the instance the service returned.
                        objdbmlWorkFlowActivityViewForAlertViewList = objRS.objdbmlWorkFlowActivityViewForAlertView;

                    }
                    else
                    {
                        // The flag is cleared before the modal message box so the progress
                        // indicator is not left spinning behind it; finally clears it again in
                        // every path.
                        this.isBusy = false;
                        objdbmlWorkFlowActivityViewForAlertViewList = new ObservableCollection<dbmlWorkFlowActivityViewForAlertView>();
                        commonStatic.MessageBoxInformation("Record not found !");
                    }
                }
                else
                {
                    // The status text from the service is shown as the error message.
                    this.isBusy = false;
                    commonStatic.MessageBoxError(objRS.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                this.isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                // Runs after success, the no-record path, the error path and the exception path
                // alike, so isBusy is always false once the handler ends.
                this.isBusy = false;
            }
        }



        /// <summary>
        /// Same flow as the office-wide handler, used by both the alert task tab and the
        /// "OWNGETALL" key; both write to the same alert collection and the same isBusy flag.
        /// </summary>
        private void WorkFlowActivityViewForAlertViewGetByOfficeIdUserIdCompleted(object sender, WorkFlowActivityViewForAlertViewGetByOfficeIdUserIdCompletedEventArgs e)
        {

            try
            {
                returndbmlWorkFlowActivityViewForAlertView objRS = e.Result;

                if (objRS.objdbmlStatus.StatusId == 1)
                {
                    if (objRS.objdbmlWorkFlowActivityViewForAlertView != null && objRS.objdbmlWorkFlowActivityViewForAlertView.Count > 0)
                    {

                        objdbmlWorkFlowActivityViewForAlertViewList = objRS.objdbmlWorkFlowActivityViewForAlertView;

                    }
                    else
                    {
                        this.isBusy = false;
                        objdbmlWorkFlowActivityViewForAlertViewList = new ObservableCollection<dbmlWorkFlowActivityViewForAlertView>();
                        commonStatic.MessageBoxInformation("Record not found !");
                    }
                }
                else
                {
                    this.isBusy = false;
                    commonStatic.MessageBoxError(objRS.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                this.isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                this.isBusy = false;
            }
        }

        #endregion

        #endregion

        #region Alert DataGrid Grievance
        /// <summary>
        /// Bound collection for the grievance alert grid, replaced as a whole by
        /// GrievanceAlertViewGetbyOfficeIdCompleted.
        /// </summary>
        private ObservableCollection<dbmlGrievanceAlertView> _objdbmlGrievanceAlertViewList = new ObservableCollection<dbmlGrievanceAlertView>();
        public ObservableCollection<dbmlGrievanceAlertView> objdbmlGrievanceAlertViewList
        {
            get { return _objdbmlGrievanceAlertViewList; }
            set { _objdbmlGrievanceAlertViewList = value; RaisePropertyChanged("objdbmlGrievanceAlertViewList"); }
        }

        /// <summary>
        /// Row for the grievance grid. It starts as an empty instance, and no command in this class
        /// reads it.
        /// </summary>
        private dbmlGrievanceAlertView _objdbmlGrievanceAlertViewrow = new dbmlGrievanceAlertView();
        public dbmlGrievanceAlertView objdbmlGrievanceAlertViewrow
        {
            get { return _objdbmlGrievanceAlertViewrow; }
            set { _objdbmlGrievanceAlertViewrow = value; RaisePropertyChanged("objdbmlGrievanceAlertViewrow"); }
        }

        /// <summary>
        /// Mirrors the workflow alert handlers, but for grievances: StatusId 1 with a non-empty
        /// list replaces the grid, and an empty or null list clears the grid and shows "Record not
        /// found !".
        /// </summary>
        private void GrievanceAlertViewGetbyOfficeIdCompleted(object sender, GrievanceAlertViewGetbyOfficeIdCompletedEventArgs e)
        {

            try
            {
                returndbmlGrievanceAlertView objRS = e.Result;

                // Any status other than 1 shows the server's Status text via MessageBoxError, and
                // the grid keeps its previous rows.
                if (objRS.objdbmlStatus.StatusId == 1)
                {
                    if (objRS.objdbmldbmlGrievanceAlertView != null && objRS.objdbmldbmlGrievanceAlertView.Count > 0)
                    {

                        objdbmlGrievanceAlertViewList = objRS.objdbmldbmlGrievanceAlertView;

                    }
                    else
                    {
                        this.isBusyGrv = false;
                        objdbmlGrievanceAlertViewList = new ObservableCollection<dbmlGrievanceAlertView>();
                        commonStatic.MessageBoxInformation("Record not found !");
                    }
                }
                else
                {
                    this.isBusyGrv = false;
                    commonStatic.MessageBoxError(objRS.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                this.isBusyGrv = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                // Clears the grievance flag in every path, including after an exception, so the
                // grievance tab's indicator stops even when the load fails.
                this.isBusyGrv = false;
            }
        }

        #endregion
    }

}
