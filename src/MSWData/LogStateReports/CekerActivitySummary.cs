using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace MSWData.LogStateReports
{
    /// <summary>
    /// A checker's work entries in a range of days, with their totals. A filter left null does
    /// not filter.
    /// </summary>
    public class CekerActivitySummary : INotifyPropertyChanged
    {
        public short? Filter_UID { get; set; }
        public DateTime? Filter_StartDate { get; set; }
        public DateTime? Filter_EndDate { get; set; }
        /// <summary>
        /// The module to show; null or empty shows every module.
        /// </summary>
        public string Filter_Modul { get; set; }

        public List<CekeriAktivnosti> Redovi { get; private set; } = new List<CekeriAktivnosti>();
        /// <summary>
        /// The modules of the entries in the range, after an empty entry for every module.
        /// </summary>
        public List<string> Moduli { get; private set; } = new List<string>();
        public string[] Korisnici { get; private set; } = new string[0];
        public string Korisnik => string.Join(", ", Korisnici);
        public int BrojDokumenata => Redovi.Count;
        public decimal UkupnaKolicina => Redovi.Sum(i => i.caKolicina);
        public decimal UkupnaMasa => Redovi.Sum(i => i.caMasa);
        /// <summary>
        /// The time of the finished entries.
        /// </summary>
        public TimeSpan UkupnoTrajanje => new TimeSpan(Redovi.Sum(i => i.caTrajanje?.Ticks ?? 0));

        /// <summary>
        /// Loads the entries begun from the start day to the end of the end day.
        /// </summary>
        public void LoadData()
        {
            using (var dc = new MSWEntities())
            {
                IQueryable<CekeriAktivnosti> upit = dc.CekeriAktivnosti;
                if (Filter_UID != null)
                {
                    var uid = Filter_UID.Value;
                    upit = upit.Where(i => i.caKorID == uid);
                }
                if (Filter_StartDate != null)
                {
                    var od = Filter_StartDate.Value.Date;
                    upit = upit.Where(i => i.caPocetak >= od);
                }
                if (Filter_EndDate != null)
                {
                    var doDana = Filter_EndDate.Value.Date.AddDays(1);
                    upit = upit.Where(i => i.caPocetak < doDana);
                }
                var moduli = upit.Select(i => i.caModul).Distinct().OrderBy(i => i).ToList();
                moduli.Insert(0, string.Empty);
                Moduli = moduli;
                if (!string.IsNullOrEmpty(Filter_Modul))
                {
                    var modul = Filter_Modul;
                    upit = upit.Where(i => i.caModul == modul);
                }
                Redovi = upit.OrderBy(i => i.caPocetak).ToList();
            }
            Korisnici = Redovi.Select(i => i.caKorisnik).Distinct().ToArray();
            foreach (var naziv in new[] { nameof(Redovi), nameof(Moduli), nameof(Korisnici), nameof(Korisnik), nameof(BrojDokumenata),
                                          nameof(UkupnaKolicina), nameof(UkupnaMasa), nameof(UkupnoTrajanje) })
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(naziv));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
