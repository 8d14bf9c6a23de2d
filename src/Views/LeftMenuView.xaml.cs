/*
 * Hosts the left menu view, binds it to the LeftMenuViewModel passed in, and on a right mouse
 * release gives focus to the tree item under the pointer.
 */
#region

using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;
using MenuModule.ViewModels;
using System.Windows.Input;
using System.Windows;
#endregion

namespace MenuModule.Views
{
    ///<summary>
    /// Interaction logic for LeftMenuView.xaml
    ///</summary>
    public partial class LeftMenuView
    {
        public LeftMenuView(LeftMenuViewModel viewModel)
        {
            this.DataContext = viewModel;
            InitializeComponent();
        }

        private void treeMaster_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            TreeView tv = (TreeView)sender;
            IInputElement element = tv.InputHitTest(e.GetPosition(tv));
            // Walks up from the element under the pointer to the nearest TreeViewItem, stopping at
            // the TreeView itself or at any element that is not a FrameworkElement.
            while (element != null && !(element is TreeView))
            {
                if (element is TreeViewItem)
                    break;
                else if (element is FrameworkElement)
                {
                    FrameworkElement fe = (FrameworkElement)element;
                    // TemplatedParent covers parts built by a control template, whose Parent is
                    // null.
                    element = (fe.Parent ?? fe.TemplatedParent) as IInputElement;
                }
                else
                    break;
            }
            if (element is TreeViewItem)
                element.Focus();
        }
    }
}
