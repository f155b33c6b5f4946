/*
 * Shows a modal yes/no question and reports which button closed it. The static ShowDialog builds
 * the window, fills in the message and title, and blocks on the instance ShowDialog until the
 * window closes. It then returns Result, which each of the two click handlers sets just before
 * closing.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SupervisorDashboards.Popups
{
    /// <summary>
    /// Interaction logic for DaNeDijalog.xaml
    /// </summary>
    public partial class DaNeDijalog : Window
    {
        public enum DaNeRezultat
        {
            Undefined, Da=2, Ne=3
        }

        /// <summary>
        /// Stays Undefined if the window is closed without either button, for example from the
        /// title bar.
        /// </summary>
        public DaNeRezultat Result { get; set; } = DaNeRezultat.Undefined;

        public String MessageText { get { return txt_message.Text; } set { txt_message.Text = value; } }

        public DaNeDijalog()
        {
            InitializeComponent();
        }

        private void NeClick(Object sender, RoutedEventArgs e)
        {
            Result = DaNeRezultat.Ne;
            this.Close();
        }

        private void DaClick(Object sender, RoutedEventArgs e)
        {
            Result = DaNeRezultat.Da;
            this.Close();
        }

        internal static DaNeRezultat ShowDialog(String poruka, String naslov = null)
        {
            DaNeDijalog dlg = new DaNeDijalog();
            dlg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            dlg.MessageText = poruka;
            dlg.Title = naslov;
            
            dlg.ShowDialog();
            return dlg.Result;
        }
    }
}
