using System;
using System.Text;
using System.Collections.Generic;
using System.Data;
using Velneto.RetailPlatform.Media;  

namespace Velneto.PM.Common.DataAccessLayer
{
    /// <summary>
    /// The purpose of this class is to provide access to the database.
    /// 
    /// It is derived from the retail platform function set...
    /// </summary>
    public class DBaccessor : BaseAccessor
    {
        #region Constructor
        public DBaccessor() : base()
        {
        }
        #endregion Constructor
        #region Public Functions

        /// <summary>
        /// This method is used to return the datatable of data from the Desktop database for the desired table.
        /// </summary>
        /// <param name="databaseName">String parameter that defines the database file name/path.</param>
        /// <param name="table">String parameter that defines the name of the 
        /// desktop table.</param>
        /// <param name="field">String parameter that defines the field the rows are ordered by.</param>
        /// <param name="bOpenDatabase">If the database is already open, don't reopen it again.</param>
        /// <returns>returns the datatable of data from the Desktop database for the desired table.</returns>       
        public DataTable GetDataFromDB(string databaseName, string table,string field, bool bOpenDatabase = true)
        {
            string sqlCmd;

            sqlCmd = "Select * FROM [" + table + "] ORDER BY [" + field + "]";

            try
            {

                if(bOpenDatabase == true)
                    OpenDataBase(databaseName);

                DataTable dt = GetDataTableFromDatabase(sqlCmd);

                if(bOpenDatabase == true)
                    CloseDataBase(databaseName);

                return dt;


            }
            catch (System.Exception exp)
            {
                // Not thrown here, catching and returning null
                return null;
            }

        }

        /// <summary>
        /// Merge source database (source) with destination database (dest)
        /// 
        /// This method opens both databases and closes them when the merge is done.
        /// </summary>
        /// <param name="dest">Destination database file name/path</param>
        /// <param name="source">Source database file name/path</param>
        /// <param name="table">Name of the table to merge</param>
        /// <param name="field">Key field used to match rows for the update</param>
        public void MergeDB(string dest, string source, string table, string field)
        {    
            OpenDataBase(dest);

            DBaccessor donorAccessor = new DBaccessor();

            donorAccessor.OpenDataBase(source);

            DataTable ddDT = GetDataFromDB(dest, table, field, false);
            DataTable sdDT = donorAccessor.GetDataFromDB(source, table, field, false);

            if (ddDT == null || sdDT == null)
            {
                CloseDataBase(dest);
                donorAccessor.CloseDataBase(source);
                throw new DataException("Could not read table " + table + " of " + (ddDT == null ? dest : source));
            }

            DataColumnCollection ddColumns = ddDT.Columns;
            DataColumnCollection sdColumns = sdDT.Columns;
            
            //Remove the donorDB columns that are not in target recipient table...
            List<String> sdIgnoreColumns = new List<string>();
            foreach (DataColumn theColumn in sdColumns)
	        {
                if (!(ddColumns.Contains(theColumn.ToString())))
                    sdIgnoreColumns.Add(theColumn.ToString());
              
	        }
            foreach(String theColumn in sdIgnoreColumns)
                sdColumns.Remove(theColumn);
           
            
            //This master loop iterates through all the donor DB rows 
            for (int j = 0; j < sdDT.Rows.Count; j++)
            {
                DataRow theRow = sdDT.Rows[j];
                Object[] itemArray = theRow.ItemArray;

                StringBuilder sql = new StringBuilder("INSERT INTO [" + table + "] (");
                StringBuilder sqlValues = new StringBuilder("");

                for (int i = 0; i < sdColumns.Count; i++)
                {
                
                    sqlValues.Append("[");
                    sqlValues.Append(sdColumns[i].ToString());
                    sqlValues.Append("],");

                }
 
                sql.Append(sqlValues.Remove(sqlValues.Length-1,1));

                StringBuilder sqlValue = new StringBuilder(") VALUES (");
                for (int i = 0; i < itemArray.Length; i++)
                {

                    sqlValue.Append("\"");
                    sqlValue.Append(itemArray[i].ToString().Replace("\"", "\"\""));
                    sqlValue.Append("\" ,");
                }
                sql.Append(sqlValue.Remove(sqlValue.Length - 1, 1));
                sql.Append(")");


                bool ret = ExecNoneQueryToDatabase(sql.ToString());


                if (!ret)
                {
                    //the insert failed, so do an update...

                    sql = new StringBuilder("Update [" + table + "] SET ");

                       for (int i = 0; i < sdColumns.Count; i++)
                       {
                           if ((!(sdColumns[i].ToString().Equals(field))) && (itemArray[i].ToString().Length > 0))
                           {

                               sql.Append("[");
                               sql.Append(sdColumns[i].ToString());
                               sql.Append("] = ");
                               sql.Append("\"");
                               sql.Append(itemArray[i].ToString().Replace("\"", "\"\""));
                               sql.Append("\" ,");
                           }

                       }
                       

                    sql = sql.Remove(sql.Length - 1, 1);
 
                    sqlValues = new StringBuilder(" WHERE [" + field +"] =");

                      for (int i = 0; i < sdColumns.Count; i++)
                      {
                          
                          if (sdColumns[i].ToString() == field)
                          {
                              sqlValues.Append("\"");
                              sqlValues.Append(itemArray[i].ToString().Replace("\"", "\"\""));
                              sqlValues.Append("\"");
                              i = sdColumns.Count;
                          }

                     }
                    sql.Append(sqlValues);
                    
                  ret = ExecNoneQueryToDatabase(sql.ToString());


                 }
              
            }
             
            CloseDataBase(dest);

            donorAccessor.CloseDataBase(source);
          
        }
        #endregion Public Functions
    }
}
