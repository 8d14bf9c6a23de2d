/*
 * Backs a screen where a user builds, orders and saves a personal list of favourite menu entries
 * through the WCF agent. Construction starts a chain of asynchronous calls: the user's menu
 * entries load first, and only their reply asks for the saved favourites, because FillFavoriteList
 * filters favourites against the loaded entries. Add and Remove change objdbmlUserFavoriteList and
 * send the whole list to the server at once, while Move Up and Move Down change it locally and
 * wait for Ok (save) or Cancel (reload). Each save or load reply goes through FillFavoriteList,
 * which replaces the list. The class also takes part in Prism region navigation: it matches
 * requests by BusinessProcessId, sets the view title and can ask before leaving.
 */
using System;
using System.Windows;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Xpf.Mvvm;
using Common;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Common.ServiceAgent.MasterWCFAgent;
using MenuModule.Classes;
using MenuModule.Views;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Common.SmartePDSService;
using System.Windows.Input;

namespace MenuModule.ViewModels
{
    public class FavouriteMenuViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
    #region Constructor

        Common.CustomControls.wcFavouriteListControl objwcFavouriteListControl = null;
        private MenuModule.Views.FavouriteMenuView objFavouriteMenuView;
        /// <summary>
        /// Set by OnNavigatedTo from the "BusinessProcessId" navigation parameter; it stays 0 when
        /// the parameter is not a number.
        /// </summary>
        private int intBusinessProcessId = 0;
        /// <summary>
        /// Raises a change notice on every set, even when the value is the same, so the bound
        /// header always refreshes after navigation.
        /// </summary>
        public string ViewTitle { get { return _ViewTitle; } set { _ViewTitle = value; RaisePropertyChanged("ViewTitle"); } }
        string _ViewTitle = "";
        public FavouriteMenuViewModel(MenuModule.Services.IDataService dataService, IEventAggregator eventAggregator, IRegionManager regionManager)
        {
            // The field is readonly, so it must be created here; ConfirmNavigationRequest raises
            // its confirmation dialog through this object.
            navigationInteractionRequest = new InteractionRequest<Confirmation>();
            Agent = new MasterWCFagent();
            // Starts loading right away. The reply arrives later on the callback, so the commands
            // below exist before any data does, and each handler has to cope with empty or null
            // collections.
            Agent.BusinessProcessGetByUserIdOfficeId(BusinessProcessGetByUserIdOfficeIdCompleted);
            
            // These commands are built without a can-execute check, so each handler tests its own
            // precondition (a focused row, a non-null list). The IsEnabled properties are
            // maintained separately for the view to bind to.
            cmdAddToFav = new DelegateCommand<object>(oncmdAddToFav);
            cmdRemoveFromFav = new DelegateCommand<object>(oncmdRemoveFromFav);
            cmdOkFav = new DelegateCommand<object>(oncmdOkFav);
            cmdCancelFav = new DelegateCommand<object>(oncmdCancelFav);
            cmdMoveUpFav = new DelegateCommand<object>(oncmdMoveUpFav);
            cmdMoveDownFav = new DelegateCommand<object>(oncmdMoveDownFav);
            

        }
    #endregion
    #region Service

        /// <summary>
        /// The constructor calls the agent immediately after creating it, so replacing it through
        /// this setter affects only later calls.
        /// </summary>
        public Common.ServiceAgent.MasterWCFAgent.IMasterWCFagent Agent
        {
            get { return _Agent; }
            set { _Agent = value; }
        }

        /// <summary>
        /// Menu entries for the current user and office, sorted by parent id and then BPSrNo. The
        /// Add button state, the expansion of a parent into its children, the favourite filter and
        /// the tree builders all read from this list.
        /// </summary>
        public ObservableCollection<dbmlBusinessProcessView> objdbmlBusinessProcessView
        {
            get { return _objdbmlBusinessProcessView; }
            set { _objdbmlBusinessProcessView = value; RaisePropertyChanged("objdbmlBusinessProcessView"); }
        }

        /// <summary>
        /// The editable favourites list. Its order is the display order, and each entry's SrNo is
        /// kept in step with that order by MoveFocusedFav. FillFavoriteList replaces the whole
        /// collection after each server reply.
        /// </summary>
        public ObservableCollection<dbmlUserFavoriteList> objdbmlUserFavoriteList
        {
            get { return _objdbmlUserFavoriteList; }
            set { _objdbmlUserFavoriteList = value; RaisePropertyChanged("objdbmlUserFavoriteList"); }
        }

        /// <summary>
        /// Receives a copy of the favourites list after each successful load or save. Reordering
        /// works on objdbmlUserFavoriteList only, so this copy still reflects the last server
        /// reply.
        /// </summary>
        public ObservableCollection<dbmlUserFavoriteList> objdbmlUserFavoriteListTemp
        {
            get { return _objdbmlUserFavoriteListTemp; }
            set { _objdbmlUserFavoriteListTemp = value; RaisePropertyChanged("objdbmlUserFavoriteListTemp"); }
        }

        /// <summary>
        /// Flat source for TreeNodeRecursiveFav; entries are linked into a tree through
        /// ParentBusinessProcessId, with 0 as the root parent.
        /// </summary>
        public ObservableCollection<dbmlUserFavoriteListAll> objdbmlUserFavoriteListAll
        {
            get { return _objdbmlUserFavoriteListAll; }
            set { _objdbmlUserFavoriteListAll = value; RaisePropertyChanged("objdbmlUserFavoriteListAll"); }
        }

        /// <summary>
        /// Rebuilt from scratch by ShowFavoriteList; the first node is always the fixed "Customize
        /// Favorites...." entry.
        /// </summary>
        public ObservableCollection<BusinessProcessTreeNew> favoriteBusinessProcessTree
        {
            get { return _favoriteBusinessProcessTree; }
            set { _favoriteBusinessProcessTree = value; RaisePropertyChanged("favoriteBusinessProcessTree"); }
        }

        #region Properties
        public dbmlBusinessProcessView objAvailableBPFocused
        {
            get { return _objAvailableBPFocused; }
            set
            {
                _objAvailableBPFocused = value;
                RaisePropertyChanged("objAvailableBPFocused");
                // Add stays disabled while no item is focused, or while the focused item has
                // children in the menu list. Only items with no child entries enable it.
                if (objAvailableBPFocused == null || objdbmlBusinessProcessView == null)
                {
                    IsEnabledAddFav = false;
                    return;
                }
                var objVal = objdbmlBusinessProcessView.Where(j => j.ParentBusinessProcessId == objAvailableBPFocused.BusinessProcessId);
                if (objVal != null && objVal.Count() > 0)
                {
                    IsEnabledAddFav = false;
                }
                else
                {
                    IsEnabledAddFav = true;

                }
            }
        }

        /// <summary>
        /// The favourites row under focus; Remove, Move Up and Move Down all act on it.
        /// </summary>
        public dbmlUserFavoriteList objFocusedRowFav
        {
            get { return _objFocusedRowFav; }
            set 
            {
                _objFocusedRowFav = value;
                RaisePropertyChanged("objFocusedRowFav");
                if (objFocusedRowFav != null)
                {
                    IsEnabledRemFav = true;
                }
                else
                {
                    IsEnabledRemFav = false;
                }
            }
        }
        public bool IsEnabledAddFav
        {
            get { return _IsEnabledAddFav; }
            set { _IsEnabledAddFav = value; RaisePropertyChanged("IsEnabledAddFav"); }
        }
        public bool IsEnabledRemFav
        {
            get { return _IsEnabledRemFav; }
            set { _IsEnabledRemFav = value; RaisePropertyChanged("IsEnabledRemFav"); }
        }
        /// <summary>
        /// Turned on by a successful move and turned off again by Ok or Cancel, so it signals
        /// unsaved reordering.
        /// </summary>
        public bool IsEnabledOk
        {
            get { return _IsEnabledOk; }
            set { _IsEnabledOk = value; RaisePropertyChanged("IsEnabledOk"); }
        }
        public bool IsEnabledCancel
        {
            get { return _IsEnabledCancel; }
            set { _IsEnabledCancel = value; RaisePropertyChanged("IsEnabledCancel"); }
        }


        bool _IsEnabledAddFav = false;
        bool _IsEnabledRemFav = false;
        bool _IsEnabledOk = false;
        bool _IsEnabledCancel = false;

        #endregion

        #endregion


        #region Method

        /// <summary>
        /// First reply of the load chain. The favourites request is sent only from here, because
        /// FillFavoriteList filters against objdbmlBusinessProcessView and needs it to be filled.
        /// </summary>
        private void BusinessProcessGetByUserIdOfficeIdCompleted(object sender, BusinessProcessGetByUserIdOfficeIdCompletedEventArgs e)
        {
            try
            {
                returndbmlBusinessProcessView objrow = e.Result;
                // This reply counts as successful only when StatusId is 1; any other status shows
                // its message and stops the chain, so no favourites are loaded.
                if (objrow.objdbmlStatus.StatusId == 1)
                {
                    // Example: entries (parent 0, BPSrNo 2), (parent 5, BPSrNo 1), (parent 0,
                    // BPSrNo 1) become (0,1), (0,2), (5,1). The tree builders and the Add
                    // expansion take children in this order.
                    objdbmlBusinessProcessView = new ObservableCollection<dbmlBusinessProcessView>(objrow.objdbmlBusinessProcessView.OrderBy(lstRow => lstRow.ParentBusinessProcessId).ThenBy(lstRow => lstRow.BPSrNo));
                    Agent.UserFavoriteListGetByUserId(SecurityInfoClient.UserId, SecurityInfoClient.OfficeId, UserFavoriteListGetByUserIdCompleted);
                }
                else
                {
                    MessageBox.Show(objrow.objdbmlStatus.Status.ToString());
                }

            }
            catch (Exception ex)
            {
                // Every handler in this class reports failures the same way, passing the assembly
                // name, the class name, the method name and the exception message.
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Reply to a plain load, sent either by the chain started in the constructor or by Cancel.
        /// </summary>
        private void UserFavoriteListGetByUserIdCompleted(object sender, UserFavoriteListGetByUserIdCompletedEventArgs e)
        {
            try
            {
                FillFavoriteList(e.Result);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public System.Windows.Input.ICommand cmdAddToFav { get; private set; }
        public System.Windows.Input.ICommand cmdRemoveFromFav { get; private set; }
        public System.Windows.Input.ICommand cmdOkFav { get; private set; }
        public System.Windows.Input.ICommand cmdCancelFav { get; private set; }
        public System.Windows.Input.ICommand cmdMoveUpFav { get; private set; }
        public System.Windows.Input.ICommand cmdMoveDownFav { get; private set; }

        /// <summary>
        /// Adds the focused menu entry to the favourites and saves the whole list at once; the
        /// server reply then replaces the local list through UserFavoriteListUpdateCompleted.
        /// </summary>
        private void oncmdAddToFav(object obj)
        {
            try
            {
                if (objAvailableBPFocused != null)
                {
                    if (objdbmlUserFavoriteList == null)
                        objdbmlUserFavoriteList = new ObservableCollection<dbmlUserFavoriteList>();

                    // If the focused entry is already a favourite, the method shows a message and
                    // returns before anything is added or saved.
                    var objr = objdbmlUserFavoriteList.FirstOrDefault(r => r.BusinessProcessId == objAvailableBPFocused.BusinessProcessId);
                    if (objr != null)
                    {
                        commonStatic.MessageBoxInformation(objr.BusinessProcessName + " menu already linked.");
                        return;
                    }
                    objr = new dbmlUserFavoriteList();
                    objr.BusinessProcessId = objAvailableBPFocused.BusinessProcessId;
                    objr.BusinessProcessName = objAvailableBPFocused.BusinessProcessName;
                    objr.UserId = SecurityInfoClient.UserId;
                    // Max over a nullable SrNo returns null on an empty list, so the first
                    // favourite gets 1. Example: SrNos 1, 2, 5 give the new entry 6; an empty list
                    // or one with only null SrNos gives 1.
                    if (objdbmlUserFavoriteList.Max(r => r.SrNo) != null && objdbmlUserFavoriteList.Max(r => r.SrNo) > 0)
                        objr.SrNo = objdbmlUserFavoriteList.Max(r => r.SrNo) + 1;
                    else
                        objr.SrNo = 1;
                    objdbmlUserFavoriteList.Add(objr);
                    // An entry with a negative parent id also brings along its direct children
                    // from the menu list. Only one level is expanded. Children already in the
                    // favourites are skipped, and each child gets the next SrNo after the entries
                    // already added.
                    if (objAvailableBPFocused.ParentBusinessProcessId < 0)
                    {
                        var objVal = objdbmlBusinessProcessView.Where(i => i.ParentBusinessProcessId == objAvailableBPFocused.BusinessProcessId);
                        foreach (var item in objVal)
                        {
                            var objMenuName = objdbmlUserFavoriteList.FirstOrDefault(r => r.BusinessProcessId == item.BusinessProcessId);
                            if (objMenuName == null)
                            {
                                objr = new dbmlUserFavoriteList();
                                objr.BusinessProcessId = item.BusinessProcessId;
                                objr.BusinessProcessName = item.BusinessProcessName;
                                objr.UserId = SecurityInfoClient.UserId;
                                if (objdbmlUserFavoriteList.Max(r => r.SrNo) != null && objdbmlUserFavoriteList.Max(r => r.SrNo) > 0)
                                    objr.SrNo = objdbmlUserFavoriteList.Max(r => r.SrNo) + 1;
                                else
                                    objr.SrNo = 1;
                                objdbmlUserFavoriteList.Add(objr);
                            }
                        }
                    }

                    // Sends the full list, not just the new entries, so the server receives the
                    // complete set and order.
                    Agent.UserFavoriteListUpdate(objdbmlUserFavoriteList, SecurityInfoClient.UserId, SecurityInfoClient.OfficeId, UserFavoriteListUpdateCompleted);

                    
                }

            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// The first argument drives the Ok button and the second the Cancel button.
        /// </summary>
        private void EnableDisableButton(bool blnAdd, bool blnCancel)
        {
            IsEnabledOk = blnAdd;
            IsEnabledCancel = blnCancel;
        }
        /// <summary>
        /// Removes the focused row and saves at once, so a removal does not wait for Ok. The server
        /// reply then replaces the list.
        /// </summary>
        private void oncmdRemoveFromFav(object obj)
        {
            try
            {
                if (objFocusedRowFav != null)
                {
                    objdbmlUserFavoriteList.Remove(objFocusedRowFav);
                    Agent.UserFavoriteListUpdate(objdbmlUserFavoriteList, SecurityInfoClient.UserId, SecurityInfoClient.OfficeId, UserFavoriteListUpdateCompleted);

                }

            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        private void oncmdOkFav(object obj)
        {
            try
            {
                // Saves the list in its current order; the reply refreshes it.
                Agent.UserFavoriteListUpdate(objdbmlUserFavoriteList, SecurityInfoClient.UserId, SecurityInfoClient.OfficeId, UserFavoriteListUpdateCompleted);
                EnableDisableButton(false, false);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        private void oncmdCancelFav(object obj)
        {
            try
            {
                // Drops the unsaved order by asking the server for the saved list again.
                Agent.UserFavoriteListGetByUserId(SecurityInfoClient.UserId, SecurityInfoClient.OfficeId, UserFavoriteListGetByUserIdCompleted);
                EnableDisableButton(false, false);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        private void oncmdMoveUpFav(object obj)
        {
            MoveFocusedFav(-1);
        }

        private void oncmdMoveDownFav(object obj)
        {
            MoveFocusedFav(1);
        }

        /// <summary>
        /// Swaps the focused favourite's SrNo with that of its neighbour one step up (-1) or down
        /// (1) and moves it there, keeping it focused. At the top or bottom nothing changes. The
        /// new order is saved only by Ok.
        /// </summary>
        private void MoveFocusedFav(int intStep)
        {
            try
            {
                if (objFocusedRowFav != null)
                {
                    dbmlUserFavoriteList objFocused = objFocusedRowFav;
                    // IndexOf returns -1 when the focused object is no longer in this collection,
                    // for example after a reply replaced the list. The intIndex >= 0 check blocks
                    // that case; without it, a step of 1 would move row 0.
                    int intIndex = objdbmlUserFavoriteList.IndexOf(objFocused);
                    int intNewIndex = intIndex + intStep;
                    if (intIndex >= 0 && intNewIndex >= 0 && intNewIndex < objdbmlUserFavoriteList.Count)
                    {
                        dbmlUserFavoriteList objNeighbour = objdbmlUserFavoriteList[intNewIndex];
                        // The SrNo values swap before the rows move, so the saved numbers match
                        // the new positions. Example: A(1), B(2), C(3) with C focused and step -1
                        // gives intIndex 2 and intNewIndex 1; C takes 2, B takes 3, and the list
                        // becomes A, C, B.
                        int? intSrNo = objFocused.SrNo;
                        objFocused.SrNo = objNeighbour.SrNo;
                        objNeighbour.SrNo = intSrNo;
                        objdbmlUserFavoriteList.Move(intIndex, intNewIndex);
                        // Setting the same row again raises its change notice and re-runs the
                        // setter, so Remove stays enabled for the row that moved.
                        objFocusedRowFav = objFocused;
                        // Ok and Cancel stay enabled until one of them is used; further moves keep
                        // changing only the local list.
                        EnableDisableButton(true, true);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Reply to every save sent by Add, Remove and Ok; the server's copy then replaces the
        /// local list.
        /// </summary>
        private void UserFavoriteListUpdateCompleted(object sender, UserFavoriteListUpdateCompletedEventArgs e)
        {
            try
            {
                FillFavoriteList(e.Result);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Shared by the load and save replies. On success it rebuilds objdbmlUserFavoriteList from
        /// the server's entries and refreshes the copy in objdbmlUserFavoriteListTemp; on failure
        /// it shows the status message and leaves both lists as they were.
        /// </summary>
        private void FillFavoriteList(returndbmlUserFavoriteList rList)
        {
            try
            {

                // Unlike the menu reply, which succeeds on StatusId 1, this reply is accepted only
                // when StatusId is 0.
                if (rList.objdbmlStatus.StatusId == 0)
                {
                    // If the menu list has not loaded, this Select throws; the catch then reports
                    // it and the favourites stay unchanged.
                    IEnumerable<int> BPIds = objdbmlBusinessProcessView.Select(item => item.BusinessProcessId);

                    objdbmlUserFavoriteList = new ObservableCollection<dbmlUserFavoriteList>(rList.objdbmlUserFavoriteList);
                    // Keeps only favourites whose BusinessProcessId is in the loaded menu list.
                    // Example: with menu ids 3, 7, 9 and saved favourites 7, 12, only 7 remains.
                    // The collection is replaced twice, and each replacement raises a change
                    // notice.
                    objdbmlUserFavoriteList = new ObservableCollection<dbmlUserFavoriteList>(objdbmlUserFavoriteList.Where(r => BPIds.Contains(r.BusinessProcessId)));
                    if (objdbmlUserFavoriteListTemp == null)
                    {
                        // Created on first use, so that CopyCollection has a target.
                        objdbmlUserFavoriteListTemp = new ObservableCollection<dbmlUserFavoriteList>();
                    }
                    GeneralColl<dbmlUserFavoriteList>.CopyCollection(objdbmlUserFavoriteList, objdbmlUserFavoriteListTemp);
                }
                else
                {
                    commonStatic.MessageBoxError(rList.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Builds the favourites tree shown to the user: the fixed customize node first, then the
        /// roots (parent 0) of objdbmlUserFavoriteListAll with their descendants. The catch ignores
        /// any exception without a message, so the tree can end up empty or partly filled.
        /// </summary>
        private void ShowFavoriteList()
        {
            try
            {
                favoriteBusinessProcessTree = new ObservableCollection<BusinessProcessTreeNew>();
                BusinessProcessTreeNew objBusinessProcessTreeNew = new BusinessProcessTreeNew();
                objBusinessProcessTreeNew.BusinessProcess = "Customize Favorites....";
                // The fixed id -100 marks the customize node so the view can tell it apart from
                // real entries.
                objBusinessProcessTreeNew.BusinessProcessId = -100;
                favoriteBusinessProcessTree.Add(objBusinessProcessTreeNew);
                ObservableCollection<BusinessProcessTreeNew> objMenuList = TreeNodeRecursiveFav(0);
                foreach (var item in objMenuList)
                {
                    favoriteBusinessProcessTree.Add(item);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Returns the children of intBPId from the menu list, in its sorted order, and recurses
        /// depth-first into each child that has children of its own. The second argument decides
        /// which property receives the subtree and is passed unchanged down every level.
        /// </summary>
        private ObservableCollection<BusinessProcessTreeNew> TreeNodeRecursive(int intBPId, string strBusinessProcessTree)
        {
            ObservableCollection<BusinessProcessTreeNew> objBusinessProcessTreeNewList = new ObservableCollection<BusinessProcessTreeNew>();
            try
            {
                var objBusinessProcessViewList = objdbmlBusinessProcessView.Where(p => p.ParentBusinessProcessId == intBPId);
                foreach (var item in objBusinessProcessViewList)
                {
                    BusinessProcessTreeNew objBusinessProcessTreeNew = new BusinessProcessTreeNew();
                    objBusinessProcessTreeNew.BusinessProcess = item.BusinessProcessName;
                    objBusinessProcessTreeNew.BusinessProcessId = item.BusinessProcessId;
                    var objMenu = objdbmlBusinessProcessView.Where(p => p.ParentBusinessProcessId == objBusinessProcessTreeNew.BusinessProcessId);
                    if (objMenu.Count() > 0)
                    {
                        // Only "System" and "Master" attach a subtree. For any other value the
                        // node is still added, but its children are dropped.
                        switch (strBusinessProcessTree)
                        {

                            case "System":
                                objBusinessProcessTreeNew.systemBusinessProcessTree = TreeNodeRecursive(item.BusinessProcessId, strBusinessProcessTree);
                                break;
                            case "Master":
                                objBusinessProcessTreeNew.masterBusinessProcessTree = TreeNodeRecursive(item.BusinessProcessId, strBusinessProcessTree);
                                break;
                            default:

                                break;
                        }
                    }
                    objBusinessProcessTreeNewList.Add(objBusinessProcessTreeNew);
                }

            }

            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            return objBusinessProcessTreeNewList;
        }

        /// <summary>
        /// Same depth-first walk as TreeNodeRecursive, but over objdbmlUserFavoriteListAll, and the
        /// subtrees always go into favoriteBusinessProcessTree. When the source list is null, it
        /// returns an empty collection.
        /// </summary>
        private ObservableCollection<BusinessProcessTreeNew> TreeNodeRecursiveFav(int intBPId)
        {
            ObservableCollection<BusinessProcessTreeNew> objBusinessProcessTreeNewList = new ObservableCollection<BusinessProcessTreeNew>();
            try
            {
                if (objdbmlUserFavoriteListAll != null)
                {
                    var objBusinessProcessViewList = objdbmlUserFavoriteListAll.Where(p => p.ParentBusinessProcessId == intBPId);
                    foreach (var item in objBusinessProcessViewList)
                    {
                        BusinessProcessTreeNew objBusinessProcessTreeNew = new BusinessProcessTreeNew();
                        objBusinessProcessTreeNew.BusinessProcess = item.BusinessProcessName;
                        objBusinessProcessTreeNew.BusinessProcessId = item.BusinessProcessId;
                        var objMenu = objdbmlUserFavoriteListAll.Where(p => p.ParentBusinessProcessId == objBusinessProcessTreeNew.BusinessProcessId);
                        if (objMenu.Count() > 0)
                        {
                            objBusinessProcessTreeNew.favoriteBusinessProcessTree = TreeNodeRecursiveFav(item.BusinessProcessId);
                        }
                        objBusinessProcessTreeNewList.Add(objBusinessProcessTreeNew);
                    }
                }
            }

            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            return objBusinessProcessTreeNewList;
        }

    #endregion

    #region IConfirmNavigationRequest
        /// <summary>
        /// Exposed to the view, which shows the confirmation dialog when ConfirmNavigationRequest
        /// raises it.
        /// </summary>
        public IInteractionRequest NavigationInteractionRequest
        {
            get { return this.navigationInteractionRequest; }
        }

        /// <summary>
        /// False by default, and while it stays false every navigation away goes ahead without
        /// asking.
        /// </summary>
        public bool ConfirmNavigation
        {
            get { return this._confirmNavigation; }
            set
            {
                this._confirmNavigation = value;
                base.RaisePropertyChanged(() => ConfirmNavigation);
            }
        }

        /// <summary>
        /// Prism calls this before leaving the view. The continuation must be called exactly once:
        /// immediately with true when no confirmation is needed, or later with the user's choice
        /// from the dialog.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            if (!this.ConfirmNavigation)
            {
                continuationCallback(true);
                return;
            }

            this.navigationInteractionRequest.Raise(
                new Confirmation { Content = "Proceed with navigation?", Title = "Confirm Navigation" },
                c => continuationCallback(c.Confirmed));
        }
        /// <summary>
        /// Prism reuses this instance only when it returns true. A request without a matching
        /// CurrentItem returns false, so Prism creates a new view instead.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            var ret = false;
            var id = navigationContext.Parameters["BusinessProcessId"];
            // Convert.ToInt32 turns a null parameter into 0 and throws FormatException on text
            // that is not a number.
            if (CurrentItem != null && CurrentItem.BusinessProcessId == Convert.ToInt32(id))
            {
                ret = true;
            }
            return ret;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {

        }

        /// <summary>
        /// An empty or missing id leaves both CurrentItem and the title untouched.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            var id = navigationContext.Parameters["BusinessProcessId"];
            if (!string.IsNullOrEmpty(id))
            {
                int i = 0;
                // TryParse sets i to 0 on failure, so a non-numeric id looks up business process
                // 0.
                int.TryParse(id, out i);
                intBusinessProcessId = i;
                CurrentItem = commonStatic.dbmlBusinessProcessList.FirstOrDefault(item => item.BusinessProcessId == i);
                // When both titles are present, the title becomes "ViewTitleHindi / ViewTitle".
                // Otherwise it uses whichever of the two is non-empty, and falls back to
                // BusinessProcessName when both are empty. An id not in the list leaves the title
                // unchanged.
                if (CurrentItem != null && !string.IsNullOrEmpty(CurrentItem.ViewTitleHindi) && !string.IsNullOrEmpty(CurrentItem.ViewTitle))
                {
                    ViewTitle = CurrentItem.ViewTitleHindi + " / " + CurrentItem.ViewTitle;
                }
                else if (CurrentItem != null)
                {
                    ViewTitle = !string.IsNullOrEmpty(CurrentItem.ViewTitleHindi) ? CurrentItem.ViewTitleHindi : !string.IsNullOrEmpty(CurrentItem.ViewTitle) ? CurrentItem.ViewTitle : CurrentItem.BusinessProcessName;
                }
                // Raised even when the lookup found nothing, so bindings also see CurrentItem
                // become null.
                RaisePropertyChanged("CurrentItem");
            }
        }




        #endregion

        #region Fields
        private readonly InteractionRequest<Confirmation> navigationInteractionRequest;
        /// <summary>
        /// Left false unless something sets ConfirmNavigation, so no confirmation is asked by
        /// default.
        /// </summary>
        private bool _confirmNavigation;
        ObservableCollection<dbmlBusinessProcessView> _objdbmlBusinessProcessView = null;
        ObservableCollection<dbmlUserFavoriteList> _objdbmlUserFavoriteList = null;
        ObservableCollection<dbmlUserFavoriteList> _objdbmlUserFavoriteListTemp = null;
        ObservableCollection<dbmlUserFavoriteListAll> _objdbmlUserFavoriteListAll = null;
        ObservableCollection<BusinessProcessTreeNew> _favoriteBusinessProcessTree = null;
        dbmlBusinessProcessView _objAvailableBPFocused = null;
        dbmlUserFavoriteList _objFocusedRowFav = null;
        IMasterWCFagent _Agent = null;
        #endregion


        #region ViewIntegration


        #endregion



    }
}
