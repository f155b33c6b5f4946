using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using BasicUtils;

namespace MSWData.LogStateReports
{
    /// <summary>
    /// The live state of workers at work. ListaRadnika is one list that every load refills, and
    /// startRefresh reloads it in the background and raises noviPodaci after each load.
    /// </summary>
    public abstract class RadniciStanjeManager : IDisposable
    {
        public enum MODUS_SUMIRANJA
        {
            PO_MODULU
        }

        private const int periodOsvezavanja = 5000;
        private readonly object timerLock = new object();
        private Timer timer;

        public List<RadnikData> ListaRadnika { get; } = new List<RadnikData>();

        /// <summary>
        /// Null gives one row per open entry; PO_MODULU one row per worker and module.
        /// </summary>
        public MODUS_SUMIRANJA? MetodSumiranja { get; set; }

        public event EventHandler noviPodaci;

        public abstract void LoadData();

        /// <summary>
        /// Refills ListaRadnika from the open entries. By module, the remaining quantities of a
        /// worker's entries in one module are summed and their documents listed together.
        /// </summary>
        protected void Napuni(IEnumerable<RadnikData> stavke)
        {
            if (MetodSumiranja == MODUS_SUMIRANJA.PO_MODULU)
            {
                stavke = stavke.GroupBy(i => new { i.UID, i.NazivModula })
                    .Select(g => new RadnikData
                    {
                        UID = g.Key.UID,
                        NazivModula = g.Key.NazivModula,
                        DokTitle = string.Join(", ", g.Select(i => i.DokTitle).Distinct()),
                        Preostalo = g.Sum(i => i.Preostalo)
                    });
            }
            var redovi = stavke.ToList();
            ListaRadnika.Clear();
            ListaRadnika.AddRange(redovi);
        }

        public void startRefresh()
        {
            lock (timerLock)
            {
                timer?.Dispose();
                timer = new Timer(osvezi, null, periodOsvezavanja, Timeout.Infinite);
            }
        }

        public void stopRefresh()
        {
            lock (timerLock)
            {
                timer?.Dispose();
                timer = null;
            }
        }

        /// <summary>
        /// The timer fires once a tick and is set again after the load, so loads never overlap.
        /// </summary>
        private void osvezi(object state)
        {
            try
            {
                LoadData();
                noviPodaci?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception e)
            {
                Trace.TraceError(ExceptionProcessing.ExtractMessage(e));
            }
            lock (timerLock)
            {
                timer?.Change(periodOsvezavanja, Timeout.Infinite);
            }
        }

        public void Dispose()
        {
            stopRefresh();
        }
    }
}
