using System;
using System.Configuration;
using System.Data.Services.Client;
using System.Data.Services.Common;

namespace Common.WCFDataServiceRefrence
{
    /// <summary>
    /// A workflow task of the task feed; ActivityStatus is Pending, Accepted or Executed.
    /// </summary>
    [DataServiceKey("WorkFlowActivityId")]
    public class edmxWorkFlowActivityView
    {
        public int WorkFlowActivityId { get; set; }
        public int BPId { get; set; }
        public int DocId { get; set; }
        public string DocumentNo { get; set; }
        public string ZZViewName { get; set; }
        public int OfficeId { get; set; }
        public int UserId { get; set; }
        public string ActivityStatus { get; set; }
    }

    /// <summary>
    /// The task feed; its service root is the appSetting TaskFeedServiceRoot.
    /// </summary>
    public class WorkFlowEntities : DataServiceContext
    {
        public WorkFlowEntities()
            : base(new Uri(ConfigurationManager.AppSettings["TaskFeedServiceRoot"]))
        {
        }

        public DataServiceQuery<edmxWorkFlowActivityView> edmxWorkFlowActivityView
        {
            get { return CreateQuery<edmxWorkFlowActivityView>("edmxWorkFlowActivityView"); }
        }
    }
}
