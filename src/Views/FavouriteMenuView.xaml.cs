/*
 * Hosts the favourite-menu view and binds it to the FavouriteMenuViewModel passed to its
 * constructor.
 */
#region

using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;
using MenuModule.ViewModels;
using System.Windows;
using Common;

#endregion

namespace MenuModule.Views
{
    /// <summary>
    /// Interaction logic for FavouriteMenuView.xaml
    /// </summary>
    public partial class FavouriteMenuView : UserControl
    {
        public FavouriteMenuView(FavouriteMenuViewModel ViewModel)
        {
            InitializeComponent();
            this.DataContext = ViewModel;
            // The caption is set in code after InitializeComponent, because the named button
            // exists only once the XAML has loaded.
            btnRemFav.Content = "<< Remove";
        }
       
    }
}
