/*
 * Pairs a header text with an image path for one tree item.
 */
namespace MenuModule.Classes
{
    public class ImageTreeViewItem
    {
        public string Header { get; set; }
        public string ImageSource { get; set; }
    }
}
