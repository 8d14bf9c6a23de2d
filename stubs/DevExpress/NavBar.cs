// Stand-in for DevExpress WPF 13.1's navigation bar (DevExpress.Xpf.NavBar): a list of
// expandable groups, each showing its own content.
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
    }
}
