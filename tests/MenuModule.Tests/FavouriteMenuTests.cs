/*
 * Drives the favourites screen's master-agent calls against the shared business server, awaiting
 * each callback through ServerFixture.Callback, which fails the test if no callback arrives within
 * 30 seconds. The tests read user 1's menu and favourites, write a reordered list for user 2 and
 * read it back, stop the server to see how a failed call reaches its callback, and check which
 * synchronization context the callback runs on. The server fixture and the static
 * SecurityInfoClient ids are shared: the failure test must start the server again before it ends,
 * and the ids set by the first test stay set afterwards. A last test checks
 * GeneralColl.CopyCollection, including copying a collection onto itself.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Common;
using Common.ServiceAgent.MasterWCFAgent;
using Common.SmartePDSService;
using Xunit;

namespace MenuModule.Tests
{
    /// <summary>
    /// The favourites screen's calls, in the callback forms FavouriteMenuViewModel uses.
    /// </summary>
    [Collection("Server")]
    public class FavouriteMenuTests
    {
        /// <summary>
        /// Held so the failure test can stop the shared server and start it again; xunit passes in
        /// the one instance shared by the whole Server collection.
        /// </summary>
        private readonly ServerFixture fixture;

        public FavouriteMenuTests(ServerFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public async Task MenuThenFavouritesOfSignedInUser()
        {
            // The menu call below is passed no user or office, unlike the favourites call after
            // it, so these static ids are set first; being static, they are not reset when the
            // test ends.
            SecurityInfoClient.UserId = 1;
            SecurityInfoClient.OfficeId = 10;
            IMasterWCFagent objAgent = new MasterWCFagent();

            BusinessProcessGetByUserIdOfficeIdCompletedEventArgs menu = await ServerFixture.Callback<BusinessProcessGetByUserIdOfficeIdCompletedEventArgs>(
                c => objAgent.BusinessProcessGetByUserIdOfficeId(c));
            UserFavoriteListGetByUserIdCompletedEventArgs favourites = await ServerFixture.Callback<UserFavoriteListGetByUserIdCompletedEventArgs>(
                c => objAgent.UserFavoriteListGetByUserId(1, 10, c));

            // The menu reports StatusId 1 and the favourites read reports 0 for the same user, so
            // each result is checked against its own value.
            Assert.Equal(1, menu.Result.objdbmlStatus.StatusId);
            Assert.Equal(14, menu.Result.objdbmlBusinessProcessView.Count);
            Assert.Equal(0, favourites.Result.objdbmlStatus.StatusId);
            // Assert.Equal compares the names in order, so the stored favourite order is part of
            // what is checked.
            Assert.Equal(new[] { "Stock Receipt", "Commodity Master" }, favourites.Result.objdbmlUserFavoriteList.Select(f => f.BusinessProcessName));
        }

        [Fact]
        public async Task UpdateStoresAddedRemovedAndNewOrder()
        {
            IMasterWCFagent objAgent = new MasterWCFagent();
            // Listed in the opposite order to SrNo: Commodity Master (30) comes first with SrNo 2
            // and Stock Receipt (40) second with SrNo 1, so a result of 40 then 30 can only come
            // from SrNo.
            ObservableCollection<dbmlUserFavoriteList> lstNew = new ObservableCollection<dbmlUserFavoriteList>
            {
                new dbmlUserFavoriteList { BusinessProcessId = 30, BusinessProcessName = "Commodity Master", SrNo = 2 },
                new dbmlUserFavoriteList { BusinessProcessId = 40, BusinessProcessName = "Stock Receipt", SrNo = 1 }
            };

            // Writes for user 2, not user 1, whose favourites the first test expects to be Stock
            // Receipt then Commodity Master.
            UserFavoriteListUpdateCompletedEventArgs update = await ServerFixture.Callback<UserFavoriteListUpdateCompletedEventArgs>(
                c => objAgent.UserFavoriteListUpdate(lstNew, 2, 10, c));
            // Reading the list back shows the order was stored, not only echoed in the update's
            // reply.
            UserFavoriteListGetByUserIdCompletedEventArgs later = await ServerFixture.Callback<UserFavoriteListGetByUserIdCompletedEventArgs>(
                c => objAgent.UserFavoriteListGetByUserId(2, 10, c));

            Assert.Equal(0, update.Result.objdbmlStatus.StatusId);
            Assert.Equal(new[] { 40, 30 }, update.Result.objdbmlUserFavoriteList.Select(f => f.BusinessProcessId));
            Assert.Equal(new[] { 40, 30 }, later.Result.objdbmlUserFavoriteList.Select(f => f.BusinessProcessId));
        }

        [Fact]
        public async Task FailedCallSurfacesAsErrorOfResult()
        {
            // Disposing the shared server makes the agent's call fail; the finally block starts a
            // new server on the same ports so the remaining tests in the collection still reach
            // one.
            fixture.Dispose();
            try
            {
                UserFavoriteListGetByUserIdCompletedEventArgs e = await ServerFixture.Callback<UserFavoriteListGetByUserIdCompletedEventArgs>(
                    c => new MasterWCFagent().UserFavoriteListGetByUserId(1, 10, c));

                Assert.NotNull(e.Error);
                // The test expects reading Result to throw TargetInvocationException rather than
                // return data, as AsyncCompletedEventArgs.RaiseExceptionIfNecessary does whenever
                // Error is set.
                Assert.Throws<TargetInvocationException>(() => e.Result);
            }
            finally
            {
                fixture.Start();
            }
        }

        [Fact]
        public async Task CallbackRunsOnCallersSynchronizationContext()
        {
            // The test context is installed before the call starts and the old one is put back in
            // finally, so the test thread's context is restored even when an assertion fails.
            PostingContext context = new PostingContext();
            SynchronizationContext seen = null;
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                // The wrapper records the context current inside the callback before completing
                // the awaited task; it equals the installed context only if the completion went
                // through PostingContext.Post, which makes itself current on its worker.
                UserFavoriteListGetByUserIdCompletedEventArgs e = await ServerFixture.Callback<UserFavoriteListGetByUserIdCompletedEventArgs>(
                    c => new MasterWCFagent().UserFavoriteListGetByUserId(1, 10, (sender, args) => { seen = SynchronizationContext.Current; c(sender, args); }));

                Assert.Same(context, seen);
                Assert.Null(e.Error);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        /// <summary>
        /// Runs what is posted to it on a worker, with itself as the current context there.
        /// </summary>
        private class PostingContext : SynchronizationContext
        {
            /// <summary>
            /// Only Post is overridden; Send keeps the base behaviour of running the callback
            /// directly on the calling thread without making this context current.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state)
            {
                ThreadPool.QueueUserWorkItem(s =>
                {
                    SetSynchronizationContext(this);
                    d(state);
                });
            }
        }

        [Fact]
        public void CopyCollectionLeavesExactlySourceItems()
        {
            ObservableCollection<int> target = new ObservableCollection<int> { 9, 8 };

            // Replaces the target's contents: 9, 8 become 1, 2, 3, so the old items must be
            // removed, not kept ahead of the new ones.
            GeneralColl<int>.CopyCollection(new ObservableCollection<int> { 1, 2, 3 }, target);
            // Source and target are the same instance here; the result must still be 1, 2, 3, not
            // an emptied or doubled collection.
            GeneralColl<int>.CopyCollection(target, target);

            Assert.Equal(new[] { 1, 2, 3 }, target);
        }
    }
}
