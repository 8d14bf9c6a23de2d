/*
 * Checks the inbox's common-agent queries against the shared business server. Alert lists are
 * requested through the asynchronous callback calls and awaited with ServerFixture.Callback, while
 * task lists come back directly from synchronous calls. The class joins the Server collection but
 * holds no fixture, relying on the collection to have the server running. Each Assert.Equal on a
 * sequence also checks its order.
 */
using System.Linq;
using System.Threading.Tasks;
using Common.ServiceAgent.CommonWCFAgent;
using Common.SmartePDSService;
using Xunit;

namespace MenuModule.Tests
{
    /// <summary>
    /// The inbox's alerts, as InboxViewModel's refresh keys and tabs request them, and its task
    /// queries, run as the task grids run them.
    /// </summary>
    [Collection("Server")]
    public class InboxTests
    {
        /// <summary>
        /// xunit creates a new class instance for each test, so every test gets its own agent.
        /// </summary>
        private readonly CommonWCFAgent objAgent = new CommonWCFAgent();

        [Fact]
        public async Task AlertsOfficeWideAgainstOwn()
        {
            WorkFlowActivityViewForAlertViewGetByOfficeIdCompletedEventArgs office = await ServerFixture.Callback<WorkFlowActivityViewForAlertViewGetByOfficeIdCompletedEventArgs>(
                c => objAgent.WorkFlowActivityViewForAlertViewGetByOfficeId(10, c));
            WorkFlowActivityViewForAlertViewGetByOfficeIdUserIdCompletedEventArgs own = await ServerFixture.Callback<WorkFlowActivityViewForAlertViewGetByOfficeIdUserIdCompletedEventArgs>(
                c => objAgent.WorkFlowActivityViewForAlertViewGetByOfficeIdUserId(10, 1, c));

            Assert.Equal(1, office.Result.objdbmlStatus.StatusId);
            Assert.Equal(new[] { "ALT-601", "ALT-602" }, office.Result.objdbmlWorkFlowActivityViewForAlertView.Select(a => a.DocumentNo));
            // Filtering by user 1 drops ALT-602, which the office-wide query for the same office
            // includes.
            Assert.Equal(new[] { "ALT-601" }, own.Result.objdbmlWorkFlowActivityViewForAlertView.Select(a => a.DocumentNo));
            Assert.Equal("StockReceiptView", own.Result.objdbmlWorkFlowActivityViewForAlertView[0].ZZViewName);
        }

        [Fact]
        public async Task GrievancesByOfficeAndOfficeWithNone()
        {
            GrievanceAlertViewGetbyOfficeIdCompletedEventArgs office = await ServerFixture.Callback<GrievanceAlertViewGetbyOfficeIdCompletedEventArgs>(
                c => objAgent.GrievanceAlertViewGetbyOfficeId(10, c));
            GrievanceAlertViewGetbyOfficeIdCompletedEventArgs none = await ServerFixture.Callback<GrievanceAlertViewGetbyOfficeIdCompletedEventArgs>(
                c => objAgent.GrievanceAlertViewGetbyOfficeId(30, c));

            Assert.Equal(new[] { "GRV-1", "GRV-2" }, office.Result.objdbmldbmlGrievanceAlertView.Select(g => g.GrievanceNo));
            // An office with no grievances still reports StatusId 1 with an empty list rather than
            // a different status.
            Assert.Equal(1, none.Result.objdbmlStatus.StatusId);
            Assert.Empty(none.Result.objdbmldbmlGrievanceAlertView);
        }

        [Fact]
        public void TaskQueriesReturnExactlyMatchingRows()
        {
            // For office 10 and user 1 the documents split across the three queries: ACK-501 and
            // 502 pending, 503 accepted, 504 and 507 executed, with none appearing in two lists.
            Assert.Equal(new[] { "ACK-501", "ACK-502" }, objAgent.DSPendingTaskGetByOfficeIdUserId(10, 1).AsEnumerable().Select(t => t.DocumentNo));
            Assert.Equal(new[] { "ACK-503" }, objAgent.DSAcceptedTaskGetByOfficeIdUserId(10, 1).AsEnumerable().Select(t => t.DocumentNo));
            Assert.Equal(new[] { "ACK-504", "ACK-507" }, objAgent.DSExecutedTaskGetByOfficeIdUserId(10, 1).AsEnumerable().Select(t => t.DocumentNo));
            // The same user in office 20 gets a different pending task, so the office id filters
            // the rows too.
            Assert.Equal(new[] { "ACK-506" }, objAgent.DSPendingTaskGetByOfficeIdUserId(20, 1).AsEnumerable().Select(t => t.DocumentNo));
        }

        [Fact]
        public void DocumentNumberQuerySelectsOnlyThatTask()
        {
            Assert.Equal(new[] { 502 }, objAgent.DSPendingTaskGetByOfficeIdUserIdDocumentNo(10, 1, "ACK-502").AsEnumerable().Select(t => t.DocId));
            // An unknown number gives an empty result, not an error.
            Assert.Empty(objAgent.DSPendingTaskGetByOfficeIdUserIdDocumentNo(10, 1, "ACK-999"));
            // ACK-505 is not among that user's pending tasks, so giving its number does not widen
            // the query past what the pending query returns without a number.
            Assert.Empty(objAgent.DSPendingTaskGetByOfficeIdUserIdDocumentNo(10, 1, "ACK-505"));
        }
    }
}
