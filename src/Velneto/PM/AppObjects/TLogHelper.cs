/*
 * Appends sale records to a working CSV file named TLogWIP.csv in the configured TLog directory,
 * and builds the name for the output copy of that file. WriteCurrent opens the file for appending
 * with Unicode encoding, or creates it and its directory. It writes the header row of store
 * settings only when it has just created the file, then always writes one transaction row plus one
 * row per priced line item. Each of these sections ends with the "####" delimiter. The data comes
 * from RetailerSettings, TransactionSettings, the task session's "session-state" and
 * "pricing-helper" objects, and the "pay-result" and "pay-transID" entries of the current State.
 * getKNumber is shared by the output filename and the header.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Schema;
using System.IO;
using System.Text;
using System.Collections;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Payment;

using Velneto.PM.AppObjects;


namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// Creates a TLog and provides additional helper routines for loading and saving the file.
	/// </summary>
    public class TLogHelper
    {
        /// <summary>
        /// Logger for this helper; every failure in this class is logged at info level rather than
        /// rethrown.
        /// </summary>
        private LoggingHelper _logger;

		public TLogHelper() 
		{
            _logger = new LoggingHelper("TLogHelper");
 		}

		/// <summary>
		/// returns a filename for the output csv file
		/// </summary>
		/// <returns></returns>
        public string GetOutputFilename()
        {
            string datestring, knumberstring;

            DateTime now = DateTime.Now;
            // Uses underscores instead of slashes and colons so the timestamp can appear in a
            // filename, for example "MM_dd_yyyy_HH_mm_ss".
            datestring = (now.ToString("MM_dd_yyyy_HH_mm_ss"));
            knumberstring = getKNumber();
            // Drops the "00" prefix that getKNumber adds, so a setting of "K12-345" yields
            // "12345_" + timestamp + "_" + the configured TLog filename. This needs a Knumber
            // setting, because getKNumber returns null without one.
            knumberstring = knumberstring.Substring(2);
            return knumberstring + "_" + datestring + "_" + TLogSettingsHelper.TLogFilename;
        }

        /// <summary>
        /// Removes the TLog file if it exists
        /// </summary>
        public void Remove()
        {
            // Always targets the fixed working file, not a name built by GetOutputFilename.
            String thisTLogFile = Path.Combine(TLogSettingsHelper.TLogFileDir, "TLogWIP.csv");

            try
            {
                FileInfo TLogFile = new FileInfo(thisTLogFile);
                TLogFile.Delete();
            }
            catch (Exception e)
            {
                if (e is FileNotFoundException)
                {
                    // this is okay since we are deleting the file
                }
                else
                {
                    // Failures other than FileNotFoundException are logged and swallowed, so
                    // callers cannot tell whether the delete succeeded.
                    _logger.LogInfo("Remove: exception deleting working file" + e.ToString());
                }
            }
        }

        /// <summary>
        /// Adds the information from the current state into the preexisting TLog. If a TLog does not yet exist, a new one gets created.
        /// </summary>
        public bool WriteCurrent(State CurrentState)
        {
            bool result = true;
            // Set only on the branch that creates the file; it decides whether a header row is
            // written before the transaction.
            bool createLog = false;

            StreamWriter writer = null;
            String thisTLogFile = Path.Combine(TLogSettingsHelper.TLogFileDir, "TLogWIP.csv");

            
            FileInfo TLogFile = new FileInfo(thisTLogFile);

            try {
                if(!TLogFile.Exists)
                {		
                    _logger.LogInfo("TLog not found, creating it.");
                    try
                    {
                        writer = new StreamWriter(thisTLogFile, true, new System.Text.UnicodeEncoding());
                        
                    }
                    catch (Exception e)
                    {
                        // Only a missing directory is recovered: the directory is created and the
                        // open is retried once. Any other error returns false before anything is
                        // written.
                        if (e is DirectoryNotFoundException)
                        {
                            DirectoryInfo tlogDir = new DirectoryInfo(TLogSettingsHelper.TLogFileDir);
                            tlogDir.Create();

                            writer = new StreamWriter(thisTLogFile, true, new System.Text.UnicodeEncoding());
                        }
                        else
                        {
                            _logger.LogInfo("exception trying to create TLog " + e.ToString());
                            return false;
                        }

                    }
                    createLog = true;
                }
                else {	// open the existing log

                    // FileMode.Append adds to the end of the existing file, so earlier
                    // transactions are kept and no new header is written.
                    writer = new StreamWriter(TLogFile.Open(FileMode.Append, FileAccess.Write), new UnicodeEncoding());
                }

                if( createLog )
                {
                    // The header must come before the first transaction, so a file has one header
                    // row followed by any number of transaction blocks.
                    writeHeader(writer, CurrentState);
                }

                writeTransaction(writer, CurrentState);
                writer.Flush();
                writer.Close();

                _logger.LogInfo("TLog file written to: " + thisTLogFile);
            }
            catch (Exception e)
            {
                _logger.LogInfo("exception writing TLog " + e.ToString());
                // Any failure while writing, such as a missing session object, turns into a false
                // result and a log entry instead of an exception.
                result = false;
            }


            return result;
        }

        /// <summary>
        /// Writes the transaction header section of the TLog
        /// </summary>
        private void writeHeader(StreamWriter tlog, State CurrentState)
        {
            _logger.LogInfo("adding TLog header");
            string storeName = null;	
            string addr1 = null;
            string addr2 = null;
            string city = null ;
            string state = null;
            string postalCode = null;
            string countryCode = null;
            string phoneNumber = null;
			
            // extract Name, Addr1, Addr2, City (Town), State, Zip, Country Code, Tel Number
			
            foreach (RetailerSettings.RetailerSettingsDefinition setting in RetailerSettings.Available)
            {		
                // Only the eight listed keys are used and other settings are ignored. If a key
                // appears more than once, the last one in RetailerSettings.Available wins. Keys
                // that are absent stay null and are written as empty strings between the quotes.
                switch (setting.KeyName)
                {
                    case "StoreName":			storeName = setting.KeyValue;	break;
                    case "StoreAddr1":			addr1 = setting.KeyValue;	break;
                    case "StoreAddr2":			addr2 = setting.KeyValue;	break;
                    case "StoreCity":			city = setting.KeyValue;	break;
                    case "StoreState":			state = setting.KeyValue;	break;
                    case "StorePostalCode":			postalCode = setting.KeyValue; break;
                    case "CountryCode":			countryCode = setting.KeyValue;	break;
                    case "StorePhone":			phoneNumber = setting.KeyValue; break;
                    default: break;
                }
            }

            string knumberstring = getKNumber();
            knumberstring = knumberstring.Substring(2);
            // Joins the two retailer IDs with a hyphen into a single header field.
            string retailpartnerid = TransactionSettings.Instance.GetKKCRetailerID()+ "-" + TransactionSettings.Instance.GetKKCOptRetailerID();

            // Values are wrapped in double quotes without escaping, and the row ends with a
            // trailing comma, matching the other rows in the file.
            tlog.WriteLine("\"" + TLogSettingsHelper.TLogFileVersion + "\",\"" + 
                storeName + "\",\"" + 
                addr1 + "\",\"" + 
                addr2 + "\",\"" + 
                city + "\",\"" + 
                state + "\",\"" + 
                postalCode + "\",\"" + 
                countryCode + "\",\"" + 
                phoneNumber + "\",\"" +
                knumberstring + "\",\"" +
                retailpartnerid + "\"," );

            tlog.WriteLine(DELIMITER);
        }

        /// <summary>
        /// writes the transaction detail section of the TLog
        /// </summary>
        private void writeTransaction(StreamWriter tlog, State CurrentState)
        {
            string orderNumber = "";
            string terminalID = "";
            string transactionDate;
            string transactionTotal;
            string transactionVendor = "";
            string taxType1 = "";
            string taxType2 = "";
            string taxAmount1 = "";
            string taxAmount2 = "";
            string tenderTotal = "";
            string checkTotal = "";
            string itemCount = "";
            string paymentMethod = "Cash";
            string authorizationCode = "";
            string cardNumber = "";
            string cardExpiration = "";
            string cardTypeDetail = "";

            ISession TaskSession = SessionManager.Instance.GetTaskSession(CurrentState.TaskId);

            Hashtable internalState = (Hashtable)TaskSession.GetBusinessObject("session-state");
            int orderID = (int)internalState["CURRENTORDERID"];

            // get the date from the time the TLog gets written
            DateTime now = DateTime.Now; 
            // The transaction date is the moment the log row is written, not a time taken from the
            // sale.
            transactionDate = (now.ToString("MM/dd/yyyy HH:mm:ss"));

            PricingHelper MyPricingHelper = (PricingHelper)TaskSession.GetBusinessObject("pricing-helper");
            // transactionTotal is the pricing subtotal, while tenderTotal is the full total. Both
            // are text from FormatAmount, which is what the later comparison relies on.
            transactionTotal = PricingHelper.FormatAmount(MyPricingHelper.Subtotal);
            tenderTotal = PricingHelper.FormatAmount(MyPricingHelper.Total);
			
            int itemCounter = 0 ;
            ArrayList taxArray = new ArrayList(2);
            for (int i = 0; i < MyPricingHelper.Count; i++)
            {
                if( MyPricingHelper[i].type == PricingLineItem.LineType.Product )
                {
                    itemCounter++;
                }
                // Both exclusive and inclusive tax lines count as tax amounts. Every other line
                // type, including products, only affects the item count.
                if (MyPricingHelper[i].type == PricingLineItem.LineType.Tax || 
                    MyPricingHelper[i].type == PricingLineItem.LineType.InclusiveTax)	                                                     
                {
                    taxArray.Add(PricingHelper.FormatAmount(MyPricingHelper[i].amount));                    
                }
            }

            itemCount = itemCounter.ToString();
            if( taxArray.Count > 0 )
            {
                taxAmount1 = (string)taxArray[0];						
                // Only one or two taxes fill both columns. With three tax lines, taxAmount1 is set
                // but taxAmount2 stays empty, because the check is for exactly two. The tax type
                // names below follow the same rule.
                if( taxArray.Count == 2 )
                {
                    taxAmount2 = (string)taxArray[1];						
                }
            }

            TaxItem[] tax = TaxItem.GetTaxItems();
            if( tax.Length > 0 )
            {
                taxType1 = tax[0].Name;
                if( tax.Length == 2)
                {
                    taxType2 = tax[1].Name;	
                }
            }
			
            TransactionSettings.PaymentRecord paymentRecord = null;
            bool hasPayment = false;
            decimal checkAmt = 0;
            // Any exception while reading the payment record is swallowed and treated as having no
            // payment, which leaves checkTotal empty.
            try
            {
                paymentRecord = TransactionSettings.Instance.GetPaymentRecord(CurrentState);
                hasPayment = paymentRecord.paymentAmount.Count > 0;
            }
            catch(Exception)
            {
            }
            if( hasPayment )
            {
                for( int idx =0; idx < paymentRecord.paymentAmount.Count; ++idx )
                    checkAmt += (decimal)paymentRecord.paymentAmount[idx];
            }
            // When the payments sum to zero, checkTotal stays an empty string instead of a
            // formatted zero.
            if( checkAmt != 0 )
            {
                checkTotal = PricingHelper.FormatAmount (checkAmt);
            }
            
            // Compares formatted text. For example, a total of 12.50 paid as 5.00 plus 7.50
            // formats the same on both sides, so the method becomes "KKC". Otherwise it stays
            // "Cash" unless the card result below changes it.
            if( tenderTotal.Equals(checkTotal))
                paymentMethod = "KKC";
            
            Velneto.RetailPlatform.Payment.Result payResult = CurrentState["pay-result"] as Result;
            if( payResult != null )
            {
                terminalID = payResult.TerminalID;
                transactionVendor = CurrentState["pay-transID"] as string;		
                authorizationCode = payResult.AuthNumber;		
                cardNumber = payResult.CardNumber;			

                PaymentType paymenttype = payResult.CardType;
                // A card result overrides the method chosen above. A card type not listed keeps
                // the earlier "Cash" or "KKC" value.
                switch(paymenttype)
                {
                    case PaymentType.Payment:	paymentMethod = "Payment"; break;
                    case PaymentType.Credit:	paymentMethod = "Credit"; break;
                    case PaymentType.Debit:		paymentMethod = "Debit"; break;
                    case PaymentType.Gift:		paymentMethod = "Gift"; break;
                    case PaymentType.Check:		paymentMethod = "KKC"; break;
                }
                cardExpiration  = payResult.CardExpiration;
                cardTypeDetail = payResult.CardTypeDetail;
            }

            tlog.WriteLine("\"" + transactionVendor + "\",\"" + 
                terminalID + "\",\"" + 
                transactionDate + "\",\"" + 
                transactionTotal + "\",\"" + 
                taxType1 + "\",\"" + 
                taxAmount1 + "\",\"" + 
                taxType2 + "\",\"" + 
                taxAmount2 + "\",\"" + 
                tenderTotal + "\",\"" + 
                checkTotal + "\",\"" + 
                itemCount + "\",\"" + 
                paymentMethod + "\",\"" + 
                authorizationCode + "\",\"" + 
                cardNumber + "\",\"" +
                cardExpiration + "\",\"" +
                cardTypeDetail + "\",");

            // Item rows go between the transaction row and the delimiter, so each block reads as
            // transaction, items, "####".
            writeTransactionDetail(tlog, MyPricingHelper);

            tlog.WriteLine(DELIMITER);
        }

        /// <summary>
        /// writes details of the line item of the transaction
        /// </summary>
        private void writeTransactionDetail(StreamWriter tlog, PricingHelper MyPricingHelper)
        {
            // Every pricing line is written, not only products, as long as it has a sku.
            for( int i = 0; i < MyPricingHelper.Count; i++ )
            {

                string itemName = "";
                string itemQuantity = "";
                string itemSalePrice = "";
                string itemTotalPrice = "";
                string itemSkuClassified = "";

                itemSkuClassified = MyPricingHelper[i].sku;
                if( itemSkuClassified == null )
                {
                    // This returns instead of skipping the line, so the first line without a sku
                    // ends the item list and later lines are not written.
                    return;		// if we have a null sku, we have no item detailed record
                }

                itemName = MyPricingHelper[i].name;

                // Item Names may contain double quotes, which would invalidate the csv file. 
                // Precede each double quote by an other double quote.
                int curpos = itemName.IndexOf("\"");
                while(- 1 != curpos)
                {
                    // Replaces one quote with two, so an item name such as 12" Pipe is stored as
                    // 12"" Pipe.
                    itemName = itemName.Substring(0, curpos) + "\"\"" + itemName.Substring(curpos + 1, itemName.Length - curpos - 1);
                    // The search restarts two characters past the match, which skips the quote
                    // pair just inserted and avoids doubling it again.
                    curpos = itemName.IndexOf("\"", curpos + 2);
                }

                int quantityInt = MyPricingHelper[i].quantity;
                itemQuantity = quantityInt.ToString();
                itemSalePrice = PricingHelper.FormatAmount(MyPricingHelper[i].solePrice);
                itemTotalPrice = PricingHelper.FormatAmount(MyPricingHelper[i].amount);
	
                tlog.WriteLine("\"" + itemName + "\",\"" + 
                    itemSkuClassified + "\",\"" + 
                    itemQuantity + "\",\"" + 
                    itemSalePrice + "\",\"" + 
                    itemTotalPrice + "\"," );
            }
        }
			
        /// <summary>
        /// Static check for the same working file path used by Remove and WriteCurrent; it needs no
        /// instance or logger.
        /// </summary>
        public static bool existTLogFile()
        {
            String thisTLogFile = Path.Combine(TLogSettingsHelper.TLogFileDir, "TLogWIP.csv");
            FileInfo TLogFile = new FileInfo(thisTLogFile);
            return TLogFile.Exists;
        }



		private string getKNumber()
		{
				
			string returnString = null;
			foreach (RetailerSettings.RetailerSettingsDefinition setting in RetailerSettings.Available)
			{		
				// Takes the first setting named "Knumber" and stops looking.
				if (setting.KeyName == "Knumber")
				{
					returnString = setting.KeyValue;			// extract K Number
					break;
				}
			}
            if (returnString != null)
            {
                string kStr = returnString;
                // A leading "K" is removed only when it is the first character.
                if (kStr.IndexOf("K") == 0)
                {
                    kStr = kStr.Substring(1, kStr.Length - 1);
                }
                int sep = kStr.IndexOf("-");
                if (sep != -1)
                {
                    // Removes only the first hyphen, so "K12-345" becomes "12345".
                    kStr = kStr.Substring(0, sep) + kStr.Substring(sep + 1, kStr.Length - sep - 1);
                }
                // Adds a "00" prefix, so "K12-345" becomes "0012345". Both callers strip these two
                // characters again with Substring(2). When no Knumber setting exists, the method
                // returns null.
                returnString = "00" + kStr;
            }
            return returnString ;
        }

        /// <summary>
        /// Written on its own line after the header and after each transaction's item rows, marking
        /// where each section ends.
        /// </summary>
        private static string DELIMITER = "####";

    }
}
