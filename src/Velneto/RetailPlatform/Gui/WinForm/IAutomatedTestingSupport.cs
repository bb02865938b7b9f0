using System;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>
	/// A control that automated testing identifies by name (static content) or by its database key.
	/// </summary>
	public interface IAutomatedTestingSupport
	{
		string IdentifierForControl { get; set; }
		bool StaticContentControl { get; set; }
	}
}
