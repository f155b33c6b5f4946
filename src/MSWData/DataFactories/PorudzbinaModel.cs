namespace MSWData.DataFactories
{
    /// <summary>
    /// An order handed to the grouping screen.
    /// </summary>
    public class PorudzbinaModel
    {
        /// <summary>
        /// The name of the order's group, null when it has none.
        /// </summary>
        public string pgrupaNaziv { get; set; }
    }
}
