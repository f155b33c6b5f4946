/*
 * Shows the pallets and articles of one supplier delivery receipt in an observable list, and keeps
 * that list in step with the database while it is on screen. LoadPalete reads the receipt, its
 * pallet articles, weighings and removals on a worker thread, and replaces the rows under a shared
 * lock. It then stores a snapshot of the row counts and highest rowversions. A background loop
 * polls that snapshot every 500 ms. When only the removals changed, it updates removed quantities
 * in place; when anything else changed, it runs a full reload. The loop is stopped while an import
 * popup is open and restarted after the popup closes and the data is reloaded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using BasicUtils;
using MSWData;

namespace SupervisorDashboards.Prijem
{
    public partial class Palete : UserControl, IDisposable
    {

        /// <summary>
        /// Registered with no default value; both constructors assign a new list before
        /// InitializeComponent runs.
        /// </summary>
        public static readonly DependencyProperty PaleteRedoviProperty =
          DependencyProperty.Register("PaleteRedovi", typeof(PaleteRedList), typeof(Palete));

        public PaleteRedList PaleteRedovi
        {
            get { return (PaleteRedList)GetValue(PaleteRedoviProperty); }
            set { SetValue(PaleteRedoviProperty, value); }
        }

        /// <summary>
        /// Set by LoadPalete from the receipt's serial number and header document number, then
        /// copied into the import control.
        /// </summary>
        public static readonly DependencyProperty BrojIsporukeDobProperty =
          DependencyProperty.Register("BrojIsporukeDob", typeof(string), typeof(Palete));
        public string BrojIsporukeDob
        {
            get { return (string)GetValue(BrojIsporukeDobProperty); }
            set { SetValue(BrojIsporukeDobProperty, value); }
        }
        /// <summary>
        /// Not read by the loading code; StartImport only passes it on to the import control.
        /// </summary>
        public static readonly DependencyProperty VremeProperty =
          DependencyProperty.Register("Vreme", typeof(DateTime?), typeof(Palete));

        public DateTime? Vreme
        {
            get { return (DateTime?)GetValue(VremeProperty); }
            set { SetValue(VremeProperty, value); }
        }


        /// <summary>
        /// Id of the receipt whose pallets are shown. It stays null until a constructor or
        /// LoadPalete(int) sets it, and StartImport requires it to have a value.
        /// </summary>
        private int? priDobID = null;
        /// <summary>
        /// Lock shared with WPF binding through EnableCollectionSynchronization. Every change to
        /// PaleteRedovi here is made while holding it.
        /// </summary>
        private object prSyncObject = new object();
        /// <summary>
        /// Non-null while a monitoring loop has been started and not stopped; StartChangeMonitoring
        /// refuses to start a second loop while it is set.
        /// </summary>
        private Task chMonitor;
        private CancellationTokenSource cts;


        #region Constructor

        public Palete()
        {
            // The collection is registered with the lock before InitializeComponent, so bindings
            // created from the XAML find it synchronized.
            PaleteRedovi = new PaleteRedList();
            System.Windows.Data.BindingOperations.EnableCollectionSynchronization(PaleteRedovi, prSyncObject);
            InitializeComponent();
        }

        /// <summary>
        /// Same as the parameterless constructor, but also fixes the receipt id, so the first load
        /// needs no argument.
        /// </summary>
        public Palete(int priDobID)
        {
            PaleteRedovi = new PaleteRedList();
            System.Windows.Data.BindingOperations.EnableCollectionSynchronization(PaleteRedovi, prSyncObject);
            this.priDobID = priDobID;
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Stores the new receipt id before loading, so later polls and reloads use it as well.
        /// </summary>
        public async Task LoadPalete(int priDobID)
        {
            this.priDobID = priDobID;
            await LoadPalete();
        }

        /// <summary>
        /// Never lets an exception escape. Failures are logged and shown in a message box, so
        /// callers, including the monitoring loop, always see the task complete.
        /// </summary>
        public async Task LoadPalete()
        {
            try
            {
                // The dependency property is read here, on the calling thread, because a
                // DependencyObject can't be read from the worker thread used below.
                var paleteRedovi = PaleteRedovi;
                await Task.Run(() =>
            {
                using (MSWEntities dc = new MSWEntities())
                {
                    // Inner joins: a header row is produced only when the receipt has a header, a
                    // partner row for its supplier and a signature row for its storekeeper.
                    var r0 = from i in dc.PrijemiIsporukeDob
                             where i.priDobID == priDobID
                             join j in dc.PrijemiHederi on i.priHedID equals j.priHedID
                             join k in dc.PreduzeceSaRadnicimaEx on j.priLevID equals k.partnerID
                             join l in dc.PotpisSaPrezimenom on j.priMagID equals l.radnikID
                             select new bi<PrijemiIsporukeDob, PrijemiHederi>()
                             {
                                 item1 = i,
                                 item2 = j,
                                 item3 = k.partner,
                                 item4 = l.potpis
                             };

                    // First throws when the join returns nothing. The catch below reports that
                    // case as an error.
                    var h = r0.First();
                    var objDob = h.item1;
                    // The dependency property has to be set on the UI thread. For example, serial
                    // 12 and document 345 give "S: 12 B: 345", and a missing serial gives "S: - B:
                    // 345".
                    this.Dispatcher.Invoke(new Action<string>(s => BrojIsporukeDob = s),
                        $"S: {(objDob.SerijskiBroj.HasValue ? objDob.SerijskiBroj.ToString() : "-")} B: {h.item2.BrDok.ToString()}");
                    var r1 = from i in dc.PrijemiPaleta
                             where i.priDobID == priDobID
                             select i;

                    // A pallet article appears only when its article exists and the pallet has at
                    // least one weighing row. Each weighing row of the pallet yields its own row,
                    // so a pallet with two weighing rows and one article gives two rows. Removals
                    // are left-joined on article and pallet, and a missing removal gives Skidano 0
                    // and a null psVersion.
                    var r2 = (from pl in r1
                             join pa in dc.PrijemiPaletaArtikli on pl.priPalID equals pa.priPalID
                             join art in dc.ArtikliDobavljaca on pa.pdaArtDobID equals art.artDobID
                             join odv in dc.OdvagaStavke on pl.priPalID equals odv.odvPalID
                             from ps in dc.PrijemiPaletaSkidanja.Where(ps => ps.psArtDobID == art.artDobID &&
                                                                             ps.priPalID == pa.priPalID).DefaultIfEmpty()
                             select new
                             {
                                 pa.priPalID,
                                 pa.prpaJedGra,
                                 pl.priLokID,
                                 art.ArtDobActive.ADBarCode,
                                 art.artDobID,
                                 art.TMC,
                                 pa.pdaKol,
                                 Skidano = ps.psKol ?? 0,
                                 pa.prpaIzvor,
                                 pa.prpaStatus,
                                 pl.priPalRBr,
                                 odv.odvID,
                                 odv.odvSrc,
                                 odv.odvStatus,
                                 odv.odvKorID,
                                 pa.paSastojak,
                                 ArtNaziv = art.ArtDobActive.ADNaziv,
                                 ProID = art.ArtDobActive.ArtDobDefProID ?? 0,
                                 ProNaziv = art.ArtDobActive.ArtDobDefPro.ADPnaziv ?? "",
                                 pl.plPakovanje,
                                 pl.plKorID,
                                 pl.plVersion,
                                 pa.paVersion,
                                 ps.psVersion
                             }).ToList();

                    // Null version bytes, such as psVersion from an unmatched removal, become
                    // SQLRowVersion(0) in the rows built below.
                    var r4 = r2.Select(i => new br<int, int, int?, byte[], byte[], byte[]>
                    {
                        plArtID = i.artDobID,
                        plOdvID = i.odvID,
                        plID = i.priPalID,
                        paVersion = i.paVersion,
                        psVersion = i.psVersion,
                        plVersion = i.plVersion
                    })
                        .OrderBy(i => i.plArtID).ToList();
                    // Both lists are sorted ascending only so that they line up for Zip. The
                    // combined rows are finally sorted by article id, descending.
                    var plList = r2.OrderBy(i => i.artDobID).ToList();
                    // Zip pairs the two lists by position. Both come from the one read of r2 and
                    // are sorted stably by article id, so each pair is the same row: the ids come
                    // from r4 and the descriptive columns from plList.
                    var xr = r4.Zip(plList, (i, j) => new PaleteRedModel
                    {
                        plTMC = j.TMC,
                        plArtNaziv = j.ArtNaziv,
                        plArtBarKod = j.ADBarCode,
                        plJM = j.prpaJedGra,
                        plUkKol = j.pdaKol,
                        plSkKol = j.Skidano,
                        plProNaziv = j.ProNaziv,
                        plProID = j.ProID,
                        plPakovanje = (int)j.plPakovanje,
                        plLokID = j.priLokID,
                        plRBr = j.priPalRBr,
                        plArtID = j.artDobID,
                        plPalID = i.plID,
                        plOdvID = i.plOdvID,
                        plOdvSrc = j.odvSrc ?? 0,
                        plOdvOpe = j.odvKorID ?? 0,
                        plOdvSta = j.odvStatus ?? 0,
                        plOdvVer = i.plVersion == null
                            ? new SQLRowVersion(0)
                            : new SQLRowVersion(i.plVersion),
                        plVersion = i.paVersion == null
                            ? new SQLRowVersion(0)
                            : new SQLRowVersion(i.paVersion),
                        plSkdVer = i.psVersion == null
                            ? new SQLRowVersion(0)
                            : new SQLRowVersion(i.psVersion),
                        plSastojak = j.paSastojak
                    }).OrderByDescending(i => i.plArtID).ToList();
                    // A reload replaces the rows, under the lock registered for the collection.
                    lock (prSyncObject)
                    {
                        // Clear and AddRange run under one lock, so a binding never reads a
                        // half-filled list.
                        paleteRedovi.Clear();
                        paleteRedovi.AddRange(xr);
                    }
                    // An article can have several rows, for example one on each of two pallets,
                    // so the rows are looked up by article id as a group.
                    var xy = paleteRedovi.ToLookup(i => i.plArtID);
                    // Net weighed quantity per article across all pallets of the receipt, leaving
                    // out weighings with status 7. A null net quantity counts as 0, so weighings
                    // of 10.5 and null for article 5 give 5 → 10.5. Grouping runs in memory after
                    // AsEnumerable.
                    List<bu<int, decimal>> xd = (
                        from i in dc.PrijemiPaleta
                        where i.priDobID == priDobID
                        join j in dc.OdvagaStavke on i.priPalID equals j.odvPalID
                        where j.odvStatus != 7
                        select new
                        {
                            j.odvArtID,
                            j.odvNetKol
                        })
                        .AsEnumerable()
                        .GroupBy(i => i.odvArtID)
                        .Select(i => new bu<int, decimal>()
                        {
                            u1 = i.Key,
                            u2 = i.Sum(z => z.odvNetKol ?? 0m)
                        })
                        .ToList();
                    // The totals are written on the UI thread, and also under the collection lock.
                    this.Dispatcher.Invoke(() =>
                    {
                        lock (prSyncObject)
                        {
                            foreach (var item in xd)
                            {
                                // Every row of the article shows its net sum. Articles that were
                                // weighed but have no row in the list are skipped without error.
                                foreach (var prm in xy[item.u1])
                                {
                                    prm.plOdvKol = item.u2;
                                }
                            }
                        }
                    });
                }
            });
                // After the rows are built, the current database snapshot is stored on the list.
                // The monitoring loop compares against it, and it stays unset if the load fails
                // before this point.
                PaleteRedovi.PaleteRedoviVersion = await FetchVersionData();
            }
            catch (Exception e)
            {
                // Logs each exception in the inner chain, message first and then stack trace,
                // before showing one extracted message.
                var ex = e;
                while (ex != null)
                {
                    Trace.TraceError(ex.Message);
                    Trace.TraceError(ex.StackTrace);
                    ex = ex.InnerException;
                }
                var msg = ExceptionProcessing.ExtractMessage(e);
                this.Dispatcher.Invoke(() => MessageBox.Show(msg, "Greška", MessageBoxButton.OK, MessageBoxImage.Error));
            }
        }
        /// <summary>
        /// Reads a snapshot of the receipt: the count and the highest rowversion of its pallet
        /// article rows, and the count and the highest rowversion of its PrijemiSkidanja rows. The
        /// result is compared against the snapshot stored on PaleteRedovi.
        /// </summary>
        private async Task<PaleteRedoviVersion> FetchVersionData()
        {
            return await Task.Run(() =>
            {
                using (var dc = new MSWEntities())
                {
                    var paCounts = from i in dc.PrijemiPaletaArtikli
                                   join j in dc.PrijemiPaleta on i.priPalID equals j.priPalID
                                   where j.priDobID == priDobID
                                   select new
                                   {
                                       i.paVersion
                                   };
                    // Grouping by the constant 1 gives exactly one group when rows exist and none
                    // when the table has no rows for the receipt.
                    var prpaOA = (
                        from i in paCounts.AsEnumerable()
                        group i by 1
                        into g
                        select new bi<int, ulong?>
                        {
                            // A query can't cast a rowversion to ulong, so the versions are read
                            // into memory and converted with SQLRowVersion.
                            item1 = g.Count(),
                            item2 = g.Max(i => (ulong?)new SQLRowVersion(i.paVersion))
                        }).ToList();
                    // With no pallet article rows this is null, so the count becomes 0 and the
                    // highest version becomes null.
                    var paVersion = prpaOA.FirstOrDefault();

                    // Removals are counted from PrijemiSkidanja by receipt id, not from the
                    // per-pallet removal rows that LoadPalete joins.
                    var psCounts = from i in dc.PrijemiSkidanja
                                   where i.priDobID == priDobID
                                   select i.psVersion;
                    var psOA = (from i in psCounts.AsEnumerable()
                                group i by 1
                                into g
                                select new bi<long, ulong?>
                                {
                                    item1 = g.Count(),
                                    item2 = g.Max(i => (ulong?)new SQLRowVersion(i))
                                }).ToList();
                    var psVersion = psOA.FirstOrDefault();
                    // For example, 3 article rows and no removals give PA_Count 3, PA_MaxV set,
                    // PT_Count 0 and PT_MaxV null.
                    var response = new PaleteRedoviVersion
                    {
                        PA_Count = paVersion?.item1 ?? 0,
                        PA_MaxV = paVersion?.item2,
                        PT_Count = psVersion?.item1 ?? 0,
                        PT_MaxV = psVersion?.item2
                    };
                    return response;
                }
            });
        }
        /// <summary>
        /// The monitoring loop is stopped first, so polling doesn't reload the list while an import
        /// is in progress. Palete_ClosingSignal restarts it. priDobID.Value throws when no id is
        /// set, and that is reported in the catch.
        /// </summary>
        private void StartImport()
        {
            try
            {
                StopChangeMonitoring();
                var importControl = new DirektnoOdvajanjeImport(priDobID.Value);
                importControl.ClosingSignal += Palete_ClosingSignal;
                importControl.Vreme = Vreme;
                importControl.BrojIsporukeDob = BrojIsporukeDob;
                PopUcitaj.Items.Add(importControl);
                PopUcitaj.Visibility = Visibility.Visible;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Starts one polling loop on a worker thread. Calling it while chMonitor is set only logs
        /// an error.
        /// </summary>
        private void StartChangeMonitoring()
        {
            try
            {
                // A new token source is created on every start. The loop below watches its own
                // token, so a stopped loop ends even after a new start replaces the field.
                cts = new CancellationTokenSource();
                var token = cts.Token;
                // The token passed to Task.Run also keeps the loop from starting at all if it is
                // cancelled first.
                if (chMonitor == null)
                {
                    chMonitor = Task.Run(async () =>
                    {
                        while (!token.IsCancellationRequested)
                        {
                            try
                            {
                                var npr = await FetchVersionData();
                                PaleteRedoviVersion opr = null;
                                // The stored snapshot lives on a dispatcher-owned property, so it
                                // is read through the dispatcher. With no stored snapshot yet, the
                                // loop treats the data as unchanged and just waits.
                                await Dispatcher.InvokeAsync(() => opr = PaleteRedovi?.PaleteRedoviVersion);
                                // When the database snapshot differs from the one held by the
                                // list, the list is refreshed and then the new snapshot is stored.
                                // Otherwise the loop waits 500 ms before polling again.
                                if (opr != null && !opr.Equals(npr))
                                {
                                    // Only the removal figures changed and the pallet article
                                    // figures did not, so updating removed quantities is enough.
                                    // Any other difference needs a full reload.
                                    if ((opr.PT_Count != npr.PT_Count || opr.PT_MaxV != npr.PT_MaxV) && opr.PA_Count == npr.PA_Count && opr.PA_MaxV == npr.PA_MaxV)
                                    {
                                        await SyncPaleteSkidanja();
                                    }
                                    else
                                    {
                                        await ReLoadPalete();
                                    }
                                    // Setting the new snapshot here means the next poll compares
                                    // against it. After a change the loop polls again at once,
                                    // without the 500 ms wait.
                                    await Dispatcher.InvokeAsync(() => PaleteRedovi.PaleteRedoviVersion = npr);
                                }
                                else
                                {
                                    await Task.Delay(500);
                                }
                                Trace.TraceInformation("Loop");
                            }
                            catch (OperationCanceledException)
                            {
                                // The loop condition checks the token again after this, so a
                                // cancelled loop then ends.
                                Trace.TraceInformation("Cancelled");
                            }
                            catch (Exception ex)
                            {
                                // A failed poll is logged, and the loop polls again after 500 ms.
                                Trace.TraceError($"Problem prilikom detekcije promena. {ExceptionProcessing.ExtractMessage(ex)}");
                                await Task.Delay(500);
                            }
                        }

                    }, token);
                }
                else
                {
                    // This exception is caught at the end of this method and only logged.
                    throw new Exception("Nije moguće startovati detekciju promena, zato što je već startovana.");
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError($"Problem prilikom startovanja detekcije promena. {ExceptionProcessing.ExtractMessage(ex)}");
            }
        }
        /// <summary>
        /// Updates removed quantities in place, without rebuilding the rows. It first re-reads the
        /// PrijemiSkidanja count and highest version, and only when they differ from the list's
        /// stored snapshot does it sum the removals again.
        /// </summary>
        private async Task SyncPaleteSkidanja()
        {
            var paleteRedovi = await Dispatcher.InvokeAsync(() => PaleteRedovi);
            await Task.Run(() =>
            {
                using (var dc = new MSWEntities())
                {
                    // DefaultIfEmpty(0UL) makes the highest version 0 when the receipt has no
                    // removals, instead of Max throwing on an empty sequence.
                    var xx = new
                    {
                        maxPsVer = (from i in dc.PrijemiSkidanja
                                    where i.priDobID == priDobID
                                    select i.psVersion).AsEnumerable().Select(i => (ulong)new SQLRowVersion(i)).DefaultIfEmpty(0UL).Max(),
                        cntPs = (from i in dc.PrijemiSkidanja
                                 where i.priDobID == priDobID
                                 select i.psVersion).Count()
                    };
                    if (xx.cntPs != paleteRedovi.PaleteRedoviVersion.PT_Count || xx.maxPsVer != paleteRedovi.PaleteRedoviVersion.PT_MaxV)
                    {
                        // Removals summed per pallet and article in memory. For example, two
                        // removals of 2 and 3 for article 7 on pallet 4 give pallet 4, article 7 →
                        // 5.
                        var sumaSk = (from j in dc.PrijemiPaleta
                                      where j.priDobID == priDobID
                                      join pa in dc.PrijemiPaletaArtikli on j.priPalID equals pa.priPalID
                                      join ps in dc.PrijemiPaletaSkidanja on new { pa.pdaArtDobID, pa.priPalID } equals new { pdaArtDobID = ps.psArtDobID, ps.priPalID }
                                      select new
                                      {
                                          pa.priPalID,
                                          pa.pdaArtDobID,
                                          ps.psKol
                                      }).ToList().GroupBy(i => new { i.priPalID, i.pdaArtDobID }).Select(i => new { i.Key.priPalID, i.Key.pdaArtDobID, psKol = i.Sum(j => j.psKol) });
                        lock (prSyncObject)
                        {
                            foreach (var item in sumaSk)
                            {
                                // Only the first row with that pallet and article gets the sum.
                                // Rows whose pallet and article have no removal rows keep their
                                // current value.
                                var row = paleteRedovi.FirstOrDefault(i => i.plPalID == item.priPalID && i.plArtID == item.pdaArtDobID);
                                if (row != null)
                                {
                                    row.plSkKol = item.psKol;
                                }
                            }
                        }
                    }
                    else
                    {
                        Debug.Print("Nema sinhronizacije PrijemiSkidanja");
                    }
                }

            });

        }
        /// <summary>
        /// The first await yields the task that LoadPalete returned on the dispatcher; the second
        /// waits for that load to finish.
        /// </summary>
        private async Task ReLoadPalete()
        {
            Trace.TraceInformation("PaleteReload");
            // LoadPalete reads a dependency property, so it starts on the dispatcher.
            await await Dispatcher.InvokeAsync(() => LoadPalete());
        }
        /// <summary>
        /// Cancels the current token and clears chMonitor at once, so a later start can create a
        /// new loop without waiting. A running loop ends after its current poll, when it next
        /// checks its token.
        /// </summary>
        private void StopChangeMonitoring()
        {
            try
            {
                if (cts != null)
                {
                    cts.Cancel();
                }
                chMonitor = null;
            }
            catch (Exception ex)
            {
                Trace.TraceError($"Problem prilikom zaustavljanja detekcije promena. {ExceptionProcessing.ExtractMessage(ex)}");
            }
        }
        #region EventHandlers

        /// <summary>
        /// Runs when the import control signals that it is closing. The data is reloaded before
        /// monitoring restarts, so the loop begins from a fresh snapshot rather than reloading
        /// again straight away.
        /// </summary>
        private async void Palete_ClosingSignal(object sender, EventArgs e)
        {
            PopUcitaj.Items.Clear();
            PopUcitaj.Visibility = Visibility.Hidden;
            await LoadPalete();
            StartChangeMonitoring();
        }

        /// <summary>
        /// Same order as after an import: the first load stores the snapshot, and then polling
        /// starts.
        /// </summary>
        private async void Palete_OnLoaded(object sender, RoutedEventArgs e)
        {
            await LoadPalete();
            StartChangeMonitoring();
        }

        private void UcitajButton_OnClick(object sender, RoutedEventArgs e)
        {
            StartImport();
        }

        #endregion

        #region IDisposable Support

        /// <summary>
        /// Set on the first Dispose call. Later calls skip the body, and the body only sets this
        /// flag.
        /// </summary>
        private bool disposedValue = false;
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                }
                disposedValue = true;

            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        #endregion
    }
}
