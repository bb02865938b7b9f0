using System;

namespace Velneto.PM.GUIComponentsXL
{
	/// <summary>
	/// The kinds of XL product forms (the product views name the type; no screen picks a value yet).
	/// </summary>
	public enum FormTypeEnum
	{
	}
}
