using System.Windows;

namespace GUI_FrontEnd_Ver1
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
}
