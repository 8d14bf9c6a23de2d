/*
 * An empty user control that adds no content, members or behaviour to UserControl.
 */
using System.Windows.Controls;

namespace Common.CustomControls
{
    public class wcFavouriteListControl : UserControl
    {
    }
}
