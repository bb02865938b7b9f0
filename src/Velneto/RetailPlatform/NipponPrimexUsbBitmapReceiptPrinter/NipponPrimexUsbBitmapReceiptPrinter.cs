using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ReceiptPrinting;

using Communications;

namespace Velneto.RetailPlatform.NipponPrimexUsbBitmapReceiptPrinter
{
	/// <summary>
	/// This class provides an implementation of the ReceiptPrinterDeviceBase that is
	/// specifically designed for communications with a Nippon Primex USB bit-mapped text receipt printer.
	/// (uses the Communications CommPort class).
	/// </summary>
	public class NipponPrimexUsbBitmapReceiptPrinter : ReceiptPrinterDeviceBase
	{
		private const bool EJECT_PAGE			= true;
		private const bool NO_EJECT				= false;
		private const int ERROR_INSUFFICIENT_BUFFER = 122;
		private const int PRINTING_TIMEOUT		= 30;	// Max bitmap printing time in seconds
		private const string USB_PRINTER_MODEL_KEY  = "UsbPrinterModels";
		private const string SETTINGS_KEY			= "Settings";
		private const byte GET_BUF_SIZE			= 1;
		private const byte GET_MODEL_INFO		= 2;
		private const byte GET_FW_INFO			= 3;
		private const byte GET_BOOT_INFO		= 4;
		private const uint LEAD_FORMAT_CHARS		= 2;
		private const uint NIPPON_BYTES_IN_RECV_BUFFER_BYTES_TO_READ = 6;	// DLE (1 byte) STX (1 byte) GET_BUF_SIZE (1 byte) RECV_BUFFER_RESPONSE (1 Byte) RECV_BUFFER_IDX (1 byte) ETX (1 byte)
		private const uint NIPPON_STATUS_BYTES_TO_READ			= 7;
		private const uint NIPPON_MODEL_INFO_BYTES_TO_READ		= 9;
		private const uint NIPPON_FW_INFO_LEN       = 8;
		private const uint NIPPON_FW_INFO_BYTES_TO_READ			= 17;
		private const uint NIPPON_BOOT_INFO_LEN = 8;
		private const uint NIPPON_BOOT_INFO_BYTES_TO_READ		= 17;

		[DllImport("kernel32.dll", SetLastError= true)]
		static extern uint QueryDosDevice( string lpDeviceName, IntPtr lpTargetPath, uint ucchMax );

		private string _path;
		private string _model;
		private string _printerInfo;
		private bool _batchPrintMode;
		private bool _getReceiveBufferSize;
		private int _maxReceiveBufferSize;
		private int _bufferFullDelay;
		private int _printCmdDelay;

		private string _lastDevFoundKey = "";
		private ReceiptPrinterDeviceStatus _currentStatus = ReceiptPrinterDeviceStatus.UnknownErrorCondition;

		// Hashtable containing all valid USB Receipt Printers' device string to model name mappings
		// loaded from the configuration.
		private Hashtable _validDosDeviceSubstrings = new Hashtable();

		// printer status bits
		private byte LOW_PAPER = 0x01;
		private byte HEAD_OPEN = 0x02;
		private byte PAPER_END = 0x04;
		private byte ABNORMAL_HEAD_TEMP = 0x08;
		private byte CUTTER_ERROR = 0x10;
		private byte PRESENTER_ERROR = 0x40;
		private byte BAD_DATA = 0xFF;

		// primexNP-3411/USB v1.01 commands
		private byte[] NIPPON_RESET_CMD					= { 0x1B, 0x40 };
		private byte[] NIPPON_STATUS_CMD				= { 0x1B, 0x76 };
		private byte[] NIPPON_BYTES_IN_RECV_BUFFER_CMD	= { 0x1B, 0x73, GET_BUF_SIZE };
		private byte[] NIPPON_MODEL_INFO_CMD			= { 0x1B, 0x73, GET_MODEL_INFO };
		private byte[] NIPPON_FW_INFO_CMD				= { 0x1B, 0x73, GET_FW_INFO };
		private byte[] NIPPON_BOOT_INFO_CMD				= { 0x1B, 0x73, GET_BOOT_INFO };
		private byte[] NIPPON_START_RASTER_GRAPHIC_CMD	= { 0x1B, 0x62, 0x00, 0x00, 0x00 };
		private byte[] NIPPON_STOP_RASTER_GRAPHIC_CMD	= { 0x1B, 0x4A, 0x00 };
		private byte[] NIPPON_EJECT_AND_CUT_PAPER_CMD	= { 0x1B, 0x4A, 0xCB, 0x1B, 0x69 };

		// Auto Status response from printer
		private byte[] NIPPON_RECEIVE_BUFFER_RESPONSE	= { 255, 1, 0, 0, 0 };
		private int NIPPON_RECEIVE_BUFFER_IDX			= 5;

		#region Constructor
		public NipponPrimexUsbBitmapReceiptPrinter()
        {
		}
	#endregion
		#region Helper Functions
		public static int IndexOfBytePattern(byte[] pattern, byte[] bytes, int startIdx)
		{
			// Return the starting index of the first occurance of a data pattern (specified in byte[] "pattern") 
			// within a larger body of data (specified in the byte[] "bytes")
			int index = -1;
			try
			{
				// Find pattern[0] (first byte of our search sequence)...
				for(int i=startIdx; i < bytes.Length; i++)
				{
					if(pattern[0] == bytes[i] && (bytes.Length - i) >= pattern.Length)
					{
						// Match for first byte - continue searching...
						bool foundIt = true;
						for(int j=1; j<pattern.Length && foundIt != false; j++)
						{
							if(bytes[i+j] != pattern[j])
							{
								foundIt = false; // search sequence failed!
							}
						}
						if(foundIt)
						{
							index = i; 
							break; // found it - we're outta here...
						}
					}
				}

			}
			catch(Exception) {} // ignore exceptions

			return index;
		}
		#endregion
		#region Override methods
		protected override bool DoInitObject()
		{
			// Called once at the end of the ReceiptPrinterDeviceBase InitObject
			LoadReceiptPrinterModels();

			_printerInfo = null;
			_lastDevFoundKey = ValueConfigurationKey + "\\LastReceiptPrinterDeviceFound\\";

			return true;
		}

		protected override bool DoInitDevice()
		{
			// Called at the end of the DeviceBase InitDevice
			// Called periodically by the System Manager to see if the device is present and/or needs
			// to be initialized.
			// Device objects should use this as an opportunity to "try" to get the device initialized.
			// Use this oppertunity to test timeouts and correct communication parameters as well.

			#region local variables
			_deviceHealthy = false;
			_errorCode = DeviceStatusCode.NotFound;
			_printerInfo = null;
			String modelName = null; // i.e. NP-3411
			String fwRevision = null; // i.e. Ver.V1.05 12/18/02
			String extraMsg = "";
			#endregion

			if(UsbReceiptPrinterPresent())
			{
				// Printer appears to be present on the system - try to initialize it...
				_deviceHealthy = true;
				_errorCode = DeviceStatusCode.OK;

				#region Try to initialize printer communications (reset it)
				// To reset, send the RESET command 
				int unused = 0;
				sendPrinterCommand(NIPPON_RESET_CMD, out unused);

				// Wait 1 second
				Thread.Sleep(1000);
				#endregion
				#region Try to get information about the printer to verify connectivity...
				// Get printer model name
				modelName = PrinterModel();

				// Get printer firmware information
				fwRevision = PrinterFWVer();

				// _printerInfo will first be used to indicate whether or not it was actually possible to get
				// printer info from the printer (thus it currently should be null).
				if(modelName != null)
				{
					_printerInfo = $"{PrinterModel()} {PrinterFWVer()}";
				}
				#endregion
				#region If is actually possible to get printer info from the printer and was reset initialite the printer...
				if(_currentStatus != ReceiptPrinterDeviceStatus.OnlineAndIdle) // Not in Init but can communicate - bad status
				{
					extraMsg = " (" + _currentStatus.ToString() + ")";
					_errorCode = DeviceStatusCode.Error;
				}
				#endregion
			}

			#region If we didn't get model or firmware sub-strings from the printer, try to get them from the registry from the last time this device was present...
			// If we couldn't get Printer Info from the Printer, try to use printer model and firmware 
			// revision info from the last time this device was present and is currently missing...
			if (String.IsNullOrEmpty(_printerInfo))
			{
				_printerInfo = LastReceiptPrinterInfo;
			}
			else
			{ // We got some Printer Info from the Printer here, let's save it off and use it later...
				LastReceiptPrinterInfo = _printerInfo;
				Cfg.SetString(_lastDevFoundKey, "PrinterModel", modelName);

				if (!String.IsNullOrEmpty(fwRevision))
				{
					String verStr = "Ver.";
					int lastIdx = fwRevision.LastIndexOf(verStr);
					if (lastIdx >= 0 && fwRevision.Length > (verStr.Length + lastIdx))
					{
						fwRevision = fwRevision.Substring(lastIdx + verStr.Length);
						fwRevision = fwRevision.Trim();
						Cfg.SetString(_lastDevFoundKey, "PrinterFirmware", fwRevision);
					}
				}
			}
			#endregion
			#region Send Initialization Event...
			if(!string.IsNullOrEmpty(_printerInfo))
			{
				SendInitDataEvent("USB " + _printerInfo + extraMsg);
			}
			#endregion
			return true;
		}
		public override ReceiptPrinterDeviceStatus PrinterStatus()
		{
			// ask the printer to return its current status
			byte[] msg = null;
			uint unusedResponseLen = 0;
			sendPrinterCommand(NIPPON_STATUS_CMD, NIPPON_STATUS_BYTES_TO_READ, out msg, out unusedResponseLen );

			return _currentStatus;
		}
		private ReceiptPrinterDeviceStatus ConvertByteToReceiptPrinterDeviceStatus(byte statusByte)
		{
			// let set it to something that will get set by this method (debug)
			ReceiptPrinterDeviceStatus resultStatus = ReceiptPrinterDeviceStatus.PaperJam;

			if(BAD_DATA == statusByte)
			{
				_currentStatus = ReceiptPrinterDeviceStatus.PaperJam; // couldn't communicate with device

			}else{

				// The NP-3411 does not have a low paper sensor...
				if((_model == "NP-3411") && (LOW_PAPER == (statusByte & LOW_PAPER)))
				{
					statusByte = (byte)(statusByte ^ LOW_PAPER); // force it clear
					_eventLogger.LogEvent(EventSeverity.Informational, EventCategory.DeviceStatus, "PrinterStatus - Printer is reporting \'paper low\' but this model does not have a low paper sensor. Ignoring status.");
				}
				if(LOW_PAPER == (statusByte & LOW_PAPER))
				{
					_currentStatus = ReceiptPrinterDeviceStatus.Paper_Low; // only have one LOW PAPER fault code so no need to search further here...
				}
				else if(HEAD_OPEN == (statusByte & HEAD_OPEN))
				{
					_currentStatus = ReceiptPrinterDeviceStatus.Head_Open;
				}
				else if(PAPER_END == (statusByte & PAPER_END))
				{
					_currentStatus = ReceiptPrinterDeviceStatus.OutOfPaper;
				}
				else if(ABNORMAL_HEAD_TEMP == (statusByte & ABNORMAL_HEAD_TEMP))
				{
					_currentStatus = ReceiptPrinterDeviceStatus.Abnormal_Head_Temp;
				}
				else if(CUTTER_ERROR == (statusByte & CUTTER_ERROR))
				{
					_currentStatus = ReceiptPrinterDeviceStatus.Cutter_Error;
				}
				else if(PRESENTER_ERROR == (statusByte & PRESENTER_ERROR))
				{
					_currentStatus = ReceiptPrinterDeviceStatus.Presenter_Error;
				}
				else
				{
					_currentStatus = ReceiptPrinterDeviceStatus.OnlineAndIdle;
				}

				resultStatus = _currentStatus;
			}

			// Let the Windows device objects know if printer is not Ready...
			if(_currentStatus == ReceiptPrinterDeviceStatus.PaperJam)
			{
				if(!UsbReceiptPrinterPresent(_path))
				{
					_currentStatus = ReceiptPrinterDeviceStatus.Offline;
				}

				resultStatus = _currentStatus;
			}

			return resultStatus;
		}
		public override bool PrintPages(object[] pages)
		{
            #region local variables
            bool printOk = true;
			int pageIndex = 1;
			ProgressEventType evType = ProgressEventType.ReceiptEnd_Cancel;
			ReceiptProgressEventArgs progress = null;
			ReceiptErrorEventArgs error = null;
			ReceiptPrinterDeviceStatus status = ReceiptPrinterDeviceStatus.OnlineAndIdle;
            #endregion

            // Maximum receive buffer size is queried only once and is stored 
            // data member of the driver. But, all transactions with the printer
            // are stateless and doesn't affect the maxBufferSize.....
            int receiveBufferSize = _maxReceiveBufferSize;

			// begin-print event 
			progress = new ReceiptProgressEventArgs(ProgressEventType.ReceiptStart, 0, pages.Length);
			SendReceiptDeviceProgressEvent(progress);

			try
			{
				foreach(object item in pages)
				{
					#region Check current status before any printing
					// get device status and check it for a good ready state...
					status = PrinterStatus();
					if(UserInteractionNeeded(status))
					{
                        errorWritingPageData(status, "Error writing page data.", pages.Length, NO_EJECT);
                        printOk = false;
                        return printOk;
                    }
					#endregion
					#region Convert next print buffer to byte array...
					// pre-page event 
					progress = new ReceiptProgressEventArgs(ProgressEventType.PageStart, pageIndex, pages.Length);
					SendReceiptDeviceProgressEvent(progress);

					// convert print buffer from string to byte array...
					// NOTE: It is VITAL that we use  '(byte)input[index]' and NOT 'Convert.ToByte(charVal)'
					// here!!! This is the C# way to preserve the character encoding.
					// I have seen Convert.ToByte throws a System.OverflowException when you
					// attempt to this on a printer command string such as:
					//
					// command[1] = Convert.ToByte(0x1c);
					// command[2] = Convert.ToByte(27);
					//
					// --> when performed on a printer command string containing a
					// print buffer of pixel magnitude data.
					string buf = (string)item;
					byte[] byteBuf = new byte[buf.Length];
					for (int i = 0; i < byteBuf.Length; i++)
						byteBuf[i] = (byte)buf[i];
					#endregion

					#region Set batch/non-batch mode print loop...
					if(_batchPrintMode)
					{
						# region BATCH-MODE PRINT LOOP -------------------
						// Buffering is automatically enabled by the printer if the "Batch Parameters"
						// begin with buffering, "1B 62", which is sent when this printer returns
						// it's initial idle status to us - verified by inspecting registry settings.
						// Watch out for "<ESC><J>" which finishes the command buffer and "wakes" the
						// printer. This is also the signature for the end of the "Batch Parameters".
						// This information has a varying length depending on the pixel dimension.
						// Calculate it by measuring bytes between "<ESC><J>" and "<ESC><b>".
						//

						// Locate the beginning and ending of the NIPPON_START_RASTER_GRAPHIC_CMD and
						// NIPPON_STOP_RASTER_GRAPHIC_CMD respectively...
						int blockStart = -1;
						int blockEnd = -1;
						int startIndex = 0;
						byte[] rasterBitImagePattern3 = { 0x1b, 0x62 };
						byte[] rasterBitImagePattern4 = { 0x1b, 0x4a, 0x00 };
						byte[] argBlockStart;

						blockStart = IndexOfBytePattern(rasterBitImagePattern3, byteBuf, startIndex);
						blockEnd = IndexOfBytePattern(rasterBitImagePattern4, byteBuf, blockStart);

                        if(-1 == blockStart || blockEnd <= blockStart+rasterBitImagePattern3.Length)
						{
							_eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, "Printpages - Invalid start/end indices - blockStart = {0}, blockEnd = {1}.", blockStart.ToString(), blockEnd.ToString());
							_currentStatus = ReceiptPrinterDeviceStatus.UnknownErrorCondition;
							errorWritingPageData(_currentStatus, "Error writing page data.", pages.Length, NO_EJECT);
							printOk = false;
							return printOk;
                        }
						else
						{
							// 1) Send any leading preparation commands in the command string byte array
							// up to, but not including, the first instance of the NIPPON_START_RASTER_BIT_IMAGE_CMD...
							if(blockStart > 0)
							{
								argBlockStart = new byte[blockStart];
								Array.Copy(byteBuf, 0, argBlockStart, 0, blockStart);
								if(!sendPrinterCommand(argBlockStart))
								{
									errorWritingPageData(_currentStatus, "Error writing page data.", pages.Length, NO_EJECT);
									printOk = false;
									return printOk;
								}
							}

							// Distill the commands we're going to use from the command sequence...
							byte n1 = byteBuf[blockStart+2];
							byte n2 = byteBuf[blockStart+3];
							byte n3 = byteBuf[blockStart+4];

							// Extract/Misc Info...
							_eventLogger.LogEvent(EventSeverity.Informational, EventCategory.DeviceStatus, "Printpages - Extracted parameters from NIPPON_START_RASTER_GRAPHIC_CMD - n1 = {0}, n2 = {1}, n3 = {2}.", n1.ToString(), n2.ToString(), n3.ToString());

							// Set block pointers and print loop counter here...
							startIndex = blockStart + NIPPON_START_RASTER_GRAPHIC_CMD.Length;

							// token value 1
							int blockLines = _maxReceiveBufferSize/n1; // NOTE: each line of the bit image uses n1 number of bytes....
							// token value 2
							int blockSize = blockLines * n1;

							// Big command string byte array that we're going to add to and send...
							byte[] largeCmdBuf = NIPPON_START_RASTER_GRAPHIC_CMD;

							int count = blockSize;
							// Timeout tracking variables...
							TimeSpan printTime;
							DateTime beginningPrintTime = DateTime.Now;
							do
							{
								if(startIndex < blockEnd)
								{
									count = ((blockSize >  blockEnd - startIndex)?(blockEnd - startIndex):blockSize);

									// Need to re-calculate the various print loop counters and commands
									// based on number of lines in the output buffer...
									blockLines = (int)Decimal.Divide(count,n1);

									#region Check buffer fill rate...
									if(_getReceiveBufferSize && receiveBufferSize < _maxReceiveBufferSize)
									{
										#region Slow down things if you know you're about to fill printer receive buffer
										// Wait for a large enough space in the printer's receive buffer
										// to park this print block... We poll for enough room in the printer's
										// buffer, sleeping everytime we find we are currently too "full", and re-calculate our
										// blockLines counter based on whatever room the printer reports.
										bool IS_EMPTY = false;
										int bufSize = receiveBufferSize;
										int possibleBlockLines = bufSize/n1;
										if(receiveBufferSize < _maxReceiveBufferSize && receiveBufferSize == 0)
										{ // buffer is effectively fully-filled
											_eventLogger.LogEvent(EventSeverity.Informational, EventCategory.DeviceStatus, string.Format("Print buffer is full - start polling for buffer size... - receiveBufferSize = {0}", receiveBufferSize.ToString()));
											Thread.Sleep(_bufferFullDelay);
											// start "verify there is still room" polling loop here...
											do
											{
												if( !sendPrinterCommand(NIPPON_STATUS_CMD, out bufSize) || UserInteractionNeeded(_currentStatus) )
												{
													errorWritingPageData(_currentStatus, "Error writing page data.", pages.Length, EJECT_PAGE);
													printOk = false;
													return printOk;
												}

												IS_EMPTY = (bufSize > 0) ? false : true;
												if(IS_EMPTY)
												{
													printTime = DateTime.Now - beginningPrintTime;
													// Check for timeout here...
													if(printTime.TotalSeconds > PRINTING_TIMEOUT)
													{
														_currentStatus = ReceiptPrinterDeviceStatus.PaperJam;
														errorWritingPageData(_currentStatus, "Error writing page data (timeout).", pages.Length, EJECT_PAGE);
														printOk = false;
														return printOk;
													} 
													_eventLogger.LogEvent(EventSeverity.Informational, EventCategory.DeviceStatus, string.Format("Print buffer is still full - wait {0} milliseconds and try again...", _bufferFullDelay.ToString()));
													Thread.Sleep(_bufferFullDelay);
												}
											}while(IS_EMPTY);

											// get our new blockLines token...
											possibleBlockLines = bufSize/n1;
										}

										if(possibleBlockLines < blockLines)
										{
											blockLines = possibleBlockLines;
										}

										count = blockLines * n1;
										#endregion
										_eventLogger.LogEvent(EventSeverity.Informational, EventCategory.DeviceStatus, 
											string.Format("Printpages - Setting blockLines = {0}, bufSz = {1}", blockLines.ToString(), bufSize.ToString()));
									}

									_eventLogger.LogEvent(EventSeverity.Informational, EventCategory.DeviceStatus, "Printpages - Recalculated block size - blockSize = {0}, blockLines = {1}.", count.ToString(), blockLines.ToString());

									// Make sure we have a complete token to use in the high/low count h/w string
									// sent to the printer for this image...
									if(blockLines <= 0 || count <= 0)
									{ 
										_currentStatus = ReceiptPrinterDeviceStatus.UnknownErrorCondition;
										// bail out!?
										errorWritingPageData(_currentStatus, "Error writing page data.", pages.Length, EJECT_PAGE);
										printOk = false;
										return printOk;
									}
									#endregion

									// Assemble the image string here...
									byte[] frontMatter = new byte[NIPPON_START_RASTER_GRAPHIC_CMD.Length + count + NIPPON_STOP_RASTER_GRAPHIC_CMD.Length];
									largeCmdBuf[NIPPON_START_RASTER_GRAPHIC_CMD.Length - 3] = n1;
									largeCmdBuf[NIPPON_START_RASTER_GRAPHIC_CMD.Length - 1] = (byte)Decimal.Divide(blockLines,0x100);
									largeCmdBuf[NIPPON_START_RASTER_GRAPHIC_CMD.Length - 2] = 
										(byte)(blockLines - (largeCmdBuf[NIPPON_START_RASTER_GRAPHIC_CMD.Length - 1] * 256));
									// Assemble the entire raster bit imge here...
									Array.Copy(largeCmdBuf, 0, frontMatter, 0, NIPPON_START_RASTER_GRAPHIC_CMD.Length);
									Array.Copy(byteBuf, startIndex, frontMatter, NIPPON_START_RASTER_GRAPHIC_CMD.Length, count);
									Array.Copy(NIPPON_STOP_RASTER_GRAPHIC_CMD, 0, frontMatter, frontMatter.Length - NIPPON_STOP_RASTER_GRAPHIC_CMD.Length, NIPPON_STOP_RASTER_GRAPHIC_CMD.Length);

									// Send the data...
									if (!sendPrinterCommand(frontMatter, out receiveBufferSize) || UserInteractionNeeded(_currentStatus))
									{
										errorWritingPageData(_currentStatus, "Error writing page data.", pages.Length, EJECT_PAGE);
										printOk = false;
										return printOk;
									}
									// point to beginning of next buffer segment...
									startIndex += count;
									if(receiveBufferSize < _maxReceiveBufferSize)
									{
										_eventLogger.LogEvent(EventSeverity.Informational, EventCategory.DeviceStatus, 
											string.Format("Printpages - Printer's buffer is filling up... drag our feet for {0} milliseconds.",
											_printCmdDelay.ToString()));
										Thread.Sleep(_printCmdDelay); // slow down to give printer's firmware more time to make a receive buffer... 
									}

								}else{

									_currentStatus = ReceiptPrinterDeviceStatus.UnknownErrorCondition;
									errorWritingPageData(_currentStatus, "Error writing page data.", pages.Length, EJECT_PAGE);
									printOk = false;
									return printOk;
								}

								// Always abort printing if we've been at at for greater than our max time!
								printTime = DateTime.Now - beginningPrintTime;
								if(printTime.TotalSeconds > PRINTING_TIMEOUT)
								{
									_currentStatus = ReceiptPrinterDeviceStatus.PaperJam;
									errorWritingPageData(_currentStatus, "Error writing page data (timeout).", pages.Length, EJECT_PAGE);
									printOk = false;
									return printOk;
								} 
							}while(startIndex < blockEnd);
						}

                        // Last block of image data?
                        startIndex += NIPPON_STOP_RASTER_GRAPHIC_CMD.Length;
						if(startIndex < byteBuf.Length-1) // no...
						{
							// no final stop command in this block...
							int rest = byteBuf.Length - startIndex;
							byte[] lastCmdBlock = new byte[rest];
							Array.Copy(byteBuf, startIndex, lastCmdBlock, 0, rest);
							if(!sendPrinterCommand(lastCmdBlock, out receiveBufferSize) || UserInteractionNeeded(_currentStatus)) // no good!
							{
								errorWritingPageData(_currentStatus, "Error writing page data.", pages.Length, EJECT_PAGE);
								printOk = false;
								return printOk;
							}
						}
						# endregion
					}
					else
					{
						# region NON-BATCH MODE PRINT LOOP ------------
						if(!sendPrinterCommand(byteBuf, out receiveBufferSize) || UserInteractionNeeded(_currentStatus))
						{
							errorWritingPageData(_currentStatus, "Error writing page data.", pages.Length, NO_EJECT);
							printOk = false;
							return printOk;
						}
						# endregion
					}
                    # endregion

					// post-print event 
					progress = new ReceiptProgressEventArgs(ProgressEventType.PageEnd, pageIndex, pages.Length);
					SendReceiptDeviceProgressEvent(progress);

					status = PrinterStatus();
					if(UserInteractionNeeded(status))
					{
                        errorWritingPageData(status, "Error writing page data.", pages.Length, NO_EJECT);
                        printOk = false;
                        return printOk;
                    }	
					pageIndex++;
				}
				evType = ProgressEventType.ReceiptEnd_Success;
			}// if print call completed normally...
			catch (Exception e)
			{ // NOTE: This will event get fired off if the USB cable is disconnected...
				_eventLogger.LogEvent(EventSeverity.Warning, EventCategory.DeviceStatus, e.ToString());
				error = new ReceiptErrorEventArgs(ReceiptPrinterDeviceStatus.UnknownErrorCondition, e.ToString());
				SendReceiptDeviceErrorEvent(error);

				evType = ProgressEventType.ReceiptEnd_Cancel; // fire this off in lieu of printFinished on failure
				printOk = false;
			}
			finally
			{
				// post-print event
				progress = new ReceiptProgressEventArgs(evType, 0, pages.Length);
				SendReceiptDeviceProgressEvent(progress);
			}

			return printOk;
		}
#endregion

#region Private Properties
		private String LastReceiptPrinterInfo
		{
			get { return Cfg.GetString(_lastDevFoundKey, "PrinterInfo", string.Empty); }
			set { Cfg.SetString(_lastDevFoundKey, "PrinterInfo", value);}
		}
		#endregion
#region Private Functions
		// Summitted on error condition
		private void errorWritingPageData(ReceiptPrinterDeviceStatus status, string text, int pageCount, bool ejectPage = true )
		{
			ReceiptErrorEventArgs error = null;
			ReceiptProgressEventArgs progress = null;

			// log the error
			string msg = string.Format("{0} Status = {1}", text, status.ToString());
			_eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, msg);

			// send an error report to device manager
			error = new ReceiptErrorEventArgs(status, text);
			SendReceiptDeviceErrorEvent(error);

			// send a PrintingCancelled all pages to indicate receipt device has stopped
			progress = new ReceiptProgressEventArgs(ProgressEventType.ReceiptEnd_Cancel, 0, pageCount);
			SendReceiptDeviceProgressEvent(progress);

			// Should we discard any remaining print?
			if( ejectPage ) {
				discardRemainingPrint(status);
			}
		}

		// Summitted on error condition
		private void discardRemainingPrint(ReceiptPrinterDeviceStatus status)
		{
			// This will eject and cut the remaning paper when the printer reports a state that needs user interaction
			if(UserInteractionNeeded(status))
			{
				sendPrinterCommand(NIPPON_EJECT_AND_CUT_PAPER_CMD);
			}
		}

		private bool UserInteractionNeeded(ReceiptPrinterDeviceStatus status)
		{
			bool needed = false;

			// Test Device Manager...
			if( status == ReceiptPrinterDeviceStatus.Head_Open ||
				status == ReceiptPrinterDeviceStatus.OutOfPaper ||
				status == ReceiptPrinterDeviceStatus.OnlineButNotReady ||
				status == ReceiptPrinterDeviceStatus.PaperJam ||
				status == ReceiptPrinterDeviceStatus.Paper_Low	||
				status == ReceiptPrinterDeviceStatus.OnlineAndBusy	||
				status == ReceiptPrinterDeviceStatus.Cutter_Error ||
				status == ReceiptPrinterDeviceStatus.Offline )
			{
				needed = true;
			}
			
			return needed;
		}

		#region printer command functions...
		// sends a single command to the printer, non-ack expected... returns false if communication failed.
		private bool sendPrinterCommand(byte[] cmd)
		{
			int ignore = -1;
			return sendPrinterCommand(cmd, out ignore);
		}

		// legacy printer command, same as a write with non-ack expected... returns false if communication failed.
		private bool sendPrinterCommand(byte[] cmd, out int receiveBufSize)
		{
			uint ignore1 = 7; // max status length...
			byte[] ignore2 = null;
			uint ignore3 = 0;
			if(!_getReceiveBufferSize)
				ignore1 = 0; // do not expect an ACK...

			bool status = sendPrinterCommand(cmd, ignore1, out ignore2, out ignore3, out receiveBufSize);
			return status;
		}

		// this function will write bytes to the port, expecting a response if desired. Returns false on error.
		private bool sendPrinterCommand(byte[] cmd, uint bytesToRead, out byte [] response, out uint bytesRead)
		{
			int ignore = -1;
			return sendPrinterCommand(cmd, bytesToRead, out response, out bytesRead, out ignore);
		}

		// legacy function... this function will write bytes to the port, expecting a response if desired.
		// Returns false on error and receiveBufSize is calculated by parsing the auto-status return sting inside this function...
		private bool sendPrinterCommand(byte[] cmd, uint bytesToRead, out byte [] response, out uint bytesRead, out int receiveBufSize)
		{
			bool readStatus = false;

			bytesRead = 0;
			response = null;
			receiveBufSize = _maxReceiveBufferSize;
			ICommPort port = null;
			try
			{
				port = new CommPort();
				port.PortAddr = _path;
				bool portOpen = port.OpenPort();

				if(portOpen)
				{
					// Send command
					if(port.WriteData(cmd))
					{
						// Read response - check for good read and insufficient lengths...
						bool cmdError = true;
						int numOfRetries = 3;
						int count = 0;
						do 
						{
							readStatus = port.ReadData(128, ref response, ref bytesRead);
							LogCommandResponse(cmd, response);

							count++;
							if(count >= numOfRetries || (readStatus && bytesRead >= bytesToRead))
							{
								cmdError = false; // exit loop
							}else{
								_eventLogger.LogEvent(
									EventSeverity.Informational, EventCategory.DeviceStatus, "sendPrinterCommand - invalid response. Bad read or insufficient data returned. Try again...\n\nbGoodRead = {0}, bytesRead = {1}, bytesToRead = {2}, retry = {3}.",
									(readStatus)?"true":"false", bytesRead.ToString(), bytesToRead.ToString(), count.ToString());
							}

						}while (cmdError);

						// Insufficient bytes read, do not check info string - most likely not there at all on error...
						if (bytesRead >= NIPPON_STATUS_BYTES_TO_READ && _getReceiveBufferSize)
						{
							ParseUSBAutoReply(response, out receiveBufSize);
							if (bytesRead < bytesToRead)
							{
								_eventLogger.LogEvent(EventSeverity.Informational, EventCategory.DeviceStatus, 
									string.Format("sendPrinterCommand - Received autoReply response, but insufficient data returned. Printer's input buffer is probably blocked as a result of an error condition [buffer size = {0}].", receiveBufSize.ToString()));
							}
						}else if(!readStatus){

							// Of the noted communication errors return Jam.
							_currentStatus = ReceiptPrinterDeviceStatus.PaperJam;
							_eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, "sendPrinterCommand - Communication error! Read Data failed.");
						}
						
					}else{

						// Of the noted communication errors return Jam.
						_currentStatus = ReceiptPrinterDeviceStatus.PaperJam;
						_eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, "sendPrinterCommand - Communication error! Write Data failed.");
					}
				}
				else
				{
					// Of the noted communication errors return Jam.
					_currentStatus = ReceiptPrinterDeviceStatus.PaperJam;
					_eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, "sendPrinterCommand - Communication error! Open Port failed.");
				}
			}
			catch (Exception e)
			{
				_currentStatus = ReceiptPrinterDeviceStatus.UnknownErrorCondition;
				_eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, string.Format("sendPrinterCommand - ERROR! Exception caught:\n{0}", e.ToString()));
			}
			finally
			{
				// Release resource...
				port.ClosePort();
			}

			return readStatus;
		}

		private void LogCommandResponse(byte[] command, byte[] response)
		{
			if (_eventLogger.LoggingLevel >= EventSeverity.Informational)
			{
				StringBuilder cmd = new StringBuilder("Command = {");
				for (int i = 0; i < command.Length; i++)
				{
					cmd.Append(String.Format("0x{0,2:X2}", (int)command[i]));
					if (i + 1 == command.Length)
					{
						cmd.Append("}");
					}
					else
					{
						cmd.Append(",");
					}
				}

				StringBuilder resp = new StringBuilder("Response = {");
				if (response.Length > 0)
				{
					for (int i = 0; i < response.Length; i++)
					{
						resp.Append(String.Format("0x{0,2:X2}", (int)response[i]));
						if (i + 1 == response.Length)
						{
							resp.Append("}");
						}
						else
						{
							resp.Append(",");
						}
					}
				}
				else
				{
					resp.Append("}");
				}

				_eventLogger.LogInfo(String.Format("Printer command/response:\n\n{0}\n\n{1}", cmd.ToString(), resp.ToString()));
			}
		}
		// this function is called inside sendPrinterCommand and will look in response string and 
		// set the receiptPrinterStatus field as well as generate the receiveBufferSize element...
		private bool ParseUSBAutoReply(byte[] receivedData, out int receiveBufSize)
		{
			bool status = true;
			receiveBufSize = -1; // value here doesn't matter as long as it's out of range...

			int recvBufResponseIdx = IndexOfBytePattern(NIPPON_RECEIVE_BUFFER_RESPONSE, receivedData, 0);
			if (receivedData != null && recvBufResponseIdx >= 0 && receivedData.Length > NIPPON_BYTES_IN_RECV_BUFFER_BYTES_TO_READ)
			{
				// We need to extract at least one byte (before the start of the response)
				// here to be able to determine printer's status!!!
				if (recvBufResponseIdx > 0)
				{
					_currentStatus = ConvertByteToReceiptPrinterDeviceStatus(receivedData[recvBufResponseIdx - 1]);
				}

				// we expect an answer in bytes, but each byte is representitive of 1024 bytes...
				receiveBufSize = receivedData[recvBufResponseIdx+NIPPON_RECEIVE_BUFFER_IDX] * 1024; 
				_eventLogger.LogEvent(EventSeverity.Informational, EventCategory.DeviceStatus, "Printer receive buffer size = " + receiveBufSize + " bytes.");

			}else{
				status = false;
			}

			return status;
		}

		private int ParseUSBAutoReply(byte[] receivedData)
		{
			int i;
			if(ParseUSBAutoReply(receivedData, out i))
				return i;

			return -1;
		}

		private string PrinterModel()
		{
			#region local variables...
			string modelName = null; // i.e. NP-3411
			// STX quasi printer return string format modifier...
			byte[] stx = {0xFF, GET_MODEL_INFO}; // 0xFF 0x02
			bool printerRespOk = false;
			uint responseByteCnt = 0;
			int eos = 0;
			int count = 0;
			#endregion

			do
			{
				byte[] response = null;
				responseByteCnt = 0;
				count++;
				if(sendPrinterCommand(NIPPON_MODEL_INFO_CMD, NIPPON_MODEL_INFO_BYTES_TO_READ, out response, out responseByteCnt))
				{
					// log the response string regardless...
					string respStr = Encoding.ASCII.GetString(response, 0, (int)responseByteCnt);  
					if(respStr.StartsWith(Encoding.ASCII.GetString(stx, 0, stx.Length)))
					{
						// eos should contain "<null-terminator>"
						eos = respStr.IndexOf('\0') - stx.Length;
						if(eos >= stx.Length && stx.Length >= 0 && eos <= responseByteCnt)
						{
							modelName = respStr.Substring(stx.Length, eos);
							printerRespOk = true; // exit loop
						}else{
							_eventLogger.LogEvent(EventSeverity.Informational, EventCategory.DeviceStatus,
								string.Format("PrinterModel - Bad string. EOS = {0}, bytesRead = {1}", eos.ToString(), responseByteCnt.ToString()));
						}
					}else{
						_eventLogger.LogEvent(EventSeverity.Informational, EventCategory.DeviceStatus,
							string.Format("PrinterModel - Invalid response format: {0}", respStr));
					}
				}

			}while(!printerRespOk && count < 3);

			if(modelName == null)
			{
				_eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus,
					string.Format("PrinterModel - Error reading printer id. Printer input buffer may be blocked due to an error condition. Status = {0}",
					_currentStatus.ToString()));
			}

			return modelName;
		}
		private string PrinterFWVer()
		{
			#region local variables
			string fwRevision = null; // i.e. Ver.V1.05 12/18/02
			// STX quasi printer return string format modifier...
			byte[] stx = {0xFF, GET_FW_INFO}; // 0xFF 0x03
			bool printerRespOk = false;
			uint responseByteCnt = 0;
			int count = 0;
			#endregion

			do
			{
				byte[] response = null;
				responseByteCnt = 0;
				count++;
				if(sendPrinterCommand(NIPPON_FW_INFO_CMD, NIPPON_FW_INFO_BYTES_TO_READ, out response, out responseByteCnt))
				{
					// log the response string regardless...
					string respStr = Encoding.ASCII.GetString(response, 0, (int)responseByteCnt);  
					if(respStr.StartsWith(Encoding.ASCII.GetString(stx, 0, stx.Length)))
					{
						// Last element is minor fw rev we don't care about but do check lengths...
						if(responseByteCnt >= NIPPON_FW_INFO_BYTES_TO_READ)
						{
							fwRevision = respStr.Substring(stx.Length, (int)NIPPON_FW_INFO_LEN);
							printerRespOk = true; // exit loop
						}else{
							_eventLogger.LogEvent(EventSeverity.Informational, EventCategory.DeviceStatus,
								"PrinterFWVer - Bad string ( {0} ), bytesRead = {1}", 
								respStr, responseByteCnt.ToString());
						}
					}else{
						_eventLogger.LogEvent(EventSeverity.Informational, EventCategory.DeviceStatus,
							"PrinterFWVer - Invalid response format (this may be normal if this printer model does not support this command, or the printer may be in an error state)");
					}
				}

			}while(!printerRespOk && count < 3);

			if(fwRevision == null)
			{
				_eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus,
					string.Format("PrinterFWVer - Error reading firmware version (this may be normal if this printer model does not support this command, or the printer may be in an error state). Printer input buffer may be blocked due to an error condition. Status = {0}",
					_currentStatus.ToString()));
			}

			return fwRevision;
		}

		#endregion

		// Loads the USB device path substring to model name mappings from the configuration
		private void LoadReceiptPrinterModels()
		{
			string subkey = PrivateConfigurationKey + @"\" + USB_PRINTER_MODEL_KEY + @"\";

			string[] itemNames = Cfg.GetValueNames(subkey);
			foreach (String name in itemNames)
			{
				String modelName = Cfg.GetString(subkey, name, string.Empty);
				_validDosDeviceSubstrings.Add(modelName.ToLower(), name);
			}
		}

		// Called by UsbReceiptPrinterPresent() when a printer has been found...
		private void getDeviceConfigData()
		{
			// Get the user's (current) config prefs object for this printer's model and use that
			// when communicating with the printer - this override is used here because we sometimes issue
			// commands to printers depending on their receive buffer size and don't
			// want the user to FORCE us to use a predetermined size...
			_maxReceiveBufferSize = 0;

			string subkey = PrivateConfigurationKey + @"\" + SETTINGS_KEY + @"\" + _model + @"\";
			_batchPrintMode = Cfg.GetBool(subkey, "BatchPrintModeEnabled", false);
			_getReceiveBufferSize = true;
			_maxReceiveBufferSize = Cfg.GetInt(subkey, "MaxBufferSize", 10240); // 10K default
			_bufferFullDelay = Cfg.GetInt(subkey, "BufferFullDelay", 0);
			_printCmdDelay = Cfg.GetInt(subkey, "PrintCmdDelay", 0);

			_eventLogger.LogEvent(EventSeverity.Warning, EventCategory.DeviceStatus,
				"Setting printer configuration for {0}. BatchPrintModeEnabled = {1}, ReadBufSizeSupported = {2}, MaxBufferSize = {3}, BufferFullDelay = {4}, PrintCmdDelay = {5}",
				_model, (_batchPrintMode)?"true":"false", (_getReceiveBufferSize)?"true":"false", _maxReceiveBufferSize.ToString(), _bufferFullDelay.ToString(), _printCmdDelay.ToString() );
		}

		#region Get/Set Device Path...
		private bool UsbReceiptPrinterPresent()
		{
			return UsbReceiptPrinterPresent(null);
		}
		private bool UsbReceiptPrinterPresent(string path)
		{
			string[] devPaths = QueryDosDevice();

			if(devPaths == null)
			{
				_eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, "Nippon Primex USB receipt printer, Could not get DosDevices.");
				return false;
			}

			bool found = false;
			for (int i = 0; i < devPaths.Length && !found; i++)
			{
				string devPath = devPaths[i];
				string lowDevPath = devPath.ToLower();

				if(path == null)
				{
					ICollection modelKeys = _validDosDeviceSubstrings.Keys;
					foreach(string modelKey in modelKeys)
					{
						if( lowDevPath.IndexOf(modelKey) >= 0 )
						{
							found = true;
							_model = (string)_validDosDeviceSubstrings[modelKey];
							_path = "\\\\?\\" + devPath;
						} 
					}
				} else if ("\\\\?\\" + devPath == path) {
					found = true;
				}
			}

			if( found )
			{
				getDeviceConfigData();
			}

			return found;
		}

		private static string[] QueryDosDevice()
		{
			uint ucchMax = 100; // Max Number of Wide Chars, returned by the Function
        
			/* Let's find out how much buffer do we need */
			uint dwReturnValue = 0;
		
			while (0 == dwReturnValue)
			{
				IntPtr deviceList = Marshal.AllocHGlobal((int)ucchMax);
				if (deviceList != IntPtr.Zero)
				{
					try
					{
						// Get the Device Path...
						dwReturnValue = QueryDosDevice(null, deviceList, ucchMax);
						if(dwReturnValue != 0)
						{
							string str = Marshal.PtrToStringAnsi(deviceList, (int)dwReturnValue);
							return str.Split('\0');
						}

						if (Marshal.GetLastWin32Error() != ERROR_INSUFFICIENT_BUFFER)
						{
							// Fail if the error code was not ERROR_INSUFFICIENT_BUFFER... 
							Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
						}

						// The ucchMax specified to the API was insufficient, increase it by 10 times. 
						ucchMax *= 10; 
					}
					finally
					{
						// Free the alloacted memory...
						Marshal.FreeHGlobal(deviceList);
					}
				}else{
					throw new System.OutOfMemoryException();
				}
			}

			return null;
		}
#endregion // of Get/Set Device Path
#endregion // end of private functions
	}
}
