// Stand-in for DevExpress WPF 13.1's navigation bar (DevExpress.Xpf.NavBar): a list of
// expandable groups, each showing its own content.
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.NavBar
{
    public enum DisplaySource
    {
        Items,
        Content
    }

    public class NavBarControl : ItemsControl
    {
        public ItemCollection Groups
        {
            get { return Items; }
        }
    }

    public class NavBarGroup : Expander
    {
        public NavBarGroup()
        {
            IsExpanded = true;
        }

        public DisplaySource DisplaySource { get; set; }

        /// <summary>
        /// The group is shown only while this is true.
        /// </summary>
        public static new readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register(
            "IsVisible", typeof(bool), typeof(NavBarGroup), new PropertyMetadata(true,
                (d, e) => ((NavBarGroup)d).Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed));

        public new bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }
    }
}
