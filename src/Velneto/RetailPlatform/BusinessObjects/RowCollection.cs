/*
 * Adds child rows to a business-object row collection, either untyped or by a named child kind,
 * and exposes this through the Epx collection interfaces. Both Add methods call AddRow, log any
 * failure as an error and rethrow it wrapped. AddRow(string) checks the name against the child
 * info map, has the factory create the child under the parent data row, then registers it with
 * AddRow(row). CloneInMemoryMember uses the same two paths to rebuild rows in a clone.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.BusinessObjects.CCLCOMDefs;
using Velneto.RetailPlatform.Logging;


namespace Velneto.RetailPlatform.BusinessObjects

{
/// <summary>
/// Summary description for RowCollection.
/// </summary>
public class RowCollection :
	RowCollectionBase,
	IRowCollection,
	IEpxFrameCollection3,
	IEpxHomoAutoKeyCollection2,
	IEpxHeteroAutoKeyCollection2
{		
	public RowCollection(
		BOFactoryImpl factory,
		DataTable dataTable,
		BOInfo boInfo,
		BOInfo parentBOInfo,
		DataRow idDataRow,
		bool dataSetRoot) : base(factory, dataTable, boInfo, parentBOInfo, idDataRow, dataSetRoot)
	{
	}

	public IRow AddRow()
	{
		// One empty array serves as both names and values; array covariance lets the string[] be
		// passed as object[].
		string[] names = new string[]{};
		object[] values = names;
		return AddRow(names, values);
	}

	public IRow AddRow(string boName)
	{
		// The lock keeps the checks, the factory call and the registration together for other code
		// locking on m_syncRoot.
		lock(m_syncRoot)
		{
			try
			{
				if (boName == null)
				{
					throw new Exception("Null argument(s) on call!");
				}
				if (Disposed)
				{
					throw new Exception("Orphaned object!");
				}
				if (!m_boInfo.m_childInfoMap.Contains(boName))
				{
					throw new Exception("This collection does not contain rows with a bo name of " + boName + "!");
				}
				Row row = (Row)m_factory.AddChildObject(this, m_boInfo.m_boName, boName, m_parentDataRow, null);
				AddRow(row);
				Logger.LogDebug("AddRow(" + boName + ") on " + IdString + " added " + row.IdString);
				return (IRow)row;
			}
			catch (Exception e)
			{
				// Every failure, including the argument checks above, is rewrapped with the bo
				// name and collection id, keeping the cause as the inner exception.
				throw new Exception("AddRow(" + boName + ") failed on " + IdString + "!", e);
			}
		}
	}

	#region IEpxHeteroAutoKeyCollection2 implementation

	public IEpxBusinessObject Add(string factoryid)
	{
		try
		{
			Row childRow = (Row)this.AddRow(factoryid);
			return childRow;
		}
		catch (System.Exception e)
		{
			// The message carries the full text of the caught exception.
			string msg = "IEpxHeteroAutoKeyCollection2->Add() on " + this.IdString + " failed! " + e.ToString();
			Logger.LogError(msg);
			throw new Exception(msg, e);
		}
	}

	#endregion

	#region IEpxHomoAutoKeyCollection2 Members

	public IEpxBusinessObject Add()
	{
		try
		{
			Row childRow = (Row)this.AddRow();
			return childRow;
		}
		catch (System.Exception e)
		{
			string msg = "IEpxHomoAutoKeyCollection2->Add() on " + this.IdString + " failed! " + e.ToString();
			Logger.LogError(msg);
			throw new Exception(msg, e);
		}
	}

	#endregion

	// INTERNAL FUNCTION
	protected override Row CloneInMemoryMember(RowCollectionBase clone, Row row)
	{
		Row cloneRow;
		// HOMOGENEOUS...
		if (m_boInfo.m_tableInfo.m_colNameOfBOName == null)
		{
			cloneRow = (Row)((RowCollection)clone).AddRow();
		}
		// HETEROGENEOUS...
		else
		{
			cloneRow = (Row)((RowCollection)clone).AddRow(row.Name);
		}
		return(cloneRow);
	}
}
}
