/*
 * Gives screens two ways to read workflow data. The alert methods queue a call to the business
 * service through ServiceCall.InvokeAsync and return at once. The reply, or the error that ended
 * the call, arrives in the callback's event args. The task methods only build an OData query on
 * the task feed, filtered by office, user and activity status over a new WorkFlowEntities context
 * each time; nothing is sent until the caller executes or enumerates the query.
 */
using System;
using System.Data.Services.Client;
using System.Linq;
using Common.SmartePDSService;
using Common.WCFDataServiceRefrence;

namespace Common.ServiceAgent.CommonWCFAgent
{
    public class CommonWCFAgent
    {
        #region Alerts
        public void WorkFlowActivityViewForAlertViewGetByOfficeId(int intOfficeId, EventHandler<WorkFlowActivityViewForAlertViewGetByOfficeIdCompletedEventArgs> callback)
        {
            // Alerts of every user in the office; reading e.Result in the callback throws when the
            // call failed.
            ServiceCall.InvokeAsync(s => s.WorkFlowActivityViewForAlertViewGetByOfficeId(intOfficeId), callback);
        }

        public void WorkFlowActivityViewForAlertViewGetByOfficeIdUserId(int intOfficeId, int intUserId, EventHandler<WorkFlowActivityViewForAlertViewGetByOfficeIdUserIdCompletedEventArgs> callback)
        {
            ServiceCall.InvokeAsync(s => s.WorkFlowActivityViewForAlertViewGetByOfficeIdUserId(intOfficeId, intUserId), callback);
        }

        public void GrievanceAlertViewGetbyOfficeId(int intOfficeId, EventHandler<GrievanceAlertViewGetbyOfficeIdCompletedEventArgs> callback)
        {
            ServiceCall.InvokeAsync(s => s.GrievanceAlertViewGetbyOfficeId(intOfficeId), callback);
        }
        #endregion

        #region Task feed queries (built, run by whoever enumerates them)
        public DataServiceQuery<edmxWorkFlowActivityView> DSPendingTaskGetByOfficeIdUserId(int intOfficeId, int intUserId)
        {
            return TaskQuery(intOfficeId, intUserId, "Pending");
        }

        public DataServiceQuery<edmxWorkFlowActivityView> DSPendingTaskGetByOfficeIdUserIdDocumentNo(int intOfficeId, int intUserId, string strDocumentNo)
        {
            // Where runs through the data service's query provider, which yields DataServiceQuery
            // objects, so the cast holds and the document-number filter is sent to the server with
            // the other filters.
            return (DataServiceQuery<edmxWorkFlowActivityView>)TaskQuery(intOfficeId, intUserId, "Pending").Where(p => p.DocumentNo == strDocumentNo);
        }

        public DataServiceQuery<edmxWorkFlowActivityView> DSAcceptedTaskGetByOfficeIdUserId(int intOfficeId, int intUserId)
        {
            return TaskQuery(intOfficeId, intUserId, "Accepted");
        }

        public DataServiceQuery<edmxWorkFlowActivityView> DSExecutedTaskGetByOfficeIdUserId(int intOfficeId, int intUserId)
        {
            return TaskQuery(intOfficeId, intUserId, "Executed");
        }

        private static DataServiceQuery<edmxWorkFlowActivityView> TaskQuery(int intOfficeId, int intUserId, string strStatus)
        {
            // A status that no row holds yields an empty result rather than an error.
            return (DataServiceQuery<edmxWorkFlowActivityView>)new WorkFlowEntities().edmxWorkFlowActivityView
                .Where(p => p.OfficeId == intOfficeId && p.UserId == intUserId && p.ActivityStatus == strStatus);
        }
        #endregion
    }
}
