using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("4A1C4EE7-DABF-427b-BC47-7933A429FB27"),]
	public interface IBusinessObj 
	{
		bool PseudoBO
		{
			get;
		}

		bool Disposed
		{
			get;
		}

		object Id
		{
			get;
		}

		string IdString
		{
			get;
		}

		string Name
		{
			get;
		}

		void Update();

		void Update(bool updateTree);

		/// <summary>
		/// Get a text description of this BO
		/// </summary>
		/// <param name="includeFields">true - include the field name/value pairs
		/// false - exclude the field name/value pairs</param>
		string ToString(bool includeFields);

		/// <summary>
		/// Get a text description of this BO
		/// </summary>
		/// <param name="includeFields">true - include the field name/value pairs
		/// false - exclude the field name/value pairs</param>
		/// <param name="includeTree">true - include the children rows of this BO in a tree order
		/// false - exclude the children rows</param>
		/// <param name="numIndentSpaces">Indication of how many spaces to indent this BO text
		/// description.  This is useful in formating the included children BOs in a tree view of
		/// BO text description.</param>
		string ToString(bool includeFields, bool includeTree, uint numIndentSpaces);

		/// <summary>
		/// Release resources owned by this instance.
		/// </summary>
		void Dispose();
	}
}
