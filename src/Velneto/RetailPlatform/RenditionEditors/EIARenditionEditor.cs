using System;
using System.Runtime.InteropServices;
using COSDATALib;
using EPXCONFIGLib;		
using EPXNETWORKOUTPUTRENDITIONLib;
using EKCGENERICINFOLib;
using Velneto.RetailPlatform.Logging;
using System.Text;
using Velneto.RetailPlatform.Config;
using System.Data;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ExternalInterfaceAgent;
using Velneto.RetailPlatform.PerformanceLogging;
using Velneto.RetailPlatform.PersistentDataStructures;

namespace Velneto.RetailPlatform.RenditionEditors
{
	/// <summary>
	/// This class calls the methods in BOOrder to create the EIAOrder object.  It then copies the 
	/// information needed to send out the rendition back to the EP server.
	/// 
	/// </summary>

	[ClassInterface(ClassInterfaceType.None)]
	[Guid("9D3EDF39-E60A-4d8c-9848-BC84323DE3CE")]
	[ComVisible(true)]
	public class EIARenditionEditor : EpxBaseNetworkOutputRenditionEditor, IRPRenditionEditor
	{
		//
		//  ClassID have to be a constant...otherwise will have problem registering/ unregistry
		//
        public const string ClassID	= "9D3EDF39-E60A-4d8c-9848-BC84323DE3CE" ;

		private const int E_POINTER = unchecked((int)0x80004003);
		private const int E_FAIL = unchecked((int)0x80004005);

		#region Hub specific fields and members

		private const string HUB_CONFIG_PATH = "EIARenditionEditor\\HubConfiguration";
		private string m_hubDestination = null;
		private string HUBDestination
		{
			get
			{
				if (m_hubDestination == null)
				{
					m_hubDestination = Cfg.GetString(HUB_CONFIG_PATH, "HubDestination", "HUB");
				}
				return m_hubDestination;
			}
		}
		private int? m_hubServiceLevel = null;
		private int HUBServiceLevel
		{
			get
			{
				if (m_hubServiceLevel == null)
				{
					m_hubServiceLevel = int.Parse(Cfg.GetString(HUB_CONFIG_PATH, "HubServiceLevel", "2"));
				}
				return m_hubServiceLevel.Value;
			}
		}

		private IRowCollection m_incomingProductMapColl;
		public IRowCollection IncomingProductMapColl
		{
			get
			{
				if (m_incomingProductMapColl == null)
				{
					try
					{
						m_incomingProductMapColl = (IRowCollection)BOFactory.GetBO("IncomingProductMapCollection", true);
						if (m_incomingProductMapColl == null)
						{
							m_log.LogErr("Could not get the IncomingProductMapCollection business object.");
						}
					}
					catch (Exception e)
					{
						m_log.LogErr("Could not get the IncomingProductMapCollection business object. {0}", e.ToString());
						return null;
					}
				}
				return m_incomingProductMapColl;
			}
			set
			{
				m_incomingProductMapColl = value;
			}
		}

		#endregion

		public EIARenditionEditor()
		{
			m_log = new LoggingHelper("EIARenditionEditor");
			m_strCLSID = ClassID;
			m_performanceLog = new PerformanceLogger("EIARenditionEditor");
		}

		 //following class member is for the tier
		bool m_bIncludeCharges;
		bool m_bIncludeFees;
		bool m_bIncludeTaxes;

		/// <summary>
		/// Override: All & mandatory method for COM object
		/// </summary>
		/// <param name="pInterfaceCollection"></param>
		/// <param name="bstrComponentName"></param>
		/// <param name="bstrInitString"></param>
		/// <returns></returns>		
		public override int Init(		object		pInterfaceCollection,
			string	bstrComponentName,
			string	bstrInitString )
		{
			EPXCONFIGLib.EpxConfig objEpxConfig = new EpxConfigClass();

			objEpxConfig.Root =bstrInitString;
			try 
			{
				m_strMyDestination=(string)objEpxConfig.GetValue("Destination");
			}
			catch(Exception )
			{
			}

			try 
			{
				m_strMyOutputType=(string)objEpxConfig.GetValue("OutputType");
			}
			catch(Exception )
			{
			}

			if(m_strMyOutputType==null || m_strMyOutputType.Length==0)
				m_strMyOutputType=m_strMyDestination;
			try 
			{
				m_strPremiumTier=(string)objEpxConfig.GetValue("PremiumTier");
			}
			catch(Exception )
			{
            }

			//If the config file contains a matte tier, use it for determining the matte tier.  
			String strMatteTier;
			try 
			{
				strMatteTier=(string)objEpxConfig.GetValue("MatteTier");
				if( strMatteTier!=null && strMatteTier.Length>0)
					m_strMatteTier=strMatteTier;
			}
			catch(Exception )
			{
			}
			//
			//check tier
			//
			try 
			{
				m_bIncludeCharges=(bool)objEpxConfig.GetValue("IncludeCharges");
			}
			catch(Exception )
			{
            }

			try 
			{
				m_bIncludeFees=(bool)objEpxConfig.GetValue("IncludeFees");
			}
			catch(Exception )
			{
			}

			
			try 
			{
				m_bIncludeTaxes=(bool)objEpxConfig.GetValue("IncludeTaxes");
			}
			catch(Exception )
			{
			}

			Int32 returnValue=base.Init(pInterfaceCollection,bstrComponentName,bstrInitString);

			// reset the nDecimalDigit from database for next order
			_nRevenueDecimalDigitInDB = 2;

			return returnValue;
		}	
		/// <summary>
		/// Override
		/// </summary>
		/// <param name="pRendition"></param>
		/// <returns></returns>
		public override int EditMultipleRenditions(object pRendition,
			out object	pvarRenditions )
		{
			pvarRenditions =null;
			if (pRendition ==null)
			{
				m_log.LogErr("A null pointer was passed to EditMultipleRenditions() for the rendition.");
				return E_POINTER;
			}
			//
			//we want to get the object out even if we don't need the rendition
			//
			IEpxNetworkOutputOrderRendition rendition = null;

			Int32 nReturn =GetRendition(pRendition, ref rendition);
			if(nReturn != (int) RenditionResult.RenditionOk)
				return nReturn;

			object[] arrayRenditions = new object[1];
			//
			// have base to do the cloning 
			//
			IEpxNetworkOutputOrderRendition 	renditionNew;
			 renditionNew = CloneNewRendition( pRendition );
			if(renditionNew == null)
			{
				m_log.LogErr("Clone new rendition failed!");

				return E_FAIL;
			}
			arrayRenditions[0] =renditionNew;

			pvarRenditions = arrayRenditions;
			return (int) RenditionResult.RenditionOk;
		}
		/// <summary>
		/// Override
		/// </summary>
		/// <param name="pRendition"></param>
		/// <returns></returns>
		public override int EditRendition(object pRendition )
		{
			string[] arrayOfFileNames = null;
			if (pRendition ==null)
			{
				m_log.LogErr("A null pointer was passed to EditRendition() for the rendition.");
				return E_POINTER;
			}

			//
			//we want to get the object out even if we don't need the rendition
			//
			IEpxNetworkOutputOrderRendition rendition = null;
			Int32 nReturn =GetRendition(pRendition, ref rendition);

			if(nReturn != (int) RenditionResult.RenditionOk)
				return nReturn;

			IEKCGenericOutputRendition2  pISetInfo = null;
			try 
			{
				pISetInfo=(IEKCGenericOutputRendition2 )rendition;
			}
			catch( Exception e)
			{
				m_log.LogErr("Couldn't get the IEKCGenericOutputRendition2 interface on the rendition. {0}",e.ToString());
                return E_FAIL;
            }

			//get the order Id
			Int32 nOrderId = 0;
			try
			{
				nOrderId=rendition.OrderId;
			}
			catch(Exception e)
			{
				m_log.LogErr("An error occurred while getting the order ID from the rendition. {0}",e.ToString());
                return E_FAIL;
            }

			m_performanceLog.LogEvent(PerformanceEvent.EditRenditionStart, nOrderId, "Edit Rendition");

			//Start to create the anciallary object
			bool bReturn;
			//Get the order number from the rendition object.
			RpBOOrderHelper	objQ;

			//Get the order business object.
			IRow	objOrderBO;
			try
			{
				objQ = new RpBOOrderHelper();

				if (objQ==null) 
				{
					m_log.LogErr("Failed to create order helper object, order id = {0}.",nOrderId); 
					return E_FAIL;
				}
				 bReturn=objQ.Init(nOrderId);

				if (bReturn==false) 
				{
					m_log.LogErr( "Failed to init order helper object, order id = {0}.",nOrderId); 
					return E_FAIL;
				}

				objOrderBO= objQ.Order;

				if(objOrderBO==null)
				{
					m_log.LogErr("Couldn't get the order business object from the BOFactory, order id = {0}.",nOrderId); 

					return E_FAIL;
				}
				
			}
			catch (Exception e)
			{
				m_log.LogErr("An error occurred while creating order helper object and order object. {0}",e.ToString());
                return E_FAIL;
            }

			// Reset the cached incoming product map
			IncomingProductMapColl = null;

			//Create EIAOrderCreator
			ExternalInterfaceAgent.Order objEIAOrder;

			IEIAOrderCreator objEIAOrderCreator = new EIAOrderCreator(m_log, this.Destination, m_bIncludeCharges, m_bIncludeFees, m_bIncludeTaxes, this.m_successfulProductIds);
			objEIAOrderCreator.OutgoingProductMapLookup = GetOutgoingMapForProduct;
			bReturn = objEIAOrderCreator.CreateEIAOrder(rendition, objQ, out arrayOfFileNames, out objEIAOrder);
			if(bReturn==false)
			{
				objQ.Dispose();
				return E_FAIL;
			}
			this.m_successfulProductIds = objEIAOrderCreator.SuccessfulProductIds;
            
			//Write EDSO			
			objEIAOrder.WriteToStore();

			objQ.Dispose();

			string strApplication="Velneto Picture Maker";
			Int32 nMaxCopies = 999 ;
			bool bReversePhotoBookPrintOrder = false;

			//Get Printing order configuration
			GetOrderConfigData(ref strApplication,ref nMaxCopies, ref bReversePhotoBookPrintOrder);

			//
			// Create COS Order object
			//
			COSOrderClass objCOSOrder=null;

			string[]	arrayOfPreviewFileNames=null;
        
			nReturn=CreateCOSData(rendition, 
				                  strApplication,  
								  nMaxCopies, 
								  ref	arrayOfPreviewFileNames,
								  ref	objCOSOrder,
								  bReversePhotoBookPrintOrder
								  );

			if(nReturn != (int) RenditionResult.RenditionOk)
				return nReturn;


			//
			//Add the misc info into the generic object
			//
			EKCGenericInfoClass objGenericInfo;

			try
			{
				objGenericInfo =new EKCGenericInfoClass();
				if(objGenericInfo==null)
				{
					m_log.LogErr("Couldn't create the generic info object.");
                    return E_FAIL;
                }

				objGenericInfo.SetValue("Version", "1.1" );
				objGenericInfo.SetValue("OutputType", this.OutputType );
				objGenericInfo.SetValue("SubmittedDate", System.DateTime.Now.ToString("yyyyMMddHHmm"));
				
				AddV11Info(rendition, objGenericInfo);
				//
				//write out the EDSO to the store
				//
				objGenericInfo.SetValue( "EIAOrder", objEIAOrder.Handle );
				objGenericInfo.SetValue( "COSOrder", objCOSOrder );
				
				pISetInfo =(IEKCGenericOutputRendition2)rendition;

				pISetInfo.OutputInfo =objGenericInfo;

				rendition.Filenames =arrayOfFileNames;

				m_performanceLog.LogEvent(PerformanceEvent.EditRenditionEnd, nOrderId, "Edit Rendition");
			}
			catch ( Exception e)
			{
				m_log.LogErr("An error occurred while creating and populating the generic info object. {0}",e.ToString());
                return E_FAIL;
            }

			return (int) RenditionResult.RenditionOk;
		}

		//
		// Called by the Pricing Object Model in order to determine whether the media surface and tier
		// should be included as part of the lab product name lookup.
		//
		protected override bool IncludeMediaAndTier{ get{ return true; } }
		private int _nRevenueDecimalDigitInDB = 2;
		private double ConvertDBPrice(object priceInDB)
		{
			double price = 0.0;
			try
			{
				if (this._nRevenueDecimalDigitInDB == 0)
				{
					price = (priceInDB== null || Convert.IsDBNull(priceInDB)) ? 0 : double.Parse(priceInDB.ToString());
				}
				else
				{
					double digitDivider = 1;
					for (int i = 1; i <= this._nRevenueDecimalDigitInDB; i++)
						digitDivider *= 10;
					price = (priceInDB== null || Convert.IsDBNull(priceInDB)) ? 0 : double.Parse(priceInDB.ToString()) / digitDivider;
				}
			}
			catch (Exception e)
			{
				this.m_log.LogErr("Failed to convert database price. {0}",e.ToString());
			}
			return price;
		}
		/// <summary>
		/// Get the printing order configuration
		/// </summary>
		/// <param name="strApplication"></param>
		/// <param name="nMaxCopies"></param>
		/// <param name="bReversePhotoBookPrintOrder"></param>
		/// <returns></returns>
		private bool GetOrderConfigData(ref string strApplication, ref Int32 nMaxCopies, ref bool bReversePhotoBookPrintOrder)
		{
			//Create the local config store

			EPXCONFIGLib.EpxConfig	objEpxConfig = null;
			try
			{
				objEpxConfig = new EpxConfigClass();
				objEpxConfig.Root = m_strConfigPath;
			}
			catch(Exception e)
			{
				m_log.LogErr("An error occurred while creating EpxConfig...exception: {0}",e.ToString());
                return false;
            }

			try
			{
				nMaxCopies= (Int32)objEpxConfig.GetValue("MaxCopiesPerProduct");
			}
			catch (Exception e)
			{
				m_log.LogWarn("An error occurred while getting MaxCopiesPerProduct config data from the RP ConfigStore. {0}",e.ToString());
            }

			try
			{
				strApplication	 =(string)objEpxConfig.GetValue("COSApplicationString");
			}
			catch (Exception e)
			{
				m_log.LogWarn("An error occurred while getting COSApplicationString config data from the RP ConfigStore. {0}",e.ToString());
            }

			//
			// This value will be true if we are producing output for the Ease of Use station software.
			// The photobook has to be reversed to be printed on the Ease of Use station software.
			//
			try
			{
				bReversePhotoBookPrintOrder=(bool)objEpxConfig.GetValue("ReversePhotoBookPrintOrder");
			}
			catch (Exception e)
			{
				m_log.LogWarn("An error occurred while getting ReversePhotoBookPrintOrder from the RP ConfigStore. {0}",e.ToString());
            }	
			return true;
		}

		#region Outgoing Map methods

		/// <summary>
		/// Overriding the implementation to hook up with the HUB-specific lookup algorithm.
		/// </summary>
		public override string GetOutgoingMapForProduct (IRowCollectionBase outgoingProductMap, IRow productRow, string productIdentifier, string destination, bool logWarningIfNotFound)
		{
			if (string.Equals(destination.ToLower(), this.HUBDestination.ToLower()))
			{
				// returns the mapping from the IncomingProductMap using the externalProductIdentifier
				// portion of the supplied externalProductName OutgoingProductMap entry found.  
				// The mapping will depend upon the mediaSurface from the productRow, 
				// and the HUB ServiceLevel value from the configuration file (if multiple 
				// choices result).
				return GetOutgoingMapValueForHUB(outgoingProductMap, productRow, productIdentifier, destination, logWarningIfNotFound);
			}
			else
			{
				return base.GetOutgoingMapForProduct(outgoingProductMap, productRow, productIdentifier, destination, logWarningIfNotFound);
			}
		}

		private static string EscapeFilterValue(string value)
		{
			return (value == null) ? value : value.Replace("'", "''");
		}

		private string GetOutgoingMapValueForHUB(IRowCollectionBase outgoingProductMap, IRow productRow, string productIdentifier, string destination, bool logWarningIfNotFound)
		{
			IRowCollectionBase incomingProductMap = IncomingProductMapColl;
			string productName = null;
			if ((outgoingProductMap == null) || (incomingProductMap == null))
			{
				return "";
			}
			if (string.IsNullOrEmpty(productIdentifier))
			{
				return "";
			}

			try
			{
				string query = "destination='" + EscapeFilterValue(destination) + "' AND productIdentifier='" + EscapeFilterValue(productIdentifier) + "'";

				m_log.LogInfo("GetOutgoingMapValueForHUB: using query \"" + query + "\" on OutgoingProductMap table.");
				IRow[] outgoingMapRows = outgoingProductMap.GetRows(true, query);
				
				if (outgoingMapRows.Length < 1)
				{
					m_log.LogErr("GetOutgoingMapValueForHUB: could not find OutgoingProductMap entry for query = \"{0}\" (ProductId = {1})",
						query ,(productRow == null) ? "null" : productRow.Id.ToString());
					return productIdentifier;
				}
				else
				{
					// we need to do a second level lookup as the destination row in 
					// OutgoingProductMapping uses the following naming mapping standard:
					// "productIdentifier|mediasurface|tier" when HUB destination is used
					// the "productIdentifier|mediasurface|tier" is derived from the 
					// external Klab Name table using the external product and mediasuface as the key.

					// Example source - OutgoingProductMapping table entry
					// destination=HUB productIdentifier-7x5|0 externalProductName=705|0|Standard

					// Example HUB-specific primary key lookup

					// KLab provided csv file -> Midas Pricing KLabName table
					// 7x5|0,0,4,Premium,0x5,0,7x5|0|Premium,705|0|Premium,705,0,20796,18,,4x6;8x10;8.5x11,0,yes,yes,yes,no,no,standalone_3x5,,0,

					// Klabname table entry
					// ExternalProductName=7x5|0 (as KlabData.csv) productName=705|0|Premium

					// OutgoingProductMapping table entry
					// destination=HUB productIdentifier-7x5|0 externalProductName=705|0|Premium

					// IncomingProductMapping table entry
					// originator=HUB externalProductName=705|0|2 mediasurface=0 productIdentifier=7x5|0 parentProductIdentifier=NULL hasBorder=0 pixelYield=4 extension=   	
					if (outgoingMapRows.Length == 1)
					{
						query = "destination='" + EscapeFilterValue(destination) + "' AND productIdentifier='" + EscapeFilterValue((string)outgoingMapRows[0]["externalProductName"]) + "'";

						m_log.LogInfo("GetOutgoingMapValueForHUB: using query \"" + query + "\" on OutgoingProductMap table.");
						IRow[] rows = outgoingProductMap.GetRows(true, query);
						if (rows.Length > 0)
						{
							outgoingMapRows = rows;
						}
					}

					if (outgoingMapRows.Length == 1)
					{
						productName = (string)outgoingMapRows[0]["externalProductName"];
					}
					else
					{
						MediaSurface desiredSurface = MediaSurface.NONE;	
						if (productRow != null)
						{
							try
							{
								Object mediasurfaceObject = productRow["mediasurface"];
								if ((mediasurfaceObject != null) && !Convert.IsDBNull(mediasurfaceObject))
								{
									desiredSurface = (MediaSurface)mediasurfaceObject;
								}
							}
							catch (Exception e2)
							{
								m_log.LogWarn("GetOutgoingMapValueForHUB: exception thrown getting product mediasurface (ProductId = {0})." + e2.Message + e2.StackTrace,
									(productRow == null) ? "null" : productRow.Id.ToString());
							}
						}

						// first do a search for a match with the preferred media surface
						if (desiredSurface != MediaSurface.NONE)
						{
							productName = GetIncomingMapValueForHUB(incomingProductMap, productRow, outgoingMapRows, destination, desiredSurface);
						}

						// we didn't find a match with the preferred surface...
						// see if we can find one with the Glossy surface
						if (productName == null && desiredSurface != MediaSurface.GLOSSY)
						{
							productName = GetIncomingMapValueForHUB(incomingProductMap, productRow, outgoingMapRows, destination, MediaSurface.GLOSSY);
						}

						// we didn't find a match with the preferred surface...
						// see if we can find one with the Matte surface
						if (productName == null && desiredSurface != MediaSurface.MATTE)
						{
							productName = GetIncomingMapValueForHUB(incomingProductMap, productRow, outgoingMapRows, destination, MediaSurface.MATTE);
						}

						// We should never make it to this point
						if (productName == null)
						{
							productName = productIdentifier;
						}
					}
				}
			}
			catch (Exception e)
			{
				m_log.LogErr("GetOutgoingMapValueForHUB: unexpected error finding external product mapping using \"{0}\" (ProductId = {1})." + e.Message + e.StackTrace, 
					productIdentifier, (productRow == null) ? "null" : productRow.Id.ToString());
				productName = productIdentifier;
			}

			m_log.LogInfo("GetOutgoingMapValueForHUB: look-up of destination = \"{0}\" and productIdentifier = \"{1}\" resulted in externalProductName = \"{2}\"",
				destination, productIdentifier, productName);

			return productName;
		}

		/// <summary>
		/// This function locates the IncomingProductMap entry (or entries) for HUB
		/// then determines which entry should be used depending upon available HUB service levels
		/// </summary>
		/// <param name="incomingProductMap"></param>
		/// <param name="productRow"></param>
		/// <param name="outgoingMapRows"></param>
		/// <param name="destination"></param>
		/// <param name="desiredSurface"></param>
		/// <returns></returns>
		private string GetIncomingMapValueForHUB(IRowCollectionBase incomingProductMap, IRow productRow, IRow[] outgoingMapRows, string destination, MediaSurface desiredSurface)
		{
			string productName = null;
			StringBuilder outgoingIds = new StringBuilder("");
			try
			{
				outgoingIds.Append("(");
				for (int i = 0; i < outgoingMapRows.Length; i++)
				{
					outgoingIds.Append((i == 0) ? "" : " OR ");
					outgoingIds.Append("externalProductName='" + EscapeFilterValue((string)outgoingMapRows[i]["externalProductName"]) + "'");
				}
				outgoingIds.Append(")");

				// originator=HUB externalProductName=705|0|2 mediasurface=0 productIdentifier=7x5|0 parentProductIdentifier=NULL hasBorder=0 pixelYield=4 extension=   	

				string query = "originator='" + EscapeFilterValue(destination) + "' AND " + outgoingIds.ToString()
					+ " AND mediaSurface='" + ((int)desiredSurface).ToString() + "'"
					+ " AND hasBorder='0' AND enabled='1'";

				m_log.LogInfo("GetIncomingMapValueForHUB: using query \"" + query + "\" on IncomingProductMap table.");
				IRow[] rows = incomingProductMap.GetRows(true, query);
				
				if (rows.Length < 1)
				{
					m_log.LogWarn("GetIncomingMapValueForHUB: could not find IncomingProductMap entry(s) for query = \"{0}\" (ProductId = {1})", 
						query, (productRow == null) ? "null" : productRow.Id.ToString());
				}
				else if (rows.Length == 1)
				{
					productName = (string)rows[0]["externalProductName"];
				}
				else
				{
					// now we have to find out which entry we need based off of the service class
					bool haveMatch = false;
					int lowestServiceLevel = 99;
					string lowestServiceLevelName = null;
					string nullServiceLevelName = null;

					foreach (IRow incomingMapRow in rows)
					{
						Object serviceLevelObject = incomingMapRow["serviceLevel"];
						if ((serviceLevelObject != null) && !Convert.IsDBNull(serviceLevelObject))
						{
							if ((int)serviceLevelObject == this.HUBServiceLevel)
							{
								productName = (string)incomingMapRow["externalProductName"];
								haveMatch = true;
								break;
							}
							else if ((int)serviceLevelObject < lowestServiceLevel)
							{
								lowestServiceLevel = (int)serviceLevelObject;
								lowestServiceLevelName = (string)incomingMapRow["externalProductName"];
							}
						}
						else
						{
							nullServiceLevelName = (string)incomingMapRow["externalProductName"];
						}
					}
					if (!haveMatch)
					{
						// we didn't find a match with the preferred service level...
						// see if we can find one with the lowest service level
						if (!string.IsNullOrEmpty(lowestServiceLevelName))
						{
							productName = lowestServiceLevelName;
						}
							// we didn't find a match with the preferred service level...
						// and there is no lowest service level...
						// see if we can find one with null service level
						else if (!string.IsNullOrEmpty(nullServiceLevelName))
						{
							productName = nullServiceLevelName;
						}
					}
				}

			}
			catch (Exception e)
			{
				m_log.LogErr("GetIncomingMapValueForHUB: problem finding entry(s) in the IncomingProductMap using externalProductIdentifiers = \"{0}\"." + e.Message + e.StackTrace, 
					outgoingIds.ToString());
			}
			return productName;
		}
		#endregion

		#region IRPRenditionEditor

		string IRPRenditionEditor.Language
		{
			get
			{
				return base.Language;
			}
			set
			{
				base.Language = value;
			}
		}

		string IRPRenditionEditor.Destination
		{
			get
			{
				return base.Destination;
			}
		}

		string IRPRenditionEditor.OutputType
		{
			get
			{
				return base.OutputType;
			}
		}

		#endregion
	}
}
