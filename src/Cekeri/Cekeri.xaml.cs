/*
 * Shows a live, sorted list of workers held by a CekerStanjeManager and opens activity windows for
 * a chosen worker. On load the window loads the data, wraps the worker list in a view sorted by
 * RadnikSorter, starts the manager's refresh and subscribes to its noviPodaci event, which
 * re-sorts the view on the UI thread. Detail windows opened from the list are tracked so that
 * closing this window also closes them, after the manager is unsubscribed, stopped and disposed.
 */
using SupervisorDashboards.konverteri;
using MSWData.LogStateReports;
using SupervisorDashboards.Cekeri.PrikaziPodataka;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace SupervisorDashboards.Cekeri
{
    /// <summary>
    /// Interaction logic for Cekeri.xaml
    /// </summary>
    public partial class Cekeri : Window
    {
        private CekerStanjeManager _cekerState = null;
        private ListCollectionView _view = null;

        /// <summary>
        /// Detail windows opened by ShowUserDetail, kept so Window_Closed can close them; it is set
        /// to null on close.
        /// </summary>
        private List<Window> _prozori ;
        public Cekeri()
        {
            InitializeComponent();
            _prozori = new List<Window>();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            _cekerState = new CekerStanjeManager();
            _cekerState.LoadData();

            try
            {
                // CustomSort exists only on ListCollectionView, so the default view must be of
                // that type, as WPF gives for IList sources; otherwise the cast throws.
                _view = (ListCollectionView)(CollectionViewSource.GetDefaultView(_cekerState.ListaRadnika));
                // Sorts by module name, then document title, then Preostalo, as RadnikSorter
                // defines.
                _view.CustomSort = new RadnikSorter();

                _cekerState.MetodSumiranja = RadniciStanjeManager.MODUS_SUMIRANJA.PO_MODULU;
                _cekerState.startRefresh();

                // Each noviPodaci raised from here on re-sorts the view through refreshView.
                _cekerState.noviPodaci += _cekerState_noviPodaci;

                lv_listaCekera.ItemsSource = _view;
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        private delegate void refreshViewDelg();

        private void _cekerState_noviPodaci(object sender, EventArgs e)
        {
            try
            {
                // Invoke runs refreshView on this window's dispatcher thread and waits for it, so
                // the view is touched only on its owning thread whichever thread raises
                // noviPodaci.
                Dispatcher.Invoke(new refreshViewDelg(refreshView));
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        
        private void refreshView()
        {
            _view.Refresh();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            
            // Unsubscribing comes first, so no later noviPodaci marshals a refresh into a closed
            // window; the null check covers a close without a completed load.
            if (_cekerState != null)
            {
                _cekerState.noviPodaci -= _cekerState_noviPodaci;
                _cekerState.stopRefresh();

                _cekerState.Dispose();
                _cekerState = null;
            }

            foreach(Window p in _prozori)
            {
                p.Close();
            }
            // After this, _prozori is null, so no detail window can be opened from this instance
            // again.
            _prozori.Clear();
            _prozori = null;
        }

        private void ShowUserDetail(short uID)
        {
            PrikazPodataka prf = new PrikazPodataka();
            _prozori.Add(prf);
            prf.Show();
            // LoadCekere runs after Show and navigates the new window to the worker's activity
            // page for the last month.
            prf.LoadCekere(uID);
        }
        private void btn_detalji_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Button b = (Button)sender;
                if (b.DataContext != null)
                {
                    RadnikData radnik = (RadnikData)b.DataContext;
                    // Rows without a UID open no detail window; a failure while opening is
                    // shown in a message.
                    if (radnik.UID != null)
                    {
                        // The nullable UID is known to be set here, so the cast to short unwraps
                        // it.
                        ShowUserDetail((short)radnik.UID);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
