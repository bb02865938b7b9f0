/*
 * Reads and writes order settings for each input source in the Cfg store. Each setting has a
 * static Get, GetDefault and Set method, and RestoreDefaults copies each default back over the
 * current value. Every key is one of the OrderSettings path prefixes joined to a setting name, and
 * valueCurrent or valueDefault is passed as the value name, so each key can hold a live entry and
 * a default entry side by side. A switch on InputSource picks the prefix: a source with no case
 * gets a fixed fallback on reads and writes nothing on sets. Enum settings are stored as member
 * names and parsed back with Enum.Parse, and each Get, Set and RestoreDefaults call catches any
 * exception, logs it through the shared _log and returns the same fallback used for unlisted
 * sources.
 */
using System;
using Microsoft.Win32;

using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.OrderAccessor;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;


namespace Velneto.DPS.AppObjects
{
	//----------------------------------------------------------------------------
	public class OrderSettingsHelper
	{
		#region Member Variables

		///////////////////////////////////////////////////////////////
		//		Config Path Variables
		///////////////////////////////////////////////////////////////

		public static string valueCurrent = "CurrentValue";
		/// <summary>
		/// Value names under each setting key: valueCurrent, declared just above, holds the live
		/// choice and valueDefault holds the one RestoreDefaults copies back. Both fields are
		/// public and writable, and every method reads them at call time, so reassigning either one
		/// redirects all later reads and writes.
		/// </summary>
		public static string valueDefault = "Default";



		public static string pathOrderSettings = "OrderSettings\\";
		/// <summary>
		/// Each prefix ends in a backslash, so appending a key name gives a full key:
		/// pathFilmOrderSettings plus keyPreview is OrderSettings\Film\Preview. Which prefix a
		/// source uses is fixed by the switch in each method, not by these fields.
		/// </summary>
		public static string pathFilmOrderSettings = "OrderSettings\\Film\\";
		/// <summary>
		/// Filter, WorkflowSource and DataCD all map to this one prefix wherever they have cases. A
		/// value written for any one of them is therefore read back for the other two.
		/// </summary>
		public static string pathDigitalOrderSettings = "OrderSettings\\Digital\\";
		/// <summary>
		/// Apart from its own settings, this prefix also holds the single print-finish entry that
		/// every listed source reads and writes (see GetPrintFinish).
		/// </summary>
		public static string pathArchiveOrderSettings = "OrderSettings\\Archive\\";
		/// <summary>
		/// Only BatchScan uses this prefix, and it alone stores a scanner type.
		/// </summary>
		public static string pathBatchScanOrderSettings = "OrderSettings\\BatchScan\\";
		/// <summary>
		/// Preview is never stored here: GetPreview and GetDefaultPreview return true for FilmDrop
		/// without a read, and SetPreview has no FilmDrop case.
		/// </summary>
		public static string pathFilmDropOrderSettings = "OrderSettings\\FilmDrop\\";
		/// <summary>
		/// Only the Preview, KPT, FrontPrint and OrderPriority methods have Project cases, and
		/// GetDefaultKPT is not among them.
		/// </summary>
		public static string pathProjectOrderSettings = "OrderSettings\\Project\\";

		/// <summary>
		/// Setting names appended to a prefix. Not every name is used with every prefix: the switch
		/// in each method decides which prefix and key pairs exist.
		/// </summary>
		public static string keyPreview = "Preview";
		public static string keyKPT = "KPT";
		public static string keyScanResolution = "ScanResolution";
		public static string keyScannerType = "ScannerType";
		public static string keyOrderType = "OrderType";
		public static string keyRollType = "RollType";
		public static string keyDigitalICE = "DigitalICE";
		public static string keyImageSelection = "ImageSelection";
		public static string keyBWFilm = "BWFilm";
		public static string keyFrontPrint = "FrontPrint";
		/// <summary>
		/// Only ever combined with the Archive prefix, whatever the source, so print finish is one
		/// value shared by all listed sources.
		/// </summary>
		public static string keyPrintFinish = "PrintFinish";
		/// <summary>
		/// The stored key text is Priority, which differs from the field name, so search the store
		/// for Priority rather than OrderPriority.
		/// </summary>
		public static string keyOrderPriority = "Priority";
		public static string keyRedEye = "RedEye";
		public static string keyFilmType = "FilmType";
		public static string key35mmFilmLength = "35mmFilmLength";
		public static string keyAPSFilmLength = "APSFilmLength";
		public static string keyProcessingPackage = "ProcessingPackage";
		/// <summary>
		/// The stored key text is AutoIndexIncluded; it is read only for FilmScan, by
		/// GetAutoCDIncludeIndexPrint.
		/// </summary>
		public static string keyAutoCDIndexIncluded = "AutoIndexIncluded";


		///////////////////////////////////////////////////////////////
		//		Private Members Variables
		///////////////////////////////////////////////////////////////

		private static LoggingHelper _log = new LoggingHelper("OrderSettingsHelper");

		#endregion
		//----------------------------------------------------------------------------
		public OrderSettingsHelper()
		{
		}


		//----------------------------------------------------------------------------
		public OrderSettingsHelper Clone()
		{
			// MemberwiseClone makes a shallow copy. Every field shown is static and belongs to the
			// type, so the copy shares them with the original and holds no state of its own.
			return (OrderSettingsHelper)this.MemberwiseClone();
		}


		//----------------------------------------------------------------------------
		public static bool GetPreview(InputSource inputsource)
		{
			// Reads the Boolean at prefix plus Preview under the CurrentValue name, passing true
			// as the third argument; for FilmScan that key is OrderSettings\Film\Preview. Any
			// exception is logged and control falls to the final return true, as it does for any
			// source with no case.
			try
			{
				// The three digital sources share one case, so GetPreview gives the same answer
				// for Filter, WorkflowSource and DataCD.
				switch (inputsource)
				{
					case InputSource.Filter:
					case InputSource.WorkflowSource:
					case InputSource.DataCD:
					{
                        return Cfg.GetBool(pathDigitalOrderSettings + keyPreview, valueCurrent, true);
					}
					case InputSource.FilmScan:
					{
                        return Cfg.GetBool(pathFilmOrderSettings + keyPreview, valueCurrent, true);
					}
					case InputSource.Archive:
					{
                        return Cfg.GetBool(pathArchiveOrderSettings + keyPreview, valueCurrent, true);
					}
					case InputSource.BatchScan:
					{
                        return Cfg.GetBool(pathBatchScanOrderSettings + keyPreview, valueCurrent, true);
					}
					// FilmDrop always previews. True is returned without consulting the store, so
					// no stored value can change this answer for FilmDrop.
					case InputSource.FilmDrop:
					{
						return true;
					}
					case InputSource.Project:
					{
                        return Cfg.GetBool(pathProjectOrderSettings + keyPreview, valueCurrent, true);
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the Preview setting for input source = {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			// Reached for unlisted sources and after a logged exception. True matches the third
			// argument passed to each GetBool above, so a failed read and a missing case look the
			// same to callers.
			return true; 
		}


		//----------------------------------------------------------------------------
		public static bool GetDefaultPreview(InputSource inputsource)
		{
			// Same source-to-prefix mapping as GetPreview, but reads the Default value name.
			// RestoreDefaults passes these results to SetPreview.
			try
			{
				switch (inputsource)
				{
					case InputSource.Filter:
					case InputSource.WorkflowSource:
					case InputSource.DataCD:
					{
                        return Cfg.GetBool(pathDigitalOrderSettings + keyPreview, valueDefault, true);
					}
					case InputSource.FilmScan:
					{
                        return Cfg.GetBool(pathFilmOrderSettings + keyPreview, valueDefault, true);
					}
					case InputSource.Archive:
					{
                        return Cfg.GetBool(pathArchiveOrderSettings + keyPreview, valueDefault, true);
					}
					case InputSource.BatchScan:
					{
                        return Cfg.GetBool(pathBatchScanOrderSettings + keyPreview, valueDefault, true);
					}
					// Mirrors GetPreview: FilmDrop's default is true without a store read.
					case InputSource.FilmDrop:
					{
						return true;
					}
					case InputSource.Project:
					{
                        return Cfg.GetBool(pathProjectOrderSettings + keyPreview, valueDefault, true);
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the default Preview setting for input source = {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			return true; 
		}


		//----------------------------------------------------------------------------
		public static void SetPreview(InputSource inputsource, bool newval)
		{
			// Writes only CurrentValue, so the Default entry read by GetDefaultPreview is
			// untouched. FilmDrop has no case here, so a FilmDrop call, like any other unlisted
			// source, matches nothing, writes nothing and logs nothing.
			try
			{
				switch (inputsource)
				{
					case InputSource.Filter:
					case InputSource.WorkflowSource:
					// Writing for any of these three sources updates the single Digital entry:
					// SetPreview(InputSource.DataCD, false) also makes GetPreview return false for
					// Filter and WorkflowSource.
					case InputSource.DataCD:
					{
                        Cfg.SetBool(pathDigitalOrderSettings + keyPreview,
								valueCurrent,
								newval);
						break;
					}
					case InputSource.FilmScan:
					{
                        Cfg.SetBool(pathFilmOrderSettings + keyPreview,
								valueCurrent,
								newval);
						break;
					}
					case InputSource.Archive:
					{
                        Cfg.SetBool(pathArchiveOrderSettings + keyPreview,
								valueCurrent,
								newval);
						break;
					}
					case InputSource.BatchScan:
					{
                        Cfg.SetBool(pathBatchScanOrderSettings + keyPreview,
								valueCurrent,
								newval);
						break;
					}
					case InputSource.Project:
					{
                        Cfg.SetBool(pathProjectOrderSettings + keyPreview,
								valueCurrent,
								newval);
						break;
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while setting the Preview setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}
		}



		//----------------------------------------------------------------------------
		public static bool GetRedEye(InputSource inputsource)
		{
			// Red eye falls back to false on every path. Project has no case here, in
			// GetDefaultRedEye or in SetRedEye, so Project always reads false and its writes are
			// dropped.
			try
			{
				switch (inputsource)
				{
					case InputSource.Filter:
					case InputSource.WorkflowSource:
					case InputSource.DataCD:
					{
                        return Cfg.GetBool(pathDigitalOrderSettings + keyRedEye, valueCurrent, false);
					}
					case InputSource.FilmScan:
					{
                        return Cfg.GetBool(pathFilmOrderSettings + keyRedEye, valueCurrent, false);
					}
					case InputSource.Archive:
					{
                        return Cfg.GetBool(pathArchiveOrderSettings + keyRedEye, valueCurrent, false);
					}
					case InputSource.BatchScan:
					{
                        return Cfg.GetBool(pathBatchScanOrderSettings + keyRedEye, valueCurrent, false);
					}
					// Unlike Preview, FilmDrop's red-eye flag is read from its own prefix.
					case InputSource.FilmDrop:
					{
						return Cfg.GetBool(pathFilmDropOrderSettings + keyRedEye, valueCurrent, false);
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the red eye setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			// Same false as the third argument to each GetBool, so a missing key, an unlisted
			// source and a logged exception give the same result.
			return false; 
		}


		//----------------------------------------------------------------------------
		public static bool GetDefaultRedEye(InputSource inputsource)
		{
			// Reads the Default entry for the same five source groups as GetRedEye;
			// RestoreDefaults copies the result into CurrentValue through SetRedEye.
			try
			{
				switch (inputsource)
				{
					case InputSource.Filter:
					case InputSource.WorkflowSource:
					case InputSource.DataCD:
					{
                        return Cfg.GetBool(pathDigitalOrderSettings + keyRedEye, valueDefault, false);
					}
					case InputSource.FilmScan:
					{
                        return Cfg.GetBool(pathFilmOrderSettings + keyRedEye, valueDefault, false);
					}
					case InputSource.Archive:
					{
                        return Cfg.GetBool(pathArchiveOrderSettings + keyRedEye, valueDefault, false);
					}
					case InputSource.BatchScan:
					{
                        return Cfg.GetBool(pathBatchScanOrderSettings + keyRedEye, valueDefault, false);
					}
					case InputSource.FilmDrop:
					{
						return Cfg.GetBool(pathFilmDropOrderSettings + keyRedEye, valueDefault, false);
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the default red eye setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			return false; 
		}


		//----------------------------------------------------------------------------
		public static void SetRedEye(InputSource inputsource, bool newval)
		{
			// Writes CurrentValue under the same prefixes GetRedEye reads, for the same five
			// source groups. A Project call writes nothing.
			try
			{
				switch (inputsource)
				{
					case InputSource.Filter:
					case InputSource.WorkflowSource:
					case InputSource.DataCD:
					{
                        Cfg.SetBool(pathDigitalOrderSettings + keyRedEye,
                               valueCurrent,
                               newval);
						break;
					}
					case InputSource.FilmScan:
					{
                        Cfg.SetBool(pathFilmOrderSettings + keyRedEye,
                               valueCurrent,
                               newval);
						break;
					}
					case InputSource.Archive:
					{
                        Cfg.SetBool(pathArchiveOrderSettings + keyRedEye,
                               valueCurrent,
                               newval);
						break;
					}
					case InputSource.BatchScan:
					{
                        Cfg.SetBool(pathBatchScanOrderSettings + keyRedEye,
                               valueCurrent,
                               newval);
						break;
					}
					case InputSource.FilmDrop:
					{
						Cfg.SetBool(pathFilmDropOrderSettings + keyRedEye,
							valueCurrent,
							newval);
						break;
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while setting the red eye setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}
		}


		//----------------------------------------------------------------------------
		public static ImageProcessing GetKPT(InputSource inputsource)
		{
			// KPT is stored as text and turned into an ImageProcessing value with Enum.Parse. That
			// parse matches member names case-sensitively and also accepts a numeric string. Text
			// that fits neither, such as a misspelt name, throws, the catch logs it, and the
			// method returns ImageProcessing.KPT. Unlike GetOrderPriority, GetString gets no third
			// argument here.
			try
			{
				// Six source groups have cases here, including Project, one more than
				// GetDefaultKPT.
				switch (inputsource)
				{
					case InputSource.Filter:
					case InputSource.WorkflowSource:
					case InputSource.DataCD:
					{
                        string kpt = Cfg.GetString(pathDigitalOrderSettings + keyKPT, valueCurrent);
						return (ImageProcessing)Enum.Parse(typeof(ImageProcessing), kpt);
					}
					case InputSource.Archive:
					{
						string kpt = Cfg.GetString(pathArchiveOrderSettings + keyKPT, valueCurrent);
						return (ImageProcessing)Enum.Parse(typeof(ImageProcessing), kpt);
					}
					case InputSource.FilmScan:
					{
                        string kpt = Cfg.GetString(pathFilmOrderSettings + keyKPT, valueCurrent);
						return (ImageProcessing)Enum.Parse(typeof(ImageProcessing), kpt);
					}
					case InputSource.BatchScan:
					{
                        string kpt = Cfg.GetString(pathBatchScanOrderSettings + keyKPT, valueCurrent);
						return (ImageProcessing)Enum.Parse(typeof(ImageProcessing), kpt);
					}
					case InputSource.FilmDrop:
					{
                        string kpt = Cfg.GetString(pathFilmDropOrderSettings + keyKPT, valueCurrent);
						return (ImageProcessing)Enum.Parse(typeof(ImageProcessing), kpt);
					}
					case InputSource.Project:
					{
						string kpt = Cfg.GetString(pathProjectOrderSettings + keyKPT, valueCurrent);
						return (ImageProcessing)Enum.Parse(typeof(ImageProcessing), kpt);
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the KPT setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			// Fallback for unlisted sources and for any stored text that Enum.Parse rejects.
			return ImageProcessing.KPT;
		}


		//----------------------------------------------------------------------------
		public static ImageProcessing GetDefaultKPT(InputSource inputsource)
		{
			// Covers one source fewer than GetKPT: Project has no case, so
			// GetDefaultKPT(InputSource.Project) returns ImageProcessing.KPT without reading the
			// store. RestoreDefaults therefore writes ImageProcessing.KPT as Project's current
			// value, whatever Project's Default entry holds.
			try
			{
				switch (inputsource)
				{
					case InputSource.Filter:
					case InputSource.WorkflowSource:
					case InputSource.DataCD:
					{
                        string kpt = Cfg.GetString(pathDigitalOrderSettings + keyKPT, valueDefault);
						return (ImageProcessing)Enum.Parse(typeof(ImageProcessing), kpt);
					}
					case InputSource.FilmScan:
					{
                        string kpt = Cfg.GetString(pathFilmOrderSettings + keyKPT, valueDefault);
						return (ImageProcessing)Enum.Parse(typeof(ImageProcessing), kpt);
					}
					case InputSource.Archive:
					{
						string kpt = Cfg.GetString(pathArchiveOrderSettings + keyKPT, valueDefault);
						return (ImageProcessing)Enum.Parse(typeof(ImageProcessing), kpt);
					}
					case InputSource.BatchScan:
					{
                        string kpt = Cfg.GetString(pathBatchScanOrderSettings + keyKPT, valueDefault);
						return (ImageProcessing)Enum.Parse(typeof(ImageProcessing), kpt);
					}
					case InputSource.FilmDrop:
					{
                        string kpt = Cfg.GetString(pathFilmDropOrderSettings + keyKPT, valueDefault);
						return (ImageProcessing)Enum.Parse(typeof(ImageProcessing), kpt);
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the default KPT setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			return ImageProcessing.KPT;
		}


		//----------------------------------------------------------------------------
		public static void SetKPT(InputSource inputsource, ImageProcessing newval)
		{
			// Stores the member name from Enum.GetName so that GetKPT can parse it back.
			// Enum.GetName returns null for a number that is not a defined member, so only defined
			// values make the round trip.
			try
			{
				switch (inputsource)
				{
					case InputSource.Filter:
					case InputSource.WorkflowSource:
					case InputSource.DataCD:
					{
                        Cfg.SetString(pathDigitalOrderSettings + keyKPT,
                               valueCurrent,
                               Enum.GetName(typeof(ImageProcessing),
                               newval));
						break;
					}
					case InputSource.FilmScan:
					{
                        Cfg.SetString(pathFilmOrderSettings + keyKPT,
                               valueCurrent,
                               Enum.GetName(typeof(ImageProcessing),
                               newval));
						break;
					}
					case InputSource.Archive:
					{
						Cfg.SetString(pathArchiveOrderSettings + keyKPT,
							valueCurrent,
							Enum.GetName(typeof(ImageProcessing),
							newval));
						break;
					}
					case InputSource.BatchScan:
					{
                        Cfg.SetString(pathBatchScanOrderSettings + keyKPT,
                               valueCurrent,
                               Enum.GetName(typeof(ImageProcessing),
                               newval));
						break;
					}
					case InputSource.FilmDrop:
					{
						Cfg.SetString(pathFilmDropOrderSettings + keyKPT,
							valueCurrent,
							Enum.GetName(typeof(ImageProcessing),
							newval));
						break;
					}
					case InputSource.Project:
					{
						Cfg.SetString(pathProjectOrderSettings + keyKPT,
							valueCurrent,
							Enum.GetName(typeof(ImageProcessing),
							newval));
						break;
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while setting the KPT setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}
		}


		//----------------------------------------------------------------------------
		public static bool GetBWFilm(InputSource inputsource)
		{
			// Only the film sources carry a black-and-white flag. FilmScan and FilmDrop read their
			// own prefixes, and every other source gets false without a store read.
			try
			{
				switch (inputsource)
				{
					case InputSource.FilmScan:
					{
                        return Cfg.GetBool(pathFilmOrderSettings + keyBWFilm, valueCurrent, false);
					}
					case InputSource.FilmDrop:
					{
						return Cfg.GetBool(pathFilmDropOrderSettings + keyBWFilm, valueCurrent, false);
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the BW Film setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			return false; 
		}


		//----------------------------------------------------------------------------
		public static bool GetDefaultBWFilm(InputSource inputsource)
		{
			// Default counterpart of GetBWFilm, with the same two sources and the same false
			// fallback.
			try
			{
				switch (inputsource)
				{
					case InputSource.FilmScan:
					{
                        return Cfg.GetBool(pathFilmOrderSettings + keyBWFilm, valueDefault, false);
					}
					case InputSource.FilmDrop:
					{
						return Cfg.GetBool(pathFilmDropOrderSettings + keyBWFilm, valueDefault, false);
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the default BW Film setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			return false; 
		}


		//----------------------------------------------------------------------------
		public static void SetBWFilm(InputSource inputsource, bool newval)
		{
			// Writes CurrentValue for FilmScan or FilmDrop; any other source writes nothing.
			try
			{
				switch (inputsource)
				{
					case InputSource.FilmScan:
					{
                        Cfg.SetBool(pathFilmOrderSettings + keyBWFilm,
                               valueCurrent,
                               newval);
						break;
					}
					case InputSource.FilmDrop:
					{
						Cfg.SetBool(pathFilmDropOrderSettings + keyBWFilm,
							valueCurrent,
							newval);
						break;
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while setting the BW Film setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}
		}


		//----------------------------------------------------------------------------
		public static bool GetAutoCDIncludeIndexPrint(InputSource inputsource)
		{
			// Only FilmScan reads the stored flag, passing true as the third argument. Every other
			// source, and any logged exception, gives false instead. RestoreDefaults does not
			// reset this key.
			try
			{
				switch (inputsource)
				{
					case InputSource.FilmScan:
					{
                        return Cfg.GetBool(pathFilmOrderSettings + keyAutoCDIndexIncluded, valueCurrent, true);
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the AutoCDIncludeIndexPrint setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			return false; 
		}


		//----------------------------------------------------------------------------
		public static bool GetDigitalICE(InputSource inputsource)
		{
			// FilmScan and FilmDrop pass true as the third argument to GetBool, yet the return
			// after the switch is false. Sources without a case, and any exception, therefore give
			// false rather than true.
			try
			{
				switch (inputsource)
				{
					case InputSource.FilmScan:
					{
                        return Cfg.GetBool(pathFilmOrderSettings + keyDigitalICE, valueCurrent, true);
					}
					case InputSource.FilmDrop:
					{
						return Cfg.GetBool(pathFilmDropOrderSettings + keyDigitalICE, valueCurrent, true);
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the digital ICE setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			return false; 
		}


		//----------------------------------------------------------------------------
		public static bool GetDefaultDigitalICE(InputSource inputsource)
		{
			// Same asymmetry as GetDigitalICE: the stored default falls back to true through
			// GetBool, but an unlisted source or an exception gives false.
			try
			{
				switch (inputsource)
				{
					case InputSource.FilmScan:
					{
                        return Cfg.GetBool(pathFilmOrderSettings + keyDigitalICE, valueDefault, true);
					}
					case InputSource.FilmDrop:
					{
						return Cfg.GetBool(pathFilmDropOrderSettings + keyDigitalICE, valueDefault, true);
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the default digital ICE setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			return false; 
		}


		//----------------------------------------------------------------------------
		public static void SetDigitalICE(InputSource inputsource, bool newval)
		{
			// Writes CurrentValue for the two film sources only; RestoreDefaults calls it for
			// both.
			try
			{
				switch (inputsource)
				{
					case InputSource.FilmScan:
					{
                        Cfg.SetBool(pathFilmOrderSettings + keyDigitalICE,
                               valueCurrent,
                               newval);
						break;
					}
					case InputSource.FilmDrop:
					{
						Cfg.SetBool(pathFilmDropOrderSettings + keyDigitalICE,
							valueCurrent,
							newval);
						break;
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while setting the digital ICE setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}
		}


		//----------------------------------------------------------------------------
		public static PrintScannerType GetPrintScannerType(InputSource inputsource)
		{
			// Only BatchScan stores a scanner type. The name at
			// OrderSettings\BatchScan\ScannerType is parsed into PrintScannerType, and all other
			// sources, or text that does not parse, give PrintScannerType.Flatbed.
			try
			{
				switch (inputsource)
				{
					case InputSource.BatchScan:
					{
						return (PrintScannerType)Enum.Parse(typeof(PrintScannerType),
							Cfg.GetString(pathBatchScanOrderSettings + keyScannerType, valueCurrent));
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the print scanner type setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			return PrintScannerType.Flatbed;
		}


		//----------------------------------------------------------------------------
		public static PrintScannerType GetDefaultPrintScannerType(InputSource inputsource)
		{
			// Default counterpart with the same single BatchScan case and Flatbed fallback.
			try
			{
				switch (inputsource)
				{
					case InputSource.BatchScan:
					{
						return (PrintScannerType)Enum.Parse(typeof(PrintScannerType),
							Cfg.GetString(pathBatchScanOrderSettings + keyScannerType, valueDefault));
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the default print scanner type setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			return PrintScannerType.Flatbed;
		}


		//----------------------------------------------------------------------------
		public static void SetPrintScannerType(InputSource inputsource, PrintScannerType newval)
		{
			// Stores the member name for BatchScan only; other sources are ignored without a log
			// entry.
			try
			{
				switch (inputsource)
				{
					case InputSource.BatchScan:
					{
                        Cfg.SetString(pathBatchScanOrderSettings + keyScannerType,
                               valueCurrent,
                               Enum.GetName(typeof(PrintScannerType), newval));
						break;
					}

				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while setting the print scanner type setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}
		}


		//----------------------------------------------------------------------------
		public static FilmScanResolution GetScanResolution(InputSource inputsource)
		{
			// Three sources store a resolution, each under its own prefix: BatchScan, FilmScan and
			// FilmDrop. The stored name is parsed with Enum.Parse, and the fallback is
			// FilmScanResolution.LowRes.
			try
			{
				switch (inputsource)
				{
					case InputSource.BatchScan:
					{
						return (FilmScanResolution)Enum.Parse(typeof(FilmScanResolution),
							Cfg.GetString(pathBatchScanOrderSettings + keyScanResolution, valueCurrent));
					}
					case InputSource.FilmScan:
					{
						return (FilmScanResolution)Enum.Parse(typeof(FilmScanResolution),
							Cfg.GetString(pathFilmOrderSettings + keyScanResolution, valueCurrent));
					}
					case InputSource.FilmDrop:
					{
						return (FilmScanResolution)Enum.Parse(typeof(FilmScanResolution),
							Cfg.GetString(pathFilmDropOrderSettings + keyScanResolution, valueCurrent));
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the scan resolution setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			return FilmScanResolution.LowRes;
		}


		//----------------------------------------------------------------------------
		public static FilmScanResolution GetDefaultScanResolution(InputSource inputsource)
		{
			// Reads the Default entries for the same three sources; RestoreDefaults copies each
			// into CurrentValue.
			try
			{
				switch (inputsource)
				{
					case InputSource.BatchScan:
					{
						return (FilmScanResolution)Enum.Parse(typeof(FilmScanResolution),
							Cfg.GetString(pathBatchScanOrderSettings + keyScanResolution, valueDefault));
					}
					case InputSource.FilmScan:
					{
						return (FilmScanResolution)Enum.Parse(typeof(FilmScanResolution),
							Cfg.GetString(pathFilmOrderSettings + keyScanResolution, valueDefault));
					}
					case InputSource.FilmDrop:
					{
						return (FilmScanResolution)Enum.Parse(typeof(FilmScanResolution),
							Cfg.GetString(pathFilmDropOrderSettings + keyScanResolution, valueDefault));
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the default scan resolution setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			return FilmScanResolution.LowRes;
		}


		//----------------------------------------------------------------------------
		public static void SetScanResolution(InputSource inputsource, FilmScanResolution newval)
		{
			// Stores the member name with Enum.GetName for the same three sources
			// GetScanResolution reads.
			try
			{
				switch (inputsource)
				{
					case InputSource.BatchScan:
					{
                        Cfg.SetString(pathBatchScanOrderSettings + keyScanResolution,
                               valueCurrent,
                               Enum.GetName(typeof(FilmScanResolution), newval));
						break;
					}
					case InputSource.FilmScan:
					{
                        Cfg.SetString(pathFilmOrderSettings + keyScanResolution,
                               valueCurrent,
                               Enum.GetName(typeof(FilmScanResolution), newval));
						break;
					}
					case InputSource.FilmDrop:
					{
						Cfg.SetString(pathFilmDropOrderSettings + keyScanResolution,
							valueCurrent,
							Enum.GetName(typeof(FilmScanResolution), newval));
						break;
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while setting the scan resolution setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}
		}


		//----------------------------------------------------------------------------
		public static bool GetFrontPrint(InputSource inputsource)
		{
			// Covers all six source groups, including Project, with false as both the third
			// argument and the final fallback.
			try
			{
				switch (inputsource)
				{
					case InputSource.Filter:
					case InputSource.WorkflowSource:
					case InputSource.DataCD:
					{
                        return Cfg.GetBool(pathDigitalOrderSettings + keyFrontPrint, valueCurrent, false);
					}
					case InputSource.FilmScan:
					{
                        return Cfg.GetBool(pathFilmOrderSettings + keyFrontPrint, valueCurrent, false);
					}
					case InputSource.Archive:
					{
                        return Cfg.GetBool(pathArchiveOrderSettings + keyFrontPrint, valueCurrent, false);
					}
					case InputSource.BatchScan:
					{
                        return Cfg.GetBool(pathBatchScanOrderSettings + keyFrontPrint, valueCurrent, false);
					}
					case InputSource.FilmDrop:
					{
						return Cfg.GetBool(pathFilmDropOrderSettings + keyFrontPrint, valueCurrent, false);
					}
					case InputSource.Project:
					{
						return Cfg.GetBool(pathProjectOrderSettings + keyFrontPrint, valueCurrent, false);
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the front print setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			return false; 
		}


		//----------------------------------------------------------------------------
		public static void SetFrontPrint(InputSource inputsource, bool newval)
		{
			// Writes CurrentValue under the matching prefix. The three digital sources share one
			// entry, as in the other setters.
			try
			{
				switch (inputsource)
				{
					case InputSource.Filter:
					case InputSource.WorkflowSource:
					case InputSource.DataCD:
					{
                        Cfg.SetBool(pathDigitalOrderSettings + keyFrontPrint,
                               valueCurrent,
                               newval);
						break;
					}
					case InputSource.FilmScan:
					{
                        Cfg.SetBool(pathFilmOrderSettings + keyFrontPrint,
                               valueCurrent,
                               newval);
						break;
					}
					case InputSource.Archive:
					{
                        Cfg.SetBool(pathArchiveOrderSettings + keyFrontPrint,
                               valueCurrent,
                               newval);
						break;
					}
					case InputSource.BatchScan:
					{
                        Cfg.SetBool(pathBatchScanOrderSettings + keyFrontPrint,
                               valueCurrent,
                               newval);
						break;
					}
					case InputSource.FilmDrop:
					{
						Cfg.SetBool(pathFilmDropOrderSettings + keyFrontPrint,
							valueCurrent,
							newval);
						break;
					}
					case InputSource.Project:
					{
						Cfg.SetBool(pathProjectOrderSettings + keyFrontPrint,
							valueCurrent,
							newval);
						break;
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while setting the front print setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}
		}


		//----------------------------------------------------------------------------
		public static bool GetDefaultFrontPrint(InputSource inputsource)
		{
			// Reads the Default entry for all six source groups; RestoreDefaults uses it for five
			// of them and leaves Project out.
			try
			{
				switch (inputsource)
				{
					case InputSource.Filter:
					case InputSource.WorkflowSource:
					case InputSource.DataCD:
					{
                        return Cfg.GetBool(pathDigitalOrderSettings + keyFrontPrint, valueDefault, false);
					}
					case InputSource.FilmScan:
					{
                        return Cfg.GetBool(pathFilmOrderSettings + keyFrontPrint, valueDefault, false);
					}
					case InputSource.Archive:
					{
                        return Cfg.GetBool(pathArchiveOrderSettings + keyFrontPrint, valueDefault, false);
					}
					case InputSource.BatchScan:
					{
                        return Cfg.GetBool(pathBatchScanOrderSettings + keyFrontPrint, valueDefault, false);
					}
					case InputSource.FilmDrop:
					{
						return Cfg.GetBool(pathFilmDropOrderSettings + keyFrontPrint, valueDefault, false);
					}
					case InputSource.Project:
					{
						return Cfg.GetBool(pathProjectOrderSettings + keyFrontPrint, valueDefault, false);
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the default front print setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			return false; 
		}


		//----------------------------------------------------------------------------
		public static void SetDefaultFrontPrint(InputSource inputsource, bool newval)
		{
			// One of only two methods here that write the Default value name; the other is
			// SetDefaultPrintFinish. It changes what RestoreDefaults later copies but leaves the
			// current entry alone. For example, setting the FilmScan default to true and then
			// calling RestoreDefaults makes GetFrontPrint(FilmScan) return true.
			try
			{
				switch (inputsource)
				{
					case InputSource.Filter:
					case InputSource.WorkflowSource:
					case InputSource.DataCD:
					{
                        Cfg.SetBool(pathDigitalOrderSettings + keyFrontPrint,
                               valueDefault,
                               newval);
						break;
					}
					case InputSource.FilmScan:
					{
                        Cfg.SetBool(pathFilmOrderSettings + keyFrontPrint,
                               valueDefault,
                               newval);
						break;
					}
					case InputSource.Archive:
					{
                        Cfg.SetBool(pathArchiveOrderSettings + keyFrontPrint,
                               valueDefault,
                               newval);
						break;
					}
					case InputSource.BatchScan:
					{
                        Cfg.SetBool(pathBatchScanOrderSettings + keyFrontPrint,
                               valueDefault,
                               newval);
						break;
					}
					case InputSource.FilmDrop:
					{
						Cfg.SetBool(pathFilmDropOrderSettings + keyFrontPrint,
							valueDefault,
							newval);
						break;
					}
					case InputSource.Project:
					{
						Cfg.SetBool(pathProjectOrderSettings + keyFrontPrint,
							valueDefault,
							newval);
						break;
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while setting the default front print setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}
		}


		//----------------------------------------------------------------------------
		public static OrderType GetOrderType(InputSource inputsource)
		{
			// FilmScan and FilmDrop each store an order type under their own prefix. The text is
			// parsed into OrderType, and the fallback is OrderType.FilmProcessPrint.
			try
			{
				switch (inputsource)
				{
					case InputSource.FilmScan:
					{
						return (OrderType)Enum.Parse(typeof(OrderType),
							Cfg.GetString(pathFilmOrderSettings + keyOrderType, valueCurrent));
					}
					case InputSource.FilmDrop:
					{
						return (OrderType)Enum.Parse(typeof(OrderType),
							Cfg.GetString(pathFilmDropOrderSettings + keyOrderType, valueCurrent));
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the order type setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			return OrderType.FilmProcessPrint;
		}


		//----------------------------------------------------------------------------
		public static OrderType GetDefaultOrderType(InputSource inputsource)
		{
			// Default counterpart with the same two sources and the same FilmProcessPrint
			// fallback.
			try
			{
				switch (inputsource)
				{
					case InputSource.FilmScan:
					{
						return (OrderType)Enum.Parse(typeof(OrderType),
							Cfg.GetString(pathFilmOrderSettings + keyOrderType, valueDefault));
					}
					case InputSource.FilmDrop:
					{
						return (OrderType)Enum.Parse(typeof(OrderType),
							Cfg.GetString(pathFilmDropOrderSettings + keyOrderType, valueDefault));
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the default order type setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			return OrderType.FilmProcessPrint;
		}


		//----------------------------------------------------------------------------
		public static void SetOrderType(InputSource inputsource, OrderType newval)
		{
			// Stores the member name for FilmScan or FilmDrop; other sources write nothing.
			try
			{
				switch (inputsource)
				{
					case InputSource.FilmScan:
					{
                        Cfg.SetString(pathFilmOrderSettings + keyOrderType,
                               valueCurrent,
                               Enum.GetName(typeof(OrderType), newval));
						break;
					}
					case InputSource.FilmDrop:
					{
						Cfg.SetString(pathFilmDropOrderSettings + keyOrderType,
							valueCurrent,
							Enum.GetName(typeof(OrderType), newval));
						break;
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while setting the order type setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}
		}


		//----------------------------------------------------------------------------
		public static FilmRollType GetRollType(InputSource inputsource)
		{
			// Only FilmScan stores a roll type. Any other source, or unparsable text, gives
			// FilmRollType.Single.
			try
			{
				switch (inputsource)
				{
					case InputSource.FilmScan:
					{
						return (FilmRollType)Enum.Parse(typeof(FilmRollType),
							Cfg.GetString(pathFilmOrderSettings + keyRollType, valueCurrent));
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the roll type setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			return FilmRollType.Single;
		}


		//----------------------------------------------------------------------------
		public static FilmRollType GetDefaultRollType(InputSource inputsource)
		{
			try
			{
				switch (inputsource)
				{
					case InputSource.FilmScan:
					{
						return (FilmRollType)Enum.Parse(typeof(FilmRollType),
							Cfg.GetString(pathFilmOrderSettings + keyRollType, valueDefault));
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the default roll type setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			return FilmRollType.Single;
		}


		//----------------------------------------------------------------------------
		public static void SetRollType(InputSource inputsource, FilmRollType newval)
		{
			// Writes FilmScan's CurrentValue only.
			try
			{
				switch (inputsource)
				{
					case InputSource.FilmScan:
					{
                        Cfg.SetString(pathFilmOrderSettings + keyRollType,
                               valueCurrent,
                               Enum.GetName(typeof(FilmRollType), newval));
						break;
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while setting the roll type setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}
		}


		//----------------------------------------------------------------------------
		public static DPSFilmType GetFilmType(InputSource inputsource)
		{
			// Film type exists only for FilmDrop; every other source, or a parse failure, gives
			// DPSFilmType.FilmTypeNone.
			try
			{
				switch (inputsource)
				{
					case InputSource.FilmDrop:
					{
						return (DPSFilmType)Enum.Parse(typeof(DPSFilmType),
							Cfg.GetString(pathFilmDropOrderSettings + keyFilmType, valueCurrent));
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the film type setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			return DPSFilmType.FilmTypeNone;
		}


		//----------------------------------------------------------------------------
		public static DPSFilmType GetDefaultFilmType(InputSource inputsource)
		{
			try
			{
				switch (inputsource)
				{
					case InputSource.FilmDrop:
					{
						return (DPSFilmType)Enum.Parse(typeof(DPSFilmType),
							Cfg.GetString(pathFilmDropOrderSettings + keyFilmType, valueDefault));
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the default film type setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			return DPSFilmType.FilmTypeNone;
		}


		//----------------------------------------------------------------------------
		public static void SetFilmType(InputSource inputsource, DPSFilmType newval)
		{
			// Stores the member name for FilmDrop only.
			try
			{
				switch (inputsource)
				{
					case InputSource.FilmDrop:
					{
						Cfg.SetString(pathFilmDropOrderSettings + keyFilmType,
							valueCurrent,
							Enum.GetName(typeof(DPSFilmType), newval));
						break;
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while setting the film type setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}
		}


		//----------------------------------------------------------------------------
		public static DPS35mmFilmLength Get35mmFilmLength(InputSource inputsource)
		{
			// FilmDrop only. The stored name is parsed into DPS35mmFilmLength, with FilmLengthNone
			// as the fallback.
			try
			{
				switch (inputsource)
				{
					case InputSource.FilmDrop:
					{
						return (DPS35mmFilmLength)Enum.Parse(typeof(DPS35mmFilmLength),
							Cfg.GetString(pathFilmDropOrderSettings + key35mmFilmLength, valueCurrent));
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the 35mm film length setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			return DPS35mmFilmLength.FilmLengthNone;
		}


		//----------------------------------------------------------------------------
		public static DPS35mmFilmLength GetDefault35mmFilmLength(InputSource inputsource)
		{
			try
			{
				switch (inputsource)
				{
					case InputSource.FilmDrop:
					{
						return (DPS35mmFilmLength)Enum.Parse(typeof(DPS35mmFilmLength),
							Cfg.GetString(pathFilmDropOrderSettings + key35mmFilmLength, valueDefault));
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the default 35mm film length setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			return DPS35mmFilmLength.FilmLengthNone;
		}


		//----------------------------------------------------------------------------
		public static void Set35mmFilmLength(InputSource inputsource, DPS35mmFilmLength newval)
		{
			try
			{
				switch (inputsource)
				{
					case InputSource.FilmDrop:
					{
						Cfg.SetString(pathFilmDropOrderSettings + key35mmFilmLength,
							valueCurrent,
							Enum.GetName(typeof(DPS35mmFilmLength), newval));
						break;
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while setting the 35mm film length setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}
		}


		//----------------------------------------------------------------------------
		public static DPSAPSFilmLength GetAPSFilmLength(InputSource inputsource)
		{
			// FilmDrop only. The stored name is parsed into DPSAPSFilmLength, with FilmLengthNone
			// as the fallback.
			try
			{
				switch (inputsource)
				{
					case InputSource.FilmDrop:
					{
						return (DPSAPSFilmLength)Enum.Parse(typeof(DPSAPSFilmLength),
							Cfg.GetString(pathFilmDropOrderSettings + keyAPSFilmLength, valueCurrent));
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the APS film length setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			return DPSAPSFilmLength.FilmLengthNone;
		}


		//----------------------------------------------------------------------------
		public static DPSAPSFilmLength GetDefaultAPSFilmLength(InputSource inputsource)
		{
			try
			{
				switch (inputsource)
				{
					case InputSource.FilmDrop:
					{
						return (DPSAPSFilmLength)Enum.Parse(typeof(DPSAPSFilmLength),
							Cfg.GetString(pathFilmDropOrderSettings + keyAPSFilmLength, valueDefault));
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the default APS film length setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			return DPSAPSFilmLength.FilmLengthNone;
		}


		//----------------------------------------------------------------------------
		public static void SetAPSFilmLength(InputSource inputsource, DPSAPSFilmLength newval)
		{
			try
			{
				switch (inputsource)
				{
					case InputSource.FilmDrop:
					{
						Cfg.SetString(pathFilmDropOrderSettings + keyAPSFilmLength,
							valueCurrent,
							Enum.GetName(typeof(DPSAPSFilmLength), newval));
						break;
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while setting the APS film length setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}
		}


		//----------------------------------------------------------------------------
		public static DPSProcessingPackage GetProcessingPackage(InputSource inputsource)
		{
			// FilmDrop only. The stored name is parsed into DPSProcessingPackage, with
			// ProcessingNone as the fallback.
			try
			{
				switch (inputsource)
				{
					case InputSource.FilmDrop:
					{
						return (DPSProcessingPackage)Enum.Parse(typeof(DPSProcessingPackage),
							Cfg.GetString(pathFilmDropOrderSettings + keyProcessingPackage, valueCurrent));
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the processing package setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			return DPSProcessingPackage.ProcessingNone;
		}


		//----------------------------------------------------------------------------
		public static DPSProcessingPackage GetDefaultProcessingPackage(InputSource inputsource)
		{
			try
			{
				switch (inputsource)
				{
					case InputSource.FilmDrop:
					{
						return (DPSProcessingPackage)Enum.Parse(typeof(DPSProcessingPackage),
							Cfg.GetString(pathFilmDropOrderSettings + keyProcessingPackage, valueDefault));
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the default processing package setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			return DPSProcessingPackage.ProcessingNone;
		}


		//----------------------------------------------------------------------------
		public static void SetProcessingPackage(InputSource inputsource, DPSProcessingPackage newval)
		{
			try
			{
				switch (inputsource)
				{
					case InputSource.FilmDrop:
					{
						Cfg.SetString(pathFilmDropOrderSettings + keyProcessingPackage,
							valueCurrent,
							Enum.GetName(typeof(DPSProcessingPackage), newval));
						break;
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while setting the processing package setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}
		}


		//----------------------------------------------------------------------------
		public static DPSImageSelection GetImageSelection(InputSource inputsource)
		{
			// Only WorkflowSource and Archive have cases. WorkflowSource reads the Digital prefix,
			// which Filter and DataCD share in other methods, but here Filter and DataCD get
			// DPSImageSelection.ImageSelectNone without a read.
			try
			{
				switch (inputsource)
				{
					case InputSource.WorkflowSource:
					{
						return (DPSImageSelection)Enum.Parse(typeof(DPSImageSelection),
							Cfg.GetString(pathDigitalOrderSettings + keyImageSelection, valueCurrent));
					}
					case InputSource.Archive:
					{
						return (DPSImageSelection)Enum.Parse(typeof(DPSImageSelection),
							Cfg.GetString(pathArchiveOrderSettings + keyImageSelection, valueCurrent));
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the image selection setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			return DPSImageSelection.ImageSelectNone;
		}


		//----------------------------------------------------------------------------
		public static DPSImageSelection GetDefaultImageSelection(InputSource inputsource)
		{
			try
			{
				switch (inputsource)
				{
					case InputSource.WorkflowSource:
					{
						return (DPSImageSelection)Enum.Parse(typeof(DPSImageSelection),
							Cfg.GetString(pathDigitalOrderSettings + keyImageSelection, valueDefault));
					}
					case InputSource.Archive:
					{
						return (DPSImageSelection)Enum.Parse(typeof(DPSImageSelection),
							Cfg.GetString(pathArchiveOrderSettings + keyImageSelection, valueDefault));
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the default image selection setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			return DPSImageSelection.ImageSelectNone;
		}


		//----------------------------------------------------------------------------
		public static void SetImageSelection(InputSource inputsource, DPSImageSelection newval)
		{
			// A write for WorkflowSource lands in the Digital entry. A call for Filter or DataCD
			// writes nothing, even though those sources share that prefix in other setters.
			try
			{
				switch (inputsource)
				{
					case InputSource.WorkflowSource:
					{
                        Cfg.SetString(pathDigitalOrderSettings + keyImageSelection,
                               valueCurrent,
                               Enum.GetName(typeof(DPSImageSelection), newval));
						break;
					}
					case InputSource.Archive:
					{
                        Cfg.SetString(pathArchiveOrderSettings + keyImageSelection,
                               valueCurrent,
                               Enum.GetName(typeof(DPSImageSelection), newval));
						break;
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while setting the image selection setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}
		}


		//----------------------------------------------------------------------------
		public static MediaSurface GetPrintFinish(InputSource inputsource)
		{
			// Print finish is one shared setting: every listed source reads
			// OrderSettings\Archive\PrintFinish, so changing it for FilmScan changes it for every
			// other listed source. GetString gets a third argument here, the text of
			// MediaSurface.Glossy, and the result is parsed back into MediaSurface. Project is not
			// listed, so it always gets Glossy.
			try
			{
				switch (inputsource)
				{
					case InputSource.WorkflowSource:
					case InputSource.Filter:
					case InputSource.FilmScan:
					case InputSource.Archive:
					case InputSource.BatchScan:
					case InputSource.DataCD:
					case InputSource.FilmDrop:
					{
						return (MediaSurface)Enum.Parse(typeof(MediaSurface),
							Cfg.GetString(pathArchiveOrderSettings + keyPrintFinish, valueCurrent,
							MediaSurface.Glossy.ToString()));
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the print finish setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			// Fallback for Project, any other unlisted source, and text that Enum.Parse rejects.
			return MediaSurface.Glossy;
		}


		//----------------------------------------------------------------------------
		public static void SetPrintFinish(InputSource inputsource, MediaSurface newval)
		{
			try
			{
				switch (inputsource)
				{
					case InputSource.WorkflowSource:
					case InputSource.Filter:
					case InputSource.FilmScan:
					case InputSource.Archive:
					case InputSource.BatchScan:
					case InputSource.DataCD:
					case InputSource.FilmDrop:
					{
						// Uses ToString rather than Enum.GetName. For a defined member both give
						// the member name; for a value with no member, ToString writes the number,
						// which Enum.Parse in GetPrintFinish also accepts.
						Cfg.SetString(pathArchiveOrderSettings + keyPrintFinish,
							valueCurrent,
							newval.ToString());
						break;
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while setting the print finish setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}
		}


		//----------------------------------------------------------------------------
		public static MediaSurface GetDefaultPrintFinish(InputSource inputsource)
		{
			try
			{
				switch (inputsource)
				{
					case InputSource.WorkflowSource:
					case InputSource.Filter:
					case InputSource.FilmScan:
					case InputSource.Archive:
					case InputSource.BatchScan:
					case InputSource.DataCD:
					case InputSource.FilmDrop:
					{
						// Reads the Default entry of the same shared Archive key, again with the
						// Glossy text as the third argument.
						return (MediaSurface)Enum.Parse(typeof(MediaSurface),
							Cfg.GetString(pathArchiveOrderSettings + keyPrintFinish, valueDefault,
							MediaSurface.Glossy.ToString()));
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the default print finish setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			return MediaSurface.Glossy;
		}


		//----------------------------------------------------------------------------
		public static void SetDefaultPrintFinish(InputSource inputsource, MediaSurface newval)
		{
			try
			{
				switch (inputsource)
				{
					case InputSource.WorkflowSource:
					case InputSource.Filter:
					case InputSource.FilmScan:
					case InputSource.Archive:
					case InputSource.BatchScan:
					case InputSource.DataCD:
					case InputSource.FilmDrop:
					{
						// Writes the Default entry of the shared Archive key; RestoreDefaults
						// later copies it to CurrentValue.
						Cfg.SetString(pathArchiveOrderSettings + keyPrintFinish,
							valueDefault,
							newval.ToString());
						break;
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while setting the default print finish setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}
		}


		//----------------------------------------------------------------------------
		public static string GetOrderPriority(InputSource inputsource)
		{
			// Priority is stored and returned as plain text with no parsing, so any string written
			// by SetOrderPriority comes back unchanged. PriorityASAP is both the third argument to
			// GetString and the fallback.
			try
			{
				switch (inputsource)
				{
					case InputSource.Filter:
					case InputSource.WorkflowSource:
					case InputSource.DataCD:
					{
                        return Cfg.GetString(pathDigitalOrderSettings + keyOrderPriority, valueCurrent, "PriorityASAP");
					}
					case InputSource.FilmScan:
					{
                        return Cfg.GetString(pathFilmOrderSettings + keyOrderPriority, valueCurrent, "PriorityASAP");
					}
					case InputSource.Archive:
					{
                        return Cfg.GetString(pathArchiveOrderSettings + keyOrderPriority, valueCurrent, "PriorityASAP");
					}
					case InputSource.BatchScan:
					{
                        return Cfg.GetString(pathBatchScanOrderSettings + keyOrderPriority, valueCurrent, "PriorityASAP");
					}
					case InputSource.FilmDrop:
					{
						return Cfg.GetString(pathFilmDropOrderSettings + keyOrderPriority, valueCurrent, "PriorityASAP");
					}
					case InputSource.Project:
					{
						return Cfg.GetString(pathProjectOrderSettings + keyOrderPriority, valueCurrent, "PriorityASAP");
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the priority setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}

			return "PriorityASAP";
		}


		//----------------------------------------------------------------------------
		public static void SetOrderPriority(InputSource inputsource, string newval)
		{
			// Writes newval as given, with no check against any list of priorities, so a caller's
			// typo is stored and returned as is.
			try
			{
				switch (inputsource)
				{
					case InputSource.Filter:
					case InputSource.WorkflowSource:
					case InputSource.DataCD:
					{
						Cfg.SetString(pathDigitalOrderSettings + keyOrderPriority,
							valueCurrent,
							newval);
						break;
					}
					case InputSource.FilmScan:
					{
						Cfg.SetString(pathFilmOrderSettings + keyOrderPriority,
							valueCurrent,
							newval);
						break;
					}
					case InputSource.Archive:
					{
						Cfg.SetString(pathArchiveOrderSettings + keyOrderPriority,
							valueCurrent,
							newval);
						break;
					}
					case InputSource.BatchScan:
					{
						Cfg.SetString(pathBatchScanOrderSettings + keyOrderPriority,
							valueCurrent,
							newval);
						break;
					}
					case InputSource.FilmDrop:
					{
						Cfg.SetString(pathFilmDropOrderSettings + keyOrderPriority,
							valueCurrent,
							newval);
						break;
					}
					case InputSource.Project:
					{
						Cfg.SetString(pathProjectOrderSettings + keyOrderPriority,
							valueCurrent,
							newval);
						break;
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while setting the priority setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}
		}


		//----------------------------------------------------------------------------
		public static string GetDefaultOrderPriority(InputSource inputsource)
		{
			// Reads the Default entry for all six source groups. RestoreDefaults does not call it,
			// so the current priority is never reset from here.
			try
			{
				switch (inputsource)
				{
					case InputSource.Filter:
					case InputSource.WorkflowSource:
					case InputSource.DataCD:
					{
                        return Cfg.GetString(pathDigitalOrderSettings + keyOrderPriority, valueDefault, "PriorityASAP");
					}
					case InputSource.FilmScan:
					{
                        return Cfg.GetString(pathFilmOrderSettings + keyOrderPriority, valueDefault, "PriorityASAP");
					}
					case InputSource.Archive:
					{
                        return Cfg.GetString(pathArchiveOrderSettings + keyOrderPriority, valueDefault, "PriorityASAP");
					}
					case InputSource.BatchScan:
					{
                        return Cfg.GetString(pathBatchScanOrderSettings + keyOrderPriority, valueDefault, "PriorityASAP");
					}
					case InputSource.FilmDrop:
					{
						return Cfg.GetString(pathFilmDropOrderSettings + keyOrderPriority, valueDefault, "PriorityASAP");
					}
					case InputSource.Project:
					{
						return Cfg.GetString(pathProjectOrderSettings + keyOrderPriority, valueDefault, "PriorityASAP");
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while getting the default priority setting for the input source {0}. {1}",
					inputsource.ToString(), ex.ToString());
			}


			return "PriorityASAP";
		}


		//----------------------------------------------------------------------------
		public void RestoreDefaults()
		{
			// For each setting and source, reads the Default entry through the GetDefault method
			// and writes it back as CurrentValue through the matching Set method. Each of those
			// methods catches and logs its own exceptions, so one failing setting does not stop
			// the rest. Order priority and the auto-index flag are not reset here.
			try
			{
				// Filter and DataCD are not passed separately; WorkflowSource already covers the
				// shared Digital entry.
				SetPreview(InputSource.WorkflowSource, GetDefaultPreview(InputSource.WorkflowSource));
				SetPreview(InputSource.FilmScan, GetDefaultPreview(InputSource.FilmScan));
				SetPreview(InputSource.Archive, GetDefaultPreview(InputSource.Archive));
				SetPreview(InputSource.BatchScan, GetDefaultPreview(InputSource.BatchScan));
				// GetDefaultPreview returns true for FilmDrop and SetPreview has no FilmDrop case,
				// so this call writes nothing.
				SetPreview(InputSource.FilmDrop, GetDefaultPreview(InputSource.FilmDrop));
				SetPreview(InputSource.Project, GetDefaultPreview(InputSource.Project));

				// Front print is reset for five sources, and Project's current front-print entry
				// keeps its value.
				SetFrontPrint(InputSource.WorkflowSource, GetDefaultFrontPrint(InputSource.WorkflowSource));
				SetFrontPrint(InputSource.FilmScan, GetDefaultFrontPrint(InputSource.FilmScan));
				SetFrontPrint(InputSource.Archive, GetDefaultFrontPrint(InputSource.Archive));
				SetFrontPrint(InputSource.BatchScan, GetDefaultFrontPrint(InputSource.BatchScan));
				SetFrontPrint(InputSource.FilmDrop, GetDefaultFrontPrint(InputSource.FilmDrop));

				// All five calls read and write the same shared Archive print-finish entry, so
				// after the first call the rest repeat the same value.
				SetPrintFinish(InputSource.WorkflowSource, GetDefaultPrintFinish(InputSource.WorkflowSource));
				SetPrintFinish(InputSource.FilmScan, GetDefaultPrintFinish(InputSource.FilmScan));
				SetPrintFinish(InputSource.Archive, GetDefaultPrintFinish(InputSource.Archive));
				SetPrintFinish(InputSource.BatchScan, GetDefaultPrintFinish(InputSource.BatchScan));
				SetPrintFinish(InputSource.FilmDrop, GetDefaultPrintFinish(InputSource.FilmDrop));

				// Red eye has no Project case in its methods, so Project is not listed.
				SetRedEye(InputSource.WorkflowSource, GetDefaultRedEye(InputSource.WorkflowSource));
				SetRedEye(InputSource.FilmScan, GetDefaultRedEye(InputSource.FilmScan));
				SetRedEye(InputSource.Archive, GetDefaultRedEye(InputSource.Archive));
				SetRedEye(InputSource.BatchScan, GetDefaultRedEye(InputSource.BatchScan));
				SetRedEye(InputSource.FilmDrop, GetDefaultRedEye(InputSource.FilmDrop));

				// KPT is reset for FilmScan, WorkflowSource, BatchScan, FilmDrop and Project but
				// not Archive, so Archive's current KPT keeps its value. For Project,
				// GetDefaultKPT has no case and returns ImageProcessing.KPT, and that is what gets
				// written.
				SetKPT(InputSource.FilmScan, GetDefaultKPT(InputSource.FilmScan));
				SetKPT(InputSource.WorkflowSource, GetDefaultKPT(InputSource.WorkflowSource));
				SetKPT(InputSource.BatchScan, GetDefaultKPT(InputSource.BatchScan));
				SetKPT(InputSource.FilmDrop, GetDefaultKPT(InputSource.FilmDrop));
				SetKPT(InputSource.Project, GetDefaultKPT(InputSource.Project));

				// Digital ICE, resolution, scanner type, order type and roll type are reset only
				// for the sources their methods handle.
				SetDigitalICE(InputSource.FilmScan, GetDefaultDigitalICE(InputSource.FilmScan));
				SetDigitalICE(InputSource.FilmDrop, GetDefaultDigitalICE(InputSource.FilmDrop));

				SetScanResolution(InputSource.FilmScan, GetDefaultScanResolution(InputSource.FilmScan));
				SetScanResolution(InputSource.FilmDrop, GetDefaultScanResolution(InputSource.FilmDrop));
				SetScanResolution(InputSource.BatchScan, GetDefaultScanResolution(InputSource.BatchScan));

				SetPrintScannerType(InputSource.BatchScan, GetDefaultPrintScannerType(InputSource.BatchScan));

				SetOrderType(InputSource.FilmScan, GetDefaultOrderType(InputSource.FilmScan));
				SetOrderType(InputSource.FilmDrop, GetDefaultOrderType(InputSource.FilmDrop));

				SetRollType(InputSource.FilmScan, GetDefaultRollType(InputSource.FilmScan));

				// The WorkflowSource reset lands in the Digital entry, so Filter and DataCD see
				// the restored value through it.
				SetImageSelection(InputSource.WorkflowSource, GetDefaultImageSelection(InputSource.WorkflowSource));
				SetImageSelection(InputSource.Archive, GetDefaultImageSelection(InputSource.Archive));

				// Black-and-white flags are reset for the two film sources that store them.
				SetBWFilm(InputSource.FilmScan, GetDefaultBWFilm(InputSource.FilmScan));
				SetBWFilm(InputSource.FilmDrop, GetDefaultBWFilm(InputSource.FilmDrop));

				// The four FilmDrop-only settings. If a stored default does not parse, each
				// GetDefault method falls back to its None member, and that None value is then
				// written as current.
				SetFilmType(InputSource.FilmDrop, GetDefaultFilmType(InputSource.FilmDrop));
				Set35mmFilmLength(InputSource.FilmDrop, GetDefault35mmFilmLength(InputSource.FilmDrop));
				SetAPSFilmLength(InputSource.FilmDrop, GetDefaultAPSFilmLength(InputSource.FilmDrop));
				SetProcessingPackage(InputSource.FilmDrop, GetDefaultProcessingPackage(InputSource.FilmDrop));

			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred restoring default order settings. {0}", ex.ToString());
			}
		}
		//----------------------------------------------------------------------------
	}
}
