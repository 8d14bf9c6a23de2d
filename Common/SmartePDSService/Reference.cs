/*
 * Defines the client side of the business service: its data contracts, the IService contract, a
 * ServiceClient that forwards each operation to its WCF channel, and event args for the
 * asynchronous calls. Every reply type pairs a dbmlStatus with an ObservableCollection of rows.
 * ServiceCall builds each args object by reflection from a one-element result array, the error,
 * false and null, and Result later unwraps that array. Each args class therefore needs that public
 * four-parameter constructor and a T equal to the return type of the operation it reports.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Common.SmartePDSService
{
    #region Data contracts
    /// <summary>
    /// With no Name or Namespace given, each data contract takes its class name and a namespace
    /// derived from the CLR namespace, and each member takes its property name; renaming any of
    /// them changes the wire format and must be matched on the service.
    /// </summary>
    [DataContract]
    public class dbmlStatus
    {
        [DataMember] public int StatusId { get; set; }
        [DataMember] public string Status { get; set; }
    }

    /// <summary>
    /// Any member the service leaves out keeps its default, so the nullable ids and the strings can
    /// be null after deserialization.
    /// </summary>
    [DataContract]
    public class dbmlBusinessProcessView
    {
        [DataMember] public int BusinessProcessId { get; set; }
        [DataMember] public int? ParentBusinessProcessId { get; set; }
        [DataMember] public string BusinessProcessName { get; set; }
        [DataMember] public string ViewName { get; set; }
        [DataMember] public string TabTitle { get; set; }
        [DataMember] public string TabTitleHindi { get; set; }
        [DataMember] public string ViewTitle { get; set; }
        [DataMember] public string ViewTitleHindi { get; set; }
        [DataMember] public string PageTitle { get; set; }
        [DataMember] public int? WorkFlowId { get; set; }
        [DataMember] public int? BPSrNo { get; set; }
    }

    /// <summary>
    /// Reply of the business process read; either member stays null when the reply omits it.
    /// </summary>
    [DataContract]
    public class returndbmlBusinessProcessView
    {
        [DataMember] public dbmlStatus objdbmlStatus { get; set; }
        [DataMember] public ObservableCollection<dbmlBusinessProcessView> objdbmlBusinessProcessView { get; set; }
    }

    [DataContract]
    public class dbmlUserFavoriteList
    {
        [DataMember] public int UserId { get; set; }
        [DataMember] public int BusinessProcessId { get; set; }
        [DataMember] public string BusinessProcessName { get; set; }
        [DataMember] public int? SrNo { get; set; }
    }

    [DataContract]
    public class dbmlUserFavoriteListAll
    {
        [DataMember] public int BusinessProcessId { get; set; }
        [DataMember] public int? ParentBusinessProcessId { get; set; }
        [DataMember] public string BusinessProcessName { get; set; }
    }

    [DataContract]
    public class returndbmlUserFavoriteList
    {
        [DataMember] public dbmlStatus objdbmlStatus { get; set; }
        [DataMember] public ObservableCollection<dbmlUserFavoriteList> objdbmlUserFavoriteList { get; set; }
    }

    [DataContract]
    public class dbmlWorkFlowActivityViewForAlertView
    {
        [DataMember] public int BPId { get; set; }
        [DataMember] public int DocId { get; set; }
        [DataMember] public string DocumentNo { get; set; }
        [DataMember] public string ZZViewName { get; set; }
        [DataMember] public int OfficeId { get; set; }
        [DataMember] public int UserId { get; set; }
    }

    [DataContract]
    public class returndbmlWorkFlowActivityViewForAlertView
    {
        [DataMember] public dbmlStatus objdbmlStatus { get; set; }
        [DataMember] public ObservableCollection<dbmlWorkFlowActivityViewForAlertView> objdbmlWorkFlowActivityViewForAlertView { get; set; }
    }

    [DataContract]
    public class dbmlGrievanceAlertView
    {
        [DataMember] public string GrievanceNo { get; set; }
        [DataMember] public DateTime GrievanceDate { get; set; }
        [DataMember] public string Subject { get; set; }
        [DataMember] public int OfficeId { get; set; }
    }

    [DataContract]
    public class returndbmlGrievanceAlertView
    {
        [DataMember] public dbmlStatus objdbmlStatus { get; set; }
        /// <summary>
        /// The doubled prefix is part of the member's wire name, so it must stay as spelt to match
        /// the service.
        /// </summary>
        [DataMember] public ObservableCollection<dbmlGrievanceAlertView> objdbmldbmlGrievanceAlertView { get; set; }
    }
    #endregion

    #region Service contract and client
    /// <summary>
    /// Operation names and parameter names such as UserId and OfficeId become the request's element
    /// names, so renaming either breaks calls against the running service.
    /// </summary>
    [ServiceContract]
    public interface IService
    {
        [OperationContract]
        returndbmlBusinessProcessView BusinessProcessGetByUserIdOfficeId(int UserId, int OfficeId);

        [OperationContract]
        returndbmlUserFavoriteList UserFavoriteListGetByUserId(int UserId, int OfficeId);

        /// <summary>
        /// Sends the whole collection in one message; the reply has the same shape as the read's.
        /// </summary>
        [OperationContract]
        returndbmlUserFavoriteList UserFavoriteListUpdate(ObservableCollection<dbmlUserFavoriteList> objdbmlUserFavoriteList, int UserId, int OfficeId);

        [OperationContract]
        returndbmlWorkFlowActivityViewForAlertView WorkFlowActivityViewForAlertViewGetByOfficeId(int OfficeId);

        /// <summary>
        /// Takes OfficeId first, while BusinessProcessGetByUserIdOfficeId takes UserId first; both
        /// are ints, so a swapped pair compiles and queries the wrong ids.
        /// </summary>
        [OperationContract]
        returndbmlWorkFlowActivityViewForAlertView WorkFlowActivityViewForAlertViewGetByOfficeIdUserId(int OfficeId, int UserId);

        [OperationContract]
        returndbmlGrievanceAlertView GrievanceAlertViewGetbyOfficeId(int OfficeId);
    }

    /// <summary>
    /// The endpoint comes from the application's configuration (system.serviceModel/client).
    /// </summary>
    public class ServiceClient : ClientBase<IService>, IService
    {
        public returndbmlBusinessProcessView BusinessProcessGetByUserIdOfficeId(int UserId, int OfficeId)
        {
            // ClientBase creates Channel from the configured endpoint and opens it on the first
            // call, which blocks until the reply or a fault arrives.
            return Channel.BusinessProcessGetByUserIdOfficeId(UserId, OfficeId);
        }

        public returndbmlUserFavoriteList UserFavoriteListGetByUserId(int UserId, int OfficeId)
        {
            return Channel.UserFavoriteListGetByUserId(UserId, OfficeId);
        }

        public returndbmlUserFavoriteList UserFavoriteListUpdate(ObservableCollection<dbmlUserFavoriteList> objdbmlUserFavoriteList, int UserId, int OfficeId)
        {
            return Channel.UserFavoriteListUpdate(objdbmlUserFavoriteList, UserId, OfficeId);
        }

        public returndbmlWorkFlowActivityViewForAlertView WorkFlowActivityViewForAlertViewGetByOfficeId(int OfficeId)
        {
            return Channel.WorkFlowActivityViewForAlertViewGetByOfficeId(OfficeId);
        }

        public returndbmlWorkFlowActivityViewForAlertView WorkFlowActivityViewForAlertViewGetByOfficeIdUserId(int OfficeId, int UserId)
        {
            return Channel.WorkFlowActivityViewForAlertViewGetByOfficeIdUserId(OfficeId, UserId);
        }

        public returndbmlGrievanceAlertView GrievanceAlertViewGetbyOfficeId(int OfficeId)
        {
            return Channel.GrievanceAlertViewGetbyOfficeId(OfficeId);
        }
    }
    #endregion

    #region Completed event args
    /// <summary>
    /// Result throws the call's error when the call failed.
    /// </summary>
    public class ServiceCompletedEventArgs<T> : AsyncCompletedEventArgs
    {
        /// <summary>
        /// Holds the array ServiceCall passes: one slot, holding the reply, or null when the call
        /// failed.
        /// </summary>
        private readonly object[] results;

        /// <summary>
        /// The parameter list matches the Activator.CreateInstance call in ServiceCall; a subclass
        /// without this public constructor makes that call throw MissingMethodException on the pool
        /// thread, outside ServiceCall's try.
        /// </summary>
        public ServiceCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public T Result
        {
            get
            {
                // Throws TargetInvocationException with the call's error as inner exception when
                // Error is set; ServiceCall always passes cancelled as false, so the cancellation
                // branch is never taken from there.
                RaiseExceptionIfNecessary();
                // For example, a successful UserFavoriteListGetByUserId leaves its
                // returndbmlUserFavoriteList in slot 0 and this cast returns it; a T that differs
                // from the reply's type throws InvalidCastException here.
                return (T)results[0];
            }
        }
    }

    public class BusinessProcessGetAllCompletedEventArgs : ServiceCompletedEventArgs<returndbmlBusinessProcessView>
    {
        public BusinessProcessGetAllCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class BusinessProcessGetByUserIdOfficeIdCompletedEventArgs : ServiceCompletedEventArgs<returndbmlBusinessProcessView>
    {
        public BusinessProcessGetByUserIdOfficeIdCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class UserFavoriteListGetByUserIdCompletedEventArgs : ServiceCompletedEventArgs<returndbmlUserFavoriteList>
    {
        public UserFavoriteListGetByUserIdCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class UserFavoriteListUpdateCompletedEventArgs : ServiceCompletedEventArgs<returndbmlUserFavoriteList>
    {
        public UserFavoriteListUpdateCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// The two alert operations share one reply type, so their args differ only in name.
    /// </summary>
    public class WorkFlowActivityViewForAlertViewGetByOfficeIdCompletedEventArgs : ServiceCompletedEventArgs<returndbmlWorkFlowActivityViewForAlertView>
    {
        public WorkFlowActivityViewForAlertViewGetByOfficeIdCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class WorkFlowActivityViewForAlertViewGetByOfficeIdUserIdCompletedEventArgs : ServiceCompletedEventArgs<returndbmlWorkFlowActivityViewForAlertView>
    {
        public WorkFlowActivityViewForAlertViewGetByOfficeIdUserIdCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GrievanceAlertViewGetbyOfficeIdCompletedEventArgs : ServiceCompletedEventArgs<returndbmlGrievanceAlertView>
    {
        public GrievanceAlertViewGetbyOfficeIdCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    #endregion
}
