/*
 * Wraps the business service's menu and favourites operations behind IMasterWCFagent. The
 * returning overload of BusinessProcessGetByUserIdOfficeId runs the call on the calling thread
 * through ServiceCall.Invoke and throws its errors there. The other methods queue the call through
 * ServiceCall.InvokeAsync and report through the callback. The callback-only overload takes the
 * ids from SecurityInfoClient, so those must be set before it is called.
 */
using System;
using System.Collections.ObjectModel;
using Common.SmartePDSService;

namespace Common.ServiceAgent.MasterWCFAgent
{
    public interface IMasterWCFagent
    {
        returndbmlBusinessProcessView BusinessProcessGetByUserIdOfficeId(int intUserId, int intOfficeId);
        void BusinessProcessGetByUserIdOfficeId(EventHandler<BusinessProcessGetByUserIdOfficeIdCompletedEventArgs> callback);
        void UserFavoriteListGetByUserId(int intUserId, int intOfficeId, EventHandler<UserFavoriteListGetByUserIdCompletedEventArgs> callback);
        void UserFavoriteListUpdate(ObservableCollection<dbmlUserFavoriteList> objdbmlUserFavoriteList, int intUserId, int intOfficeId, EventHandler<UserFavoriteListUpdateCompletedEventArgs> callback);
    }

    public class MasterWCFagent : IMasterWCFagent
    {
        /// <summary>
        /// Blocks until the reply arrives, so a call on the UI thread freezes the window for that
        /// long.
        /// </summary>
        public returndbmlBusinessProcessView BusinessProcessGetByUserIdOfficeId(int intUserId, int intOfficeId)
        {
            return ServiceCall.Invoke(s => s.BusinessProcessGetByUserIdOfficeId(intUserId, intOfficeId));
        }

        /// <summary>
        /// The business processes of the signed-in user in the signed-in office.
        /// </summary>
        public void BusinessProcessGetByUserIdOfficeId(EventHandler<BusinessProcessGetByUserIdOfficeIdCompletedEventArgs> callback)
        {
            // Read on the calling thread before the work is queued, so the call uses the ids
            // current at this moment, whatever changes later.
            int intUserId = SecurityInfoClient.UserId;
            int intOfficeId = SecurityInfoClient.OfficeId;
            ServiceCall.InvokeAsync(s => s.BusinessProcessGetByUserIdOfficeId(intUserId, intOfficeId), callback);
        }

        public void UserFavoriteListGetByUserId(int intUserId, int intOfficeId, EventHandler<UserFavoriteListGetByUserIdCompletedEventArgs> callback)
        {
            ServiceCall.InvokeAsync(s => s.UserFavoriteListGetByUserId(intUserId, intOfficeId), callback);
        }

        public void UserFavoriteListUpdate(ObservableCollection<dbmlUserFavoriteList> objdbmlUserFavoriteList, int intUserId, int intOfficeId, EventHandler<UserFavoriteListUpdateCompletedEventArgs> callback)
        {
            // The collection is serialized on the worker, so changes made to it before the worker
            // sends it go with the call.
            ServiceCall.InvokeAsync(s => s.UserFavoriteListUpdate(objdbmlUserFavoriteList, intUserId, intOfficeId), callback);
        }
    }
}
