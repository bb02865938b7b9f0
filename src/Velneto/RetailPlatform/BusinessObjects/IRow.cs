using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("77DF8222-A03E-4207-AF80-BE8B8A4FB9C1"),]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	
	public interface IRow : IBusinessObj
	{
		#region Field management

		int FieldCount
		{
			get;
		}

		object this[string fieldName]
		{
			get;
			set;
		}

		object this[int fieldIndex]
		{
			get;
			set;
		}

		int GetFieldIndex(string fieldName);

		string GetFieldName(int fieldIndex);

		#endregion

		#region Field Value Edit

		void BeginEdit();

		void AcceptEdit();

		void CancelEdit();

		#endregion

		// Check existence of a field in the collection of fields
		bool ContainsField(string fieldName);

		#region Child management

		int ChildCount
		{
			get;
		}

		string[] ValidChildrensNames
		{
			get;
		}

		string[] ChildrensNames
		{
			get;
		}

		/// <summary>
		/// Returns an array of all children.
		/// </summary>
		IBusinessObj[] Children
		{
			get;
		}

		/// <summary>
		/// Add a new child BO.  An exception is thrown if the child name is not valid.
		/// </summary>
		/// <param name="childName">One of ValidChildNames</param>
		/// <returns>The new child BO</returns>
		IBusinessObj AddChild(string childName);

		void DeleteChildren();

		/// <summary>
		/// Delete the named child.
		/// An exception is thrown if the child has not been loaded, or
		/// the childName is not valid.
		/// </summary>
		/// <param name="childName">Should be one of the valid children names</param>
		void DeleteChild(string childName);

		IBusinessObj[] LoadChildren();

		/// <summary>
		/// Get the first child of this sub type.  It must be loaded.  Otherwise,
		/// an exception is thrown of child BO not found.
		/// </summary>
		IBusinessObj GetChild(string childName);
		IBusinessObj GetChild(string childName, bool exceptionOnNotFound);
		#endregion
	}
}
