/*
 * Loads the checkers' open work entries into the shared worker list through Napuni, which applies
 * MetodSumiranja.
 */
using System.Linq;

namespace MSWData.LogStateReports
{
    /// <summary>
    /// The checkers at work: their open work entries.
    /// </summary>
    public class CekerStanjeManager : RadniciStanjeManager
    {
        public override void LoadData()
        {
            using (var dc = new MSWEntities())
            {
                // Napuni enumerates the query before the using block disposes the context;
                // enumeration after disposal would fail.
                Napuni(dc.CekeriAktivnosti
                    .Where(i => i.caKraj == null)
                    .Select(i => new RadnikData
                    {
                        UID = i.caKorID,
                        NazivModula = i.caModul,
                        DokTitle = i.caDokument,
                        Preostalo = i.caPreostalo
                    }));
            }
        }
    }
}
