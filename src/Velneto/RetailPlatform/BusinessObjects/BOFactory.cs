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

        // The IBOFactory overloads that take the default of an argument (an exception when the BO is not
        // found, the default data store, every table of the backup file).

        public IBusinessObj GetBO(string boName, string[] paramNames, object[] paramValues)
        {
            return GetBO(null, boName, paramNames, paramValues, true);
        }

        public IBusinessObj GetBO(object locatorId, string boName, string[] paramNames, object[] paramValues)
        {
            return GetBO(locatorId, boName, paramNames, paramValues, true);
        }

        public IRowCollectionBase BOJoin(JoinType joinType, string[] sourceRowBONames, string targetRowBOName,
            string[] sourceBOFieldNames, string[] targetFieldNames, string[] fieldMatches, string filter, string sortOrder)
        {
            return BOJoin(null, joinType, sourceRowBONames, targetRowBOName, sourceBOFieldNames, targetFieldNames, fieldMatches, filter, sortOrder);
        }

        public void RestoreBOData(string fullFileSpec)
        {
            RestoreBOData(fullFileSpec, null);
        }
    }
}
