namespace MSWData.LogStateReports
{
    /// <summary>
    /// One row of the live list of workers.
    /// </summary>
    public class RadnikData
    {
        public short? UID { get; set; }
        public string NazivModula { get; set; }
        public string DokTitle { get; set; }
        /// <summary>
        /// The quantity still to do.
        /// </summary>
        public decimal? Preostalo { get; set; }
    }
}
