namespace MSWData.KorpeTreking
{
    /// <summary>
    /// A basket article that is kept by key. The key is the item's ToString(), so an implementing
    /// class overrides ToString to return it.
    /// </summary>
    public interface IKorpeArtikliKey
    {
    }
}
