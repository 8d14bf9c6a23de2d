/*
 * Hosts the inbox view, binds it to the InboxViewModel passed in, shows the alert tab for only one
 * login id, and exports the alert grid on request.
 */
#region

using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;
using MenuModule.ViewModels;
using Common;

#endregion

namespace MenuModule.Views
{
    /// <summary>
    ///     Interaction logic for InboxView.xaml
    /// </summary>
    public partial class InboxView : UserControl
    {
        public InboxView(InboxViewModel viewModel)
        {
            InitializeComponent();
            this.DataContext = viewModel;
            // The tab is collapsed by default, and only a PortLoginId of exactly "1" makes it
            // visible.
            dxTabItmAlertGrv.Visibility = System.Windows.Visibility.Collapsed;
            if (Common.SecurityInfoClient.PortLoginId == "1")
            {
                dxTabItmAlertGrv.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
            // Export is skipped without a message when the grid or its item source is missing.
            if (grdAlertTask != null && grdAlertTask.ItemsSource != null)
            {
                Common.libraryClass objCls = new libraryClass();
                string strFlag = objCls.exportToXlsGrid(grdAlertTaskView);
                // Any result other than "Done" is treated as error text and shown to the user.
                if (strFlag != "Done")
                    commonStatic.MessageBoxError(strFlag);
            }

        }

    }
}
