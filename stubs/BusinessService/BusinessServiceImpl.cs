// Stand-in for the program's business server: the SOAP service behind Common.SmartePDSService,
// answering from BusinessData.
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using Common.SmartePDSService;

namespace BusinessService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class BusinessServiceImpl : IService
    {
        private readonly BusinessData data;

        public BusinessServiceImpl(BusinessData data)
        {
            this.data = data;
        }

        public returndbmlBusinessProcessView BusinessProcessGetByUserIdOfficeId(int UserId, int OfficeId)
        {
            System.Collections.Generic.List<int> lstAllowed;
            if (!data.Access.TryGetValue(UserId + "|" + OfficeId, out lstAllowed))
            {
                return new returndbmlBusinessProcessView
                {
                    objdbmlStatus = new dbmlStatus { StatusId = 2, Status = "No business process is assigned to user " + UserId + " in office " + OfficeId + "." },
                    objdbmlBusinessProcessView = new ObservableCollection<dbmlBusinessProcessView>()
                };
            }
            return new returndbmlBusinessProcessView
            {
                objdbmlStatus = Success(1),
                objdbmlBusinessProcessView = new ObservableCollection<dbmlBusinessProcessView>(data.BusinessProcesses.Where(p => lstAllowed.Contains(p.BusinessProcessId)))
            };
        }

        public returndbmlUserFavoriteList UserFavoriteListGetByUserId(int UserId, int OfficeId)
        {
            lock (data.Favourites)
            {
                return new returndbmlUserFavoriteList
                {
                    objdbmlStatus = Success(0),
                    objdbmlUserFavoriteList = new ObservableCollection<dbmlUserFavoriteList>(data.Favourites.Where(f => f.UserId == UserId).OrderBy(f => f.SrNo))
                };
            }
        }

        /// <summary>
        /// The list sent becomes the user's saved favourites.
        /// </summary>
        public returndbmlUserFavoriteList UserFavoriteListUpdate(ObservableCollection<dbmlUserFavoriteList> objdbmlUserFavoriteList, int UserId, int OfficeId)
        {
            lock (data.Favourites)
            {
                data.Favourites.RemoveAll(f => f.UserId == UserId);
                foreach (dbmlUserFavoriteList item in objdbmlUserFavoriteList)
                {
                    item.UserId = UserId;
                    data.Favourites.Add(item);
                }
            }
            return UserFavoriteListGetByUserId(UserId, OfficeId);
        }

        public returndbmlWorkFlowActivityViewForAlertView WorkFlowActivityViewForAlertViewGetByOfficeId(int OfficeId)
        {
            return new returndbmlWorkFlowActivityViewForAlertView
            {
                objdbmlStatus = Success(1),
                objdbmlWorkFlowActivityViewForAlertView = new ObservableCollection<dbmlWorkFlowActivityViewForAlertView>(data.Alerts.Where(a => a.OfficeId == OfficeId))
            };
        }

        public returndbmlWorkFlowActivityViewForAlertView WorkFlowActivityViewForAlertViewGetByOfficeIdUserId(int OfficeId, int UserId)
        {
            return new returndbmlWorkFlowActivityViewForAlertView
            {
                objdbmlStatus = Success(1),
                objdbmlWorkFlowActivityViewForAlertView = new ObservableCollection<dbmlWorkFlowActivityViewForAlertView>(data.Alerts.Where(a => a.OfficeId == OfficeId && a.UserId == UserId))
            };
        }

        public returndbmlGrievanceAlertView GrievanceAlertViewGetbyOfficeId(int OfficeId)
        {
            return new returndbmlGrievanceAlertView
            {
                objdbmlStatus = Success(1),
                objdbmldbmlGrievanceAlertView = new ObservableCollection<dbmlGrievanceAlertView>(data.Grievances.Where(g => g.OfficeId == OfficeId))
            };
        }

        private static dbmlStatus Success(int intStatusId)
        {
            return new dbmlStatus { StatusId = intStatusId, Status = "Success" };
        }
    }
}
