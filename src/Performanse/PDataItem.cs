/*
 * A bindable record of one operator's performance figures, identified by uID and operater, with a
 * keyed Koeficijent dictionary and seven groups of decimal metrics. Every stored value sits behind
 * a property whose setter writes the backing field and then raises PropertyChanged through
 * OnPropertyChanged. The group properties and the identity fields pass a null name, which under
 * the usual INotifyPropertyChanged convention tells listeners that every property may have
 * changed. TotalPoena and TotalVremena instead name themselves and PoenaPoSatu, which has no field
 * and is computed on each read from those two totals.
 */
using SELVAROData.Performanse;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace SupervisorDashboards.Performanse
{
    /// <summary>
    /// The class only stores values and raises notifications; none of the group figures are
    /// calculated here, so whatever fills an instance decides their meaning and keeps related ones
    /// in step. No setter compares the new value with the old one, so assigning an unchanged value
    /// still raises PropertyChanged. Filling a full item therefore produces one event per
    /// assignment, and with the null name each of those asks bound views to re-read every property.
    /// </summary>
    public class PDataItem : INotifyPropertyChanged
    {
        #region Properties

        #region Master
        /// <summary>
        /// The identity fields are nullable short and string, so an item can exist before either is
        /// known; both notify with a null name like the metric groups.
        /// </summary>
        short? _uID;
        public short? uID { get => _uID; set { _uID = value; OnPropertyChanged(null); } }
        string _operater;
        public string operater { get => _operater; set { _operater = value; OnPropertyChanged(null); } }

        #endregion

        /// <summary>
        /// The dictionary is keyed by short and kept by reference, so only assigning a new
        /// dictionary raises PropertyChanged. Adding, removing or replacing entries in the existing
        /// dictionary goes through no setter and sends no notification, and a caller that needs
        /// bound views to refresh must assign a dictionary again. The field starts as null because
        /// no constructor or initializer creates one, so readers have to handle a null
        /// Koeficijenti.
        /// </summary>
        Dictionary<short, Koeficijent> _koeficijenti;
        public Dictionary<short, Koeficijent> Koeficijenti
        {
            get => _koeficijenti;
            set { _koeficijenti = value; OnPropertyChanged(null); }
        }

        #region US
        /// <summary>
        /// Each metric group follows one pattern: a backing decimal field, then a public property
        /// whose setter stores the value and calls OnPropertyChanged(null). US, UMOk, UMMo and UMVi
        /// carry identical sets of fourteen values: ispunjeno, poSatu and poen for brojPikova,
        /// tezina, brojDokumenata and brojLinija, plus vremeTotal_H and zbir_poena. All decimal
        /// fields start at zero until a caller assigns them.
        /// </summary>
        decimal _usBrojPikovaIspunjeno;
        public decimal US_brojPikova_ispunjeno { get => _usBrojPikovaIspunjeno; set { _usBrojPikovaIspunjeno = value; OnPropertyChanged(null); } }
        decimal _usTezinaIspunjeno;
        public decimal US_tezina_ispunjeno { get => _usTezinaIspunjeno; set { _usTezinaIspunjeno = value; OnPropertyChanged(null); } }
        decimal _usBrojDokumenataIspunjeno;
        public decimal US_brojDokumenata_ispunjeno { get => _usBrojDokumenataIspunjeno; set { _usBrojDokumenataIspunjeno = value; OnPropertyChanged(null); } }
        decimal _usBrojLinijaIspunjeno;
        public decimal US_brojLinija_ispunjeno { get => _usBrojLinijaIspunjeno; set { _usBrojLinijaIspunjeno = value; OnPropertyChanged(null); } }
        decimal _usBrojPikovaPoSatu;
        public decimal US_brojPikova_poSatu { get => _usBrojPikovaPoSatu; set { _usBrojPikovaPoSatu = value; OnPropertyChanged(null); } }
        decimal _usTezinaPoSatu;
        public decimal US_tezina_poSatu { get => _usTezinaPoSatu; set { _usTezinaPoSatu = value; OnPropertyChanged(null); } }
        decimal _usBrojDokumenataPoSatu;
        public decimal US_brojDokumenata_poSatu { get => _usBrojDokumenataPoSatu; set { _usBrojDokumenataPoSatu = value; OnPropertyChanged(null); } }
        decimal _usBrojLinijaPoSatu;
        public decimal US_brojLinija_poSatu { get => _usBrojLinijaPoSatu; set { _usBrojLinijaPoSatu = value; OnPropertyChanged(null); } }
        decimal _usBrojPikovaPoen;
        public decimal US_brojPikova_poen { get => _usBrojPikovaPoen; set { _usBrojPikovaPoen = value; OnPropertyChanged(null); } }
        decimal _usTezinaPoen;
        public decimal US_tezina_poen { get => _usTezinaPoen; set { _usTezinaPoen = value; OnPropertyChanged(null); } }
        decimal _usBrojDokumenataPoen;
        public decimal US_brojDokumenata_poen { get => _usBrojDokumenataPoen; set { _usBrojDokumenataPoen = value; OnPropertyChanged(null); } }
        decimal _usBrojLinijaPoen;
        public decimal US_brojLinija_poen { get => _usBrojLinijaPoen; set { _usBrojLinijaPoen = value; OnPropertyChanged(null); } }
        /// <summary>
        /// vremeTotal_H and zbir_poena are stored per group and are not read by TotalVremena,
        /// TotalPoena or PoenaPoSatu, so changing a group's figures leaves the overall totals and
        /// the per-hour result below untouched.
        /// </summary>
        decimal _usVremeTotalH;
        public decimal US_vremeTotal_H { get => _usVremeTotalH; set { _usVremeTotalH = value; OnPropertyChanged(null); } }
        decimal _usZbirPoena;
        public decimal US_zbir_poena { get => _usZbirPoena; set { _usZbirPoena = value; OnPropertyChanged(null); } }
        #endregion

        #region UMOk
        /// <summary>
        /// The UMOk group mirrors the US group property for property, so a change to how one group
        /// is notified or stored has to be repeated for each group.
        /// </summary>
        decimal _umokBrojPikovaIspunjeno;
        public decimal UMOk_brojPikova_ispunjeno { get => _umokBrojPikovaIspunjeno; set { _umokBrojPikovaIspunjeno = value; OnPropertyChanged(null); } }
        decimal _umokTezinaIspunjeno;
        public decimal UMOk_tezina_ispunjeno { get => _umokTezinaIspunjeno; set { _umokTezinaIspunjeno = value; OnPropertyChanged(null); } }
        decimal _umokBrojDokumenataIspunjeno;
        public decimal UMOk_brojDokumenata_ispunjeno { get => _umokBrojDokumenataIspunjeno; set { _umokBrojDokumenataIspunjeno = value; OnPropertyChanged(null); } }
        decimal _umokBrojLinijaIspunjeno;
        public decimal UMOk_brojLinija_ispunjeno { get => _umokBrojLinijaIspunjeno; set { _umokBrojLinijaIspunjeno = value; OnPropertyChanged(null); } }
        decimal _umokBrojPikovaPoSatu;
        public decimal UMOk_brojPikova_poSatu { get => _umokBrojPikovaPoSatu; set { _umokBrojPikovaPoSatu = value; OnPropertyChanged(null); } }
        decimal _umokTezinaPoSatu;
        public decimal UMOk_tezina_poSatu { get => _umokTezinaPoSatu; set { _umokTezinaPoSatu = value; OnPropertyChanged(null); } }
        decimal _umokBrojDokumenataPoSatu;
        public decimal UMOk_brojDokumenata_poSatu { get => _umokBrojDokumenataPoSatu; set { _umokBrojDokumenataPoSatu = value; OnPropertyChanged(null); } }
        decimal _umokBrojLinijaPoSatu;
        public decimal UMOk_brojLinija_poSatu { get => _umokBrojLinijaPoSatu; set { _umokBrojLinijaPoSatu = value; OnPropertyChanged(null); } }
        decimal _umokBrojPikovaPoen;
        public decimal UMOk_brojPikova_poen { get => _umokBrojPikovaPoen; set { _umokBrojPikovaPoen = value; OnPropertyChanged(null); } }
        decimal _umokTezinaPoen;
        public decimal UMOk_tezina_poen { get => _umokTezinaPoen; set { _umokTezinaPoen = value; OnPropertyChanged(null); } }
        decimal _umokBrojDokumenataPoen;
        public decimal UMOk_brojDokumenata_poen { get => _umokBrojDokumenataPoen; set { _umokBrojDokumenataPoen = value; OnPropertyChanged(null); } }
        decimal _umokBrojLinijaPoen;
        public decimal UMOk_brojLinija_poen { get => _umokBrojLinijaPoen; set { _umokBrojLinijaPoen = value; OnPropertyChanged(null); } }
        decimal _umokVremeTotalH;
        public decimal UMOk_vremeTotal_H { get => _umokVremeTotalH; set { _umokVremeTotalH = value; OnPropertyChanged(null); } }
        decimal _umokZbirPoena;
        public decimal UMOk_zbir_poena { get => _umokZbirPoena; set { _umokZbirPoena = value; OnPropertyChanged(null); } }
        #endregion

        #region UMMo
        /// <summary>
        /// The UMMo group repeats the same fourteen values and the same null-name notification as
        /// the US and UMOk groups.
        /// </summary>
        decimal _ummoBrojPikovaIspunjeno;
        public decimal UMMo_brojPikova_ispunjeno { get => _ummoBrojPikovaIspunjeno; set { _ummoBrojPikovaIspunjeno = value; OnPropertyChanged(null); } }
        decimal _ummoTezinaIspunjeno;
        public decimal UMMo_tezina_ispunjeno { get => _ummoTezinaIspunjeno; set { _ummoTezinaIspunjeno = value; OnPropertyChanged(null); } }
        decimal _ummoBrojDokumenataIspunjeno;
        public decimal UMMo_brojDokumenata_ispunjeno { get => _ummoBrojDokumenataIspunjeno; set { _ummoBrojDokumenataIspunjeno = value; OnPropertyChanged(null); } }
        decimal _ummoBrojLinijaIspunjeno;
        public decimal UMMo_brojLinija_ispunjeno { get => _ummoBrojLinijaIspunjeno; set { _ummoBrojLinijaIspunjeno = value; OnPropertyChanged(null); } }
        decimal _ummoBrojPikovaPoSatu;
        public decimal UMMo_brojPikova_poSatu { get => _ummoBrojPikovaPoSatu; set { _ummoBrojPikovaPoSatu = value; OnPropertyChanged(null); } }
        decimal _ummoTezinaPoSatu;
        public decimal UMMo_tezina_poSatu { get => _ummoTezinaPoSatu; set { _ummoTezinaPoSatu = value; OnPropertyChanged(null); } }
        decimal _ummoBrojDokumenataPoSatu;
        public decimal UMMo_brojDokumenata_poSatu { get => _ummoBrojDokumenataPoSatu; set { _ummoBrojDokumenataPoSatu = value; OnPropertyChanged(null); } }
        decimal _ummoBrojLinijaPoSatu;
        public decimal UMMo_brojLinija_poSatu { get => _ummoBrojLinijaPoSatu; set { _ummoBrojLinijaPoSatu = value; OnPropertyChanged(null); } }
        decimal _ummoBrojPikovaPoen;
        public decimal UMMo_brojPikova_poen { get => _ummoBrojPikovaPoen; set { _ummoBrojPikovaPoen = value; OnPropertyChanged(null); } }
        decimal _ummoTezinaPoen;
        public decimal UMMo_tezina_poen { get => _ummoTezinaPoen; set { _ummoTezinaPoen = value; OnPropertyChanged(null); } }
        decimal _ummoBrojDokumenataPoen;
        public decimal UMMo_brojDokumenata_poen { get => _ummoBrojDokumenataPoen; set { _ummoBrojDokumenataPoen = value; OnPropertyChanged(null); } }
        decimal _ummoBrojLinijaPoen;
        public decimal UMMo_brojLinija_poen { get => _ummoBrojLinijaPoen; set { _ummoBrojLinijaPoen = value; OnPropertyChanged(null); } }
        decimal _ummoVremeTotalH;
        public decimal UMMo_vremeTotal_H { get => _ummoVremeTotalH; set { _ummoVremeTotalH = value; OnPropertyChanged(null); } }
        decimal _ummoZbirPoena;
        public decimal UMMo_zbir_poena { get => _ummoZbirPoena; set { _ummoZbirPoena = value; OnPropertyChanged(null); } }
        #endregion

        #region UMVi
        /// <summary>
        /// The UMVi group completes the four identically shaped groups; a caller filling all four
        /// sets fifty-six properties and raises fifty-six full-refresh notifications.
        /// </summary>
        decimal _umviBrojPikovaIspunjeno;
        public decimal UMVi_brojPikova_ispunjeno { get => _umviBrojPikovaIspunjeno; set { _umviBrojPikovaIspunjeno = value; OnPropertyChanged(null); } }
        decimal _umviTezinaIspunjeno;
        public decimal UMVi_tezina_ispunjeno { get => _umviTezinaIspunjeno; set { _umviTezinaIspunjeno = value; OnPropertyChanged(null); } }
        decimal _umviBrojDokumenataIspunjeno;
        public decimal UMVi_brojDokumenata_ispunjeno { get => _umviBrojDokumenataIspunjeno; set { _umviBrojDokumenataIspunjeno = value; OnPropertyChanged(null); } }
        decimal _umviBrojLinijaIspunjeno;
        public decimal UMVi_brojLinija_ispunjeno { get => _umviBrojLinijaIspunjeno; set { _umviBrojLinijaIspunjeno = value; OnPropertyChanged(null); } }
        decimal _umviBrojPikovaPoSatu;
        public decimal UMVi_brojPikova_poSatu { get => _umviBrojPikovaPoSatu; set { _umviBrojPikovaPoSatu = value; OnPropertyChanged(null); } }
        decimal _umviTezinaPoSatu;
        public decimal UMVi_tezina_poSatu { get => _umviTezinaPoSatu; set { _umviTezinaPoSatu = value; OnPropertyChanged(null); } }
        decimal _umviBrojDokumenataPoSatu;
        public decimal UMVi_brojDokumenata_poSatu { get => _umviBrojDokumenataPoSatu; set { _umviBrojDokumenataPoSatu = value; OnPropertyChanged(null); } }
        decimal _umviBrojLinijaPoSatu;
        public decimal UMVi_brojLinija_poSatu { get => _umviBrojLinijaPoSatu; set { _umviBrojLinijaPoSatu = value; OnPropertyChanged(null); } }
        decimal _umviBrojPikovaPoen;
        public decimal UMVi_brojPikova_poen { get => _umviBrojPikovaPoen; set { _umviBrojPikovaPoen = value; OnPropertyChanged(null); } }
        decimal _umviTezinaPoen;
        public decimal UMVi_tezina_poen { get => _umviTezinaPoen; set { _umviTezinaPoen = value; OnPropertyChanged(null); } }
        decimal _umviBrojDokumenataPoen;
        public decimal UMVi_brojDokumenata_poen { get => _umviBrojDokumenataPoen; set { _umviBrojDokumenataPoen = value; OnPropertyChanged(null); } }
        decimal _umviBrojLinijaPoen;
        public decimal UMVi_brojLinija_poen { get => _umviBrojLinijaPoen; set { _umviBrojLinijaPoen = value; OnPropertyChanged(null); } }
        decimal _umviVremeTotalH;
        public decimal UMVi_vremeTotal_H { get => _umviVremeTotalH; set { _umviVremeTotalH = value; OnPropertyChanged(null); } }
        decimal _umviZbirPoena;
        public decimal UMVi_zbir_poena { get => _umviZbirPoena; set { _umviZbirPoena = value; OnPropertyChanged(null); } }
        #endregion

        #region ISTN
        /// <summary>
        /// ISTN is wider than the first four groups: it adds zadato values for the same four
        /// measures, and before poSatu and poen it adds ispProc, and after them poen_p. That gives
        /// six values per measure and twenty-six properties in the group.
        /// </summary>
        decimal _istnBrojPikovaZadato;
        public decimal ISTN_brojPikova_zadato { get => _istnBrojPikovaZadato; set { _istnBrojPikovaZadato = value; OnPropertyChanged(null); } }
        decimal _istnTezinaZadato;
        public decimal ISTN_tezina_zadato { get => _istnTezinaZadato; set { _istnTezinaZadato = value; OnPropertyChanged(null); } }
        decimal _istnBrojDokumenataZadato;
        public decimal ISTN_brojDokumenata_zadato { get => _istnBrojDokumenataZadato; set { _istnBrojDokumenataZadato = value; OnPropertyChanged(null); } }
        decimal _istnBrojLinijaZadato;
        public decimal ISTN_brojLinija_zadato { get => _istnBrojLinijaZadato; set { _istnBrojLinijaZadato = value; OnPropertyChanged(null); } }
        decimal _istnBrojPikovaIspunjeno;
        public decimal ISTN_brojPikova_ispunjeno { get => _istnBrojPikovaIspunjeno; set { _istnBrojPikovaIspunjeno = value; OnPropertyChanged(null); } }
        decimal _istnTezinaIspunjeno;
        public decimal ISTN_tezina_ispunjeno { get => _istnTezinaIspunjeno; set { _istnTezinaIspunjeno = value; OnPropertyChanged(null); } }
        decimal _istnBrojDokumenataIspunjeno;
        public decimal ISTN_brojDokumenata_ispunjeno { get => _istnBrojDokumenataIspunjeno; set { _istnBrojDokumenataIspunjeno = value; OnPropertyChanged(null); } }
        decimal _istnBrojLinijaIspunjeno;
        public decimal ISTN_brojLinija_ispunjeno { get => _istnBrojLinijaIspunjeno; set { _istnBrojLinijaIspunjeno = value; OnPropertyChanged(null); } }
        /// <summary>
        /// The ispProc values are plain stored decimals; nothing in the class derives them from the
        /// matching zadato and ispunjeno pairs, so they change only when a caller assigns them.
        /// </summary>
        decimal _istnBrojPikovaIspProc;
        public decimal ISTN_brojPikova_ispProc { get => _istnBrojPikovaIspProc; set { _istnBrojPikovaIspProc = value; OnPropertyChanged(null); } }
        decimal _istnTezinaIspProc;
        public decimal ISTN_tezina_ispProc { get => _istnTezinaIspProc; set { _istnTezinaIspProc = value; OnPropertyChanged(null); } }
        decimal _istnBrojDokumenataIspProc;
        public decimal ISTN_brojDokumenata_ispProc { get => _istnBrojDokumenataIspProc; set { _istnBrojDokumenataIspProc = value; OnPropertyChanged(null); } }
        decimal _istnBrojLinijaIspProc;
        public decimal ISTN_brojLinija_ispProc { get => _istnBrojLinijaIspProc; set { _istnBrojLinijaIspProc = value; OnPropertyChanged(null); } }
        decimal _istnBrojPikovaPoSatu;
        public decimal ISTN_brojPikova_poSatu { get => _istnBrojPikovaPoSatu; set { _istnBrojPikovaPoSatu = value; OnPropertyChanged(null); } }
        decimal _istnTezinaPoSatu;
        public decimal ISTN_tezina_poSatu { get => _istnTezinaPoSatu; set { _istnTezinaPoSatu = value; OnPropertyChanged(null); } }
        decimal _istnBrojDokumenataPoSatu;
        public decimal ISTN_brojDokumenata_poSatu { get => _istnBrojDokumenataPoSatu; set { _istnBrojDokumenataPoSatu = value; OnPropertyChanged(null); } }
        decimal _istnBrojLinijaPoSatu;
        public decimal ISTN_brojLinija_poSatu { get => _istnBrojLinijaPoSatu; set { _istnBrojLinijaPoSatu = value; OnPropertyChanged(null); } }
        decimal _istnBrojPikovaPoen;
        public decimal ISTN_brojPikova_poen { get => _istnBrojPikovaPoen; set { _istnBrojPikovaPoen = value; OnPropertyChanged(null); } }
        decimal _istnTezinaPoen;
        public decimal ISTN_tezina_poen { get => _istnTezinaPoen; set { _istnTezinaPoen = value; OnPropertyChanged(null); } }
        decimal _istnBrojDokumenataPoen;
        public decimal ISTN_brojDokumenata_poen { get => _istnBrojDokumenataPoen; set { _istnBrojDokumenataPoen = value; OnPropertyChanged(null); } }
        decimal _istnBrojLinijaPoen;
        public decimal ISTN_brojLinija_poen { get => _istnBrojLinijaPoen; set { _istnBrojLinijaPoen = value; OnPropertyChanged(null); } }
        /// <summary>
        /// The poen_p values are kept beside the poen values with their own fields, so assigning
        /// one does not alter the other.
        /// </summary>
        decimal _istnBrojPikovaPoen_p;
        public decimal ISTN_brojPikova_poen_p { get => _istnBrojPikovaPoen_p; set { _istnBrojPikovaPoen_p = value; OnPropertyChanged(null); } }
        decimal _istnTezinaPoen_p;
        public decimal ISTN_tezina_poen_p { get => _istnTezinaPoen_p; set { _istnTezinaPoen_p = value; OnPropertyChanged(null); } }
        decimal _istnBrojDokumenataPoen_p;
        public decimal ISTN_brojDokumenata_poen_p { get => _istnBrojDokumenataPoen_p; set { _istnBrojDokumenataPoen_p = value; OnPropertyChanged(null); } }
        decimal _istnBrojLinijaPoen_p;
        public decimal ISTN_brojLinija_poen_p { get => _istnBrojLinijaPoen_p; set { _istnBrojLinijaPoen_p = value; OnPropertyChanged(null); } }
        decimal _istnVremeTotalH;
        public decimal ISTN_vremeTotal_H { get => _istnVremeTotalH; set { _istnVremeTotalH = value; OnPropertyChanged(null); } }
        decimal _istnZbirPoena;
        public decimal ISTN_zbir_poena { get => _istnZbirPoena; set { _istnZbirPoena = value; OnPropertyChanged(null); } }
        #endregion

        #region ISMo
        /// <summary>
        /// ISMo has the same twenty-six values as ISTN, although its zadato and ispunjeno
        /// properties are declared in a different order; the order has no effect because each
        /// property is independent.
        /// </summary>
        decimal _ismoBrojLinijaZadato;
        public decimal ISMo_brojLinija_zadato { get => _ismoBrojLinijaZadato; set { _ismoBrojLinijaZadato = value; OnPropertyChanged(null); } }
        decimal _ismoTezinaZadato;
        public decimal ISMo_tezina_zadato { get => _ismoTezinaZadato; set { _ismoTezinaZadato = value; OnPropertyChanged(null); } }
        decimal _ismoBrojPikovaZadato;
        public decimal ISMo_brojPikova_zadato { get => _ismoBrojPikovaZadato; set { _ismoBrojPikovaZadato = value; OnPropertyChanged(null); } }
        decimal _ismoBrojDokumenataZadato;
        public decimal ISMo_brojDokumenata_zadato { get => _ismoBrojDokumenataZadato; set { _ismoBrojDokumenataZadato = value; OnPropertyChanged(null); } }
        decimal _ismoBrojPikovaIspunjeno;
        public decimal ISMo_brojPikova_ispunjeno { get => _ismoBrojPikovaIspunjeno; set { _ismoBrojPikovaIspunjeno = value; OnPropertyChanged(null); } }
        decimal _ismoBrojDokumenataIspunjeno;
        public decimal ISMo_brojDokumenata_ispunjeno { get => _ismoBrojDokumenataIspunjeno; set { _ismoBrojDokumenataIspunjeno = value; OnPropertyChanged(null); } }
        decimal _ismoBrojLinijaIspunjeno;
        public decimal ISMo_brojLinija_ispunjeno { get => _ismoBrojLinijaIspunjeno; set { _ismoBrojLinijaIspunjeno = value; OnPropertyChanged(null); } }
        decimal _ismoTezinaIspunjeno;
        public decimal ISMo_tezina_ispunjeno { get => _ismoTezinaIspunjeno; set { _ismoTezinaIspunjeno = value; OnPropertyChanged(null); } }
        decimal _ismoBrojPikovaIspProc;
        public decimal ISMo_brojPikova_ispProc { get => _ismoBrojPikovaIspProc; set { _ismoBrojPikovaIspProc = value; OnPropertyChanged(null); } }
        decimal _ismoTezinaIspProc;
        public decimal ISMo_tezina_ispProc { get => _ismoTezinaIspProc; set { _ismoTezinaIspProc = value; OnPropertyChanged(null); } }
        decimal _ismoBrojDokumenataIspProc;
        public decimal ISMo_brojDokumenata_ispProc { get => _ismoBrojDokumenataIspProc; set { _ismoBrojDokumenataIspProc = value; OnPropertyChanged(null); } }
        decimal _ismoBrojLinijaIspProc;
        public decimal ISMo_brojLinija_ispProc { get => _ismoBrojLinijaIspProc; set { _ismoBrojLinijaIspProc = value; OnPropertyChanged(null); } }
        decimal _ismoBrojPikovaPoSatu;
        public decimal ISMo_brojPikova_poSatu { get => _ismoBrojPikovaPoSatu; set { _ismoBrojPikovaPoSatu = value; OnPropertyChanged(null); } }
        decimal _ismoTezinaPoSatu;
        public decimal ISMo_tezina_poSatu { get => _ismoTezinaPoSatu; set { _ismoTezinaPoSatu = value; OnPropertyChanged(null); } }
        decimal _ismoBrojDokumenataPoSatu;
        public decimal ISMo_brojDokumenata_poSatu { get => _ismoBrojDokumenataPoSatu; set { _ismoBrojDokumenataPoSatu = value; OnPropertyChanged(null); } }
        decimal _ismoBrojLinijaPoSatu;
        public decimal ISMo_brojLinija_poSatu { get => _ismoBrojLinijaPoSatu; set { _ismoBrojLinijaPoSatu = value; OnPropertyChanged(null); } }
        decimal _ismoBrojPikovaPoen;
        public decimal ISMo_brojPikova_poen { get => _ismoBrojPikovaPoen; set { _ismoBrojPikovaPoen = value; OnPropertyChanged(null); } }
        decimal _ismoTezinaPoen;
        public decimal ISMo_tezina_poen { get => _ismoTezinaPoen; set { _ismoTezinaPoen = value; OnPropertyChanged(null); } }
        decimal _ismoBrojDokumenataPoen;
        public decimal ISMo_brojDokumenata_poen { get => _ismoBrojDokumenataPoen; set { _ismoBrojDokumenataPoen = value; OnPropertyChanged(null); } }
        decimal _ismoBrojLinijaPoen;
        public decimal ISMo_brojLinija_poen { get => _ismoBrojLinijaPoen; set { _ismoBrojLinijaPoen = value; OnPropertyChanged(null); } }
        decimal _ismoBrojPikovaPoen_p;
        public decimal ISMo_brojPikova_poen_p { get => _ismoBrojPikovaPoen_p; set { _ismoBrojPikovaPoen_p = value; OnPropertyChanged(null); } }
        decimal _ismoTezinaPoen_p;
        public decimal ISMo_tezina_poen_p { get => _ismoTezinaPoen_p; set { _ismoTezinaPoen_p = value; OnPropertyChanged(null); } }
        decimal _ismoBrojDokumenataPoen_p;
        public decimal ISMo_brojDokumenata_poen_p { get => _ismoBrojDokumenataPoen_p; set { _ismoBrojDokumenataPoen_p = value; OnPropertyChanged(null); } }
        decimal _ismoBrojLinijaPoen_p;
        public decimal ISMo_brojLinija_poen_p { get => _ismoBrojLinijaPoen_p; set { _ismoBrojLinijaPoen_p = value; OnPropertyChanged(null); } }
        decimal _ismoVremeTotalH;
        public decimal ISMo_vremeTotal_H { get => _ismoVremeTotalH; set { _ismoVremeTotalH = value; OnPropertyChanged(null); } }
        decimal _ismoZbirPoena;
        public decimal ISMo_zbir_poena { get => _ismoZbirPoena; set { _ismoZbirPoena = value; OnPropertyChanged(null); } }
        #endregion

        #region POMo
        /// <summary>
        /// POMo is the smallest group, holding only brojPikova and tezina in ispunjeno, poSatu and
        /// poen form, plus vremeTotal_H and zbir_poena, for eight properties in all.
        /// </summary>
        decimal _pomBrojPikovaIspunjeno;
        public decimal POMo_brojPikova_ispunjeno { get => _pomBrojPikovaIspunjeno; set { _pomBrojPikovaIspunjeno = value; OnPropertyChanged(null); } }
        decimal _pomTezinaIspunjeno;
        public decimal POMo_tezina_ispunjeno { get => _pomTezinaIspunjeno; set { _pomTezinaIspunjeno = value; OnPropertyChanged(null); } }
        decimal _pomBrojPikovaPoSatu;
        public decimal POMo_brojPikova_poSatu { get => _pomBrojPikovaPoSatu; set { _pomBrojPikovaPoSatu = value; OnPropertyChanged(null); } }
        decimal _pomTezinaPoSatu;
        public decimal POMo_tezina_poSatu { get => _pomTezinaPoSatu; set { _pomTezinaPoSatu = value; OnPropertyChanged(null); } }
        decimal _pomBrojPikovaPoen;
        public decimal POMo_brojPikova_poen { get => _pomBrojPikovaPoen; set { _pomBrojPikovaPoen = value; OnPropertyChanged(null); } }
        decimal _pomTezinaPoen;
        public decimal POMo_tezina_poen { get => _pomTezinaPoen; set { _pomTezinaPoen = value; OnPropertyChanged(null); } }
        decimal _pomVremeTotalH;
        public decimal POMo_vremeTotal_H { get => _pomVremeTotalH; set { _pomVremeTotalH = value; OnPropertyChanged(null); } }
        decimal _pomZbirPoena;
        public decimal POMo_zbir_poena { get => _pomZbirPoena; set { _pomZbirPoena = value; OnPropertyChanged(null); } }
        #endregion

        #endregion

        #region Additional
        /// <summary>
        /// These two fields feed PoenaPoSatu and are written only through TotalVremena and
        /// TotalPoena, whose setters raise the notification for the computed value as well.
        /// </summary>
        decimal _totalVremena;
        decimal _totalPoena;


        /// <summary>
        /// TotalPoena is assigned by callers rather than summed from the groups' zbir_poena values.
        /// The field is written before either event fires, so a handler that reacts to the
        /// PoenaPoSatu notification by reading it gets the quotient built from the new total.
        /// </summary>
        public decimal TotalPoena
        {
            get => _totalPoena;
            set
            {
                _totalPoena = value;
                // Both names are raised explicitly: PoenaPoSatu has no setter of its own, so this
                // call is the only signal that its computed value has moved.
                OnPropertyChanged("TotalPoena");
                OnPropertyChanged("PoenaPoSatu");
            }
        }
        /// <summary>
        /// TotalVremena works like TotalPoena: it stores the value first and then announces both
        /// its own name and PoenaPoSatu, so the quotient stays current whichever of the two totals
        /// changes.
        /// </summary>
        public decimal TotalVremena
        {
            get => _totalVremena;
            set
            {
                _totalVremena = value;
                OnPropertyChanged("TotalVremena");
                OnPropertyChanged("PoenaPoSatu");
            }
        }
        /// <summary>
        /// PoenaPoSatu is recomputed on every read and has no backing field, so it cannot go stale,
        /// and it costs one decimal division per read. For example, TotalPoena 120 and TotalVremena
        /// 8 give 15, while TotalVremena 0.5 with the same points gives 240.
        /// </summary>
        public decimal PoenaPoSatu
        {
            get
            {
                // The result starts at decimal zero, which is what the getter returns whenever the
                // guard fails or the division throws.
                decimal rtn = default(decimal);
                try
                {
                    // Both totals must be nonzero. A zero TotalVremena would otherwise throw
                    // DivideByZeroException, and a zero TotalPoena would give zero anyway, so
                    // skipping the division only avoids work. Negative totals pass the check and
                    // give a signed quotient, for example -30 over 6 gives -5.
                    if (TotalPoena != decimal.Zero && TotalVremena != decimal.Zero)
                    {
                        // Decimal division can still overflow when a large total is divided by a
                        // small time, for instance 7E28 over 0.5, which exceeds decimal's maximum
                        // of about 7.9E28. That OverflowException is caught below.
                        rtn = TotalPoena / TotalVremena;
                    }
                }
                catch (Exception)
                {
                    // Any exception from the division ends as zero here, so a bound view shows 0
                    // and not an error. The same zero appears when the time is missing, so the
                    // displayed value alone cannot tell an overflow from empty totals.
                    rtn = default(decimal);
                }
                return rtn;
            }
        }

        #endregion

        #region Property Changed

        /// <summary>
        /// The PropertyChanged event is the class's only output channel; views or other code
        /// subscribe here to learn that a value changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The name parameter defaults to null, and every call in the metric groups relies on that
        /// null meaning all properties. Only the two total setters pass real property names, so
        /// renaming TotalPoena, TotalVremena or PoenaPoSatu means updating those string literals by
        /// hand.
        /// </summary>
        private void OnPropertyChanged(string propName = null)
        {
            // The null-conditional invoke reads the delegate once, so an item with no subscribers
            // raises nothing and throws nothing, and a handler removed during the call cannot
            // cause a null dereference. The sender passed to handlers is this instance.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
        }
        #endregion
    }
}
