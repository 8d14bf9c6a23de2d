using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Common.SmartePDSService;
using DevExpress.Xpf.Grid;
using Microsoft.Win32;

namespace Common
{
    /// <summary>
    /// The signed-in user; the start sets it.
    /// </summary>
    public static class SecurityInfoClient
    {
        public static int UserId { get; set; }
        public static int OfficeId { get; set; }
        public static string PortLoginId { get; set; }
    }

    public static class commonStatic
    {
        /// <summary>
        /// The business processes the left menu loaded for the signed-in user.
        /// </summary>
        public static ObservableCollection<dbmlBusinessProcessView> dbmlBusinessProcessList { get; set; }

        public static void MessageBoxError(string strMessage)
        {
            MessageBox.Show(strMessage, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public static void MessageBoxInformation(string strMessage)
        {
            MessageBox.Show(strMessage, "Information", MessageBoxButton.OK, MessageBoxImage.Information);
        }
    }

    public static class ExceptionHandleClass
    {
        /// <summary>
        /// Shows the error with the assembly, class and method where it happened.
        /// </summary>
        public static void MessageBoxExceptionHandle(string strAssemblyName, string strClassName, string strMethodName, string strMessage)
        {
            commonStatic.MessageBoxError(strMessage + Environment.NewLine + Environment.NewLine + strAssemblyName + " / " + strClassName + " / " + strMethodName);
        }
    }

    public static class CommonHardCodeFunctions
    {
        /// <summary>
        /// The business process of the dashboard (the inbox).
        /// </summary>
        public static int GetDashBoardBPId()
        {
            return 1;
        }
    }

    public static class GeneralColl<T>
    {
        /// <summary>
        /// Leaves target holding exactly source's items, in order.
        /// </summary>
        public static void CopyCollection(IEnumerable<T> source, ICollection<T> target)
        {
            List<T> lstItems = source.ToList();
            target.Clear();
            foreach (T item in lstItems)
            {
                target.Add(item);
            }
        }
    }

    public class libraryClass
    {
        /// <summary>
        /// Exports the view to the Excel file the user names; "Done", or the error's message.
        /// </summary>
        public string exportToXlsGrid(TableView view)
        {
            try
            {
                SaveFileDialog objDialog = new SaveFileDialog { Filter = "Excel (*.xls)|*.xls", DefaultExt = "xls" };
                if (objDialog.ShowDialog() == true)
                {
                    view.ExportToXls(objDialog.FileName);
                }
                return "Done";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
