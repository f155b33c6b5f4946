/*
 * Imports direct-separation rows from a single-sheet .xlsx file, resolves each row's customer and
 * article against the MSW database, and then saves them when the user confirms. SelectFile stores
 * the chosen path. StartujUcitavanje runs RunUcitavanje on a pool thread, which fills the shared
 * redovi list and reports progress by setting dependency properties through Dispatcher.Invoke. A
 * successful load sets CanConfirm, which lets Potvrdi hand the same list to SacuvajUBazu on
 * another task. While loadTask is non-null, neither a new load nor a save is started.
 * ClosingSignal tells the host to close after a cancel or a successful save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using MSWData;
using MSWData.DataFactories;
using OfficeOpenXml;
using Application = System.Windows.Forms.Application;
using Button = System.Windows.Controls.Button;
using DockPanel = System.Windows.Controls.DockPanel;
using MessageBox = System.Windows.MessageBox;
using TextBox = System.Windows.Controls.TextBox;
using UserControl = System.Windows.Controls.UserControl;
using BasicUtils.Interfaces;

namespace SupervisorDashboards.Prijem
{
    /// <summary>
    /// Interaction logic for DirektnoOdvajanjeImport.xaml
    /// </summary>
    public partial class DirektnoOdvajanjeImport : UserControl, ISignalClosing
    {
        //Fields
        private Task                               loadTask = null;
        /// <summary>
        /// One token source serves every load this control starts and is never replaced, so after
        /// Cancel its token stays cancelled.
        /// </summary>
        private CancellationTokenSource            cts      = new CancellationTokenSource();
        /// <summary>
        /// Cleared and refilled by RunUcitavanje on the worker thread, then read by Potvrdi and
        /// SacuvajUBazu; it holds the rows of the last load only.
        /// </summary>
        private List<DirektnoOdvajanjeModel>              redovi = new List<DirektnoOdvajanjeModel>();

        //Properties
        public int? PriDobID { get; set; }

        //Dependency properties
        public static readonly DependencyProperty BrojIsporukeDobProperty   = DependencyProperty.Register(nameof(BrojIsporukeDob),   typeof(string),             typeof(DirektnoOdvajanjeImport));
        public static readonly DependencyProperty VremeProperty             = DependencyProperty.Register(nameof(Vreme),             typeof(DateTime?),           typeof(DirektnoOdvajanjeImport));
        /// <summary>
        /// RunUcitavanje sets this to 1 when reading starts and increments it once more when the
        /// rows are ready to confirm.
        /// </summary>
        public static readonly DependencyProperty SelectedTabIndexProperty  = DependencyProperty.Register(nameof(SelectedTabIndex),  typeof(int),                  typeof(DirektnoOdvajanjeImport));
        public static readonly DependencyProperty ImportFilePathProperty    = DependencyProperty.Register(nameof(ImportFilePath),    typeof(string),             typeof(DirektnoOdvajanjeImport));
        /// <summary>
        /// Set true only at the very end of a successful load; Potvrdi refuses to save while it is
        /// false.
        /// </summary>
        public static readonly DependencyProperty CanConfirmProperty        = DependencyProperty.Register(nameof(CanConfirm),        typeof(bool),               typeof(DirektnoOdvajanjeImport));
        /// <summary>
        /// The worker thread writes the progress properties through Dispatcher.Invoke, because
        /// dependency properties may only be touched on the UI thread.
        /// </summary>
        public static readonly DependencyProperty ProgressIsIndeterminateProperty  = DependencyProperty.Register(nameof(ProgressIsIndeterminate),        typeof(bool),   typeof(DirektnoOdvajanjeImport));
        public static readonly DependencyProperty ProgressPercentProperty          = DependencyProperty.Register(nameof(ProgressPercent),                 typeof(int),    typeof(DirektnoOdvajanjeImport));
        public static readonly DependencyProperty ProgressMessageProperty          = DependencyProperty.Register(nameof(ProgressMessage),                typeof(string), typeof(DirektnoOdvajanjeImport));

        public string BrojIsporukeDob
        {
            get { return (string) GetValue(BrojIsporukeDobProperty); }
            set { SetValue(BrojIsporukeDobProperty, value); }
        }

        public DateTime? Vreme
        {
            get { return (DateTime?) GetValue(VremeProperty); }
            set { SetValue(VremeProperty, value); }
        }

        public int SelectedTabIndex
        {
            get { return (int) GetValue(SelectedTabIndexProperty); }
            set { SetValue(SelectedTabIndexProperty, value); }
        }

        public string ImportFilePath
        {
            get { return (string) GetValue(ImportFilePathProperty); }
            set { SetValue(ImportFilePathProperty, value); }
        }

        public bool CanConfirm
        {
            get { return (bool) GetValue(CanConfirmProperty); }
            set { SetValue(CanConfirmProperty, value); }
        }

        public bool ProgressIsIndeterminate   
        {
            get { return (bool)GetValue(ProgressIsIndeterminateProperty); }
            set { SetValue(ProgressIsIndeterminateProperty, value); }
        }

        public int ProgressPercent
        {
            get { return (int)GetValue(ProgressPercentProperty); }
            set { SetValue(ProgressPercentProperty, value); }
        }

        public string ProgressMessage         
        {
            get { return (string)GetValue(ProgressMessageProperty); }
            set { SetValue(ProgressMessageProperty, value); }
        }


        /// <summary>
        /// PriDobID is assigned before any load can start, since StartujUcitavanje reads
        /// PriDobID.Value. The progress defaults are set after InitializeComponent.
        /// </summary>
        public DirektnoOdvajanjeImport(int priDobID)
        {
            PriDobID = priDobID;

            SelectedTabIndex = 0;
            
            InitializeComponent();


            ProgressMessage = null;
            ProgressPercent = 0;
            CanConfirm = false;

            Vreme = DateTime.Now;
            
        }

        /// <summary>
        /// Shows a Windows Forms open dialog limited to one existing .xlsx file, starting in
        /// Preferences.dataPath. If the dialog is dismissed, the earlier path is kept; any
        /// exception is shown in a message box.
        /// </summary>
        private void SelectFile()
        {
            try
            {
                OpenFileDialog fd = new OpenFileDialog();
                fd.Multiselect = false;
                fd.ShowReadOnly = false;
                fd.CheckFileExists = true;
                fd.Filter = "Excel fajl sa odvajanjima|*.xlsx";
                fd.InitialDirectory = Preferences.dataPath;
                if (fd.ShowDialog() == DialogResult.OK)
                {
                    this.ImportFilePath = fd.FileName;
                }
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.Message);
            }
        }

        /// <summary>
        /// Starts a load only when no load or save task is running. The dependency property values
        /// are copied into locals on the UI thread, because the worker cannot read them there.
        /// </summary>
        private void StartujUcitavanje()
        {
            if (loadTask == null)
            {
                CanConfirm = false;
                var fpath       = ImportFilePath;
                var brojIsporukeDob = BrojIsporukeDob;
                var pdid            = PriDobID.Value;

                // The continuation clears loadTask however the run ends, so the user can start
                // another load after a failure or a cancel.
                loadTask  = Task.Run(() => RunUcitavanje(fpath, pdid, brojIsporukeDob, cts.Token))
                              .ContinueWith(state => { loadTask = null; });
            }
        }

        /// <summary>
        /// Asks a running load to stop, then signals closing whether or not a load was running.
        /// </summary>
        private void CancelOcitavanje()
        {
            // ReSharper disable once InvertIf
            if (loadTask != null)
            {
                this.cts.Cancel();
            }
            OnClosingSignal();
        }

        /// <summary>
        /// Expects one worksheet whose used range has exactly three columns. Cell B1 holds the
        /// customer number. Data starts at row 3: the article in column A, the date and time in
        /// column B, and the quantity in column C. Row 2 is never read. The rows are then matched
        /// against the database. Every failure, cancellation included, is caught here and reported
        /// through ProgressMessage, so the task itself never faults.
        /// </summary>
        private void RunUcitavanje(string FilePath, int pdid, string brojIsporukeDob,CancellationToken ct)
        {
            // rowPos is kept outside the try block so the error message can say where reading
            // stopped.
            int rowPos = 0;
            int rowCnt = 0;
            string brojKupca = null;
            string msg = null;
            string artikal = null;
            DateTime? zaOdvVreme = DateTime.Now;
            decimal zaOdvajanje = 0;

            try
            {
                this.redovi.Clear();

                if (FilePath == null) throw new Exception("Potrebno je da odaberete fajl.");

                FileInfo f = new FileInfo(FilePath);
                if (!f.Exists) throw new Exception("Odabrani fajl ne postoji, ili mu nemate pristup.");
                this.Dispatcher.Invoke(() =>
                {
                    ProgressIsIndeterminate = true;
                    ProgressPercent = 0;
                    ProgressMessage = "Učitava se dokument " + FilePath;
                    SelectedTabIndex = 1;
                });

                // Cancellation is checked between steps, so a Cancel takes effect at the next
                // check rather than at once.
                ct.ThrowIfCancellationRequested();
                using (ExcelPackage package = new ExcelPackage())
                {
                    using (FileStream fs = f.OpenRead())
                    {
                        package.Load(fs);
                    }
                    ct.ThrowIfCancellationRequested();
                    this.Dispatcher.Invoke(() =>
                    {
                        ProgressIsIndeterminate = true;
                        ProgressMessage = "Proverava se dokument.";
                    });


                    if (package.Workbook.Worksheets.Count != 1)
                        throw new Exception("Dokument nije ispravan - sadrži više od jednog radnog lista");

                    ExcelWorksheet ws = package.Workbook.Worksheets[1];
                    ExcelAddressBase dim = ws.Dimension;

                    if (dim.Columns != 3)
                        throw new Exception("Dokument nije ispravan - sadrži više ili manje od 3 kolone.");

                    rowCnt = dim.Rows;
                    rowPos = 3;

                    // A sheet with only two rows passes this check but yields no data rows; the
                    // empty-list check below then rejects it.
                    if (rowCnt <= 1) throw new Exception("Dokument nije ispravan - ne sadrži ni jedan red.");

                    // The customer number in the file is used only to look up the customer; the
                    // database value later replaces it on every row.
                    brojKupca = ws.Cells[1, 2].GetValue<string>();
                    msg = ws.Cells[1, 3].GetValue<string>();

                    this.Dispatcher.Invoke(() =>
                    {
                        ProgressIsIndeterminate = false;
                        ProgressMessage = "Učitavaju se redovi";
                        ProgressPercent = 0;
                    });
                    ct.ThrowIfCancellationRequested();

                    // Conseqential scann
                    for (rowPos = 3; rowPos <= rowCnt; rowPos++)
                    {
                        if (String.IsNullOrEmpty(ws.Cells[rowPos, 1].Text))
                        {
                            // Found empty row
                            break;
                        }
                    }

                    // Limits the data to the rows before the first empty article cell; in the
                    // example, rowCnt becomes 5.
                    rowCnt = rowPos - 1;
                    rowPos = 3;

                    for (; rowPos <= rowCnt; rowPos++)
                    {
                        ct.ThrowIfCancellationRequested();
                        this.Dispatcher.Invoke(() =>
                        {
                            // Dispatcher.Invoke is synchronous, so the closure reads the current
                            // rowPos. With rowCnt 5, row 3 shows 60 percent and row 5 shows 100.
                            ProgressPercent = (int)Math.Round(((double)rowPos / rowCnt) * 100.0);
                        });
                        artikal = ws.Cells[rowPos, 1].GetValue<string>();
                        // If a cell yields no date, zaOdvVreme stays null, and .Value below
                        // throws. The generic catch reports that error with this sheet row number.
                        zaOdvVreme = ws.Cells[rowPos, 2].GetValue<DateTime?>();
                        zaOdvajanje = ws.Cells[rowPos, 3].GetValue<decimal>();

                        this.redovi.Add(new DirektnoOdvajanjeModel()
                        {
                            priDobID        = pdid,
                            brojIsporukeDob = brojIsporukeDob,
                            artikal         = artikal,
                            brojKupca       = brojKupca,
                            zaOdvajanje     = zaOdvajanje,
                            zaOdvVreme      = zaOdvVreme.Value
                        });

                    }

                    ct.ThrowIfCancellationRequested();

                    // Catches files where no data row was read, for example when row 3 already has
                    // an empty article cell.
                    if (!this.redovi.Any()) throw new Exception("Lista direktnih odvajanja je prazna.");

                    using (MSWEntities context = ModelFactory.getMSWModel())
                    {
                        // ----- Read Data from database ----- 
                        this.Dispatcher.Invoke(() =>
                        {
                            ProgressPercent = 0;
                            ProgressMessage = "Pribavljaju se podaci iz baze podataka...";
                        });

                        // Lookup Dictionary
                        int bsize = 50;
                        int bpos = 0;
                        int bcnt = 0;

                        Dictionary<string, Artikli> artDict = new Dictionary<string, Artikli>();
                            // Artikal mora biti
                        var data = context.Artikli;


                        var artikalsPure = this.redovi.Select(i => i.artikal).Distinct().ToList();

                        // Every row is given this one customer; a customer number that is not in
                        // the database aborts the whole import.
                        Kupci kupac = context.Kupci.FirstOrDefault(i => i.brojKupca == brojKupca);
                        if (kupac == null)
                        {
                            throw new Exception("Kupac sa brojem " + brojKupca + ", nije pronađen u bazi podataka.");
                        }

                        // Populate dictionary
                        if (artikalsPure == null || !artikalsPure.Any())
                            throw new Exception("Lista artikala nije učitana.");

                        bcnt = artikalsPure.Count;

                        while (bpos < bcnt)
                        {
                            string[] artns = artikalsPure.Skip(bpos).Take(bsize).ToArray();
                            bpos += artns.Length;

                            var xdata = data.Where(art => artns.Contains(art.artikal));
                            foreach (var art in xdata.ToList())
                            {
                                // The check skips an article code that is returned more than once,
                                // so Add cannot throw on duplicate keys.
                                if (!artDict.ContainsKey(art.artikal))
                                    artDict.Add(art.artikal, art);
                            }
                        }

                        this.Dispatcher.Invoke(() =>
                        {
                            ProgressPercent = 0;
                            ProgressMessage = "Obrađuju se redovi...";
                            ProgressIsIndeterminate = false;
                        });
                        rowCnt = this.redovi.Count;
                        // From here on, rowPos counts entries in redovi starting at 1, not sheet
                        // rows. An error in this loop is therefore reported with the list
                        // position: the first item reports 1, although it came from sheet row 3.
                        rowPos = 1;
                        foreach (var item in this.redovi)
                        {
                                // The indexer throws KeyNotFoundException for an article code the
                                // database does not have. The generic catch reports it, and the
                                // import stops.
                                var art = artDict[item.artikal];
                                item.kupacID = kupac.kupacID;
                                item.imeKupca = kupac.imeKupca;
                                item.brojKupca = kupac.brojKupca;
                                item.artID = art.artID;
                            rowPos++;
                            // Progress is only pushed every tenth item, to limit dispatcher
                            // round-trips. With 25 items, it shows 40 percent at rowPos 10 and 80
                            // percent at rowPos 20, and then 100 is set after the loop.
                            if ((rowPos % 10) == 0)
                            {
                                this.Dispatcher.Invoke(() =>
                                {
                                    ProgressPercent = (int)(((double)rowPos / rowCnt) * 100);
                                });
                            }
                        }

                        this.Dispatcher.Invoke(() =>
                        {
                            ProgressPercent = 100;
                            ProgressMessage =
                                $"{rowCnt} red(ova) je spremno za predaju u bazu podataka.";
                            CanConfirm = true;
                            // Moves the tab index from 1 to 2, to the confirm step.
                            SelectedTabIndex++;
                        });
                    }
                    // reads the content of the file and checks
                }

            }
            catch (OperationCanceledException)
            {
                // The cancel path leaves CanConfirm false and the tab where it was.
                this.Dispatcher.Invoke(() =>
                {
                    ProgressIsIndeterminate = false;
                    ProgressMessage = "Uvoz je otkazan.";
                });
            }
            catch (Exception e)
            {
                this.Dispatcher.Invoke(() =>
                {
                    ProgressIsIndeterminate = false;
                    // rowPos gives the sheet row during reading, or the list position during
                    // matching, as described above.
                    ProgressMessage = string.Format("Greška prilikom uvoza podataka u redu:{0} \n\r{1}", rowPos, e.Message);
                    MessageBox.Show(e.Message);
                });
            }
        }

        /// <summary>
        /// Saves only after a successful load and while no other task runs. Exceptions from
        /// SacuvajUBazu fault the task and are handled in the continuation, not by this catch.
        /// </summary>
        private void Potvrdi()
        {
            try
            {
                if (this.CanConfirm && loadTask == null)
                {
                    // The continuation runs on a pool thread, so the UI calls inside it go through
                    // the Dispatcher.
                    loadTask = Task.Run(() => SacuvajUBazu(redovi)).ContinueWith(
                        state =>
                        {
                            // On success, the control asks its host to close. On failure,
                            // CanConfirm stays true, so the user can press confirm again to retry.
                            if (!state.IsFaulted)
                                this.Dispatcher.Invoke(OnClosingSignal);
                            else
                            {
                                this.Dispatcher.Invoke(() =>
                                {
                                    try
                                    {
                                        // A faulted task wraps the thrown exception in an
                                        // AggregateException; InnerException is the exception
                                        // SacuvajUBazu threw.
                                        var message = "Podaci nisu sačuvani u bazu podataka. \n\r" + BasicUtils.ExceptionProcessing.ExtractMessage(state?.Exception?.InnerException);
                                        MessageBox.Show(message);
                                        ProgressMessage = message;
                                    }
                                    catch (Exception e1)
                                    {
                                        MessageBox.Show(e1.Message);
                                    }
                                });
                            }
                            // Cleared after either outcome, which makes a retry possible.
                            loadTask = null;
                        });
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Došlo je do problema prilikom snimanja u bazu podataka. \n\r " + e.Message);
            }
        }

        /// <summary>
        /// All rows are added to one context and written by a single SaveChanges call, which Entity
        /// Framework runs in one transaction. Either every row is stored or none is. An empty list
        /// writes nothing and does not fault.
        /// </summary>
        private void SacuvajUBazu(List<DirektnoOdvajanjeModel> odvajanja)
        {
            try
            {
                if (odvajanja.Any())
                {
                    using (MSWEntities context = ModelFactory.getMSWModel())
                    {
                        foreach (var m in odvajanja)
                        {
                            context.DirektnoOdvajanje.Add(new DirektnoOdvajanje()
                            {
                                artID = m.artID,
                                kolicina = m.zaOdvajanje,
                                kupacID = m.kupacID,
                                priDobID = m.priDobID,
                                vreme = m.zaOdvVreme
                            });
                        }
                        context.SaveChanges();
                    }
                }

            }
            catch (Exception e1)
            {
                // Rethrowing faults the task, which Potvrdi's continuation detects and reports.
                throw e1;
            }

        }

        #region EVENT DECLARATIONS

        //SIGNAL CLOSING EVENTS
        public event EventHandler ClosingSignal;
        /// <summary>
        /// Raised on the UI thread, from button handlers or through the Dispatcher, when the host
        /// should close this control.
        /// </summary>
        protected void OnClosingSignal()
        {
            ClosingSignal?.Invoke(this, new EventArgs());
        }
        #endregion
        #region EVENT_HANDLERS
        private void OdaberiFajl_OnClick(object sender, RoutedEventArgs e)
        {
            SelectFile();
        }

        
        private void Dalje1_OnClick(object sender, RoutedEventArgs e)
        {
            StartujUcitavanje();
        }

        /// <summary>
        /// Closes without touching cts; no load can be running yet at this step.
        /// </summary>
        private void Otkazi1_OnClick(object sender, RoutedEventArgs e)
        {
            OnClosingSignal();
        }

        /// <summary>
        /// Stops a running load before closing, so no worker keeps writing to this control's
        /// properties.
        /// </summary>
        private void Otkazi2_OnClick(object sender, RoutedEventArgs e)
        {
            CancelOcitavanje();
        }

        private void Potvrdi_OnClick(object sender, RoutedEventArgs e)
        {
            Potvrdi();
        }
        #endregion
    }
}
