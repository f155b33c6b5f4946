/*
 * Entity classes of the warehouse database that MSWEntities maps to tables, each table named as
 * its class because the pluralizing convention is removed. Keys are marked with [Key] or follow
 * EF's name-plus-ID convention, and the two pallet-article tables use composite keys whose order
 * comes from Column(Order). Properties marked [Timestamp] are SQL Server rowversions: the database
 * sets them, and EF checks them on every update and delete. Their bytes can be read as numbers
 * through SQLRowVersion.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MSWData
{
    public class PrijemiIsporukeDob
    {
        [Key]
        public int priDobID { get; set; }
        /// <summary>
        /// priHedID ties a delivery to its PrijemiHederi row; no navigation property is declared,
        /// so queries join on the id itself.
        /// </summary>
        public int priHedID { get; set; }
        public long? SerijskiBroj { get; set; }
    }

    public class PrijemiHederi
    {
        [Key]
        public int priHedID { get; set; }
        public int priLevID { get; set; }
        public int priMagID { get; set; }
        public int BrDok { get; set; }
    }

    public class PreduzeceSaRadnicimaEx
    {
        [Key]
        public int partnerID { get; set; }
        public string partner { get; set; }
    }

    public class PotpisSaPrezimenom
    {
        [Key]
        public int radnikID { get; set; }
        public string potpis { get; set; }
    }

    public class PrijemiPaleta
    {
        [Key]
        public int priPalID { get; set; }
        public int priDobID { get; set; }
        /// <summary>
        /// Nullable, so a pallet row can be saved without a value here.
        /// </summary>
        public int? priLokID { get; set; }
        public int priPalRBr { get; set; }
        public decimal plPakovanje { get; set; }
        public int? plKorID { get; set; }
        /// <summary>
        /// The database sets this on every write and EF compares it on save, so saving a pallet
        /// changed since it was read throws DbUpdateConcurrencyException.
        /// </summary>
        [Timestamp]
        public byte[] plVersion { get; set; }
    }

    /// <summary>
    /// One supplier's article on one pallet.
    /// </summary>
    public class PrijemiPaletaArtikli
    {
        /// <summary>
        /// The key is the pair (priPalID, pdaArtDobID) in this order; EF needs Column(Order) to
        /// know the order of a composite key, and Find takes the values in it.
        /// </summary>
        [Key, Column(Order = 0)]
        public int priPalID { get; set; }
        [Key, Column(Order = 1)]
        public int pdaArtDobID { get; set; }
        public string prpaJedGra { get; set; }
        public decimal pdaKol { get; set; }
        public int? prpaIzvor { get; set; }
        public int? prpaStatus { get; set; }
        public bool paSastojak { get; set; }
        [Timestamp]
        public byte[] paVersion { get; set; }
    }

    public class ArtikliDobavljaca
    {
        [Key]
        public int artDobID { get; set; }
        public string TMC { get; set; }
        /// <summary>
        /// Virtual, so EF can load it lazily; OnModelCreating makes it optional, and ArtDobActive's
        /// key is also its reference back to this article.
        /// </summary>
        public virtual ArtDobActive ArtDobActive { get; set; }
    }

    /// <summary>
    /// The active data of a supplier's article, keyed by the article.
    /// </summary>
    public class ArtDobActive
    {
        /// <summary>
        /// artDobID is both the key and the foreign key to ArtikliDobavljaca, so an article has at
        /// most one active row.
        /// </summary>
        [Key]
        public int artDobID { get; set; }
        public string ADBarCode { get; set; }
        public string ADNaziv { get; set; }
        /// <summary>
        /// Nullable, so an article may have no ArtDobDefPro; EF takes this property by its name as
        /// the foreign key of the navigation below.
        /// </summary>
        public int? ArtDobDefProID { get; set; }
        public virtual ArtDobDefPro ArtDobDefPro { get; set; }
    }

    public class ArtDobDefPro
    {
        /// <summary>
        /// No [Key] is needed: EF takes a property named as its class plus ID as the key, as it
        /// does for DirektnoOdvajanjeID.
        /// </summary>
        public int ArtDobDefProID { get; set; }
        public string ADPnaziv { get; set; }
    }

    public class OdvagaStavke
    {
        [Key]
        public int odvID { get; set; }
        public int odvPalID { get; set; }
        public int odvArtID { get; set; }
        public int? odvSrc { get; set; }
        public int? odvStatus { get; set; }
        public int? odvKorID { get; set; }
        public decimal? odvNetKol { get; set; }
    }

    /// <summary>
    /// The quantity removed from one article on one pallet.
    /// </summary>
    public class PrijemiPaletaSkidanja
    {
        [Key, Column(Order = 0)]
        public int priPalID { get; set; }
        [Key, Column(Order = 1)]
        public int psArtDobID { get; set; }
        public decimal? psKol { get; set; }
        [Timestamp]
        public byte[] psVersion { get; set; }
    }

    /// <summary>
    /// One removal from a delivery.
    /// </summary>
    public class PrijemiSkidanja
    {
        [Key]
        public int psID { get; set; }
        public int priDobID { get; set; }
        [Timestamp]
        public byte[] psVersion { get; set; }
    }

    public class Kupci
    {
        [Key]
        public int kupacID { get; set; }
        public string brojKupca { get; set; }
        public string imeKupca { get; set; }
    }

    public class Artikli
    {
        [Key]
        public int artID { get; set; }
        public string artikal { get; set; }
    }

    public class DirektnoOdvajanje
    {
        public int DirektnoOdvajanjeID { get; set; }
        public int artID { get; set; }
        public decimal kolicina { get; set; }
        public int kupacID { get; set; }
        public int priDobID { get; set; }
        public DateTime vreme { get; set; }
    }

    public class PorudzbineGrupe
    {
        [Key]
        public int pgrupaID { get; set; }
        public string naziv { get; set; }
    }

    /// <summary>
    /// One document a checker works on. caKraj stays null while the work is open.
    /// </summary>
    public class CekeriAktivnosti
    {
        [Key]
        public int caID { get; set; }
        /// <summary>
        /// A short, like Filter_UID in CekerActivitySummary and UID in RadnikData, so the ids
        /// compare without conversion.
        /// </summary>
        public short caKorID { get; set; }
        public string caKorisnik { get; set; }
        public string caModul { get; set; }
        public string caDokument { get; set; }
        public decimal caKolicina { get; set; }
        public decimal caMasa { get; set; }
        public DateTime caPocetak { get; set; }
        public DateTime? caKraj { get; set; }
        /// <summary>
        /// The quantity still to check.
        /// </summary>
        public decimal? caPreostalo { get; set; }
        /// <summary>
        /// Not stored, so it can't be used inside a LINQ to Entities query, only on loaded rows;
        /// lifted subtraction gives null while caKraj is null, and an entry begun at 08:00 and
        /// ended at 09:30 gives 01:30.
        /// </summary>
        [NotMapped]
        public TimeSpan? caTrajanje => caKraj - caPocetak;
    }
}
