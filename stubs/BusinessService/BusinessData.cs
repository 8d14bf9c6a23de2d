// Stand-in for the program's business server: the data it serves, loaded from BusinessData.txt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Common.SmartePDSService;
using Common.WCFDataServiceRefrence;

namespace BusinessService
{
    public class BusinessData
    {
        public readonly List<dbmlBusinessProcessView> BusinessProcesses = new List<dbmlBusinessProcessView>();
        /// <summary>
        /// The business process ids each user may use, by "UserId|OfficeId".
        /// </summary>
        public readonly Dictionary<string, List<int>> Access = new Dictionary<string, List<int>>();
        public readonly List<dbmlUserFavoriteList> Favourites = new List<dbmlUserFavoriteList>();
        public readonly List<edmxWorkFlowActivityView> Tasks = new List<edmxWorkFlowActivityView>();
        public readonly List<dbmlWorkFlowActivityViewForAlertView> Alerts = new List<dbmlWorkFlowActivityViewForAlertView>();
        public readonly List<dbmlGrievanceAlertView> Grievances = new List<dbmlGrievanceAlertView>();

        public static BusinessData Load(string strPath)
        {
            BusinessData data = new BusinessData();
            foreach (string line in File.ReadAllLines(strPath).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")))
            {
                string[] f = line.Split('|');
                switch (f[0])
                {
                    case "BP":
                        data.BusinessProcesses.Add(new dbmlBusinessProcessView
                        {
                            BusinessProcessId = int.Parse(f[1]), ParentBusinessProcessId = int.Parse(f[2]), BusinessProcessName = f[3],
                            ViewName = Text(f[4]), TabTitle = f[3], ViewTitle = Text(f[5]), ViewTitleHindi = Text(f[6]),
                            WorkFlowId = int.Parse(f[7]), BPSrNo = int.Parse(f[8])
                        });
                        break;
                    case "ACCESS":
                        data.Access[f[1] + "|" + f[2]] = f[3].Split(',').Select(int.Parse).ToList();
                        break;
                    case "FAV":
                        data.Favourites.Add(new dbmlUserFavoriteList
                        {
                            UserId = int.Parse(f[1]), BusinessProcessId = int.Parse(f[2]), SrNo = int.Parse(f[3]),
                            BusinessProcessName = data.BusinessProcesses.Single(p => p.BusinessProcessId == int.Parse(f[2])).BusinessProcessName
                        });
                        break;
                    case "TASK":
                        data.Tasks.Add(new edmxWorkFlowActivityView
                        {
                            WorkFlowActivityId = int.Parse(f[1]), BPId = int.Parse(f[2]), DocId = int.Parse(f[3]), DocumentNo = f[4],
                            OfficeId = int.Parse(f[5]), UserId = int.Parse(f[6]), ActivityStatus = f[7], ZZViewName = data.ViewName(int.Parse(f[2]))
                        });
                        break;
                    case "ALERT":
                        data.Alerts.Add(new dbmlWorkFlowActivityViewForAlertView
                        {
                            BPId = int.Parse(f[1]), DocId = int.Parse(f[2]), DocumentNo = f[3], OfficeId = int.Parse(f[4]),
                            UserId = int.Parse(f[5]), ZZViewName = data.ViewName(int.Parse(f[1]))
                        });
                        break;
                    case "GRV":
                        data.Grievances.Add(new dbmlGrievanceAlertView
                        {
                            GrievanceNo = f[1], GrievanceDate = DateTime.ParseExact(f[2], "yyyy-MM-dd", CultureInfo.InvariantCulture),
                            Subject = f[3], OfficeId = int.Parse(f[4])
                        });
                        break;
                    default:
                        throw new InvalidDataException("Unknown record: " + line);
                }
            }
            return data;
        }

        private static string Text(string strField)
        {
            return strField.Length == 0 ? null : strField;
        }

        private string ViewName(int intBPId)
        {
            return BusinessProcesses.Single(p => p.BusinessProcessId == intBPId).ViewName;
        }
    }
}
