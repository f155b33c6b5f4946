/*
 * Navigation window that shows a worker's activity page. Each LoadCekere call navigates to a new
 * CekerActivityPage filtered from one month ago to now, and pikctl_loadUserDetail does the same
 * for the id carried by its event.
 */
using MSWData.LogStateReports;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace SupervisorDashboards.Cekeri.PrikaziPodataka
{
    /// <summary>
    /// Interaction logic for PrikazPodataka.xaml
    /// </summary>
    public partial class PrikazPodataka : NavigationWindow
    {
        
        public PrikazPodataka()
        {
            
            InitializeComponent();
        }
        public void LoadCekere(short uID)
        {
            // AddMonths(-1) keeps the time of day, and clamps the day to the end of the earlier
            // month when needed.
            CekerActivityPage cap = new CekerActivityPage(uID, DateTime.Now.AddMonths(-1), DateTime.Now);
            Navigate(cap);
        }

        private void registerPage()
        {
            var pg = this.NavigationService.Content;
        }
        private void pikctl_loadUserDetail(object sender, SupervisorDashboards.EventHandlers.NavigationEventArgs e)
        {   
            // A null Id makes this cast throw InvalidOperationException.
            this.LoadCekere((short)e.Id);
        }

        

        

        private void NavigationWindow_Navigated(object sender, NavigationEventArgs e)
        {
            registerPage();
        }
    }
}
