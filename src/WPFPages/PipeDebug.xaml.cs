using System.Windows;
using System.Windows.Controls;

namespace GUI_FrontEnd_Ver1.WPFPages
{
    /// <summary>
    /// Interaction logic for PipeDebug.xaml
    /// </summary>
    // !==== THIS FILE IS USED FOR TESTING PURPOUSE ONLY NOT A PART OF THE PRODUCTION ====
    public partial class PipeDebug : Page
    {
        /// <summary>
        /// Created on Start. Send cannot be used before a successful Start, because Send_button
        /// begins disabled.
        /// </summary>
        PipeServer ServerTest;
        public PipeDebug()
        {
            InitializeComponent();
        }

        private void Start_button_Click(object sender, RoutedEventArgs e)
        {
            ServerTest = new PipeServer("Demo");
            LogTestBox.Text = "Demo Created";
            // Start_Server's bool becomes "True" or "False", and only "True" unlocks sending. The
            // text box serves as both log and message input.
            LogTestBox.Text = ServerTest.Start_Server().ToString();
            if (LogTestBox.Text == "True")
            {
                Send_button.IsEnabled = true;
                LogTestBox.IsEnabled = true;
            }
        }

        private void Send_button_Click(object sender, RoutedEventArgs e)
        {
            ServerTest.SendMessage(LogTestBox.Text);
        }
    }

}
