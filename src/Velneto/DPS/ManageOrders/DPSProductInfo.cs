/*
 * Holds one net product of an order: the media sold, its quantity, gifting flag, destination,
 * height, the output devices it goes to and the record IDs behind it. AddOutputDevice collects
 * devices without duplicates and logs failures instead of throwing them.
 */
namespace Velneto.DPS.ManageOrders
{
	using System;
	using System.Collections;
	using Velneto.RetailPlatform.Logging;


	/// <summary>
	/// Summary description for DPSProductInfo.
	///		net product is the actual media sold and the destination(s) that it is going to.
	/// </summary>
	public class DPSProductInfo
	{
		private	const	string	MODULENAME = "DPSOrderInfo";
		private	int		m_nNetQuantity;
		private	bool	m_bGifting = false;
		private	string	m_strNetProductID = "";
		private	string	m_strNetProductName = "";
		private	ArrayList	m_arrOutputDevices = new ArrayList();
		private	string	m_strDestination = "";
		private	Hashtable	m_htRecordIDs;
		private	LoggingHelper	m_log = new LoggingHelper(MODULENAME);

		public DPSProductInfo()
		{
		}

		/// <summary>
		/// Seeds the record ID table with the given ID as both key and value; the parameterless
		/// constructor leaves RecordIDs null.
		/// </summary>
		public DPSProductInfo( int nRecordID )
		{
			this.m_htRecordIDs = new Hashtable();
			this.m_htRecordIDs.Add( nRecordID, nRecordID );
		}

		public Hashtable RecordIDs		{ get { return m_htRecordIDs; } }
		public int Quantity		{ get { return m_nNetQuantity; }	set { m_nNetQuantity = value; } }
		public string ProductName	{ get { return m_strNetProductName; } set { m_strNetProductName = value; } }
		public string ProductID		{ get { return m_strNetProductID; } set { m_strNetProductID = value; } }
		public ArrayList OutputDevices	{ get { return m_arrOutputDevices; }   set { m_arrOutputDevices = value; } }
		public string Destination	{ get { return m_strDestination; } set { m_strDestination = value; } }

		public void AddOutputDevice( string strOutputDevice )
		{
			try
			{
				// Contains compares strings by value, so adding "A" twice keeps one entry; if
				// OutputDevices was set to null, the exception is logged below and nothing is
				// added.
				if( !m_arrOutputDevices.Contains( strOutputDevice ) )
				{
					m_arrOutputDevices.Add( strOutputDevice );
				}
			}
			catch (Exception ex)
			{
				m_log.LogErr("Exception occurred while adding an output device {0}. {1}", strOutputDevice, ex.ToString());
			}
		}

		public bool IsGifting	{ get { return m_bGifting; } set { m_bGifting = value; } }
		public double Height	{ get; set; }
	}
}
