using System.Runtime.InteropServices;

using Velneto.RetailPlatform.WebApp.Scripting;

namespace Velneto.PM.Views.KioskMarketplace
{
	/// <summary>
	/// A Scripting object added to a brower page from C# (.Net)
	/// by invoking a method via the RetailPlatform ChromiumWebControl
	/// e.g.: 
	///		var scriptingObject = new ScriptingObject();
	///		var param = new ParamObject();
	///		this._browser.AddJavascriptObject( "JavaScriptingObject", scriptingObject );
	/// </summary>
	/// <remarks>
	/// ClassInterface is set to None so your implementation can implement dispatch interfaces and be versionable.
	/// </remarks>
	[Guid( "FB9E86E0-BE56-4105-AB4C-E30ECE582EDC" )]
	[ClassInterface( ClassInterfaceType.None )]
	[ComVisible( true )]
	public class LaunchingPageJsApi : JavascriptSdk
	{
		public const string Event_OnSetWebApp = "onsetwebapp";

		public void setWebApp(string json)
		{
			this.RaiseScriptingEvent( LaunchingPageJsApi.Event_OnSetWebApp, json );
		}

	}
}
