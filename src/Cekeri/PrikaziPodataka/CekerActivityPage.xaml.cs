/*
 * Displays a CekerActivitySummary for one worker and date range, bound through the page's
 * DataContext. The summary's filters are set in the constructor, and the first load happens in
 * Page_Loaded. Changing the module combo box or either date picker reloads the summary, but only
 * while a flag shows the user is on that control, through mouse-over or focus. Changes made while
 * the flag is false, such as those from binding when DataContext is set, do not trigger a reload.
 * The parameterless constructor sets no filters and hooks none of these handlers.
 */
using MSWData.LogStateReports;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace SupervisorDashboards.Cekeri.PrikaziPodataka
{
    /// <summary>
    /// Interaction logic for CekerActivityPage.xaml
    /// </summary>
    public partial class CekerActivityPage : Page
    {
        /// <summary>
        /// Single summary object whose filters the constructor sets and whose data loadData reloads
        /// and rebinds.
        /// </summary>
        private CekerActivitySummary ps = new CekerActivitySummary();
        /// <summary>
        /// True after the last mouse-enter or focus on either date picker and false after the last
        /// mouse-leave or focus loss; both pickers share it.
        /// </summary>
        private bool dp_act = false;
        private bool cb_act = false;
        public CekerActivityPage()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Filters are set before Page_Loaded calls loadData, so the first load already uses the
        /// worker and date range.
        /// </summary>
        public CekerActivityPage(short? uID, DateTime? startDate, DateTime? endDate)
        {
            InitializeComponent();
            ps.Filter_UID = uID;
            ps.Filter_StartDate = startDate;
            ps.Filter_EndDate = endDate;
            
            
            cb_vrstaModula.MouseEnter += Cb_vrstaModula_MouseEnter;
            cb_vrstaModula.MouseLeave += Cb_vrstaModula_MouseLeave;
            cb_vrstaModula.GotFocus += Cb_vrstaModula_GotFocus;
            cb_vrstaModula.LostFocus += Cb_vrstaModula_LostFocus;
            cb_vrstaModula.SelectionChanged += Cb_vrstaModula_SelectionChanged;

            dp_startniDatum.MouseEnter += Dp_xDatum_MouseEnter;
            dp_startniDatum.MouseLeave += Dp_xDatum_MouseLeave;
            dp_startniDatum.GotFocus += Dp_xDatum_GotFocus;
            dp_startniDatum.LostFocus += Dp_xDatum_LostFocus;
            dp_startniDatum.SelectedDateChanged += Dp_xDatum_SelectedDateChanged;

            dp_zavrsniDatum.MouseEnter += Dp_xDatum_MouseEnter;
            dp_zavrsniDatum.MouseLeave += Dp_xDatum_MouseLeave;
            dp_zavrsniDatum.GotFocus += Dp_xDatum_GotFocus;
            dp_zavrsniDatum.LostFocus += Dp_xDatum_LostFocus;
            dp_zavrsniDatum.SelectedDateChanged += Dp_xDatum_SelectedDateChanged;
        }
        
        private void Dp_xDatum_LostFocus(object sender, RoutedEventArgs e)
        {
            dp_act = false;
        }

        private void Dp_xDatum_GotFocus(object sender, RoutedEventArgs e)
        {
            dp_act = true;
        }

        private void Dp_xDatum_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            dp_act = false;
        }

        private void Dp_xDatum_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            dp_act = true;
        }

        /// <summary>
        /// A date change reloads only while dp_act is true, so the date change caused by binding on
        /// load does not trigger a second load.
        /// </summary>
        private void Dp_xDatum_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if(dp_act)
                delayedRefresh();

        }

        private void Cb_vrstaModula_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            cb_act = true;
        }

        private void Cb_vrstaModula_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            cb_act = false;
        }

        private void Cb_vrstaModula_LostFocus(object sender, RoutedEventArgs e)
        {
            cb_act = false;
        }

        private void Cb_vrstaModula_GotFocus(object sender, RoutedEventArgs e)
        {
            cb_act = true;
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            loadData();
        }

        /// <summary>
        /// Reloads only while cb_act is true, for the same reason as the date pickers.
        /// </summary>
        private void Cb_vrstaModula_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(cb_act)
            {
                delayedRefresh();
            }
        } 
        
        /// <summary>
        /// The user column shows only when Korisnici has more than one entry; a null array or one
        /// with a single user keeps it collapsed, for example one user gives Collapsed.
        /// </summary>
        private void loadData()
        {
            ps.LoadData();
            this.DataContext = ps;
            col_korisnik.Visibility = ps.Korisnici != null && ps.Korisnici.Length > 1 ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Reloads at once through loadData; both filter handlers come through here.
        /// </summary>
        private void delayedRefresh()
        {
            loadData();
        }
    }
}
