using System;

namespace Velneto.RetailPlatform.NetworkingEquipment {

	public struct SearchData {
		public string ipAddress;
		public int percent;
		public string make;
	}

	#region SearchStatus class
	/// <summary>
	///     An enumerated value for the progress of a router search.
	/// </summary>
	/// <seealso cref="IWirelessRouter2.SearchProgress" />
	public enum SearchStatus {
		/// <summary>Search is done this percentage of the way through its list</summary>
		PercentDone,
		/// <summary>Search completed on this item.</summary>
		Complete,
		/// <summary>
		///     Search is currently testing this ip address.
		/// </summary>
		Testing,
		/// <summary>Everything looked good.</summary>
		Hit,
		/// <summary>Search was canceled.</summary>
		Canceled
	}
	#endregion

	public interface IWirelessRouter2 : IWirelessRouter {

		string RouterMake {
			get;
			set;
		}
		string IPAddress {
			get;
			set;
		}
		int Search(bool stopOnFirstHit = true,string make = null);

		void CancelSearch(int id);

		event EventHandler<SearchStatusArgs> SearchProgress;

	}
}
