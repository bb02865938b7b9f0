namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Data;

    /// <summary>
    ///		RowCollection business object.
    /// </summary>
    public class ExternalFileRefCollection : RowCollectionBase, IExternalFileRefCollection
	{

		/// <summary>
		/// Constructor called only from BOFactoryImpl.
		/// </summary>
		public ExternalFileRefCollection(BOFactoryImpl factory, DataTable dataTable, BOInfo boInfo, BOInfo parentBOInfo, DataRow idDataRow, bool dataSetRoot):
			base(factory, dataTable, boInfo, parentBOInfo, idDataRow, dataSetRoot)
		{}

		/// <summary>
		/// This is used to mark a managed file as referenced which is the only way for the file to
		/// be retreived and synchronized.
		/// </summary>

		/// <param name="ownerID">Unique id of the external file referencing object</param>
		/// <param name="ownerBOName">The type name of the referencing object</param>
		/// <returns></returns>
		public IRow AddExternalFileRef(object ownerId, string ownerBOName)
		{
			lock (m_syncRoot)
			{
				try
				{
					if (ownerId == null || ownerBOName == null)
					{
						throw new Exception("Null argument(s) on call!");
					}

					if (m_factory.GetBOInfo(ownerBOName, false) == null)
					{
						throw new Exception("Invalid ownerBOName of '" + ownerBOName + "'");
					}

					if (Disposed)
					{
						throw new Exception("Orphaned object!");
					}

					Row row = m_factory.CreateExternalRefRow(ownerId, ownerBOName);
					AddRow(row);

					Logger.LogDebug("AddExternalFileRef() on " + IdString + " added " + row.IdString);
					return row;
				}
				catch(Exception e)
				{
					throw new Exception("AddExternalFileRef() failed on " + IdString + "!", e);
				}
			}
		}

		/// <summary>
		/// Clean up any files that are no longer referenced and haven't been accessed in a while.
		/// </summary>
		public void CleanupExternalReferences()
		{
			try
			{
				if (Disposed)
				{
					throw new Exception("Orphaned object!");
				}

				m_factory.CleanupExternalReferences();

				Logger.LogDebug("CleanupExternalReferences() on " + IdString);
			}
			catch (Exception e)
			{
				throw new Exception("CleanupExternalReferences() failed on " + IdString + "!", e);
			}
		}


	}

}
