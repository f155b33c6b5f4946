namespace SELVAROData.Performanse
{
    /// <summary>
    /// A coefficient of a work type, as PDataItem keeps them.
    /// </summary>
    public class Koeficijent
    {
    }
}
