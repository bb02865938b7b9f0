using System;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Text;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Payment.GenericFilePP
{
	public class GenericFilePaymentProcessor : RetailPaymentBase
	{
		// files are imported from consts for easy debug
		static string          DELIMITER = "####";
		static int             POLLINTERVAL = 3000;            // 3 seconds for file polling
		static int TRANSACTION_POLLS = 98;
		static int             HEALTH_POLLS = 10;              // Maximum 30 seconds for validating Health
		// following are error IDs to be mapped to errors in configuration file
		// custom errors from solution
		static string NO_ERROR               = "000";
		static string ERR_VOID               = "001";
		static string ERR_DECLINED           = "003";
		static string ERR_CANCELLED          = "004";
		static string ERR_PAPER_OUT          = "005";
		static string ERR_CARD_NOT_ACEPTED   = "010";			//unrecognized card type
		static string ERR_CARD_EXPIRED       = "011";			//card has expired
		static string ERR_CARD_PREVALID      = "012";			//card is not valid yet
		static string ERR_CARD_INVALID       = "013";			//card is not recognized
		static string ERR_EXCEEDS_CREDIT     = "014";			//credit card limit exceeded
		static string ERR_TIMOUT             = "080";			//payment response timed out
		static string ERR_TIMOUT_SWIPE       = "081";			//customer credit card tiemout
		static string ERR_TIMOUT_SELECTION   = "082";			//failed to select an item from a list for a device
		static string ERR_TIMOUT_PIN         = "083";			//customer took too long to enter pin number
		static string ERR_TIMOUT_RECEIPT     = "084";			//failed to remove the receipt for some reason
		static string ERR_NO_DEVICE          = "090";			//pinpad device not connected
		static string ERR_COM_HOST           = "092";			//problem communicating with host
		static string ERR_COM_TXN            = "093";			//problem communicating with host
		static string ERR_COM_POS            = "094";			//general payment solution problem
		static string ERR_HUMAN_NEEDED_      = "900";			// some human intervention needed
		static string ERR_DEVICE_NOT_FOUND   = "999";
		string m_healthCheck;
		private string SOLUTION_PATH = Cfg.GetString("GenericFilePPSettingsPrivate\\FileAPISettings", "clientprgm-location", "");
		private string SOLUTION_EXE = Cfg.GetString("GenericFilePPSettingsPrivate\\FileAPISettings", "clientprgm-name", "");
		private string OUT_FILE = Cfg.GetString("GenericFilePPSettingsPrivate\\FileAPISettings", "filename-outfromclient", "");
		private string IN_FILE = Cfg.GetString("GenericFilePPSettingsPrivate\\FileAPISettings", "filename-intoclient", "");
		private int StaleFileTimeout = Cfg.GetInt("GenericFilePPSettingsPrivate\\FileAPISettings", "stalefiletimeout", 5);
		private string m_country_code = Cfg.GetString("GenericFilePPSettingsPrivate\\FileAPISettings", "countrycode", "");
		// cc card type to pass to solution in request file
		PaymentType m_cardType;

		/// <summary>
		/// Constructor
		/// </summary>
		public GenericFilePaymentProcessor()
		{
			m_logger = new Velneto.RetailPlatform.Logging.LoggingHelper("GenericFilePaymentProcessor");
			m_logger.LogInfo("Executing constructor");
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~GenericFilePaymentProcessor()
		{
		}

		/// <summary>  public int Initialize()    Get the startup value
		/// This function will be called with the first Purchase for each round of check out and returns the following values
		///	 0	The device was able to be accessed and ready to take the payment amount
		/// 3	The device was not responding and the timeout has be reached
		/// 11	Payment device not found or not responding
		/// </summary>
		public override InitError Initialize()
		{
			return InitError.NO_ERROR;
		}

		/// <summary> public bool RequiresReceipt()
		/// TRUE or FALSE, Does the pin pad payment processor require a receipt
		/// </summary>
		public override bool RequiresReceipt
		{
			get
			{
				bool requiresReceiptP = Cfg.GetBool("PrivPayProcessing\\GeneralSettings\\","RequiresReceipt",true);
				return requiresReceiptP;
			}
		}

		/// <summary> public bool RequiresRunTimePaymentType()
		/// TRUE or FALSE, Does the pin pad payment processor request a type at run time
		/// </summary>
		public override bool RequiresRunTimePaymentTypeGUI
		{
			get
			{
				bool requiresRuntimePaymentTypeGuiP = Cfg.GetBool("PrivPayProcessing\\GeneralSettings\\","RequiresRunTimePaymentTypeGUI",false);
				return requiresRuntimePaymentTypeGuiP;
			}
		}

		/// <summary>  public int Purchase()    Call the pinpad and take the payment
		/// This function will be called every time a purchase is required
		/// and returns the following values
		/// An "Result" object with the following POTENTIAL values
		/// </summary>
		public override Result Purchase(PaymentType cardType, string refNum, string amount, string track1Data, string track2Data)
		{
			// check payment solution health
			// check payment file availability. Restart client if not.
			InitDataParameters();
			m_cardType = cardType;

			deleteStaleFile();					// clean up any stale output files from the payment system,
												//     or old request files from previous, possibly failed, transaction

			writeFiletoClient(amount, refNum, m_country_code, cardType);

			PaymentFailureCode theError = waitForClientFile();

			if (theError != PaymentFailureCode.NO_ERROR)
			{
				m_Result.Status = PaymentStatusCode.FAILURE;
				m_Result.FailureReason = theError;
				writeErrorFiletoClient();
			}
			else
			{
				m_Result.Status = PaymentStatusCode.SUCCESS;
				char[] chars = {'0'};
				string approved = m_Result.AmountApproved.TrimStart(chars);
				if ( amount.Equals(approved) == false )
				{
					Media.IMediaSupport theMedia = Media.MediaSupport.Instance;
					string balanceStr = theMedia.GetTextString("Receipt.CardBalance");
					m_sReceiptData += '\n' + balanceStr + " " + m_Result.AmountApproved;

				}

			}
			base.FirePaymentDoneEvent();

			return m_Result;
		}

		/// <summary> Close batch. Report errors as pmError
		/// </summary>
		public override int CloseBatch()
		{
			return 0;
		}

		/// <summary> Do any diagnostic thing
		/// </summary>
		public override Result DoDiagnostic()
		{
			return null;
		}

		/// <summary> Do the terminal health check
		/// TRUE = Device is online, FALSE = Device is offline
		/// </summary>
		public override bool TerminalHealthCheck()
		{
			bool responseP = false;
			InitDataParameters();

			try
			{
				FileInfo aFile = new FileInfo(SOLUTION_PATH+OUT_FILE);
				DateTime now = DateTime.Now;
				DateTime timeout = now.AddMinutes(-StaleFileTimeout);
					if (!aFile.Exists || ( aFile.Exists && aFile.LastWriteTime < timeout ))
				{
					deleteStaleFile();
					m_logger.LogInfo(" No health check file from payment solution in TerminalHealthCheck()");
					this.cycleSolutionProcess();	// solution process is not running, so cycle it.
				}
			}
			catch (Exception e)
			{
				m_logger.LogErr(" exception checking on health file existence: ", e.ToString());
			}

			// solution should maintain the health check file. If it's not found, assume exe is brain dead.
			try
			{
				//*****Retrieve Terminal Info (Health Check)
				FileStream aFileStream = new FileStream(SOLUTION_PATH + OUT_FILE, FileMode.Open, FileAccess.Read);
				StreamReader aFileReader = new StreamReader(aFileStream);

				string line = aFileReader.ReadLine();  // skip delimiter
				line = aFileReader.ReadLine();         // get error code,   success is "000"
				if ( line.Equals(NO_ERROR) )
				{
					m_logger.LogInfo(" health check file found and no error");
					m_healthCheck = aFileReader.ReadLine();
					string temp = aFileReader.ReadLine();
					m_healthCheck = m_healthCheck + "  " + temp;
					responseP     = true;
				}
				else if ( line.Equals(ERR_PAPER_OUT) )
				{	// paper out does not take the terminal offline
					m_healthCheck = aFileReader.ReadLine();
					string temp = aFileReader.ReadLine();
					m_healthCheck = m_healthCheck + "  " + temp + " :Paper out";
					responseP     = true;
				}
				else
				{
					m_logger.LogInfo(" health check file found with error: " + line);
					m_healthCheck = "Common.Error";
				}
				aFileReader.Close();

				// leave the files in good shape for the next guy
				FileInfo aFileinfo = new FileInfo(SOLUTION_PATH + OUT_FILE);
				aFileinfo.Delete();    //delete old response file
			} // end try
			catch (Exception e)
			{
				// if it was file not found, that's to be expected, otherwise trace it
				if (e is FileNotFoundException)
				{
					m_logger.LogInfo(" No health check file found: " + e.ToString());
				}
				else
				{
					m_logger.LogErr(" Problem accessing health check file in Healthcheck: " + e.ToString());
				} // end else
			} // end catch

			return responseP;
		}
		//*********************************************************************************************************

		/// <summary> Cancel the current purchase
		/// </summary>
		public override void CancelCurrentPurchase()
		{

		}

		public override string GetErrorDetail()
		{
			return m_sDetailedError;
		}

		public override string GetTerminalDevInfo()
		{
			return m_healthCheck;
		}

		public override Result RecoverTransactionRequired()
		{
			return null;
		}

		public override string FormattedReceipt
		{
			get
			{
				return m_sReceiptData;
			}
		}

		//***************************** private **********************************
		/// <summary> zero out each of the return data parameters in case the
		/// payment dll or one it calls fails to do so.
		/// </summary>
		private void InitDataParameters()
		{
			m_sReceiptData = null;
			m_sDetailedError = null;
			m_Result = new Result();
			m_Result.ErrorDetails = " ";  // if operational summary file says exits, don't want a null here.
		}

		private void deleteStaleFile()
		{
			m_logger.LogInfo(" deleteStaleFile starting");

			try
			{
				FileInfo aFile = new FileInfo(SOLUTION_PATH + OUT_FILE);

				if ( aFile.Exists )
				{
					aFile.Delete();
					m_logger.LogInfo(" deleteStaleFile: old file deleted!");
				}

			}
			catch (Exception e)
			{
				m_logger.LogErr(" deleteStaleFile: exception deleting old file: " + e.ToString());
			}
		}   // end of function

		public void writeFiletoClient(string amount, string refnum, string countrycode, PaymentType theType)
		{
			string cardType = "UNKNOWN";
			switch (theType)
			{
			case PaymentType.Credit:
				cardType = "CREDIT";
				break;
			case PaymentType.Debit:
				cardType = "DEBIT";
				break;
			case PaymentType.Gift:
				cardType = "GIFT";
				break;
			case PaymentType.Check:
				cardType = "KKC";
				break;
			}

			m_logger.LogInfo(" writeFiletoClient starting");

			try
			{
				StreamWriter aFile = new StreamWriter(new BufferedStream(new FileStream(SOLUTION_PATH+IN_FILE, FileMode.OpenOrCreate, FileAccess.Write)));
				aFile.WriteLine(DELIMITER);
				aFile.WriteLine(amount);
				aFile.WriteLine(refnum);
				aFile.WriteLine(countrycode);
				aFile.WriteLine(cardType);
				aFile.WriteLine(DELIMITER);
				aFile.Flush();
				aFile.Close();
			}
			catch (Exception e)
			{
				m_logger.LogErr(" writeFiletoClient, exception: " + e.ToString());
			}
		}
		/// <summary> writeErrorFiletoClient()
		/// <para> Write "Error SOLUTION_PATH+IN_FILE" to indicate error condition</para>
		/// </summary>
		public void writeErrorFiletoClient()
		{

			m_logger.LogInfo(" writeErrorFiletoClient starting");

			try
			{
				FileInfo aFile = new FileInfo(SOLUTION_PATH + IN_FILE);
				if ( aFile.Exists )
				{
					aFile.Delete();
					m_logger.LogInfo(" writeErrorFiletoClient: old file deleted!");
				}

				StreamWriter aWriteFile = new StreamWriter(new BufferedStream(new FileStream(SOLUTION_PATH + IN_FILE, FileMode.OpenOrCreate, FileAccess.Write)));
				aWriteFile.WriteLine(DELIMITER);
				aWriteFile.Flush();
				aWriteFile.Close();
			}
			catch (Exception e)
			{
				m_logger.LogErr(" writeErrorFiletoClient, exception: " + e.ToString());
			}
		}
		/// <summary> waitForClientFile()
		/// <para> Wait for client file, i.e. SOLUTION_PATH+OUT_FILE to be written with transaction data</para>
		/// </summary>
		public PaymentFailureCode waitForClientFile()
		{
			m_logger.LogInfo(" waitForClientFile starting");

			PaymentFailureCode returnValue = PaymentFailureCode.NO_ERROR;

			String error  = null;						// solution error code;
			int i = 0;
			String approvalCode = null;
			String accountNumber = null;
			String terminalID = null;
			String cardLabel = null;
			String transactionAmount = null;
			String expDate = null;
			String transactionType = null;
			String aLine  = null;						// temp line for error processing

			for ( ; i<TRANSACTION_POLLS; i++ )				// wait for ServiceHandler response file with a timeout
			{
				FileInfo aFile = new FileInfo(SOLUTION_PATH+OUT_FILE);
				if ( aFile.Exists && aFile.Length > 0 )
				{
					break;
				}

				Thread.Sleep(POLLINTERVAL);  // Wait until Response file
			} // end for, polling for transaction response file
			if ( i == TRANSACTION_POLLS )     // never got a response file, timed out
			{
				m_logger.LogWarn(": Timed out waiting for response file in waitForClientFile");
				returnValue = PaymentFailureCode.CHANGE_STANDBY_ERROR;	// use generic device not found return
			}
			else     // response file exists
			{
				try
				{

					FileStream aFileStream = new FileStream(SOLUTION_PATH + OUT_FILE, FileMode.Open, FileAccess.Read);
					StreamReader aFileReader = new StreamReader(aFileStream);
					aLine = aFileReader.ReadLine();      // skip delimiter, should be by self at start of file
					int index =aLine.IndexOf(DELIMITER);
					if ( index == -1 )
					{
						m_logger.LogErr(": malformed response file in waitForClientFile. No start delimiter.");
						returnValue = PaymentFailureCode.GENERAL_ERROR;	// CardServices generic error code;
					} // end if
					else
					{
						error = aFileReader.ReadLine();      // read transaction error code
						try
						{
							transactionType = aFileReader.ReadLine();		// if error, take from config

							approvalCode = aFileReader.ReadLine();
							accountNumber = aFileReader.ReadLine();
							terminalID = aFileReader.ReadLine();
							aLine = aFileReader.ReadLine();  // skip field 6
							aLine = aFileReader.ReadLine();  // skip field 7
							cardLabel = aFileReader.ReadLine();
							expDate = aFileReader.ReadLine();
							aLine = aFileReader.ReadLine();  // skip field 10
							aLine = aFileReader.ReadLine();  // skip field 11
							transactionAmount = aFileReader.ReadLine();
							aLine = aFileReader.ReadLine();
							aLine = aFileReader.ReadLine();
							aLine = aFileReader.ReadLine();
							aLine = aFileReader.ReadLine();
							aLine = aFileReader.ReadLine();
							aLine = aFileReader.ReadLine();
							aLine = aFileReader.ReadLine();
							aLine = aFileReader.ReadLine();
							aLine = aFileReader.ReadLine();
							aLine = aFileReader.ReadLine();
							aLine = aFileReader.ReadLine();

							index =aLine.IndexOf(DELIMITER);
							if ( index == -1 )
							{
								m_logger.LogWarn(":Warning parsing transaction file: no end delimiter. Ignored.");
							}
							else
							{
								// next field is receipt data
								try
								{
									aLine = aFileReader.ReadLine();
									while ( aLine.IndexOf(DELIMITER) == -1 )
									{
										m_sReceiptData += '\n' + aLine;
										aLine = aFileReader.ReadLine();
									} // end while loop
									m_sReceiptData += '\n'; // end receipt data with a newline
								}
								catch (Exception e)
								{
									m_logger.LogWarn(":Exception looking for optional receipt data. Ignored! " + e.ToString());
								}
							}
						} // end try
						catch (Exception e)
						{
							m_logger.LogErr(":Exception parsing transaction file: " + e.ToString());
						}
						if (error.Equals(NO_ERROR))
						{
							// if any parse values are NULL, format error, not success.
							if (approvalCode != null &&
							    accountNumber != null &&
							    terminalID != null &&
							    cardLabel != null &&
							    transactionAmount != null &&
							    expDate != null)
							{
								m_Result.AuthNumber = approvalCode;
								m_Result.CardNumber = accountNumber;
								m_Result.TerminalID = terminalID;
								m_Result.CardType = m_cardType;  // from parameter in Purchase call.
								m_Result.CardTypeDetail = cardLabel;
								m_Result.AmountApproved = transactionAmount;
								m_Result.CardExpiration = expDate;

							} // end if valid data fields
							else
							{
								returnValue = PaymentFailureCode.CHANGE_STANDBY_ERROR;	//timed out, device not found return value;
								m_Result.ErrorDetails = " ";  // if operational summary file says timeout, don't want a null here.
							} // end else
						} // end if (error.Equals(NO_ERROR))
						else
						{
							// returnValue will be set to appropriate failure code based
							// on the receipt of a specific error code.
							returnValue = lookupError(error);

							string theError = Cfg.GetString("PaymentFileAPIErrors\\ErrorMsg", error, " ");
							if (theError.Equals(" ") == false)
							{
								if (transactionType == null)
									transactionType = "";
								theError = MediaSupport.Instance.GetTextStringSubst(theError, new string[] { transactionType });
							}
							m_Result.ErrorDetails = theError;

						} // end else
					} // end else

					aFileReader.Close();
					aFileReader = null;

					// leave the files in good shape for the next guy
					FileInfo aFileinfo = new FileInfo(SOLUTION_PATH + OUT_FILE);
					aFileinfo.Delete();    //delete old response file
				} // end try
				catch (Exception e)
				{
					m_logger.LogErr(": Exception reading response file in waitForClientFile: " + e.ToString());
					returnValue = PaymentFailureCode.GENERAL_ERROR;  // CardServices generic error code
				} // end catch
			} // end else // response file exits

			return returnValue;
		} // end of function waitForClientFile


		/// <summary> cycleSolutionProcess() - private method to restart the
		/// <para> payment solution process in case it has crashed or been closed awkwardly. </para>
		/// </summary>
		private void cycleSolutionProcess()
		{
			try
			{
				m_logger.LogInfo(" cycleSolutionProcess() called. ");
				ProcessStartInfo startInfo = new ProcessStartInfo();
				startInfo.FileName = "ProcessTerminator.exe";
				startInfo.Arguments = SOLUTION_EXE;
				startInfo.WorkingDirectory = @"e:\zalsalio\bin";
				startInfo.UseShellExecute = false;
				startInfo.CreateNoWindow = true;

				using (Process myProc = new Process())
				{
					myProc.StartInfo = startInfo;
					myProc.Start();
					myProc.WaitForExit();
					m_logger.LogInfo(" finished waiting for client program termination. ");

				} // end using

				using (Process clientTest = Process.Start(SOLUTION_PATH + SOLUTION_EXE))
				{
					waitForHealthFile();
				}
				m_logger.LogInfo(" finished waiting for client program restart. ");
			}
			catch (Exception e) 
			{
				m_logger.LogErr(" cycleIngenicoProcess() exception: " + e.ToString());
			}

			return;
		} // end of function cycleSolutionProcess

		//*********************************************
		/// <summary> waitForHealthFile() - private method to
		/// <para> wait for solution health response file with a timeout. </para>
		/// </summary>
		private void waitForHealthFile()
		{

			m_logger.LogInfo(" waitForHealthFile starting");

			int i = 0;
			for ( ; i<HEALTH_POLLS; i++ )				// wait for ServiceHandler healthcheck file with a timeout
			{
				FileInfo aFile = new FileInfo(SOLUTION_PATH+OUT_FILE);
				if (aFile.Exists)
				{
					break;
				}

				Thread.Sleep(POLLINTERVAL);  // Wait until Response file
			} // end for, polling for health status response file
			if ( i == HEALTH_POLLS )     // never got a response file, timed out
			{
				m_logger.LogInfo(" Timed out waiting for response file in waitForHealthFile");
				return;
			}

			m_logger.LogInfo(" Health file found in waitForHealthFile");
		} // end of function waitForHealthFile

		private Velneto.RetailPlatform.CommonDefs.PaymentFailureCode lookupError(string transError)
		{
			Velneto.RetailPlatform.CommonDefs.PaymentFailureCode returnValue = PaymentFailureCode.UNKNOWN_ERROR;

			m_logger.LogInfo(" error returned from payment solution: " + transError);
			string theError = Cfg.GetString("PaymentFileAPIErrors\\ErrorMsg", transError);
			if (transError.Equals(ERR_VOID))
			{
				returnValue = PaymentFailureCode.REJECTED_TRANSACTION_ERROR;
			}
			else if (transError.Equals(ERR_DECLINED))
			{
				returnValue = PaymentFailureCode.REJECTED_TRANSACTION_ERROR;
			}
			else if (transError.Equals(ERR_CANCELLED))
			{
				returnValue = PaymentFailureCode.BATCH_CODE_ERROR;
			}
			else if (transError.Equals(ERR_PAPER_OUT))
			{
				returnValue = PaymentFailureCode.BATCH_CODE_ERROR;
			}
			else if (transError.Equals(ERR_CARD_NOT_ACEPTED))
			{
				returnValue = PaymentFailureCode.REJECTED_TRANSACTION_ERROR;
			}
			else if (transError.Equals(ERR_CARD_EXPIRED))
			{
				returnValue = PaymentFailureCode.REJECTED_TRANSACTION_ERROR;
			}
			else if (transError.Equals(ERR_CARD_PREVALID))
			{
				returnValue = PaymentFailureCode.REJECTED_TRANSACTION_ERROR;
			}
			else if (transError.Equals(ERR_CARD_INVALID))
			{
				returnValue = PaymentFailureCode.REJECTED_TRANSACTION_ERROR;
			}
			else if (transError.Equals(ERR_EXCEEDS_CREDIT))
			{
				returnValue = PaymentFailureCode.REJECTED_TRANSACTION_ERROR;
			}
			else if (transError.Equals(ERR_TIMOUT))
			{
				returnValue = PaymentFailureCode.BATCH_CODE_ERROR;
			}
			else if (transError.Equals(ERR_TIMOUT_SWIPE))
			{
				returnValue = PaymentFailureCode.BATCH_CODE_ERROR;
			}
			else if (transError.Equals(ERR_TIMOUT_SELECTION))
			{
				returnValue = PaymentFailureCode.BATCH_CODE_ERROR;
			}
			else if (transError.Equals(ERR_TIMOUT_PIN))
			{
				returnValue = PaymentFailureCode.BATCH_CODE_ERROR;
			}
			else if (transError.Equals(ERR_TIMOUT_RECEIPT))
			{
				returnValue = PaymentFailureCode.BATCH_CODE_ERROR;
			}
			else if (transError.Equals(ERR_NO_DEVICE))
			{
				returnValue = PaymentFailureCode.REJECTED_TRANSACTION_ERROR;
			}
			else if (transError.Equals(ERR_COM_HOST))
			{
				returnValue = PaymentFailureCode.REJECTED_TRANSACTION_ERROR;
			}
			else if (transError.Equals(ERR_COM_TXN))
			{
				returnValue = PaymentFailureCode.REJECTED_TRANSACTION_ERROR;
			}
			else if (transError.Equals(ERR_COM_POS))
			{
				returnValue = PaymentFailureCode.REJECTED_TRANSACTION_ERROR;
			}
			else if (transError.Equals(ERR_HUMAN_NEEDED_))
			{
				returnValue = PaymentFailureCode.REJECTED_TRANSACTION_ERROR;
			}
			else if (transError.Equals(ERR_DEVICE_NOT_FOUND))
			{
				returnValue = PaymentFailureCode.REJECTED_TRANSACTION_ERROR;
			}
			else if (theError != null)
			{
				returnValue = PaymentFailureCode.UNRECOGNIZED_CARD_ERROR;
			}
			else
			{
				m_logger.LogInfo(" no definition for error: " + transError);
				returnValue = PaymentFailureCode.REJECTED_TRANSACTION_ERROR;
			}

			return returnValue;

		} // end function lookupError

	}  // end class
}  // end namespace
