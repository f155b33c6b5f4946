/*
 * Shows a modal prompt offering cancel, delete and an optional deactivate, and returns the chosen
 * action. The static ShowDialog creates the window, sets the deactivate button's visibility, the
 * message and the title, then blocks until the window closes. Each button handler records its
 * choice in Result before closing.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SupervisorDashboards.Popups
{
   
    public partial class DeactivateDelete : Window
    {
        public enum DeactivateDeleteResult
        {
            Undefined, Cancel, Deactivate, Delete
        }

        /// <summary>
        /// Stays Undefined when the window closes by any route other than the three buttons, so
        /// callers can tell it apart from Cancel.
        /// </summary>
        public DeactivateDeleteResult Result { get; set; } = DeactivateDeleteResult.Undefined;

        public String MessageText { get { return txt_message.Text; } set { txt_message.Text = value; } }

        public DeactivateDelete()
        {
            InitializeComponent();
        }

        private void OtkaziClick(Object sender, RoutedEventArgs e)
        {
            Result = DeactivateDeleteResult.Cancel;
            this.Close();
        }

        private void DeaktivirajClick(Object sender, RoutedEventArgs e)
        {
            Result = DeactivateDeleteResult.Deactivate;
            this.Close();
        }

        private void UkloniClick(Object sender, RoutedEventArgs e)
        {
            Result = DeactivateDeleteResult.Delete;
            this.Close();
        }

        internal static DeactivateDeleteResult ShowDialog(String poruka, String naslov = null, Boolean showDeact = false)
        {
            DeactivateDelete dlg = new DeactivateDelete();

            // Hidden rather than Collapsed, so the button keeps its layout space when showDeact is
            // false, which is the default.
            dlg.btn_deact.Visibility = (showDeact == true) ? Visibility.Visible : Visibility.Hidden;

            dlg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            dlg.MessageText = poruka;
            dlg.Title = naslov;
            dlg.ShowDialog();
            return dlg.Result;
        }
    }
}
