using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MSWData
{
    /// <summary>
    /// The rows of a delivery's pallets, with the version snapshot they were loaded at.
    /// </summary>
    public class PaleteRedList : ObservableCollection<PaleteRedModel>
    {
        public PaleteRedoviVersion PaleteRedoviVersion { get; set; }

        public void AddRange(IEnumerable<PaleteRedModel> redovi)
        {
            foreach (var red in redovi)
            {
                Add(red);
            }
        }
    }

    /// <summary>
    /// One article on one pallet. The weighed and removed quantities change while the row is
    /// shown, so they notify the view.
    /// </summary>
    public class PaleteRedModel : INotifyPropertyChanged
    {
        public string plTMC { get; set; }
        public string plArtNaziv { get; set; }
        public string plArtBarKod { get; set; }
        public string plJM { get; set; }
        public decimal plUkKol { get; set; }
        public string plProNaziv { get; set; }
        public int plProID { get; set; }
        public int plPakovanje { get; set; }
        public int? plLokID { get; set; }
        public int plRBr { get; set; }
        public int plArtID { get; set; }
        public int? plPalID { get; set; }
        public int plOdvID { get; set; }
        public int plOdvSrc { get; set; }
        public int plOdvOpe { get; set; }
        public int plOdvSta { get; set; }
        public SQLRowVersion plOdvVer { get; set; }
        public SQLRowVersion plVersion { get; set; }
        public SQLRowVersion plSkdVer { get; set; }
        public bool plSastojak { get; set; }

        decimal _plOdvKol;
        public decimal plOdvKol { get => _plOdvKol; set { _plOdvKol = value; OnPropertyChanged(); } }
        decimal? _plSkKol;
        public decimal? plSkKol { get => _plSkKol; set { _plSkKol = value; OnPropertyChanged(); } }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
        }
    }

    /// <summary>
    /// The count and the highest row version of a delivery's pallet articles (PA) and removals
    /// (PT). Two snapshots are equal when all four figures are.
    /// </summary>
    public class PaleteRedoviVersion
    {
        public int PA_Count { get; set; }
        public ulong? PA_MaxV { get; set; }
        public long PT_Count { get; set; }
        public ulong? PT_MaxV { get; set; }

        public override bool Equals(object obj)
        {
            return obj is PaleteRedoviVersion other && other.PA_Count == PA_Count && other.PA_MaxV == PA_MaxV
                   && other.PT_Count == PT_Count && other.PT_MaxV == PT_MaxV;
        }

        public override int GetHashCode()
        {
            return (PA_Count, PA_MaxV, PT_Count, PT_MaxV).GetHashCode();
        }
    }

    /// <summary>
    /// The ids and row versions of one pallet row, as the query reads them.
    /// </summary>
    public class br<T1, T2, T3, T4, T5, T6>
    {
        public T1 plArtID { get; set; }
        public T2 plOdvID { get; set; }
        public T3 plID { get; set; }
        public T4 paVersion { get; set; }
        public T5 psVersion { get; set; }
        public T6 plVersion { get; set; }
    }
}
