/*
 * Collects the id values of DataRows in one ArrayList per table name; the object Add overload and
 * the indexer setter throw.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Specialized;

namespace Velneto.RetailPlatform.BusinessObjects
{
	public class BODeleteList : HybridDictionary
	{
		public	void	Add(DataRow row)		
		{
			ArrayList idList;

			string tableName    = row.Table.TableName;
			// Each table names its own id column through the "IdColName" extended property.
			string idColumnName = (string)row.Table.ExtendedProperties["IdColName"];
			
			if (this.Contains(tableName))				
			{				
				idList = (ArrayList)this[tableName];
			}
			else			
			{
				idList = new ArrayList();
				base.Add(tableName, idList);
			}

			// Duplicates are not checked, so adding a row twice lists its id twice.
			idList.Add(row[idColumnName]);
		}
		
		public	void	Add(object o)
		{
			throw new Exception("Business Objects Internal Error - Add to BODeleteList is only permitted with a data type of DataRow!");
		}

		public	new	object	this[object key]
		{
			get
			{
				return base[key];
			}
			set
			{
				throw new Exception("Business Objects Internal Error - Can't use indexed set on BODeleteList!");
			}
		}
	}
}
