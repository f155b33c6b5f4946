using System;

namespace MSWData
{
    /// <summary>
    /// One row of the direct-allocation import: read from the sheet, then matched to the customer
    /// and the article in the database.
    /// </summary>
    public class DirektnoOdvajanjeModel
    {
        public int priDobID { get; set; }
        public string brojIsporukeDob { get; set; }
        public string artikal { get; set; }
        public string brojKupca { get; set; }
        public decimal zaOdvajanje { get; set; }
        public DateTime zaOdvVreme { get; set; }
        public int kupacID { get; set; }
        public string imeKupca { get; set; }
        public int artID { get; set; }
    }
}
