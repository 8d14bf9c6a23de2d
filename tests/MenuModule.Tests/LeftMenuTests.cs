/*
 * Calls BusinessProcessGetByUserIdOfficeId synchronously with explicit user and office ids,
 * checking which business processes each user gets and how a user with none in the office is
 * reported.
 */
using System.Linq;
using Common.ServiceAgent.MasterWCFAgent;
using Common.SmartePDSService;
using Xunit;

namespace MenuModule.Tests
{
    /// <summary>
    /// The left menu's load, as LeftMenuViewModel calls it on its worker.
    /// </summary>
    [Collection("Server")]
    public class LeftMenuTests
    {
        [Fact]
        public void EachUserGetsOwnBusinessProcesses()
        {
            IMasterWCFagent objAgent = new MasterWCFagent();
            returndbmlBusinessProcessView first = objAgent.BusinessProcessGetByUserIdOfficeId(1, 10);
            returndbmlBusinessProcessView second = objAgent.BusinessProcessGetByUserIdOfficeId(2, 10);

            Assert.Equal(1, first.objdbmlStatus.StatusId);
            Assert.Equal(14, first.objdbmlBusinessProcessView.Count);
            Assert.Contains(first.objdbmlBusinessProcessView, p => p.ParentBusinessProcessId == -501);
            Assert.Equal(1, second.objdbmlStatus.StatusId);
            // The ids are sorted before comparing, so the server's row order does not matter here.
            Assert.Equal(new[] { 1, 11, 30, 31, 32, 40, 90 }, second.objdbmlBusinessProcessView.Select(p => p.BusinessProcessId).OrderBy(i => i));
        }

        [Fact]
        public void UserWithNoneInOfficeGetsOtherStatusAndMessage()
        {
            returndbmlBusinessProcessView result = new MasterWCFagent().BusinessProcessGetByUserIdOfficeId(3, 10);

            // Having no processes shows as a StatusId other than 1 with a message, not as an
            // exception.
            Assert.NotEqual(1, result.objdbmlStatus.StatusId);
            Assert.False(string.IsNullOrEmpty(result.objdbmlStatus.Status));
        }
    }
}
