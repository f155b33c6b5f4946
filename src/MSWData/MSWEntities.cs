using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;

namespace MSWData
{
    /// <summary>
    /// The warehouse database. The connection string named MSWEntities comes from the host's
    /// configuration; EF creates the database from this model when it is missing.
    /// </summary>
    public class MSWEntities : DbContext
    {
        public MSWEntities() : base("name=MSWEntities")
        {
        }

        public DbSet<PrijemiIsporukeDob> PrijemiIsporukeDob { get; set; }
        public DbSet<PrijemiHederi> PrijemiHederi { get; set; }
        public DbSet<PreduzeceSaRadnicimaEx> PreduzeceSaRadnicimaEx { get; set; }
        public DbSet<PotpisSaPrezimenom> PotpisSaPrezimenom { get; set; }
        public DbSet<PrijemiPaleta> PrijemiPaleta { get; set; }
        public DbSet<PrijemiPaletaArtikli> PrijemiPaletaArtikli { get; set; }
        public DbSet<ArtikliDobavljaca> ArtikliDobavljaca { get; set; }
        public DbSet<OdvagaStavke> OdvagaStavke { get; set; }
        public DbSet<PrijemiPaletaSkidanja> PrijemiPaletaSkidanja { get; set; }
        public DbSet<PrijemiSkidanja> PrijemiSkidanja { get; set; }
        public DbSet<Kupci> Kupci { get; set; }
        public DbSet<Artikli> Artikli { get; set; }
        public DbSet<DirektnoOdvajanje> DirektnoOdvajanje { get; set; }
        public DbSet<PorudzbineGrupe> PorudzbineGrupe { get; set; }
        public DbSet<CekeriAktivnosti> CekeriAktivnosti { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Each table is named as its entity.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
            // The active record of a supplier's article shares the article's key.
            modelBuilder.Entity<ArtikliDobavljaca>().HasOptional(i => i.ArtDobActive).WithRequired();
        }
    }
}
