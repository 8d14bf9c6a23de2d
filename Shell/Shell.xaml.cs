using System.Windows;

namespace Shell
{
    /// <summary>
    /// The window with the module's regions: LeftRegion for the menu, MainRegion for the screens.
    /// </summary>
    public partial class ShellWindow : Window
    {
        public ShellWindow()
        {
            InitializeComponent();
        }
    }
}
