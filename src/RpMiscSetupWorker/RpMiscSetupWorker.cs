/*
 * A COM-registered workflow worker that the host drives through DoTask with an order id and a task
 * name, and that prepares the order's business objects before later steps run. Each setup step
 * reads its own switches from the Cfg store, loads the order through the shared BO factory,
 * changes flags, numbers, media surfaces, priority or text lines, and writes the rows back.
 * InitComponent must run first: it loads the service-level-to-priority table and the DPrint
 * product list, which stay cached for the life of the component. The media-surface settings are
 * instead reloaded for every order, and the callback set through WorkerWrapperCallback is used to
 * ask for a recipe refresh and to report completion on QuitTask. Every step except
 * setup_LabMiscSetup catches and logs its own exceptions, so one failing step does not stop the
 * steps after it.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
 
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.PermanentServices;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.Media;
 
namespace RpMiscSetupWorker
{
	/// <summary>
	/// Exposed to COM under a fixed GUID with no generated class interface, so clients reach it
	/// only through IWorkerComponent.
	/// </summary>
	[GuidAttribute("72731DC9-C9F4-4d88-A33A-4E3A7896C87E")]
	[ClassInterfaceAttribute( ClassInterfaceType.None )]
	public class RpMiscSetupWorker : RpWorkerWrapper.IWorkerComponent
	{
		/// <summary>
		/// Stays null until WorkerWrapperCallback is given a value that implements IWorkerCB3;
		/// setup_PosterMediaSurface, setup_KPKPreview and QuitTask all call through it.
		/// </summary>
		private RpWorkerWrapper.IWorkerCB3		_CallbackPtr;
        /// <summary>
        /// Static, so one lazily built factory is shared by every instance in the process; reach it
        /// through MyBOFactory, never directly.
        /// </summary>
        static private IBOFactory				_boFactory;
        /// <summary>
        /// Static and created lazily by MyLogger, so the constructor can log before any other
        /// member exists.
        /// </summary>
        static private LoggingHelper            _EventLogger;
        private EPXCONFIGLib.EpxConfig          _config;
        /// <summary>
        /// Maps a boxed int service level to a boxed int priority; built by
        /// LoadOrderPriorityServiceLevelList during InitComponent and read only by
        /// SetOrderPriorityFromServiceLevel.
        /// </summary>
        private Hashtable                       _orderPriorityServiceLevelTable;
       
        /// <summary>
        /// Decides whether a product with no media surface gets the default one;
        /// LoadMediaSurfaceConfigData overwrites it from MatchOnNullSurface on every
        /// setup_MediaSurface call.
        /// </summary>
        private bool                            _surfaceMatchOnNullSurface = true;
        /// <summary>
        /// Destination names taken from MatchOnDestinations; when null or empty, setup_MediaSurface
        /// treats every destination as a match.
        /// </summary>
        private ArrayList                       _surfaceMatchOnDestinationsList; 
        /// <summary>
        /// Parsed MediaSurface values from MatchOnSurfaces; a product whose current surface is in
        /// this list has it replaced.
        /// </summary>
        private ArrayList                       _surfaceMatchOnSurfacesList;
        /// <summary>
        /// Destination name to MediaSurface; filled only when a destination list is configured, and
        /// consulted before falling back to _surfaceDefault.
        /// </summary>
        private Hashtable                       _surfaceDefaultsByDestination;
        /// <summary>
        /// Fallback surface from MediaSurfaceDefault, used when no per-destination entry exists.
        /// </summary>
        private MediaSurface                    _surfaceDefault;

		/// <summary>
		/// Ordered product identifiers that get a capture-date text line; left null when
		/// LoadDPrintData fails, which makes setup_DPrintText return early.
		/// </summary>
		private List< string >					_dPrintProdList;

        /// <summary>
        /// originatingclient value for which SetOrderPriorityFromServiceLevel logs and leaves the
        /// priority as it is.
        /// </summary>
        private const string APEX_MAKEOVER = "APEXMakeover";

        /// <summary>
        /// Only logs; configuration and cached tables are loaded later in InitComponent.
        /// </summary>
        public RpMiscSetupWorker()
		{
            MyLogger.LogDebug("Constructor");
		}
        /// <summary>
        /// Creates the logger on first use and hands back the same instance afterwards.
        /// </summary>
        static private LoggingHelper MyLogger 
        {
            get 
            {
                if(_EventLogger == null)
                {
                    _EventLogger = new LoggingHelper("RpMiscSetupWorker");
                } 
                return _EventLogger; 
            }
        }

        /// <summary>
        /// Builds the BOFactory on first use; every order, frame and collection lookup in this
        /// class goes through it.
        /// </summary>
        static private IBOFactory MyBOFactory 
        {
			get	
			{ 
				if(_boFactory == null)
				{
					_boFactory = new BOFactory();
				} 
				return _boFactory; 
			}
        }

		#region Epx HOP MGR

        /// <summary>
        /// Asks PermanentServices for the "EpxHOPMgr" service first and builds a new
        /// EpxHopErrorHandler only when that gives null. The fallback sits in the finally block, so
        /// it also runs if GetService throws, but that exception still leaves the method
        /// afterwards.
        /// </summary>
        private EPXHOPMANAGERLib.IEpxHopErrorHandler GetEpxHopMgr()
        {
            EPXHOPMANAGERLib.IEpxHopErrorHandler epxHOPMGR = null;
            try
            {
                // The service object must implement IEpxHopErrorHandler; setup_D4000SatinPrints
                // then casts the returned object to the printer-info and LP-info interfaces.
                epxHOPMGR = (EPXHOPMANAGERLib.IEpxHopErrorHandler)PermanentServices.GetService("EpxHOPMgr");
            }
            finally
            {
                if (epxHOPMGR == null)
                {
                    MyLogger.LogWarn("Could not get EpxHOPMgr from PermanentServices, trying to instantiate EpxHopErrorHandlerClass ...");
                    epxHOPMGR = new EPXHOPMANAGERLib.EpxHopErrorHandler();
                    if (epxHOPMGR == null)
                    {
                        MyLogger.LogErr("Error could not instantiate EpxHopErrorHandlerClass");
                    }
                }
            }
            return epxHOPMGR;
        }

        #endregion Epx HOP MGR

        #region Config Getters

        /// <summary>
        /// A convenience function for the OrderNumber step to determine, based on configuration,
        /// whether SlotNumber should be used as a prefix for the OrderNumber.
        /// Note that MyBOFactory.SlotNumber cannot be used because the IBOFactory
        /// is local and may not have the same SlotNumber as a different BOFactory.
        /// </summary>
        /// <param name="slot">slot that needs to be examined</param>
        /// <returns>true if slotNumber should be put into orderNumber</returns>
        static private bool UseSlotAsPrefix(uint slot)
        {
            bool result = false;
            try
            {
                // All four switches default to true, so with nothing configured every slot gets a
                // prefix.
                bool useHostSlot = Cfg.GetBool("MiscSetupWorker\\OrderNumber\\UsePrefix", "HostSlot", true);
                bool useDpsSlot = Cfg.GetBool("MiscSetupWorker\\OrderNumber\\UsePrefix", "DPSSlot", true);
                bool useSatellite = Cfg.GetBool("MiscSetupWorker\\OrderNumber\\UsePrefix", "Satellite", true);
                bool useSlotZero = Cfg.GetBool("MiscSetupWorker\\OrderNumber\\UsePrefix", "SlotZero", true);

                // The four tests are ORed, and the Satellite and SlotZero tests together cover
                // every slot number. Example: slot 3, neither host nor DPS slot, gives true if
                // Satellite is true; slot 0 gives true if SlotZero is true or, when 0 is also the
                // host or DPS slot, if that slot's switch is true. A false result needs every
                // matching switch to be false.
                if ( ( MultiheadHelper.HostSlot == slot   && useHostSlot ) ||
                     ( MultiheadHelper.DPSSlot == slot    && useDpsSlot  ) ||
                     ( slot != 0 && useSatellite    ) ||
                     ( slot == 0 && useSlotZero )    )
                {
                    result = true;
                }
            }
            catch (Exception e)
            {
                // On any exception the result stays false, so the order number is built without a
                // slot prefix.
                MyLogger.LogErr("EXCEPTION caught in MiscSetupWorker.UseSlotAsPrefix: {0}", e.ToString());
            }
            return result;
        }

        //*******************************************************************************************
        // Get the media surface configured for a destination.
        // By default, use the media surface passed in (as defined in MediaSurfaceDefault)
        //*******************************************************************************************
        private MediaSurface GetDefaultSurfaceByDestination(string dest, MediaSurface defaultIfNotFoud)
        {
            MediaSurface result = defaultIfNotFoud;
            try
            {
                // An exact key match in the Hashtable; a missing table, an empty table, an unknown
                // destination or any exception all give back the caller's fallback.
                if (_surfaceDefaultsByDestination != null && _surfaceDefaultsByDestination.Count > 0)
                {
                    if (_surfaceDefaultsByDestination.Contains(dest))
                    {
                        result = (MediaSurface)_surfaceDefaultsByDestination[dest];
                    }
                }
            }
            catch (Exception)
            {
            }
            return result;
        }

        private MediaSurface MediaSurfaceDefault
        {
            get
            {
                // Starts from default(MediaSurface), which is returned whenever the reference is
                // missing, malformed or names an unknown enum member.
                MediaSurface mediaSurface = default(MediaSurface);
                try
                {
                    string refByConfigKey = Cfg.GetString("MiscSetupWorker\\MediaSurface", "MediaSurfaceDefaultValueName", null);
                    if (refByConfigKey != null && refByConfigKey.Length > 0)
                    {
                        // The setting holds a path to another setting, split at its last
                        // backslash. Example: "A\B\C" gives key "A\B" and value name "C", and the
                        // surface name is then read from there.
                        int keyValueDelimiter = refByConfigKey.LastIndexOf("\\");
                        // Requires a backslash that is not the last character; "A\" fails here,
                        // while "\C" passes with an empty key part.
                        if (keyValueDelimiter >= 0 && keyValueDelimiter < refByConfigKey.Length - 1)
                        {
                            string mediaSurfaceDefaultKey = refByConfigKey.Substring(0, keyValueDelimiter);
                            string mediaSurfaceDefaultValue = refByConfigKey.Substring(keyValueDelimiter + 1);
                            // convert string to enum value
                            mediaSurface = (MediaSurface)Enum.Parse(typeof(MediaSurface), Cfg.GetString(mediaSurfaceDefaultKey, mediaSurfaceDefaultValue));
                            MyLogger.LogInfo("MediaSurfaceDefault read from key \"{0}\\{1}\" is {2}", mediaSurfaceDefaultKey, mediaSurfaceDefaultValue, mediaSurface);
                        }
                        else
                        {
                            MyLogger.LogWarn("Could not parse value of MiscSetupWorker\\MediaSurface\\MediaSurfaceDefaultValueName, \"{0}\", into a key-part and a value-part", refByConfigKey);
                        }
                    }
                    else
                    {
                        MyLogger.LogWarn("Config value MiscSetupWorker\\MediaSurface\\MediaSurfaceDefaultValueName is not set");
                    }
                }
                catch (Exception e)
                {
                    MyLogger.LogWarn("EXCEPTION caught in MiscSetupWorker.MediaSurfaceDefault: {0}", e.ToString());
                }
                return mediaSurface;
            }
        }

		/// <summary>
		/// Evaluated again on every access, so a configuration change applies to the next order
		/// without a restart.
		/// </summary>
		private bool FrontPrintDefault
		{
			get 
			{ 
				// Names a referenced boolean; see GetReferencedConfigValue for how the path is
				// resolved.
				return GetReferencedConfigValue("MiscSetupWorker\\FrontPrinting", "FrontPrintDefaultValueName");
			}
		}

		private bool BackPrintDefault
		{
			get 
			{ 
				// Same resolution as FrontPrintDefault, against the BackPrinting key.
				return GetReferencedConfigValue("MiscSetupWorker\\BackPrinting", "BackPrintDefaultValueName");
			}
		}
        #endregion Config Getters


        #region Setup Methods
        /// <summary>
        /// Reads a setting whose text names another setting as "key\value", then reads that target
        /// as a bool with default false. Front print, back print, pickup and DPrint all use it, and
        /// a missing reference, a malformed path or an exception all give false.
        /// </summary>
        private bool GetReferencedConfigValue(string myKey, string myValue)
        {
            bool configValue = false;
            try
            {
                string refByConfigKey = Cfg.GetString(myKey, myValue, null);
                if (refByConfigKey != null && refByConfigKey.Length > 0)
                {
                    // get the printDefault from refByConfigKey -- separate it into destinationKey/destinationValue
                    int keyValueDelimiter = refByConfigKey.LastIndexOf("\\");
                    if (keyValueDelimiter >= 0 && keyValueDelimiter < refByConfigKey.Length - 1)
                    {
                        string keyName = refByConfigKey.Substring(0, keyValueDelimiter);
                        string valueName = refByConfigKey.Substring(keyValueDelimiter + 1);
                        configValue = Cfg.GetBool(keyName, valueName, false);
                        MyLogger.LogInfo("GetReferencedConfigValue read from key \"{0}\\{1}\" is {2}", keyName, valueName, configValue);
                    }
                    else
                    {
                        MyLogger.LogWarn("Could not parse value, \"{0}\", into a key-part and a value-part -- front printing default will be false", refByConfigKey);
                    }
                }
                else
                {
                    MyLogger.LogWarn("Config value is not set -- front printing default will be false");
                }
            }
            catch (Exception e)
            {
                MyLogger.LogWarn("EXCEPTION caught in MiscSetupWorker.GetReferencedConfigValue: {0}", e.ToString());
            }

            return configValue;
        }

        /// <summary>
        /// String version of GetReferencedConfigValue. When the reference itself is missing or
        /// malformed the result is the empty string, not myDefault; myDefault applies only when the
        /// referenced target value is absent.
        /// </summary>
        static private string GetRefStringConfigValue(string myKey, string myValue, string myDefault)
        {
            string configValue = "";
            try
            {
                string refByConfigKey = Cfg.GetString(myKey, myValue, null);
                if (refByConfigKey != null && refByConfigKey.Length > 0)
                {
                    // get the printDefault from refByConfigKey -- separate it into destinationKey/destinationValue
                    int keyValueDelimiter = refByConfigKey.LastIndexOf("\\");
                    if (keyValueDelimiter >= 0 && keyValueDelimiter < refByConfigKey.Length - 1)
                    {
                        string keyName = refByConfigKey.Substring(0, keyValueDelimiter);
                        string valueName = refByConfigKey.Substring(keyValueDelimiter + 1);
                        // With a non-null default the target is read with that default. With a
                        // null default it is read only if ValueExists confirms it, so an absent
                        // target leaves "". LoadMediaSurfaceConfigData depends on that "" to fall
                        // back to a plain value.
                        if( myDefault != null)
                        {
                            configValue = Cfg.GetString(keyName, valueName, myDefault);
                        }
                        else if (Cfg.ValueExists(keyName, valueName))
                        {
                            configValue = Cfg.GetString(keyName, valueName);
                        }
                    }
                    else
                    {
                        MyLogger.LogWarn("Could not parse value, \"{0}\", into a key-part and a value-part -- default to [{1}]",
                            refByConfigKey, configValue);
                    }
                }
                else
                {
                    MyLogger.LogWarn("Config value is not set -- default to [{0}]", configValue);
                }
            }
            catch (Exception e)
            {
                MyLogger.LogWarn("EXCEPTION caught in MiscSetupWorker.GetRefStringConfigValue: {0}", e.ToString());
            }

            return configValue;
        }
        #endregion

        /// <summary>
        /// Fills a null ordernumber with AbbreviateOrderId's result, or trims one that is already
        /// set; the order is written only when the value actually changes.
        /// </summary>
        private void setup_OrderNumber(int nOrderID)
        {
            IRow BOOrder = null;
            try
            {
                bool enabled = Cfg.GetBool("MiscSetupWorker\\OrderNumber", "Enabled", false);
                if (enabled == true)
                {
                    MyLogger.LogInfo("Order[{0}]: setup_OrderNumber", nOrderID);
                    BOOrder = (IRow)MyBOFactory.GetBO("order", nOrderID, false);
                    if (BOOrder != null)
                    {
                        string orderNumber = (string) BOOrder["ordernumber"];
                        // Only a null column counts as unset; an empty string goes to the trim
                        // branch, stays empty and is logged as already set.
                        if( orderNumber == null )
                        {
                            // OrderNumber is empty, make an abbreviation if needed
                            orderNumber = AbbreviateOrderId(nOrderID.ToString()).Trim();
                            MyLogger.LogInfo("Order[{0}]: ordernumber null. Setting to [{1}]",
                                nOrderID.ToString(), orderNumber );
                            BOOrder["ordernumber"] = orderNumber;
                            BOOrder.Update(false);
                        }
                        else
                        {
                            // OrderNumber is still not empty.  Make sure it's trimmed
                            string trimOrderNumber = orderNumber.Trim();
                            if (!trimOrderNumber.Equals(orderNumber))
                            {
                                MyLogger.LogInfo("Order[{0}]: ordernumber already set but trimmed to [{1}]",
                                    nOrderID.ToString(), trimOrderNumber);
                                BOOrder["ordernumber"] = trimOrderNumber;
                                BOOrder.Update(false);
                            }
                            else
                            {
                                MyLogger.LogInfo("Order[{0}]: ordernumber already set to [{1}]",
                                    nOrderID.ToString(), orderNumber);
                            }
                        }
                    }
                }
                else
                {
                    MyLogger.LogInfo("Order[{0}]: setup_OrderNumber - DISABLED", nOrderID);
                }
            }
            catch (Exception e)
            {
                MyLogger.LogErr("Exception caught in function setup_OrderNumber: " + e.ToString());
            }
            // Disposal runs after the try/catch, so the order object is released on success and on
            // failure, and a failure while disposing is ignored.
            if (BOOrder != null)
            {
                try
                {
                    ((IBusinessObj)BOOrder).Dispose();
                    BOOrder = null;
                }
                catch
                {
                }
            }
        }

		/// <summary>
		/// Fills in the front-print and system-generated-annotation flag pairs, each only when its
		/// switch is on and neither bit of that pair is already set, so choices made earlier for
		/// the order are kept. Both pairs take their value from the same FrontPrintDefault.
		/// </summary>
		private void setup_FrontPrint( int nOrderID )
		{
			IRow BOOrder = null;
			try
			{
				bool enabled = Cfg.GetBool("MiscSetupWorker\\FrontPrinting", "Enabled", false);
                if (enabled == true)
                {
					MyLogger.LogDebug("Order[{0}]: setup_FrontPrint", nOrderID );
					BOOrder = (IRow)MyBOFactory.GetBO("order", nOrderID, false);
					if (BOOrder != null)
					{ 
						try
						{
							OrderFlags aOrderFlags = (OrderFlags)BOOrder["Flags"];
		
							// check printsides on handling of reprints (no sides specified probably means don't overide any data in the file)
							bool printDefault = FrontPrintDefault;		                    

							bool checkFlag = Cfg.GetBool("MiscSetupWorker\\FrontPrinting", "FlagDoFrontPrint", false);
							if (checkFlag == true)
							{
		
								// Example: Flags holds neither DO_FRONT_PRINT nor NO_FRONT_PRINT
								// and the default is true, so DO_FRONT_PRINT is ORed in; if
								// NO_FRONT_PRINT is already present, Flags is left unchanged.
								if ((aOrderFlags & (OrderFlags.DO_FRONT_PRINT | OrderFlags.NO_FRONT_PRINT)) == 0)
								{
									if (printDefault)
									{
										aOrderFlags |= OrderFlags.DO_FRONT_PRINT;
									}
									else
									{
										aOrderFlags |= OrderFlags.NO_FRONT_PRINT;
									}
									MyLogger.LogInfo("FrontPrinting not set. Setting \"Flags\" to {0}", aOrderFlags);
								}
							}
							else
							{
								MyLogger.LogDebug("Front Printing already set in the order - do nothing");
							}

							checkFlag = Cfg.GetBool("MiscSetupWorker\\FrontPrinting", "FlagDoSysGen", false);
							if (checkFlag == true)
							{
		
								if ((aOrderFlags & (OrderFlags.NO_SYS_GEN_ANNOTATION | OrderFlags.DO_SYS_GEN_ANNOTATION)) == 0)
								{
									if (printDefault)
									{
										aOrderFlags |= OrderFlags.DO_SYS_GEN_ANNOTATION;
									}
									else
									{
										aOrderFlags |= OrderFlags.NO_SYS_GEN_ANNOTATION;
									}
									MyLogger.LogInfo("SysGen not set. Setting \"Flags\" to {0}", aOrderFlags);
								}
							}
							else
							{
								MyLogger.LogDebug("Front Printing already set in the order - do nothing");
							}


		                    // Written back and updated even when no bit changed; a failure here
		                    // lands in the inner catch and is logged only as a warning.
		                    BOOrder["Flags"] = aOrderFlags;
							BOOrder.Update();
						}
						catch (Exception)
						{
							// Catches every exception from the flag read to the update, not only a
							// missing Flags column.
							MyLogger.LogWarn("BOOrder.Flags does not exist");
						}
					}
				}
				else
				{
					MyLogger.LogInfo("Order[{0}]: setup_FrontPrint - DISABLED", nOrderID);
				}
			}
			catch (Exception e)
			{
				MyLogger.LogErr("Exception caught in function setup_FrontPrint: " + e.ToString());
				if (BOOrder != null)
				{
					((IBusinessObj)BOOrder).Dispose();
					BOOrder = null;
				}
			}
		}

		/// <summary>
		/// Has no Enabled switch and is reached only from setup_LabMiscSetup. It sets DO_BACK_PRINT
		/// when neither back-print bit is present and does not touch the annotation flags.
		/// </summary>
		private void setup_BackPrintOnly( int nOrderID )
		{
			IRow BOOrder = null;
			try
			{
				{
					MyLogger.LogDebug("Order[{0}]: setup_BackPrintOnly", nOrderID );
					BOOrder = (IRow)MyBOFactory.GetBO("order", nOrderID, false);
					if (BOOrder != null)
					{ 
						OrderFlags aOrderFlags = (OrderFlags)BOOrder["Flags"];

						// only force to backPrintOnly if it hasn't been set by the BE
						if ((aOrderFlags & (OrderFlags.DO_BACK_PRINT | OrderFlags.NO_BACK_PRINT)) == 0)
						{
							aOrderFlags |= OrderFlags.DO_BACK_PRINT;  // Default to back printing
							MyLogger.LogInfo("BackPrinting not set. Setting \"Flags\" to {0}", aOrderFlags);
						}
						else
						{
							MyLogger.LogDebug("Back Printing already set in the order - do nothing");
						}
		                
						BOOrder["Flags"] = aOrderFlags;
						BOOrder.Update();
					}
				}
			}
			catch (Exception e)
			{
					MyLogger.LogErr("Exception caught in function setup_BackPrintAlways: " + e.ToString());
				if (BOOrder != null)
				{
					((IBusinessObj)BOOrder).Dispose();
					BOOrder = null;
				}
			}
		}


		/// <summary>
		/// Back-print counterpart of setup_FrontPrint, driven by BackPrintDefault, plus an optional
		/// pass that numbers frames lacking a sequence number.
		/// </summary>
		private void setup_BackPrint( int nOrderID )
		{
			IRow BOOrder = null;
			try
			{
				bool enabled = Cfg.GetBool("MiscSetupWorker\\BackPrinting", "Enabled", false);
				if (enabled == true)
				{
					MyLogger.LogDebug("Order[{0}]: setup_BackPrint", nOrderID );
					BOOrder = (IRow)MyBOFactory.GetBO("order", nOrderID, false);
					if (BOOrder != null)
					{ 
						try
						{
							OrderFlags aOrderFlags = (OrderFlags)BOOrder["Flags"];

							// check printsides on handling of reprints (no sides specified probably means don't override any data in the file)
							bool printDefault = BackPrintDefault;		                    

							bool checkFlag = Cfg.GetBool("MiscSetupWorker\\BackPrinting", "FlagDoBackPrint", false);
							if (checkFlag == true)
							{
		
								// only force to backPrintOnly if it hasn't been set by the BE
								if ((aOrderFlags & (OrderFlags.DO_BACK_PRINT | OrderFlags.NO_BACK_PRINT)) == 0)
								{
									if (printDefault)
									{
										aOrderFlags |= OrderFlags.DO_BACK_PRINT;  // Default to back printing
									}
									else
									{
										aOrderFlags |= OrderFlags.NO_BACK_PRINT;
									}
									MyLogger.LogInfo("BackPrinting not set. Setting \"Flags\" to {0}", aOrderFlags);
								}
								else
								{
									MyLogger.LogDebug("Back Printing already set in the order - do nothing");
								}
							}
							else
							{
								MyLogger.LogDebug("FlagDoBackPrint is DISABLED, do nothing");
							}

							checkFlag = Cfg.GetBool("MiscSetupWorker\\BackPrinting", "FlagDoSysGen", false);
							if (checkFlag == true)
							{
		
								if ((aOrderFlags & (OrderFlags.NO_SYS_GEN_ANNOTATION | OrderFlags.DO_SYS_GEN_ANNOTATION)) == 0)
								{
									if (printDefault)
									{
										aOrderFlags |= OrderFlags.DO_SYS_GEN_ANNOTATION;
									}
									else
									{
										aOrderFlags |= OrderFlags.NO_SYS_GEN_ANNOTATION;
									}
									MyLogger.LogInfo("SysGen not set. Setting \"Flags\" to {0}", aOrderFlags);
								}
								else
								{
									MyLogger.LogDebug("Front Printing already set in the order - do nothing");
								}
							}
							else
							{
								MyLogger.LogDebug("FlagDoSysGen is DISABLED, do nothing");
							}

							// The flags are stored before the frame numbering starts, so a failure
							// while numbering frames does not lose the flag update.
							BOOrder["Flags"] = aOrderFlags;
							BOOrder.Update();

							checkFlag = Cfg.GetBool("MiscSetupWorker\\BackPrinting", "FrameSeqNum", false);
							if (checkFlag == true)
							{
								// seqNum counts every frame of every source in the order GetRows
								// returns them, including frames that already have a number.
								// Example: source A has frames 1 and 2, and source B has one frame
								// with a null number, so that frame gets 3 and numChanged becomes
								// 1.
								long seqNum = 0;
								int numChanged = 0;

								IRowCollectionBase sourceColl = (IRowCollectionBase)BOOrder.GetChild("SourceCollection");
								foreach(IRow source in sourceColl.GetRows(true))
								{
									IRowCollectionBase frameColl = (IRowCollectionBase)source.GetChild("FrameCollection");
									foreach(IRow frame in frameColl.GetRows(true))
									{
										seqNum++;
										object seqNumStr = frame["sequencenumber"];

										if (seqNumStr == null)
										{
											frame["sequencenumber"] = seqNum;
											frame.Update();
											numChanged++;
										}
									}
								}
								MyLogger.LogInfo("Changed {0} Frame.SequenceNumber records", numChanged);
							}
							else
							{
								MyLogger.LogDebug("FrameSeqNum is DISABLED, do nothing");
							}
						}
						catch (Exception)
						{
							MyLogger.LogWarn("BOOrder.Flags does not exist");
						}
					}
				}
				else
				{
					MyLogger.LogInfo("Order[{0}]: setup_BackPrint - DISABLED", nOrderID);
				}
			}
			catch (Exception e)
			{
		        MyLogger.LogErr("Exception caught in function setup_FrontPrint: " + e.ToString());
				if (BOOrder != null)
				{
					((IBusinessObj)BOOrder).Dispose();
					BOOrder = null;
				}
			}
		}

		/// <summary>
		/// Reloads the media-surface settings, then rewrites the surface of each product whose
		/// fulfilleddestination passes the destination filter. A null surface is replaced when
		/// _surfaceMatchOnNullSurface is set, and a non-null surface only when it appears in the
		/// surface list.
		/// </summary>
		private void setup_MediaSurface(int nOrderID)
		{
			IRow BOOrder = null;
			try
			{
				bool enabled = Cfg.GetBool("MiscSetupWorker\\MediaSurface", "Enabled", false);
				if (enabled == true)
				{
					// get order
					MyLogger.LogDebug("Order[{0}]: setup_MediaSurface", nOrderID);
                    // Called for every order, so edits to the MediaSurface settings apply without
                    // reinitialising the component.
                    LoadMediaSurfaceConfigData();
					BOOrder = (IRow)MyBOFactory.GetBO("order", nOrderID, false);
					if (BOOrder != null)
					{ 
						// get collection of products
						IRowCollection productColl = null;
						productColl = (IRowCollection) BOOrder.GetChild("ProductCollection");
						IRow[] products = productColl.FindRows();
						int numChanged = 0;

						foreach(IRow product in products)
						{
							object fulfilledDestination = product["fulfilleddestination"];

							if (fulfilledDestination != null)
							{
								string fulfilledDestinationStr = (string) fulfilledDestination;
                                // An exact, case-sensitive match against the names as split from
                                // config, without trimming spaces.
                                if (_surfaceMatchOnDestinationsList == null || _surfaceMatchOnDestinationsList.Count <= 0 || _surfaceMatchOnDestinationsList.Contains(fulfilledDestinationStr))
								{
                                    object mediaSurface = product["mediasurface"];

                                    if (mediaSurface == null)
									{
                                        if (_surfaceMatchOnNullSurface)
                                        {
                                            product["mediasurface"] = GetDefaultSurfaceByDestination(fulfilledDestinationStr, _surfaceDefault);
                                            numChanged++;
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            // The unboxing cast needs a boxed MediaSurface; any
                                            // other value is logged and that product is left
                                            // alone.
                                            MediaSurface mediaSurfaceVal = (MediaSurface)mediaSurface;
                                            if (_surfaceMatchOnSurfacesList != null && _surfaceMatchOnSurfacesList.Contains(mediaSurfaceVal))
                                            {
                                                product["mediasurface"] = GetDefaultSurfaceByDestination(fulfilledDestinationStr, _surfaceDefault);
                                                numChanged++;
                                            }
                                        }
                                        catch 
                                        {
                                            MyLogger.LogWarn("Cant convert {0} to a MediaSurface", mediaSurface);
                                            
                                        }
                                    }
								}
							}
						}
						MyLogger.LogInfo("{0} Products media-surface changed", numChanged);
						// One Update(true) on the order after the loop; the products are not
						// updated one by one here.
						BOOrder.Update(true);
					}
				}
				else
				{
					MyLogger.LogInfo("Order[{0}]: setup_MediaSurface - DISABLED", nOrderID);
				}
			}
			catch (Exception e)
			{
		        MyLogger.LogErr("Exception caught in function setup_MediaSurface: " + e.ToString());
			}
		}


		/// <summary>
		/// Always runs for the CanvasPosterRerouter task. It maps each product's fulfilled
		/// destination to a poster media surface by substring match, and products whose
		/// servicelevel text is exactly "1" are skipped.
		/// </summary>
		private void setup_PosterMediaSurface( int nOrderID )
		{
			try
			{
				IRow			BOOrder = (IRow)MyBOFactory.GetBO("order", nOrderID, false);
				if (BOOrder != null)
				{
					// Get the current config "Enabled" value for CanvasPosterLP
					IRowCollectionBase ProdDestinationProperties = (IRowCollectionBase)MyBOFactory.GetBO("ProductDestinationPropertyCollection", true);
					string filter = "(destination = 'CanvasPosterLP' AND propertyname = 'Enabled')";
					IRow[] rows = ProdDestinationProperties.GetRows(true, /* getDetails */ filter.ToString());
					// Expects at least one matching property row and treats its value as enabled
					// only when it reads "true", ignoring case.
					bool			canvasPosterEnabled = (((string)rows[0]["PropertyValue"].ToString().ToLower() == "true") ? true : false);
					bool			updateFlow = false;

					// get collection of products
					IRowCollection productColl = null;
					productColl = (IRowCollection) BOOrder.GetChild("ProductCollection");
					IRow[] products = productColl.FindRows();

					int numPostersChanged = 0;
					int numCanvasPostersChanged = 0;
					int numFauxCanvasPostersChanged = 0;
					int numMatteFauxCanvasPostersChanged = 0;
					int numMetallicPoster = 0;
					int numAdhesivePoster = 0;

					foreach(IRow product in products)
					{
						// Skip pickup orders
						string servicelevel = product["servicelevel"] != null ? product["servicelevel"].ToString() : "";
						if( !servicelevel.Equals("1") )
						{
							string orderedproductidentifier = product["orderedproductidentifier"] != null ? product["orderedproductidentifier"].ToString() : "";
							string fulfilledproductidentifier = product["fulfilledproductidentifier"] != null ? product["fulfilledproductidentifier"].ToString() : "";
							string fulfilledDestination = product["fulfilledDestination"] != null ? product["fulfilledDestination"].ToString() : "";
							// The branch order matters because the names nest:
							// "MatteFauxCanvasPosterLP" contains "FauxCanvasPosterLP", which
							// contains "CanvasPosterLP", which contains "PosterLP". Testing the
							// longest name first sends each destination to its most specific
							// branch, and every test ignores case.
							if( fulfilledDestination.IndexOf("MatteFauxCanvasPosterLP", StringComparison.InvariantCultureIgnoreCase) >= 0 )
							{
								// MatteFauxCanvasPosterLP  -> MatteFauxCanvasPoster
								numPostersChanged++;
								numMatteFauxCanvasPostersChanged++;
								product["mediasurface"] = MediaSurface.MatteFauxCanvasPoster;
							}
							else if( fulfilledDestination.IndexOf("FauxCanvasPosterLP", StringComparison.InvariantCultureIgnoreCase) >= 0 )
							{
								// FauxCanvasPosterLP  -> FauxCanvasPoster
								numPostersChanged++;
								numFauxCanvasPostersChanged++;
								product["mediasurface"] = MediaSurface.FAUX_CANVAS;
							}
							else if( fulfilledDestination.IndexOf("MetallicPoster", StringComparison.InvariantCultureIgnoreCase) >= 0 )
							{
								// This should be metallic poster
								numPostersChanged++;
								numMetallicPoster++;
								product["mediasurface"] = MediaSurface.MetallicPoster;
							}
							else if( fulfilledDestination.IndexOf("RepositionablePoster", StringComparison.InvariantCultureIgnoreCase) >= 0 )
							{
								// This should be adhesive paper
								numPostersChanged++;
								numAdhesivePoster++;                            product["mediasurface"] = MediaSurface.AdhesivePaper;
							}
							else if( fulfilledDestination.IndexOf("CanvasPosterLP", StringComparison.InvariantCultureIgnoreCase) >= 0 )
							{
								// CanvasPosterLP  -> Canvas or OdysseyPoster
								numPostersChanged++;
								
								// Only this branch sets originaldestination and requests a recipe
								// refresh; when canvas posters are disabled the surface goes to
								// Autodetect instead.
								if( canvasPosterEnabled )
								{
									numCanvasPostersChanged++;
									product["mediasurface"] = MediaSurface.CanvasPoster;
									product["originaldestination"] = "CanvasPosterLP";
									updateFlow = true;
								}
								else
								{
									//to get same behaviour as if it went via the regular odyssey route
									product["mediasurface"] = MediaSurface.Autodetect;
								}
							}
							else if( fulfilledDestination.IndexOf("PosterLP", StringComparison.InvariantCultureIgnoreCase) >= 0 )
							{
								numPostersChanged++;

								product["mediasurface"] = MediaSurface.Autodetect;
							}
						}
					}

					// numPostersChanged is raised in every branch, so it alone decides whether the
					// summary is logged.
					if( numPostersChanged > 0 || numCanvasPostersChanged > 0 || numFauxCanvasPostersChanged > 0 || numMatteFauxCanvasPostersChanged > 0 )
					{
						MyLogger.LogInfo("Canvas Poster enabled = " + canvasPosterEnabled);
						MyLogger.LogInfo("Found: {0} poster(s), and of those there were {1} canvas poster(s) and {2} faux canvas poster(s) and {3} matte faux canvas poster(s) and {4} metallic and {5} adhesive.", numPostersChanged, numCanvasPostersChanged, numFauxCanvasPostersChanged, numMatteFauxCanvasPostersChanged, numMetallicPoster, numAdhesivePoster);
					}

					if( updateFlow )
					{
						// Called at most once per order, after the loop, however many canvas
						// posters were found.
						_CallbackPtr.SetShouldRefreshRecipe(true);
					}

					BOOrder.Update(true);
				}
			}
			catch (Exception e)
			{
		        MyLogger.LogErr("Exception caught in function setup_MediaSurface: " + e.ToString());
			}
		}


		/// <summary>
		/// Sets PickUpStatus to NEEDS_PICKUP only when both the feature switch and the referenced
		/// PickedUpTimeValueName boolean are true.
		/// </summary>
		private void setup_PickupTimeNeeded( int nOrderID )
		{
			IRow BOOrder = null;
			try
			{
				bool enabled = Cfg.GetBool("MiscSetupWorker\\PickedUpTime", "Enabled", false);
                if (enabled == false)
                {
					MyLogger.LogInfo("Order[{0}]: PickupTimeNeeded - Worker feature DISABLED", nOrderID);
					return;
				}
				
				bool refByConfigValue = GetReferencedConfigValue("MiscSetupWorker\\PickedUpTime", "PickedUpTimeValueName");
                MyLogger.LogInfo("Order[{0}]: LMSetup EnableReadyForPickup = {1}", nOrderID, refByConfigValue);
                if (refByConfigValue == true)
				{
					BOOrder = (IRow)MyBOFactory.GetBO("order", nOrderID, false);
					BOOrder["PickUpStatus"] = (int)PickUpStatus.NEEDS_PICKUP;
					BOOrder.Update();
					// Reads the stored value back, once as the enum and once as its number, to
					// confirm what was written.
					MyLogger.LogInfo("Order[{0}]: Set PickUpStatus ={1}[num:{2}]", nOrderID, ((PickUpStatus)BOOrder["PickUpStatus"]), (int)BOOrder["PickUpStatus"]);
				}
			}
			catch (Exception e)
			{
				MyLogger.LogErr("Exception caught in function setup_PickupTimeNeeded: " + e.ToString());
			}
		}

		/// <summary>
		/// Adds a capture-date text line and a spec file name to listed products. It runs only when
		/// the feature is on, the product list loaded, and the order's slot matches this machine's
		/// slot.
		/// </summary>
		private void setup_DPrintText(int nOrderID)
		{
			try
			{
				bool enabled = Cfg.GetBool("MiscSetupWorker\\DPrint", "Enabled", false);
				if (enabled == false)
				{
					MyLogger.LogInfo("Order[{0}]: DPrint - Worker feature DISABLED", nOrderID);
					return;
				}

				if (_dPrintProdList == null)
				{
					MyLogger.LogInfo("Order[{0}]: DPrint - null ProdNames config list - bail", nOrderID);
					return;
				}

				// Orders created on another slot are left unchanged.
				if (MultiheadHelper.SlotNumber != MyBOFactory.GetSlotNumberFromBOId(nOrderID))
				{
					MyLogger.LogInfo("Order[{0}]: DPrint - Skip non local orders", nOrderID);
					return;
				}

				bool printDate = GetReferencedConfigValue("MiscSetupWorker\\DPrint", "PrintDateValueName");

				// for the MkOver order we also need to insert the ctsFile
				string ctsFile = GetRefStringConfigValue("MiscSetupWorker\\DPrint", "CTSFileValueName", "");

				MyLogger.LogInfo("Order[{0}]: DPrint printDate[{1}] ctsFile[{2}]", nOrderID, printDate, ctsFile);

				IRow BOOrder = (IRow)MyBOFactory.GetBO("order", nOrderID, false);
				if (BOOrder != null)
				{
					// An order with no originalorderid is treated as first-generation; only those
					// get SpecFileName.
					bool first = BOOrder["originalorderid"] == null;
					IRowCollection productColl = (IRowCollection)BOOrder.GetChild("ProductCollection");
					IRow[] products = productColl.FindRows();

					foreach (IRow curProduct in products)
					{
						String prodName = (string)curProduct["orderedproductidentifier"];
						if (_dPrintProdList.Contains(prodName))
						{
							//get mapping from textholemapping in the product config
							String textHoleName = "";
							String textholeText = "";
							IRowCollectionBase textholeColl = (IRowCollectionBase)MyBOFactory.GetBO("TextHoleToProductXRefCollection");
							// Doubles single quotes for the filter literal; for example, O'X
							// becomes O''X.
							string filter = "productidentifier = '" + prodName.Replace("'", "''") + "' AND isconsumertexthole = 1";
							IRow[] curProdTextHoles = textholeColl.GetRows(true /* getDetails */, filter, "textholenumber");
							// Zero or several consumer text holes leave textHoleName empty, so the
							// product is skipped.
							if (curProdTextHoles != null && curProdTextHoles.Length == 1)
							{
								textHoleName = (string)curProdTextHoles[0]["textholename"];
								textholeText = GetFrameCaptureDate(curProduct);
							}

							if (textHoleName != "" && textholeText != "")
							{
								if (first)
								{
									curProduct["SpecFileName"] = ctsFile;
									curProduct.Update();
								}
								if (printDate)
								{
									INameValueCollection textLineColl = (INameValueCollection)curProduct.GetChild("TextLineCollection");
									// Adds a line only to an empty collection, so text already
									// entered for the product is kept.
									if (textLineColl.RowCount == 0) //do not overwrite existing text holes
									{
										textLineColl.AddValue(textHoleName, textholeText);
										textLineColl.Update();
									}
								}
							}

						}
					}
				}
			}
			catch (Exception e)
			{
				MyLogger.LogErr("Exception caught in function setup_DPrintText: " + e.ToString());
			}
		}

		/// <summary>
		/// Returns the localised date of the first input frame's capture time, or today's date when
		/// no capture time can be read.
		/// </summary>
		private string GetFrameCaptureDate(IRow BOProduct)
		{
			String retVal = "";
			try
			{
				IRow BOFrame = null; //BO Frame
				IProductInputCollection frameColl = (IProductInputCollection)BOProduct.GetChild("ProductInputCollection");
				if (frameColl != null && frameColl.RowCount > 0)
				{
					// Only the first row of the product's input collection is consulted.
					object frameId = frameColl[0]["frameid"];
					if (frameId != null)
					{
						BOFrame = (IRow)MyBOFactory.GetBO("frame", (int)frameId);
						object captureTime = BOFrame["capturetime"];
						if (captureTime != null)
						{
							retVal = (string)captureTime;
							if (!String.IsNullOrEmpty(retVal))
							{
								// Splitting on ':' and ' ' turns a value shaped "YYYY:MM:DD
								// hh:mm:ss" into six parts; only the first three, year, month and
								// day, are used, so the time is dropped.
								String[] tmpArray = retVal.Split(':', ' ');
								DateTime tmpDate = new DateTime(int.Parse(tmpArray[0]), //year
									int.Parse(tmpArray[1]),						//month
									int.Parse(tmpArray[2]));					//day

								retVal = I18Ndate(tmpDate);
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				// If parsing throws after retVal is set, retVal still holds the raw capture
				// string, and that string is returned, because the today fallback applies only
				// when retVal is empty.
				MyLogger.LogErr("Exception caught in function GetTheDate: " + e.ToString());
			}

			//just default to now because of this one special case
			if (retVal.Length == 0)
			{
				retVal = I18Ndate(DateTime.Today);
			}

			return retVal;
		}

		/// <summary>
		/// Converts the highest service level of the order's products at this slot into a priority,
		/// and applies it to the order row, the flow controller, or both.
		/// </summary>
		private void setup_OrderPriority(int nOrderID)
		{
			IRow BOOrder = null;
			try
			{
				bool enabled = Cfg.GetBool("MiscSetupWorker\\OrderPriority", "Enabled", false);
				if (enabled == false)
				{
                    MyLogger.LogInfo("Order[{0}]: setup_OrderPriority - DISABLED", nOrderID);
					return;
				}

				// only do this on non local orders
				bool enabledLocal = Cfg.GetBool("MiscSetupWorker\\OrderPriority", "EnabledLocalOrders", false);
				if (enabledLocal == false)
				{
					UInt32 ordSlot = MyBOFactory.GetSlotNumberFromBOId(nOrderID);
					if (MultiheadHelper.SlotNumber == ordSlot)
					{
						// Check if it is Net2Retail
						object aNet2Retail = null;
						try
						{
							BOOrder = (IRow)MyBOFactory.GetBO("order", nOrderID, false);
							aNet2Retail = BOOrder["Net2Retail"];
						}
						catch (Exception ) { }

						if( aNet2Retail != null )
						{
							bool isNet2Retail = (bool)aNet2Retail;

							if( isNet2Retail )
							{
								// Need to update priority
								MyLogger.LogInfo("Order[{0}]: setup_OrderPriority - local but Net2Retail so do it", nOrderID );
							}
							else
							{
								MyLogger.LogDebug("Order[{0}]: setup_OrderPriority - Configured to leave local non Net2Retail orders alone", nOrderID);
								return;
							}
						}
						else
						{
							MyLogger.LogDebug("Order[{0}]: setup_OrderPriority - Configured to leave local orders alone", nOrderID);
							return;
						}
					}
				}

				// check options
				bool			bUpdateBO = Cfg.GetBool("MiscSetupWorker\\OrderPriority", "ChangeBoOrderPriorityLevel", false);
				bool			bUpdateFlow = Cfg.GetBool("MiscSetupWorker\\OrderPriority", "CallChangeOrderPriorityOnFlowController", false);

				// With both outputs switched off there is nothing to apply, so the query is
				// skipped.
				if (!bUpdateBO && !bUpdateFlow)
				{
					MyLogger.LogDebug("Order[{0}]: setup_OrderPriority - Nothing to do", nOrderID );
					return;
				}

				// find the highest order service level of all the products found at THIS slot
				int hostSlot = (int)MyBOFactory.SlotNumber;
				MyLogger.LogInfo("HighestOrderServiceLevelFulfilledAtSlot slot[{0}] ...", hostSlot);
				String[] names = { "slotNumber", "orderId" };
				object[] args = { hostSlot, nOrderID };
				// A named query with slotNumber and orderId parameters; a null result sends the
				// method to the DLS fallback below.
				IRow highestorderservicelevel = (IRow)MyBOFactory.GetBO(nOrderID, "HighestOrderServiceLevelFulfilledAtSlot", names, args, false);
				if (highestorderservicelevel != null)
				{
					object aServiceLevel = highestorderservicelevel["HighestServiceLevel"];
					if (aServiceLevel != null)
					{
						// convert from order service level to order priority
						int serviceLevel = (int)aServiceLevel;
						SetOrderPriorityFromServiceLevel(serviceLevel, nOrderID, bUpdateBO, bUpdateFlow);
					}
				}
				else
				{
					MyLogger.LogInfo("HighestOrderServiceLevelFulfilledAtSlot returned an empty list");

					// the products have probably been fulfilled, lets get a product that has a destination of DLS
					MyLogger.LogDebug("Start looking for products with DLS destination ... ");
					try
					{
						BOOrder = (IRow)MyBOFactory.GetBO("order", nOrderID, false);

						// get collection of products
						IRowCollection productColl = null;
						productColl = (IRowCollection) BOOrder.GetChild("ProductCollection");
						IRow[] products = productColl.FindRows();
						foreach(IRow product in products)
						{
							object aVal = product["fulfilleddestination"];

							if (aVal != null)
							{
								string destination = (string)aVal;
								// Exact, case-sensitive match on "DLS". The first such product
								// with a non-null service level decides the priority, and the loop
								// stops there.
								if (destination == "DLS")
								{
									MyLogger.LogInfo("Found a DLS destination");
									aVal = product["servicelevel"];
									if (aVal != null)
									{
										// convert from order service level to order priority
										int serviceLevel = (int)aVal;
										SetOrderPriorityFromServiceLevel(serviceLevel, nOrderID, bUpdateBO, bUpdateFlow);
										break;
									}
								}
							}
						}
					}
					catch (Exception e)
					{
						MyLogger.LogErr("Exception setup_OrderPriority: " + e.ToString());
					}
					MyLogger.LogDebug("Done looking for products with DLS destination");
				}
			}
			catch (Exception e)
			{
		        MyLogger.LogErr("Exception caught in function setup_OrderPriority: " + e.ToString());
			}
		}

		/// <summary>
		/// Does nothing for a service level missing from the table or for the APEX_MAKEOVER client.
		/// Example: table {3→5}, service level 3, current priority 2, so the priority becomes 5 on
		/// the order row if updateBO is set and through the flow controller if updateFlow is set; a
		/// current priority of 5 changes nothing.
		/// </summary>
		private void SetOrderPriorityFromServiceLevel(int serviceLevel, int nOrderID, bool updateBO, bool updateFlow)
		{
			IRow BOOrder = null;
			try
			{
				MyLogger.LogDebug("Converting ServiceLevel [{0}] to an order priority ...", serviceLevel);
				// Keys are boxed ints, and Hashtable compares them by value, so the int argument
				// finds them.
				if (_orderPriorityServiceLevelTable.Contains(serviceLevel))
				{
					int newPriority = (int)_orderPriorityServiceLevelTable[serviceLevel];

					MyLogger.LogInfo("ServiceLevel [{0}] converted to priority [{1}] ...", serviceLevel, newPriority);

                    // check if different
                    BOOrder = (IRow)MyBOFactory.GetBO("order", nOrderID, false);

					string originatingClient = "";
					object tmp = BOOrder["originatingclient"];
					if (tmp != null)
					{
						originatingClient = (string)tmp;
					}

					if (originatingClient == APEX_MAKEOVER )
					{
						MyLogger.LogInfo("Priority change disabled for originatingclient [{0}] ", originatingClient);
					}
					else
					{
						// The unboxing cast needs prioritylevel to hold an int; anything else goes
						// to the catch and no priority is changed.
						int currentPriority = (int)BOOrder["prioritylevel"];

						if (currentPriority != newPriority)
						{
							MyLogger.LogInfo("Order[{0}]: setup_OrderPriority: CurrPriority[{1}] NewPriority[{2}]\nUpdateBO[{3}] UpdateFlow[{4}]",
								nOrderID, currentPriority, newPriority, updateBO, updateFlow );

							if (updateBO == true)
							{
								BOOrder["prioritylevel"] = newPriority;
								BOOrder.Update();
							}

							if (updateFlow == true)
							{
								// A new flow controller object is created for each change rather
								// than kept between orders.
								CyteRa.CalbelorFlowControllerClass flowController = new CyteRa.CalbelorFlowControllerClass();
								flowController.ChangeOrderPriority(nOrderID, newPriority);
							}
						}
					}
				}
			}
			catch (Exception e)
			{
		        MyLogger.LogErr("Exception caught in function SetOrderPriorityFromServiceLevel: " + e.ToString());
			}
		}

		/// <summary>
		/// Each value name under the key is a service level and its data is the priority. Example:
		/// a value named "3" holding 5 adds 3→5.
		/// </summary>
		private void LoadOrderPriorityServiceLevelList()
		{
			// The table is created before the try, so it exists even if loading fails, and keeps
			// any entries added before the failure.
			_orderPriorityServiceLevelTable = new Hashtable();

			try
			{
				string key = @"MiscSetupWorker\OrderPriority\ServiceLevel2OrderPriority";
				ArrayList servLevelList = new ArrayList(Cfg.GetValueNames(key));
				foreach (string servLevelString in servLevelList)
				{
					// A non-numeric name, or two names that parse to the same number (such as "3"
					// and "03"), throws and stops the loading at that point.
					int servLevel = int.Parse(servLevelString);
					int orderPriority = Cfg.GetInt(key, servLevelString);
					_orderPriorityServiceLevelTable.Add(servLevel, orderPriority);
				}
			}
			catch (Exception e)
			{
				MyLogger.LogErr("Exception in LoadOrderPriorityServiceLevelList: " + e.ToString());
			}
		}

        /// <summary>
        /// Rebuilds the media-surface filter lists and default tables from configuration;
        /// setup_MediaSurface calls it for every order.
        /// </summary>
        private void LoadMediaSurfaceConfigData()
        {
            try
            {
                string displayMediaSurfaceDestinationsList = Cfg.GetString("MiscSetupWorker\\MediaSurface", "MatchOnDestinations");
                if (displayMediaSurfaceDestinationsList != null && displayMediaSurfaceDestinationsList.Length > 0)
                {
                    // Split on commas without trimming, so "A, B" yields " B", which never matches
                    // a destination.
                    _surfaceMatchOnDestinationsList = new ArrayList(displayMediaSurfaceDestinationsList.Split(','));
                }
                string displayMediaSurfacesList = Cfg.GetString("MiscSetupWorker\\MediaSurface", "MatchOnSurfaces");
                // An empty setting splits into one empty element that Enum.Parse rejects, leaving
                // an empty list, so no non-null surface is replaced.
                string[] surfaces = displayMediaSurfacesList != null ? displayMediaSurfacesList.Split(',') : null;
                if (surfaces != null && surfaces.Length > 0)
                {
                    _surfaceMatchOnSurfacesList = new ArrayList();
                    for (int i = 0; i < surfaces.Length; i++)
                    {
                        try
                        {
                            MediaSurface mediaSurface = (MediaSurface)Enum.Parse(typeof(MediaSurface), surfaces[i]);
                            _surfaceMatchOnSurfacesList.Add(mediaSurface);
                        }
                        catch
                        {
                            // unrecognized media surface is skipped
                        }
                    }
                }
                _surfaceMatchOnNullSurface = Cfg.GetBool("MiscSetupWorker\\MediaSurface", "MatchOnNullSurface", true);
                _surfaceDefault = MediaSurfaceDefault;
                // Recreated on every call, so destinations removed from configuration drop out at
                // once.
                _surfaceDefaultsByDestination = new Hashtable();
                if (_surfaceMatchOnDestinationsList != null)
                {
                    // init default surface by destination
                    string key = @"MiscSetupWorker\MediaSurface\MediaSurfaceDefaultsByDestination";
                    ArrayList destNameList = new ArrayList(Cfg.GetValueNames(key));
                    foreach (string destName in destNameList)
                    {
                        // Each entry is first tried as a "key\value" reference. An entry with no
                        // backslash gives "" there and is then read directly as a surface name.
                        string refByConfigKey = GetRefStringConfigValue(key, destName, null);
                        if (string.IsNullOrEmpty(refByConfigKey))
                        {
                            refByConfigKey = Cfg.GetString(key, destName);
                        }
                        if (!string.IsNullOrEmpty(refByConfigKey))
                        {
                            try
                            {
                                MediaSurface surface = (MediaSurface)Enum.Parse(typeof(MediaSurface), refByConfigKey);
                                _surfaceDefaultsByDestination.Add(destName, surface);
                            }
                            catch (Exception)
                            {
                                MyLogger.LogErr("MediaSurfaceDefaultsByDestination: dest: {0} has an invalid value {1}", destName, refByConfigKey);
                            }                      
                        }
                    }
                }

            }
            catch (Exception e)
            {
                MyLogger.LogErr("Exception in LoadMediaSurfaceConfigData: " + e.ToString());
            }

        }

		/// <summary>
		/// Runs once from InitComponent; if reading or splitting fails, the list stays null and
		/// setup_DPrintText skips every order.
		/// </summary>
		private void LoadDPrintData()
		{
			try
			{
				_dPrintProdList = new List<string>( Cfg.GetString("MiscSetupWorker\\DPrint", "ProdNames").Split(',') );
			}
			catch (Exception e)
			{
				MyLogger.LogErr("Exception in LoadDPrintData: " + e.ToString());
			}
		}


		/// <summary>
		/// Formats a date in the culture configured for the current language, with en-US as the
		/// default culture code and a fixed pattern if anything throws.
		/// </summary>
		static public string I18Ndate( DateTime dt)
		{
			String retStr = "";

			try
			{
				TypeConverter dtConverter = new DateTimeConverter();

				string CurrLangValueName = GetRefStringConfigValue("MiscSetupWorker\\I18N\\SetCurrLang", "CurrLangValueName", "Language Not Set");
				string languagesKeyName	= Cfg.GetString("MiscSetupWorker\\I18N", "LanguagesValueName", "Languages");
				// The culture code lives under "<languages key>\<current language>". Example: with
				// the defaults, a current language X is looked up at "Languages\X".
				string filterValue		= Cfg.GetString(languagesKeyName + @"\" + CurrLangValueName, "CultureCode", "en-US");

				// DateTimeConverter writes only the culture's short date pattern when the time of
				// day is zero, which is what GetFrameCaptureDate and DateTime.Today pass in.
				retStr = dtConverter.ConvertToString(null, 
					System.Globalization.CultureInfo.CreateSpecificCulture(filterValue),
					dt);
			}
			catch
			{
				// The fallback pattern uses the current thread culture and includes a time of day.
				retStr = dt.ToString("hh:mm tt M/d/yy");
			}

			return retStr;
		}

		/// <summary>
		/// Sets the language on the MediaSupport singleton, so the choice outlasts this order and
		/// applies to whatever uses that instance afterwards.
		/// </summary>
		private void setup_SetCurrentLanguage(int nOrderID)
		{
            try
            {
				bool enabled = Cfg.GetBool("MiscSetupWorker\\I18N\\SetCurrLang", "Enabled", false);
	            if (enabled == false)
		        {
					MyLogger.LogInfo("Order[{0}]: SetCurrentLanguage - DISABLED", nOrderID);
			        return;
				}

				// An empty result, for example from a missing or malformed reference, leaves the
				// current language unchanged.
				String CurrLangValueName = GetRefStringConfigValue("MiscSetupWorker\\I18N\\SetCurrLang", "CurrLangValueName", "");
				if (CurrLangValueName != null && CurrLangValueName.Length > 0)
				{
					MediaSupport.Instance.CurrentLanguage =  CurrLangValueName;
					MyLogger.LogInfo("Order[{0}]: SetCurrentLanguage to [{1}]", nOrderID, CurrLangValueName);
				}
			}
			catch (Exception e)
			{
		        MyLogger.LogWarn("EXCEPTION caught in SetCurrentLanguage: {0}", e.ToString());
			}

		}

		#region DPSSlot

			/// <summary>
			/// For orders from a slot that is neither the DPS slot nor slot 0, this writes
			/// previewrequired from the KPKPreview switch and then always requests a recipe
			/// refresh. It has no Enabled switch of its own.
			/// </summary>
			private void setup_KPKPreview(int nOrderID)
			{
				try
				{
					// Find out if order originated from this slot
					// If not DPSSlot

					uint orderSlot;
					string dummyFilePath;
					MultiheadHelper.GetSlotInfoFromBoId(nOrderID, out orderSlot, out dummyFilePath);

					if ((MultiheadHelper.DPSSlot != orderSlot) && (0 != orderSlot))
					{
	                    IRow BOOrder = (IRow)MyBOFactory.GetBO("order", nOrderID, false);
	                    if (BOOrder != null)
	                    {
	                        bool previewRequired = false;
	                        if (Cfg.GetBool(@"DPSPreview\KPKPreview", "Enabled", false))
	                        {
	                            previewRequired = true;
	                        }
	                        BOOrder["previewrequired"] = previewRequired;
	                        BOOrder.Update(true);

							// Force a refresh of the recipe as the order data just changed
	                        _CallbackPtr.SetShouldRefreshRecipe(true);

							MyLogger.LogInfo("KPK Order found.  Setting UsePreview to " + previewRequired.ToString());
						}
					}
				}
				catch (Exception e)
				{
					MyLogger.LogErr("Exception caught in function setup_KPKPreview: " + e.ToString());
				}
			}

			/// <summary>
			/// When enabled, this resets the media surface to Autodetect for products whose
			/// originaldestination is "8xDuplexThermalLP" while either D4000 printer is connected.
			/// It does the same for "8XXXLP" products when that LP lists either D4000 printer name.
			/// </summary>
			private void setup_D4000SatinPrints(int nOrderID) // Out of the Box Scenes can't handle a satin print as it will deem media match as failed.
			{
				if (!Cfg.GetBool("MiscSetupWorker\\ForceD4000AltSurfaceOnly", "Enabled", false))
				{
					return;
				}

				try
				{
					bool isFLPConnected = false, isPPConnected = false;
			
					// Check if FLP port is connected and/or to D4000 PP
					EPXHOPMANAGERLib.IEpxPrinterDeviceInfo printerDeviceInfo = (EPXHOPMANAGERLib.IEpxPrinterDeviceInfo)GetEpxHopMgr();
					bool isPP1Connected = false, isPP2Connected = false;
					printerDeviceInfo.IsPrinterConnected("D4000PP1", ref isPP1Connected);
					printerDeviceInfo.IsPrinterConnected("D4000PP2", ref isPP2Connected);
					if (isPP1Connected | isPP2Connected)
					{
						isFLPConnected = true;
					}

                    string[] ppNames = (string[])((EPXHOPMANAGERLib.IEpxLPInfo2)GetEpxHopMgr()).GetPPNamesForLP("8XXXLP");
					if (ppNames != null)
					{
						for (int i = 0; i < ppNames.Length; i++)
						{
							// Exact string comparisons; the LP and destination names must match
							// these literals including case.
							if (ppNames[i] == "D4000PP1" || ppNames[i] == "D4000PP2")
							{
								isPPConnected = true;
								break;
							}
						}
					}

					IRow BOOrder = (IRow)MyBOFactory.GetBO("order", nOrderID, false); // Do the products related to media surface, if so change it.
					if (BOOrder != null)
					{
						IRowCollection productColl = (IRowCollection)BOOrder.GetChild("ProductCollection");
						IRow[] products = productColl.FindRows();
						foreach (IRow curProduct in products)
						{
							String originalDestination = (string)curProduct["originaldestination"];

							if ((isFLPConnected == true) && (originalDestination == "8xDuplexThermalLP"))
							{
								curProduct["mediasurface"] = MediaSurface.Autodetect;
								curProduct.Update(true);
							}
							else if ((isPPConnected == true) && (originalDestination == "8XXXLP"))
							{
								curProduct["mediasurface"] = MediaSurface.Autodetect;
								curProduct.Update(true);
							}
						}
					}
				}
				catch (Exception e)
				{
					MyLogger.LogErr("EXCEPTION caught in MiscSetupWorker.setup_D4000SatinPrints." + e.Message + e.StackTrace);
				}
			}





		#endregion DPSSlot

        /// <summary>
        /// Runs only setup_OrderNumber and setup_BackPrintOnly, and by default only for Net2Retail
        /// orders. The N2ROnly switch is read from a key named after the task, and only when both
        /// the key and the value exist.
        /// </summary>
        private void setup_LabMiscSetup( string taskName, int orderId )
        { 
            // by default we always proceed with this call 
            bool proceed = true;
            // by default the way the plugin works in V21 and V22 the only place it is used is for print it/click to print 
            // therefore we restrict it to Net2Retail orders only 
            bool N2ROnly_Enabled = true;
            // taskName keeps the caller's casing, because DoTask matched it ignoring case; the key
            // is therefore built with that same text.
            string refByConfigKey = String.Format("MiscSetupWorker\\{0}", taskName);
            string refByConfigKeyValue = "N2ROnly";
            if (Cfg.KeyExists(refByConfigKey) && Cfg.ValueExists(refByConfigKey, refByConfigKeyValue))
            {
                N2ROnly_Enabled = Cfg.GetBool(refByConfigKey, refByConfigKeyValue);
            }

            if (N2ROnly_Enabled)
            {
                IRow BOOrder = (IRow)MyBOFactory.GetBO("order", orderId, false);
                object aNet2Retail = BOOrder["Net2Retail"];
                // A null Net2Retail counts as false, so such orders are skipped when the
                // restriction is on. This method has no catch, so a lookup failure here propagates
                // out of DoTask.
                if (aNet2Retail == null || !((bool)aNet2Retail))
                {
                    proceed = false;
                }
            }
            if (proceed)
            {
                // do the setup call
				setup_OrderNumber(orderId);
				setup_BackPrintOnly(orderId);
            }
        }

		#region IWorkerComponent Members

		/// <summary>
		/// If creating the config object throws, both loads are skipped: the priority table and the
		/// DPrint list stay null, and the priority and DPrint steps do nothing.
		/// </summary>
		public void InitComponent(string initString)
		{
            try
            {
                _config = new EPXCONFIGLib.EpxConfigClass();
                _config.Root = initString;
				LoadOrderPriorityServiceLevelList();
				LoadDPrintData();
            }
            catch (Exception e)
            {
                // cannot open config
                MyLogger.LogErr("Exception caught in function InitComponent: " + e.ToString());
            }
		}


		/// <summary>
		/// Always answers synchronously with success and reason 0. The task name chooses one of
		/// three paths, and each step loads the order again and writes its own changes in the fixed
		/// order below.
		/// </summary>
		public void DoTask(int nOrderID, string bstrTaskName, out bool bWorkingAsync, out bool bSuccess, out int nReason)
		{
			bWorkingAsync = false;	// don't call back directly with a return
			bSuccess = true;
			nReason = 0;

			MyLogger.LogDebug("DoTask: orderId[{0}] task[{1}]", nOrderID.ToString(), bstrTaskName);
		    
			// Note that we pass the workflow task name down to the following methods
			// so that a single instance of the MiscSetupWorker component can be
			// called in many tasks but have it act differently based on the
			// calling task
		    
			// for now we can just call directly to what would normally be the logic of the DoTask call
			if (bstrTaskName == "CanvasPosterRerouter")
			{
				setup_PosterMediaSurface(nOrderID);
			}
            else if (bstrTaskName.Equals("LabMiscSetup", StringComparison.CurrentCultureIgnoreCase))
            {
                setup_LabMiscSetup(bstrTaskName, nOrderID); // this is only OrderNumber and backprint for now.
            }
            else // Do MiscSetup Task
            {
                setup_SetCurrentLanguage(nOrderID);
                setup_OrderNumber(nOrderID);
                setup_FrontPrint(nOrderID);
                setup_BackPrint(nOrderID);
                setup_MediaSurface(nOrderID);
                setup_OrderPriority(nOrderID);
                setup_PickupTimeNeeded(nOrderID);
				setup_DPrintText(nOrderID);		
				setup_KPKPreview(nOrderID);
				setup_D4000SatinPrints(nOrderID);
            }
		}


		/// <summary>
		/// The setter ignores values that do not implement IWorkerCB3, leaving the previous
		/// callback in place.
		/// </summary>
		public object WorkerWrapperCallback
		{
			get {	return _CallbackPtr;	}
			set 
			{	
				if(value is RpWorkerWrapper.IWorkerCB3)
				{
					_CallbackPtr = ((RpWorkerWrapper.IWorkerCB3)value);
				}
			}
		}

		public void NotifyTaskInfo(int nOrderID, string bstrTaskName, string bstrTaskInfo)
		{
			MyLogger.LogDebug("NotifyTaskInfo");
		}

		/// <summary>
		/// Because DoTask never works asynchronously, completion is reported at once whatever
		/// bStopImmediately says.
		/// </summary>
		public void QuitTask(int nOrderID, string bstrTaskName, bool bStopImmediately)
		{
			MyLogger.LogInfo("QuitTask");
			_CallbackPtr.TaskComplete(nOrderID, bstrTaskName,true /* must be true */, 0, false);
		}
		#endregion

		#region NOT Implemented
		/// <summary>
		/// Only logs the request; the order and the flow are not touched here.
		/// </summary>
		public void ChangeOrderPriority(int nOrderID, int nNewPriority)
		{
			MyLogger.LogInfo("ChangeOrderPriority: order:{0} newPriority:{1}", nOrderID, nNewPriority );
		}
		#endregion

		#region Utility Functions

		/// <summary>
		/// Uses the last four digits of the id, left-padded with zeros when the id is shorter.
		/// Examples: "12" becomes "0012" and "1234567" becomes "4567", then "&lt;slot&gt;-" is
		/// prefixed when UseSlotAsPrefix allows it.
		/// </summary>
		public static string AbbreviateOrderId(string orderId)
		{
			string result = "";

			// get the last 4 digits of the orderId and use it as the base OrderNumber
			string baseOrderNumber = "";
			if (orderId.Length < 4)
			{
				baseOrderNumber = orderId.PadLeft(4, '0');
			}
			else
			{
				baseOrderNumber = orderId.Substring(orderId.Length - 4);
			}
			result = baseOrderNumber;

			// If configured, indicate the slot number (multihead) by prefixing it to the order number
			uint slotNum = MyBOFactory.GetSlotNumberFromBOId(int.Parse(orderId));
			if (UseSlotAsPrefix(slotNum))
			{
				result = string.Format("{0}-{1}", slotNum, baseOrderNumber);
			}
			return result;
		}
		#endregion
	}
}
