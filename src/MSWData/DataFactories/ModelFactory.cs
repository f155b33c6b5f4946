namespace MSWData.DataFactories
{
    public static class ModelFactory
    {
        /// <summary>
        /// A new context of the warehouse database; the caller disposes it.
        /// </summary>
        public static MSWEntities getMSWModel()
        {
            return new MSWEntities();
        }
    }
}
