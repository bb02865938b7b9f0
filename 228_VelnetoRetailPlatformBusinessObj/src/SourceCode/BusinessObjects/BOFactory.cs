namespace Velneto.RetailPlatform.BusinessObjects
{
    /// <summary>
    /// The business-object factory the code creates (new BOFactory(), new BOFactory(dbName)) and hands
    /// around as IBOFactory. BOFactoryImpl does the work over the DLX database, whose data source and
    /// connection string come from the RPBusinessObjectSettings configuration (DatabaseConnection).
    /// </summary>
    public class BOFactory : BOFactoryImpl, IBOFactory
    {
        public BOFactory() : base()
        {
        }

        public BOFactory(string dbName) : base(dbName)
        {
        }

        public BOFactory(object locatorId) : base(locatorId)
        {
        }
    }
}
