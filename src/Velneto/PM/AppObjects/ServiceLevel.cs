/*
 * Groups fixed string values for print options, service types, order release modes, batch
 * enlargement targets, print size and head size. Each group is a sealed class with a private
 * constructor, so it only serves as a holder for constants. ServiceLevelDefinition loads a display
 * order and a database key for one level and service pair from configuration. It implements
 * IComparable so a list of definitions sorts by display order, then by key.
 */
using System;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// Service levels for viewcoupon, and other things.
	/// They are just constants.
	/// </summary>
	public sealed class PrintOption
	{
		public const string Basic = "Processing-Basic";
		public const string Premium = "Processing-KPT Premium";
		public const string One_hr = "ServiceLevel-1hr";
		public const string NextDay = "ServiceLevel-NextDay";

		/// <summary>
		/// The private constructor prevents instances; callers use the constants directly.
		/// </summary>
		private PrintOption(){}
	}

	public sealed class TypeOfService
	{
		public const string OneHourService = "One Hour Service";
		public const string NextDayService = "Next Day Service";
		public const string PickUpLater = "Pick Up Later";

		private TypeOfService()
		{
		}
	}

	public sealed class OrderRelease
	{
		/// <summary>
		/// Old order release workflow
		/// </summary>
		public const string ReleaseImmediately = "Release Immediately";
		/// <summary>
		/// New order release workflow
		/// </summary>
		public const string AutomaticTimedRelease = "Automatic Timed Release";
		/// <summary>
		/// New order release workflow
		/// </summary>
		public const string HoldForManualRelease = "Hold For Manual Release";

		/// <summary>
		/// The private constructor keeps this a constants-only holder, as with the other groups
		/// here.
		/// </summary>
		private OrderRelease(){}

	}

	public sealed class BatchEnlargement
	{
		public const string Lab = "Lab";
		public const string PictureMaker = "thermal";

		private BatchEnlargement()
		{
		}

	}

	public sealed class PrintSize
	{
		public const string None = "None";

		private PrintSize()
		{
		}

	}

	public sealed class HeadSize
	{
		public const string Percent80="65%";

		private HeadSize()
		{
		}

	}

    /// <summary>
    /// Holds the service level and database key for the service levels
    /// for which the store has configured print options.
    /// </summary>
    public sealed class ServiceLevelDefinition : IComparable
    {
        int _sortOrder;
        string _databaseKey;
        string _serviceName;

        public ServiceLevelDefinition(string level, string service)
        {
            // The section path joins level and service with a backslash, so level "A" with service
            // "B" reads section "A\B". DisplayOrder falls back to 0, which ties with any unset
            // entry.
            _sortOrder = Velneto.RetailPlatform.Config.Cfg.GetInt(level + "\\" + service, "DisplayOrder", 0);
            // Unlike DisplayOrder, no fallback is passed here, so the result is whatever
            // Cfg.GetString returns for a missing entry.
            _databaseKey = Velneto.RetailPlatform.Config.Cfg.GetString(level + "\\" + service, "DatabaseName");
            _serviceName = service;
        }

        public int DisplayOrder
        {
            get { return _sortOrder; }
        }
        public string DatabaseKey
        {
            get { return _databaseKey; }
        }
        public string ServiceName
        {
            get { return _serviceName; }
        }
        public override string ToString()
        {
            // String formatting of a definition yields its database key rather than its service
            // name.
            return DatabaseKey;
        }

        public int CompareTo(object obj)
        {
            ServiceLevelDefinition other = obj as ServiceLevelDefinition;
            // A null or non-ServiceLevelDefinition argument compares as equal (0) instead of
            // throwing.
            if (other == null)
            {
                return 0;
            }

            // DisplayOrder decides first, so 1 against 2 gives a negative result. Only equal
            // orders, such as two unset 0 values, fall through to comparing DatabaseKey strings.
            if (this.DisplayOrder != other.DisplayOrder)
            {
                return this.DisplayOrder.CompareTo(other.DisplayOrder);
            }

            return this.DatabaseKey.CompareTo(other.DatabaseKey);
        }
    }

}
