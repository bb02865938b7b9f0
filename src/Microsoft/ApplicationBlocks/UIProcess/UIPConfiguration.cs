using System;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Xml;
using Microsoft.ApplicationBlocks.UIProcess.Exceptions;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// The UIP configuration: object types (view managers, states, navigators,
	/// controllers, the state inspector), views and navigation graphs, read
	/// from an XML file:
	/// <code>
	/// &lt;uipConfiguration&gt;
	///   &lt;objectTypes&gt;
	///     &lt;iViewManager name="KpkViewManager" type="Velneto.PM.GUIComponents.KpkViewManager"/&gt;
	///     &lt;state name="VelnetoPMState" type="Microsoft.ApplicationBlocks.UIProcess.VelnetoPMState"/&gt;
	///     &lt;controller name="MenuController" type="Velneto.PM.Views.MainScreen.FormKioskMainMenuController"/&gt;
	///     &lt;stateInspector name="Default" type="..."/&gt;
	///   &lt;/objectTypes&gt;
	///   &lt;views&gt;
	///     &lt;view name="menu" type="Velneto.PM.Views.MainScreen.FormKioskMainMenu" controller="MenuController" StartMenu="Main"/&gt;
	///   &lt;/views&gt;
	///   &lt;navigationGraph name="Main" startView="menu" iViewManager="KpkViewManager" state="VelnetoPMState"&gt;
	///     &lt;node view="menu"&gt;&lt;navigateTo navigateValue="continue" view="next"/&gt;&lt;/node&gt;
	///   &lt;/navigationGraph&gt;
	/// &lt;/uipConfiguration&gt;
	/// </code>
	/// Config reads the file named by the appSettings key "UIPConfigFile",
	/// else "uip.xml"; a relative name is taken from the program's folder.
	/// </summary>
	public class UIPConfiguration
	{
		/// <summary>Default name of the configuration file, in the program's folder.</summary>
		public const string DefaultFileName = "uip.xml";

		private static UIPConfiguration _config;
		private static readonly object _lock = new object();

		private Hashtable _objectTypes = new Hashtable();	// "kind/name" -> ObjectTypeSettings
		private Hashtable _views = new Hashtable();			// name -> ViewSettings
		private Hashtable _graphs = new Hashtable();		// name -> NavigationGraphSettings
		private ObjectTypeSettings _defaultStateInspector;

		/// <summary>Reads the UIP configuration from an XML file.</summary>
		public UIPConfiguration(string fileName)
		{
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.Load(fileName);
			}
			catch (Exception e)
			{
				throw new UIPException("Cannot read the UIP configuration " + fileName + ": " + e.Message, e);
			}

			foreach (XmlElement e in doc.SelectNodes("//objectTypes/*"))
			{
				ObjectTypeSettings settings = new ObjectTypeSettings(e);
				_objectTypes[e.Name + "/" + settings.Name] = settings;
				if (e.Name == "stateInspector" && _defaultStateInspector == null)
					_defaultStateInspector = settings;
			}
			foreach (XmlElement e in doc.SelectNodes("//views/view"))
			{
				ViewSettings settings = new ViewSettings(e);
				_views[settings.Name] = settings;
			}
			foreach (XmlElement e in doc.SelectNodes("//navigationGraph"))
			{
				NavigationGraphSettings settings = new NavigationGraphSettings(e);
				_graphs[settings.Name] = settings;
			}
		}

		/// <summary>
		/// The program's UIP configuration, read on first use (see the class
		/// comment for where from); a program or test may set its own.
		/// </summary>
		public static UIPConfiguration Config
		{
			get
			{
				lock (_lock)
				{
					if (_config == null)
						_config = new UIPConfiguration(DefaultFilePath());
					return _config;
				}
			}
			set
			{
				lock (_lock)
				{
					_config = value;
				}
			}
		}

		private static string DefaultFilePath()
		{
			string file = ConfigurationManager.AppSettings["UIPConfigFile"];
			if (file == null || file.Length == 0)
				file = DefaultFileName;
			file = file.Replace('\\', Path.DirectorySeparatorChar);
			if (!Path.IsPathRooted(file))
				file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
			return file;
		}

		/// <summary>The state inspector (Shift+Home), or null when none is configured.</summary>
		public ObjectTypeSettings DefaultStateInspector
		{
			get { return _defaultStateInspector; }
		}

		/// <summary>The controller of that name, or null.</summary>
		public ObjectTypeSettings GetNamedControllerSettings(string name)
		{
			return GetObjectTypeSettings("controller", name);
		}

		/// <summary>The object type of that kind (element name) and name, or null.</summary>
		public ObjectTypeSettings GetObjectTypeSettings(string kind, string name)
		{
			if (name == null)
				return null;
			return (ObjectTypeSettings)_objectTypes[kind + "/" + name];
		}

		/// <summary>The view of that name, or null.</summary>
		public ViewSettings GetViewSettings(string name)
		{
			return name == null ? null : (ViewSettings)_views[name];
		}

		/// <summary>The navigation graph of that name, or null.</summary>
		public NavigationGraphSettings GetNavigationGraphSettings(string name)
		{
			return name == null ? null : (NavigationGraphSettings)_graphs[name];
		}
	}
}
