/*
 * Builds the option lists for service prints from a configuration tree. Each option is a subkey
 * under a fixed root path. Each list property reads the subkey names from that root and makes one
 * nested definition object per name, and that object reads its own values from its subkey. The
 * property then filters the objects, sorts them through IComparable and copies them into a new
 * array, so every call reads the configuration again. CurrentPriority keeps one PriorityDefinition
 * in static state and raises the static Changed event when it is set to a different key. The file
 * also holds string constant sets and a lazily created shared PrintSettings object.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// Provides the configured definitions for the standard service print workflow
	/// </summary>
	public class ServicePrintHelper
	{
		#region Private Constants and Config values

		/// <summary>
		/// Each root path ends in a backslash so that a subkey name can be appended directly. For
		/// example, PriorityConfigKey + "High" gives ServicePrintsPrivate\Priority\High, which the
		/// definition constructors read from.
		/// </summary>
		private const string PriorityConfigKey			= @"ServicePrintsPrivate\Priority\";
		private const string ServiceNameConfigKey		= @"ServicePrintsPrivate\ServiceName\";
		private const string DestinationConfigKey		= @"ServicePrintsPrivate\Destination\";
        private const string ServicePrintSizeConfigKey  = @"ServicePrintsPrivate\ServicePrintStandardSizeDefaultList\";
        private const string KPTConfigKey               = @"ServicePrintsPrivate\KPT\";

		/// <summary>
		/// Static cache shared by every caller of CurrentPriority. It stays null until the getter
		/// first runs or a value is set, and it is never cleared here.
		/// </summary>
		private static PriorityDefinition _currentPriority;


		#endregion

		#region Public Methods

		/// <summary>
		/// Gets the current priority.
		/// </summary>
		/// <value>The current priority.</value>
		public static string CurrentPriority
		{
			get
			{
				// The first read fills the cache from the enabled priorities, already sorted by
				// SortValue and then label. Later reads reuse it even if the configuration has
				// changed since.
				if (_currentPriority == null)
				{
		    		// Get the priority definition if there is not a currently specified priority
					PriorityDefinition[] available = PriorityAvailable;
					// With no enabled priorities, the getter falls back to a definition built from
					// an empty subkey name rather than leaving the cache null, so the return line
					// below still has an object to read.
					_currentPriority = (available.Length > 0) ? available[0] : new PriorityDefinition(string.Empty);
				}

				// The getter returns the priority's Label value (what DatabaseKey exposes), not
				// the subkey name the definition was built from.
				return _currentPriority.DatabaseKey;
			}

			set
			{
				// The incoming value is compared with the cached DatabaseKey. Setting the same
				// value again returns early and raises no Changed event.
				if ((_currentPriority != null) && (_currentPriority.DatabaseKey.Equals(value)))
				    // No difference in this value and what we currently have
					// so do nothing and return.
					return;

				// The value is used as the subkey name for the new definition, so its Label,
				// Enabled and SortValue are read from PriorityConfigKey + value.
				_currentPriority = new PriorityDefinition(value);

				// Handlers receive a null sender and null event args, so they must read
				// CurrentPriority to learn the new value.
				if (Changed != null)
					Changed(null,null);
			}
		}

        /// <summary>
        /// This event is raised when the current priority is changed
        /// </summary>
        static public event EventHandler Changed;

        /// <summary>
        /// Get all the service names in the configuration that are enabled
        /// </summary>
        public static ServiceNameDefinition[] ServiceNameAvailable
        {
            get
            {
                // If the configuration has no subkeys under this root, the loop does nothing and
                // the property returns an empty array.
                string[] names = Velneto.RetailPlatform.Config.Cfg.GetSubKeyNames(ServiceNameConfigKey);
                ArrayList objects = new ArrayList();
                foreach (string serviceName in names)
                {
                    ServiceNameDefinition def = new ServiceNameDefinition(serviceName);
                    // An entry is kept only if its Enabled value is true (missing means false) and
                    // its Label read did not come back null. ServiceNameAll below drops only the
                    // Enabled test.
                    if (def.Enabled && (def.DatabaseKey != null))
                        objects.Add(def);
                }
                // Sort the array
                objects.Sort();

                // The sorted ArrayList is copied into a typed array, so callers get a fresh array
                // they can change without affecting the next call.
                ServiceNameDefinition[] temp = new ServiceNameDefinition[objects.Count];
                objects.CopyTo(temp);
                return temp;
            }
        }

        /// <summary>
        /// Get all the service names in the configuration
        /// </summary>
        public static ServiceNameDefinition[] ServiceNameAll
        {
            get
            {
                // This matches ServiceNameAvailable except that disabled entries are also
                // returned, which is useful where every configured name must be listed.
                string[] names = Velneto.RetailPlatform.Config.Cfg.GetSubKeyNames(ServiceNameConfigKey);
                ArrayList objects = new ArrayList();
                foreach (string serviceName in names)
                {
                    ServiceNameDefinition def = new ServiceNameDefinition(serviceName);
                    if (def.DatabaseKey != null)
                        objects.Add(def);
                }
                // Sort the array
                objects.Sort();

                ServiceNameDefinition[] temp = new ServiceNameDefinition[objects.Count];
                objects.CopyTo(temp);
                return temp;
            }
        }

		/// <summary>
		/// Gets the defined destinations.
		/// </summary>
		/// <value>The enabled destinations.</value>
		public static DestinationDefinition[] DestinationAvailable
		{
			get
			{
				// The same pattern applies to destinations: one DestinationDefinition per subkey,
				// filtered on Enabled and a non-null Label, then sorted by SortValue and label.
				string[] names = Velneto.RetailPlatform.Config.Cfg.GetSubKeyNames(DestinationConfigKey);
				ArrayList objects = new ArrayList();
				foreach (string destination in names)
				{
					DestinationDefinition def = new DestinationDefinition(destination);
					if (def.Enabled && (def.DatabaseKey != null))
						objects.Add(def);
				}
				// Sort the array
				objects.Sort();

				DestinationDefinition[] temp = new DestinationDefinition[objects.Count];
				objects.CopyTo(temp);
				return temp;
			}
		}

		/// <summary>
		/// Gets all defined destinations.
		/// </summary>
		/// <value>The destination all.</value>
		public static DestinationDefinition[] DestinationAll
		{
			get
			{
				// Disabled destinations are included here. Only entries whose Label reads back
				// null are left out.
				string[] names = Velneto.RetailPlatform.Config.Cfg.GetSubKeyNames(DestinationConfigKey);
				ArrayList objects = new ArrayList();
				foreach (string destination in names)
				{
					DestinationDefinition def = new DestinationDefinition(destination);
					if (def.DatabaseKey != null)
						objects.Add(def);
				}
				// Sort the array
				objects.Sort();

				DestinationDefinition[] temp = new DestinationDefinition[objects.Count];
				objects.CopyTo(temp);
				return temp;
			}
		}

		/// <summary>
		/// Gets the defined priorities.
		/// </summary>
		/// <value>The enabled priorities.</value>
		public static PriorityDefinition[] PriorityAvailable
		{
			get
			{
				// CurrentPriority also uses this list, taking its first element as the default, so
				// the sort order decides which priority is picked when none has been set.
				string[] names = Velneto.RetailPlatform.Config.Cfg.GetSubKeyNames(PriorityConfigKey);
				ArrayList objects = new ArrayList();
				foreach (string priority in names)
				{
					PriorityDefinition def = new PriorityDefinition(priority);
					if (def.Enabled && (def.DatabaseKey != null))
						objects.Add(def);
				}
				// Sort the array
				objects.Sort();

				PriorityDefinition[] temp = new PriorityDefinition[objects.Count];
				objects.CopyTo(temp);
				return temp;
			}
		}

		/// <summary>
		/// Gets all defined priorities.
		/// </summary>
		/// <value>The priority all.</value>
		public static PriorityDefinition[] PriorityAll
		{
			get
			{
				// Both enabled and disabled priorities are returned, sorted the same way as
				// PriorityAvailable.
				string[] names = Velneto.RetailPlatform.Config.Cfg.GetSubKeyNames(PriorityConfigKey);
				ArrayList objects = new ArrayList();
				foreach (string priority in names)
				{
					PriorityDefinition def = new PriorityDefinition(priority);
					if (def.DatabaseKey != null)
						objects.Add(def);
				}
				// Sort the array
				objects.Sort();

				PriorityDefinition[] temp = new PriorityDefinition[objects.Count];
				objects.CopyTo(temp);
				return temp;
			}
		}

        /// <summary>
        /// Gets all defined ServicePrint.
        /// </summary>
        /// <value>The ServicePrint all.</value>
        public static ServicePrintSizeDefinition[] ServicePrintAll
        {
            get
            {
                // Print sizes have no Enabled or Label filter, so every subkey under the root is
                // returned.
                string[] names = Velneto.RetailPlatform.Config.Cfg.GetSubKeyNames(ServicePrintSizeConfigKey);
                ArrayList objects = new ArrayList();
                foreach (string ServicePrintSize in names)
                {
                    ServicePrintSizeDefinition def = new ServicePrintSizeDefinition(ServicePrintSize);
                    objects.Add(def);
                }
                // Sort the array
                objects.Sort();

                ServicePrintSizeDefinition[] temp = new ServicePrintSizeDefinition[objects.Count];
                objects.CopyTo(temp);
                return temp;
            }
        }

        /// <summary>
        /// Gets the defined KPT.
        /// </summary>
        /// <value>The enabled KPT values.</value>
        public static KPTServiceDefinition[] KPTAvailable
        {
            get
            {
                // KPT entries follow the same pattern as priorities: an entry is kept only if it
                // is enabled and has a non-null Label.
                string[] names = Velneto.RetailPlatform.Config.Cfg.GetSubKeyNames(KPTConfigKey);
                ArrayList objects = new ArrayList();
                foreach (string KPT in names)
                {
                    KPTServiceDefinition def = new KPTServiceDefinition(KPT);
                    if (def.Enabled && (def.DatabaseKey != null))
                        objects.Add(def);
                }
                // Sort the array
                objects.Sort();

                KPTServiceDefinition[] temp = new KPTServiceDefinition[objects.Count];
                objects.CopyTo(temp);
                return temp;
            }
        }

		#endregion

        #region Service Name Definition
        /// <summary>
        /// Creates a definition of a Service Name
        /// </summary>
        public class ServiceNameDefinition : IComparable
        {
            /// <summary>
            /// The values are read once in the constructor, so an instance does not reflect later
            /// configuration changes.
            /// </summary>
            private int    _sortOrder;
            private bool   _enabled;
            private string _label;
            private string _key;

            public ServiceNameDefinition(string serviceName)
            {
                // A missing SortValue defaults to 0, so unordered entries sort ahead of any entry
                // with a positive SortValue.
                _sortOrder = Velneto.RetailPlatform.Config.Cfg.GetInt(ServiceNameConfigKey + serviceName, "SortValue", 0);
                _label     = Velneto.RetailPlatform.Config.Cfg.GetString(ServiceNameConfigKey + serviceName, "Label");
                _enabled   = Velneto.RetailPlatform.Config.Cfg.GetBool(ServiceNameConfigKey + serviceName, "Enabled", false);
                _key       = serviceName;
            }

            public int DisplayOrder
            {
                get { return _sortOrder; }
            }

            /// <summary>
            /// The value returned is the Label read from configuration, not the subkey name, which
            /// Key exposes instead.
            /// </summary>
            public string DatabaseKey
            {
                get { return _label; }
            }

            public bool Enabled
            {
                get { return _enabled; }
            }

            public string Key
            {
                get { return _key; }
            }

            /// <summary>
            /// Entries are ordered by DisplayOrder ascending, then by label. For example, SortValue
            /// 1 "Rush" and SortValue 1 "Normal" come out as Normal then Rush, and both follow an
            /// entry with SortValue 0. An argument of another type compares as equal.
            /// </summary>
            public int CompareTo(object obj)
            {
                ServiceNameDefinition def = obj as ServiceNameDefinition;
                if (def == null) return 0;

                if (this.DisplayOrder != def.DisplayOrder)
                    return this.DisplayOrder.CompareTo(def.DisplayOrder);
                else
                    return this.DatabaseKey.CompareTo(def.DatabaseKey);
            }
        }
        #endregion

        #region Destination Definition
        /// <summary>
		/// Creates a definition of a destination
		/// </summary>
		public class DestinationDefinition : IComparable
		{
			private int    _sortOrder;
			private string _destination;
			private string _label;
			private bool   _enabled;
			private string _key;

			public DestinationDefinition(string destination)
			{
				// Each value is read from this destination's own subkey. A missing SortValue gives
				// 0 and a missing Enabled gives false.
				_sortOrder   = Velneto.RetailPlatform.Config.Cfg.GetInt(DestinationConfigKey + destination, "SortValue", 0);
				_label		 = Velneto.RetailPlatform.Config.Cfg.GetString(DestinationConfigKey + destination, "Label");
				_enabled	 = Velneto.RetailPlatform.Config.Cfg.GetBool(DestinationConfigKey + destination, "Enabled", false);
				// Destination is a separate configured string from Label. Filtering and sorting
				// use only the label, while this value is just exposed through the Destination
				// property.
				_destination = Velneto.RetailPlatform.Config.Cfg.GetString(DestinationConfigKey + destination,"Destination");
				_key         = destination;
			}

			public int DisplayOrder
			{
				get { return _sortOrder; }
			}

			public string DatabaseKey
			{
				get { return _label; }
			}

			public bool Enabled
			{
				get { return _enabled; }
			}

			public string Destination 
			{ 
				get{return _destination;}		
			}

			public string Key
			{
				get { return _key; }
			}

			/// <summary>
			/// This uses the same ordering as the other definitions: SortValue first, then label.
			/// An equal SortValue with a null label on this instance would throw, but the list
			/// properties filter out null labels before sorting.
			/// </summary>
			public int CompareTo(object obj)
			{
				DestinationDefinition def = obj as DestinationDefinition;
				if (def == null) return 0;

				if (this.DisplayOrder != def.DisplayOrder)
					return this.DisplayOrder.CompareTo(def.DisplayOrder);
				else
					return this.DatabaseKey.CompareTo(def.DatabaseKey);
			}
		}
		#endregion

		#region Priority Definition
		/// <summary>
		/// Creates a definition of a priority
		/// </summary>
		public class PriorityDefinition : IComparable
		{
			private int    _sortOrder;
			private bool   _enabled;
			private string _label;
			private string _priority;
			private string _key;

			public PriorityDefinition(string priority)
			{
				// A missing SortValue defaults to 0 and a missing Enabled defaults to false, so a
				// priority subkey without Enabled never appears in PriorityAvailable.
				_sortOrder  = Velneto.RetailPlatform.Config.Cfg.GetInt(PriorityConfigKey + priority, "SortValue", 0);
				_label		= Velneto.RetailPlatform.Config.Cfg.GetString(PriorityConfigKey + priority, "Label");
				_enabled	= Velneto.RetailPlatform.Config.Cfg.GetBool(PriorityConfigKey + priority, "Enabled", false);
				// The Priority string is read separately from Label. CurrentPriority returns the
				// label, not this value.
				_priority	= Velneto.RetailPlatform.Config.Cfg.GetString(PriorityConfigKey + priority,"Priority");
				_key        = priority;
			}

			public int DisplayOrder
			{
				get { return _sortOrder; }
			}

			public string DatabaseKey
			{
				get { return _label; }
			}

			public bool Enabled
			{
				get { return _enabled; }
			}

			public string Priority 
			{ 
				get{return _priority;}		
			}
			
			public string Key
			{
				get { return _key; }
			}

			/// <summary>
			/// This ordering decides which priority PriorityAvailable puts first, and that entry
			/// becomes the default CurrentPriority.
			/// </summary>
			public int CompareTo(object obj)
			{
				PriorityDefinition def = obj as PriorityDefinition;
				if (def == null) return 0;

				if (this.DisplayOrder != def.DisplayOrder)
					return this.DisplayOrder.CompareTo(def.DisplayOrder);
				else
					return this.DatabaseKey.CompareTo(def.DatabaseKey);
			}
		}
		#endregion

        #region Service Print Size Definition
        /// <summary>
        /// A print size entry carries only a sort position and its subkey name. No label or enabled
        /// flag is read for it.
        /// </summary>
        public class ServicePrintSizeDefinition : IComparable
        {
            private int _sortOrder;
            private string _key;

            public ServicePrintSizeDefinition(string servicePrintSizeName)
            {
                // A missing SortValue gives 0, which puts the size among the first entries that
                // ServicePrintAll returns.
                _sortOrder = Velneto.RetailPlatform.Config.Cfg.GetInt(ServicePrintSizeConfigKey + servicePrintSizeName, "SortValue", 0);
                _key = servicePrintSizeName;
            }

            public int DisplayOrder
            {
                get { return _sortOrder; }
            }

            public string Key
            {
                get { return _key; }
            }

            // Sort the print size default values
            public int CompareTo(object obj)
            {
                ServicePrintSizeDefinition def = obj as ServicePrintSizeDefinition;
                if (def == null) return 0;

                // The comparison has no tie-breaker, so two sizes with the same SortValue compare
                // as equal.
                return this.DisplayOrder.CompareTo(def.DisplayOrder);
            }
        }
        #endregion

        #region KPT Definition
        /// <summary>
        /// Creates a definition of a KPT
        /// </summary>
        public class KPTServiceDefinition : IComparable
        {
            private int _sortOrder;
            private bool _enabled;
            private string _label;
            private string _kptValue;
            private string _key;

            public KPTServiceDefinition(string kptValueName)
            {
                // The values are read from KPTConfigKey + name. The same defaults apply: 0 for
                // SortValue and false for Enabled.
                _sortOrder = Velneto.RetailPlatform.Config.Cfg.GetInt(KPTConfigKey + kptValueName, "SortValue", 0);
                _label = Velneto.RetailPlatform.Config.Cfg.GetString(KPTConfigKey + kptValueName, "Label");
                _enabled = Velneto.RetailPlatform.Config.Cfg.GetBool(KPTConfigKey + kptValueName, "Enabled", false);
                // KPTValue is a separate configured string, exposed as it was read and not used in
                // filtering or sorting.
                _kptValue = Velneto.RetailPlatform.Config.Cfg.GetString(KPTConfigKey + kptValueName, "KPTValue");
                _key = kptValueName;
            }

            public int DisplayOrder
            {
                get { return _sortOrder; }
            }

            public string DatabaseKey
            {
                get { return _label; }
            }

            public bool Enabled
            {
                get { return _enabled; }
            }

            public string KPTValue
            {
                get { return _kptValue; }
            }

            public string Key
            {
                get { return _key; }
            }

            /// <summary>
            /// KPT entries are ordered by SortValue and then by label, the same as priorities and
            /// service names.
            /// </summary>
            public int CompareTo(object obj)
            {
                KPTServiceDefinition def = obj as KPTServiceDefinition;
                if (def == null) return 0;

                if (this.DisplayOrder != def.DisplayOrder)
                    return this.DisplayOrder.CompareTo(def.DisplayOrder);
                else
                    return this.DatabaseKey.CompareTo(def.DatabaseKey);
            }
        }
        #endregion
	}

    /// <summary>
    /// class Specifies the value to pass to. JobTicket2ASF. Used when passing print surface to the production add job
    /// </summary>
    public sealed class PrintFinish
    {
        /// <summary>
        /// These string values name print surfaces. The class only holds constants, and its private
        /// constructor prevents instances.
        /// </summary>
        public const string Matte = "Matte";
        public const string Glossy = "Glossy";
        public const string MatteWhiteBorder = "MatteWhiteBorder";
        public const string GlossyWhiteBorder = "GlossyWhiteBorder";
        /// <summary>
        /// Yes, No and AskCustomer are stored here alongside the surface names.
        /// </summary>
        public const string Yes = "Yes";
        public const string No = "No";
        public const string AskCustomer = "AskCustomer";
        public const string Satin = "Satin";
        public const string SatinWhiteBorder = "SatinWhiteBorder";

        private PrintFinish() { }
    }
    /// <summary>
    /// Specifies the value to pass to. JobTicket2ASF. Used when passing thermal white border to the production add job
    /// </summary>
    public sealed class ThermalWhiteBorderValues
    {
        /// <summary>
        /// Ask holds the text "AskCustomer", the same string as PrintFinish.AskCustomer.
        /// </summary>
        public const string Yes = "Yes";
        public const string No = "No";
        public const string Ask = "AskCustomer";
        /// <summary>
        /// The private constructor stops callers from creating instances, so only the constants are
        /// used.
        /// </summary>
        private ThermalWhiteBorderValues() { }
    }

    /// <summary>
    /// This class will hold all information regarding print settings.  Single copy per session
    /// </summary>
    public class PrintSettings
    {
        #region Private Members

        /// <summary>
        /// Shared static slot that Instance fills on first access and returns on every later
        /// access.
        /// </summary>
        private static PrintSettings printSettings;

        #endregion

        /// <summary>
        /// Defaulted constructor.
        /// </summary>
        public PrintSettings()
        {
        }

        /// <summary>
        /// Checks to see if any object has been instantiated, if it has returns that, if not creates new
        /// </summary>
        public static PrintSettings Instance
        {
            get
            {
                // The object is created on the first read of Instance. The constructor is public,
                // though, so code can still create separate instances that Instance does not
                // return.
                if (printSettings == null)
                {
                    printSettings = new PrintSettings();
                }
                return printSettings;
            }
        }
    }
}
