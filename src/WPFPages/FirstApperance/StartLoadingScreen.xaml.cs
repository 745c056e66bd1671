/*
 * Code-behind for a loading page that only builds its XAML-defined content and has no logic or
 * event handlers of its own.
 */
using GUI_FrontEnd_Ver1.WPFPages;
using System.Security;
using System.Windows;
using System.Windows.Controls;

namespace GUI_FrontEnd_Ver1.WPFPages.FirstApperance
{
    /// <summary>
    /// Interaction logic for StartLoadingScreen.xaml
    /// </summary>

    public partial class StartLoadingScreen : Page
    {
        public StartLoadingScreen()
        {
            InitializeComponent();
        }
    }
}
