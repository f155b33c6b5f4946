namespace BasicUtils
{
    /// <summary>
    /// Carries two values and two texts out of a query.
    /// </summary>
    public class bi<T1, T2>
    {
        public T1 item1 { get; set; }
        public T2 item2 { get; set; }
        public string item3 { get; set; }
        public string item4 { get; set; }
    }

    /// <summary>
    /// Carries a key and its value out of a query.
    /// </summary>
    public class bu<T1, T2>
    {
        public T1 u1 { get; set; }
        public T2 u2 { get; set; }
    }
}
