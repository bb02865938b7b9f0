/*
 * Runs card-reader commands on one background worker thread and reports each outcome to
 * subscribers of CardDipResults. A caller passes a command code and a timeout to command, which
 * stores the code in shared fields, arms a timer and hands the named mutex to the worker. The
 * worker runs the matching device call, checks magnetic or smart-card data against the configured
 * retailer ID, and maps the result code to a message key. restart clears pending state and, once
 * the worker exists, makes it cycle the device after its current command. A timeout raises a
 * message based on card state instead of a result, and delivery goes through a Form's BeginInvoke
 * when the subscriber is a form.
 */
using System;
using System.Drawing.Imaging;
using System.Threading;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using System.Timers;
using Velneto.RetailPlatform.CardReaderDevice;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.DeviceManager;
using System.Globalization;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Singleton reached through Instance; its constructor is private and starts the worker thread.
    /// </summary>
    public class CardDipThread
    {

        /// <summary>
        /// The results from a command to the card dipper.
        /// </summary>
        /// <param name="command">The command that was sent to the card dipper</param>
        /// <param name="error">A message string to pass to the user</param>
        /// <param name="retry">Should the user be offered a retry button</param>
        public delegate void CardDipResultsHandler(object sender, int command, string error, bool retry);
 
        /// <summary>
        /// Register for this event to receive command completion events.
        /// </summary>
        public event CardDipResultsHandler CardDipResults
        {
            // Lock-free subscribe: the new handler is combined into a snapshot, which is swapped
            // in only if the field still holds that snapshot; if another thread changed it
            // meanwhile, CompareExchange returns the newer value and the loop retries with it.
            add
            {
                CardDipResultsHandler oldHandler;
       		    CardDipResultsHandler localOrigHandler;

                localOrigHandler = cardDipResultsHandler;

	            do
                {
                 		oldHandler = localOrigHandler;
                        CardDipResultsHandler newHandler = (CardDipResultsHandler) System.Delegate.Combine(oldHandler, value);
                        localOrigHandler = System.Threading.Interlocked.CompareExchange<CardDipResultsHandler>(ref cardDipResultsHandler, newHandler, oldHandler);
         		}
                        while ((object)localOrigHandler != (object)oldHandler);
        	}

            // Same compare-and-swap retry as add, using Delegate.Remove; removing a handler that
            // is not subscribed leaves the delegate unchanged.
            remove
            {
                CardDipResultsHandler oldHandler;
       		    CardDipResultsHandler localOrigHandler;

                localOrigHandler = cardDipResultsHandler;

	            do
                {
                 		oldHandler = localOrigHandler;
                        CardDipResultsHandler newHandler = (CardDipResultsHandler) System.Delegate.Remove(oldHandler, value);
                        localOrigHandler = System.Threading.Interlocked.CompareExchange<CardDipResultsHandler>(ref cardDipResultsHandler, newHandler, oldHandler);
         		}
                        while ((object)localOrigHandler != (object)oldHandler);
            }
        }

        /// <summary>
        /// Get the instance of the Card Dipper thread.
        /// </summary>
        public static CardDipThread Instance
        {
            get
            {
                // Created on first access; construction also opens the device link and starts the
                // worker through restart.
                if (cardDipThread == null)
                    cardDipThread = new CardDipThread();

                // m_small doubles as a loaded marker: while it is null, the KKC flag and internal
                // ID are read from TransactionSettings and both reader permissions are reset to
                // false, so if settings return null this runs again on every access.
                if (cardDipThread.m_small == null)
                {
                    cardDipThread.m_small = cardDipThread.settings.GetKKCSmallFlag();
                    cardDipThread.m_RID = cardDipThread.settings.GetKKCInternalID();
                    cardDipThread.AllowNoSAM = false;
                    cardDipThread.AllowReEncode = false;
                }
                return cardDipThread;
            }
        }

        /// <summary>
        /// Turns the READ_KYC retailer ID comparison on or off; the worker reads it at the next
        /// READ_KYC.
        /// </summary>
        public void setCheckRID(bool b)
        {
            m_checkRID = b;
        }

        /// <summary>
        /// Turns the READ_KYC comparison of the first eight dump characters with m_RID on or off.
        /// </summary>
        public void setCheckMAN(bool b)
        {
            m_checkMAN = b;
        }

        /// <summary>
        /// Initial value passed to WriteRID by WRITE_RID; zero makes WRITE_RID fail with
        /// CARD_NO_INIT_VALUE on a card whose GEM value matches the blank-card value.
        /// </summary>
        public void setInitValue(int value)
        {
            m_initValue = value;
        }

        /// <summary>
        /// Write-only; forwarded to the reader, and dropped when no reader device was found.
        /// </summary>
        public bool AllowNoSAM
        {
            set
            {
                if (theCardReader != null)
                    theCardReader.AllowNoSam = value;
            }
        }

        public bool AllowReEncode
        {
            set
            {
                if (theCardReader != null)
                    theCardReader.AllowReEncode = value;
            }
        }

        /// <summary>
        /// Mode of the last read command, set false by READ_MAG and true by READ_KYC; timer_expired
        /// uses it to choose between KYC-specific and generic timeout messages.
        /// </summary>
        private bool KYC = true; //true to kys and false to mag card reading

        /// <summary>
        /// Holds parsed tracks from the last READ_MAG that reached parsing; reset with Init before
        /// each parse.
        /// </summary>
        private CardMagDataParser cardParser = new CardMagDataParser();

        /// <summary>
        /// Internal retailer ID string; GetKYCDispID reads two-character hex groups at offsets 9,
        /// 12 and 15, and READ_KYC compares its first eight characters with the card dump.
        /// </summary>
        private string m_RID = "";
        /// <summary>
        /// Cache of the display form of m_RID; null or empty means GetKYCDispID must rebuild it.
        /// </summary>
        private string m_displayRID = "";

        private TransactionSettings settings = TransactionSettings.Instance;

        private bool m_checkRID = true;
        private bool m_checkMAN = true;

        // Constructor.
        private CardDipThread()
        {
            // Logger, mutex and timer are set up before restart, because restart disables the
            // timer and the worker it starts waits on the mutex. The mutex is created owned by the
            // constructing thread; being named, it is system-wide, and ownership is granted only
            // when this call creates it.
            _logger = new LoggingHelper("CardDipThread");

            // Instance the mutex
            // a thread can determine if their's work to do by testing commandSynch.WaitOne()
            // The setter needs to "extend" the lock by calling commandSynch. ReleaseMutex
            commandSynch = new Mutex(true, "commandSynch");

            timer = new System.Timers.Timer();
            timer.Elapsed += new ElapsedEventHandler(timer_expired);
            // Null when no device is registered under this key; the accessors check for that, but
            // the worker calls it directly, so an open failure there becomes
            // FAIL_UNSPECIFIED_ERROR.
            theCardReader = (ICardReaderDevice) DeviceManager.Instance.GetDevice("CARDDIPPERDEVICE");
            // The first restart call starts the worker thread.
            restart();
        }

        /// <summary>
        /// Get the state of the card dipper.
        /// </summary>
        public int CardState
		{
			get 
            {
                // 0 is returned when no reader is present.
                if (theCardReader != null)
				    return theCardReader.CardState;
                else
                    return 0;
			}
		}

        /// <summary>
        /// Get magnetic track 1 data
        /// </summary>
        public string MagTrack1Data
        {
            get
            {
                // Track data comes from the parser, so it reflects the last parsed READ_MAG, not
                // the reader's current buffer.
                return cardParser.getTrackData(1);
            }
        }

        /// <summary>
        /// Get magnetic track 2 data
        /// </summary>
        public string MagTrack2Data
        {
            get
            {
                return cardParser.getTrackData(2);
            }
        }

        /// <summary>
        /// Get magnetic card data.
        /// </summary>
        public string MagneticCardData
        {
            get
            {
                // Empty string when no reader exists; the two GEM accessors below behave the same
                // way.
                if (theCardReader != null)
                    return theCardReader.MagneticCardData;
                return new string("".ToCharArray());

            }
        }

        /// <summary>
        /// Get the Card GEM value.
        /// </summary>
        public string GemCardValue
        {
            get
            {
                if (theCardReader != null)
                    return theCardReader.GemCardValue;
                return new string("".ToCharArray());

            }
        }

        /// <summary>
        /// Get the card GEM dump.
        /// </summary>
        public string GemCardDump
        {
            get
            {
                if (theCardReader != null)
                    return theCardReader.GemCardDump;
                return new string("".ToCharArray());

            }
        }

        /// <summary>
        /// Get the state of the small retailing flag.
        /// </summary>
        public bool IsSmallRetailer
        {
            get { return theCardReader != null && theCardReader.IsSmallRetailer; }
        }

        public string getRetailerID()
        {
            // Uses the small-retailer flag from settings, or its default when that flag is empty.
            return getRetailerID(GetKYCSmallFlag());
        }

        public string getRetailerID(string flag)
        {

            if (theCardReader != null)
                return theCardReader.GetRetailerID(flag);
            return new string("".ToCharArray());

        }

        /// <summary>
        /// Set the cost of the transaction in KYC mode.
        /// </summary>
        public void setKYCDeductCost(int cost)
        {
            // Units taken by the next DEDUCT_KYC; stored as given, without validation.
            m_price = cost;
        }

        /// <summary>
        /// Set the RID that the KYC command should use.
        /// </summary>
        /// <param name="RID"></param>
        public void setRetailerID(string RID)
        {
            // Clearing the cached display ID and calling GetKYCDispID rebuilds it from the new RID
            // at once; an RID of 16 or fewer characters leaves the display ID null.
            m_RID = RID;
            m_displayRID = null;
            GetKYCDispID();
        }

        /// <summary>
        /// Have the card dipper execute a command
        /// </summary>
        /// <param name="commandP">The command to execute.</param>
        /// <param name="timeLimitSecs">The seconds to wait for the command to complete.</param>
        public void command(int commandP, int timeLimitSecs)
        {
            command(commandP, timeLimitSecs, false);
        }

        /// <summary>
        /// Queues one command for the worker and re-arms the timeout. A non-null command issued
        /// while another is still pending restarts first, which discards the old one. NULL_CMD only
        /// adjusts the timer, so it can extend or cancel the current timeout without queuing
        /// anything.
        /// </summary>
        public void command(int command, int timeLimitSecs, bool leaveCardIn)
        {
            if (command != NULL_CMD)
            {
                if (commandPending)
                {
                    _logger.LogWarn("command:Warning: Had to abort a pending command");
                    restart(leaveCardIn);
                }
                executeCmd = command;
            }


            // reset timer
            if (timeLimitSecs == LAST_TIMEOUT)
                timeLimitSecs = lastTimeout;

            // LAST_TIMEOUT (-1) reuses the previous limit; 0 turns the timer off; otherwise the
            // interval is in milliseconds, so 30 seconds becomes 30000.
            if (timeLimitSecs == 0)
                timer.Enabled = false;
            else
            {
                timer.Interval = timeLimitSecs * 1000;
                timer.Enabled = true;
            }
            // Saved so a later LAST_TIMEOUT call repeats this value.
            lastTimeout = timeLimitSecs;

            if (command == NULL_CMD)
                return;

            // Set before the mutex is released so the worker, once it holds the mutex, sees work
            // to do.
            commandPending = true;
            try
            {

                // Releasing hands the mutex to the worker blocked in WaitOne; ReleaseMutex throws
                // when the calling thread does not own it, and that is logged and passed over.
                commandSynch.ReleaseMutex();
            }

            catch
            {
                _logger.LogErr("ReleaseMutex threw an exception4");
            }
            // Yields so the worker can take the mutex, then takes it back within one second so the
            // caller owns it again for the next command.
            Thread.Sleep(0);
            if (!commandSynch.WaitOne(1000, true))
                _logger.LogErr("Sanity Check: Command did not re-aquire Mutex");
        }

        public void restart()
        {
            restart(false);
        }

        /// <summary>
        /// Clears pending command state and stops the timer. On the first call it starts the
        /// background STA worker; later calls set m_restartNeeded, wake the worker through the
        /// mutex handoff, then stop the reader and pause 100 ms. The worker cycles the device after
        /// the command it is running and skips reporting that command's result.
        /// </summary>
        public void restart(bool leaveCardIn)
        {
            timer.Enabled = false;
            _logger.LogInfo("Restart called");
            executeResult = 0;
            commandPending = false;
            executeCmd = 0;

            // start thread
            if (cardDipReal == null)
            {
                try
                {
                    cardDipReal = new Thread(new ThreadStart(CardDipRealThread));
                    cardDipReal.Name = "CardDipper Thread";
                    cardDipReal.IsBackground = true;
                    cardDipReal.ApartmentState = ApartmentState.STA;
                    cardDipReal.Start();
                    _logger.LogInfo("Starting thread " + cardDipReal);
                }
                catch (Exception e)
                {
                    _logger.LogErr("Failed to start up CardDipper thread, Cannot recover: " + e.Message);
                }
            }
            else
            {
                m_restartNeeded = true;

                try
                {
                    commandSynch.ReleaseMutex();

                }
                catch
                {

                    _logger.LogErr("ReleaseMutex threw an exception");
                }
                Thread.Sleep(0);
                if (!commandSynch.WaitOne(1000, true))
                {
                    _logger.LogErr("Sanity Check: Restart did not re-aquire Mutex");
                }
                if (theCardReader != null)
                {
                    theCardReader.Stop();
                    System.Threading.Thread.Sleep(100);
                }
            }
        }


        /// <summary>
        /// System.Timers.Timer raises this on a thread-pool thread by default, so the worker may
        /// still be running. With KYC, a card left in or not inserted gets a no-retry message;
        /// without KYC both become a generic retryable error, and other states get timeout or
        /// internal messages.
        /// </summary>
        public void timer_expired(object sender, ElapsedEventArgs args)
        {
            // This timer repeats by default, so it is disabled first to fire only once per
            // command.
            timer.Enabled = false;
            if (cardDipResultsHandler == null)
            {
                _logger.LogWarn("Sanity Check: timer expired when nobody listening");
                return;
            }
            _logger.LogWarn("timeout waiting user action.");
            if (CardState == CardReaderState.CARD_IN_UNKNOWN)
            {
                if (KYC)
                    goTellUser("CARD_NOT_REMOVED", false);
                else
                    goTellUser("CARD_ERROR_GENERIC", true);
            }
            else if (CardState == CardReaderState.CARD_NOT_IN)
            {
                if (KYC)
                    goTellUser("CARD_NOT_SEATED_KYC", false);
                else
                    goTellUser("CARD_ERROR_GENERIC", true);
            }
            else if (CardState == CardReaderState.CARD_ERR_ENCODE_CLEAR)
            {
                goTellUser("CARD_ERROR_TIMEOUT", true);
            }
            else
                goTellUser("CARD_ERROR_INTERNAL", true);
        }

        /// <summary>
        /// Sends an error key for nowCommand, with the retry flag, to subscribers. When the
        /// delegate's Target (for a multicast delegate, its last subscriber) is a Form, the call is
        /// posted to that form's UI thread with BeginInvoke and returns at once; otherwise handlers
        /// run synchronously on the calling thread.
        /// </summary>
        private void goTellUser(string eKey, bool retry)
        {
            if (cardDipResultsHandler == null)
            {
                _logger.LogWarn("Sanity Check: Command errored - but caller was gone");
                return;
            }

            System.Windows.Forms.Form target = cardDipResultsHandler.Target as System.Windows.Forms.Form;
            if (target != null)
                target.BeginInvoke(cardDipResultsHandler, new object[] { this, nowCommand, eKey, retry });
            else
                cardDipResultsHandler(this, nowCommand, eKey, retry);
        }


        // Begin CARD DIPPER THREAD STUFF
        private void CardDipRealThread()
        {
            // Worker loop: opens the device once, then waits for a command, runs it and reports
            // the outcome, forever. A failed open only records FAIL_UNSPECIFIED_ERROR; the loop
            // still starts and later commands still call the reader.
            _logger.LogInfo("ExecuteThread - openDevice");

            try
            {
                theCardReader.OpenDevice();
                executeResult = ResultErrorCodes.SUCCESS;
            }
            catch (Exception e)
            {
                _logger.LogErr("Unable to open device: " + e.Message);
                executeResult = ResultErrorCodes.FAIL_UNSPECIFIED_ERROR;
            }

            bool doLoop = true;
            while (doLoop)
            {
                bool imWaiting = false;
                bool waitingForCommand = false;

                // maybe wait for work
                if (!commandPending && !m_restartNeeded)
                {
                    // Blocks until a caller releases the mutex in command or restart.
                    Thread.Sleep(0);
                    imWaiting = commandSynch.WaitOne();

                    // The flags are checked again after acquiring, since the mutex can come free
                    // without new work.
                    if (!commandPending && !m_restartNeeded)
                    {

                        if (imWaiting)
                        {
                            try
                            {
                                // Gives the mutex straight back and idles 200 ms before falling
                                // through; executeCmd then still holds 0 (NULL_CMD) unless set
                                // meanwhile, so no device call runs.
                                commandSynch.ReleaseMutex();
                            }
                            catch
                            {

                                _logger.LogErr("ReleaseMutex threw an exception2");
                            }
                            imWaiting = false;
                        }
                        if (!waitingForCommand)
                        {
                            _logger.LogErr("Sanity Check: main thread doesn't have Mutex, but no work to be done. This could have been caused by a non-mainthread calling command and then going away");
                            waitingForCommand = true;
                        }
                        Thread.Sleep(200);
                    }
                    else
                        waitingForCommand = false;
                }

                // Takes the command and clears the shared fields so a new command can be queued
                // while this one runs.
                nowCommand = executeCmd;
                executeCmd = 0;
                executeResult = 0;
                commandPending = false;

                _logger.LogInfo("ExecuteCmd has started: " + nowCommand);
                // Releases the mutex if this pass acquired it, so the caller in command can
                // re-acquire it within its one-second wait.
                if (imWaiting)
                {
                    try
                    {
                        commandSynch.ReleaseMutex();
                    }
                    catch
                    {

                        _logger.LogErr("ReleaseMutex threw an exception3");
                    }
                }
                // EXECUTE THE COMMAND!
                switch (nowCommand)
                {
                    case NULL_CMD:
                        break;

                    case READ_MAG:
                        // READ_MAG reads the stripe, then parses it with the configured pay type;
                        // pay type 0 also requires the card to parse as a credit card, otherwise
                        // the result is CARD_IS_NOT_CREDIT_ERROR.
                        KYC = false; //not KYC

                        executeResult = theCardReader.ReadMagneticCard();
                        string magCardData = theCardReader.MagneticCardData;
                        if (executeResult == ResultErrorCodes.SUCCESS)
                        {
                            cardParser.Init();
                            executeResult = cardParser.parseCardData(magCardData, settings.GetMagTekPayType());
                            if (executeResult != ResultErrorCodes.SUCCESS)
                            {
                                _logger.LogErr("card parser returned error:" + executeResult);
                                goTellUser("CARD_ERROR_GENERIC", true);
                                break;
                            }
                            if (settings.GetMagTekPayType() == 0 && !cardParser.isCreditCard())
                            {
                                executeResult = ResultErrorCodes.CARD_IS_NOT_CREDIT_ERROR;
                                _logger.LogWarn("user said credit but did not swipe a credit card");
                                goTellUser("CARD_NOT_CREDIT", true);
                            }
                        }

                        break;
                    case READ_KYC:
                        // READ_KYC reads the smart card, then runs up to two checks, only when
                        // both the dump and m_RID have at least eight characters. The manufacturer
                        // check compares the dump's first eight characters with m_RID's, e.g. dump
                        // 12345678AB is cut to 12345678. The retailer check runs after it, so its
                        // blank or wrong-retailer result replaces CARD_NOT_KYC when both fail.
                        KYC = true;
                        executeResult = theCardReader.ReadSmartCard();
                        if (executeResult != ResultErrorCodes.SUCCESS)
                            break;                             
                        string dump = theCardReader.GemCardDump ?? "";
                        if (dump.Length > 8)
                            dump = dump.Substring(0, 8); //the first 8 digit is manufacture ID
                        string cardRID = getRetailerID(GetKYCSmallFlag()).ToString();
                        if (dump.Length >= 8 && m_RID.Length >= 8)
                        {
                            if (m_checkMAN && dump.CompareTo(m_RID.Substring(0, 8)) != 0)                            
                                executeResult = ResultErrorCodes.CARD_NOT_KYC;
                            if (m_checkRID)
                            {
                                // The card counts as blank when it reports no retailer ID or its
                                // GEM value equals the fixed blank value; otherwise its ID must
                                // equal the display ID built from m_RID.
                                if (cardRID.Length == 0 || theCardReader.GemCardValue.CompareTo("21064") == 0) //this is the blank card situation
                                    executeResult = ResultErrorCodes.CARD_IS_BLANK;
                                else if (cardRID.CompareTo(GetKYCDispID()) != 0) //displayRID is the retailer title, like 300004                                
                                    executeResult = ResultErrorCodes.CARD_WRONG_RETAILER;
                            }                            
                        }
                         _logger.LogErr("executeResult now {0}", executeResult);
                        break;

                    case DEDUCT_KYC:
                        // DEDUCT_KYC refuses blank cards and otherwise deducts the m_price units
                        // set by setKYCDeductCost.
                        if (theCardReader.GemCardValue == "21064")  //we should not deduction for an empty kyc card
                            executeResult = ResultErrorCodes.CARD_IS_BLANK;
                        else
                            executeResult = theCardReader.DeductUnits(m_price);
                        break;

                    case WRITE_RID:
                        string writeRID = getRetailerID(GetKYCSmallFlag()).ToString();
                        // WRITE_RID checks: a blank card needs a nonzero m_initValue; a small
                        // retailer needs an m_RID of at least 14 characters whose characters 9 to
                        // 13 are not the default flag FF FF; any other card must already carry the
                        // display ID being written.
                        if (theCardReader.GemCardValue == "21064" && m_initValue == 0)//for fresh card
                            executeResult = ResultErrorCodes.CARD_NO_INIT_VALUE;
                        else
                        {
                            if (theCardReader.IsSmallRetailer)
                            { 
                            if ((m_RID.Length < 14) || (m_RID.Substring(9,5).CompareTo("FF FF") == 0))//special case for the case of "overwrite"
                                executeResult = ResultErrorCodes.CARD_ENCODE_NO_RETAILER;
                            }
                            else if (writeRID.CompareTo(GetKYCDispID()) != 0)//encode RID and card's RID not same
                            {
                                executeResult = ResultErrorCodes.CARD_WRONG_RETAILER;
                            }
                        }
                        // The write runs only if executeResult still equals SUCCESS after the
                        // checks; it stores the display ID, not the raw m_RID.
                        if (executeResult == ResultErrorCodes.SUCCESS)
                            executeResult = theCardReader.WriteRID(GetKYCDispID(), m_initValue);
                        break;
                    case DUMP_KYC:
                        break;

                    case UNLOCK_CARD:
                        executeResult = theCardReader.UnlockSmartCard();
                        break;
                }
                // MADE IT!
                timer.Enabled = false;
                // The timer was stopped just above, before reporting, so a timeout cannot follow a
                // finished command.
                _logger.LogInfo("ExecuteCmd has finished: " + nowCommand);

                // A pending restart takes precedence over reporting: the device is cycled and the
                // result of the interrupted command is dropped.
                if (m_restartNeeded)
                {
                    _logger.LogInfo("Cycling the device from a restart request");
                    theCardReader.CycleDevice();
                    m_restartNeeded = false;
                }
                else if (executeResult == ResultErrorCodes.SUCCESS)
                {
                    // continue moves to the next loop pass, dropping the result when nobody is
                    // subscribed.
                    if (cardDipResultsHandler == null)
                    {
                        _logger.LogErr("Sanity Check: command finished, but caller gone");
                        continue;
                    }
                    // Success is reported with a null error and no retry, using the same Form
                    // marshalling as goTellUser.
                    System.Windows.Forms.Form target = cardDipResultsHandler.Target as System.Windows.Forms.Form;
                    if (target != null)
                        target.BeginInvoke(cardDipResultsHandler, new object[] { this, nowCommand, null, false });
                    else
                        cardDipResultsHandler(this, nowCommand, null, false);


                }
                else if (executeResult == ResultErrorCodes.CARD_NOT_SEATED)
                {
                    // For failures, each result code maps to a message key and a retry flag;
                    // READ_KYC uses KYC variants, and codes with no mapping fall back to a swipe
                    // error for read commands and an internal error otherwise.
                    if (nowCommand == READ_KYC)
                        goTellUser("CARD_NOT_SEATED_KYC", false);
                    else
                        goTellUser("CARD_NOT_SEATED", false);
                }
                else if (executeResult == ResultErrorCodes.CARD_NOT_KYC)
                    goTellUser("CARD_NOT_KYC", true);

                else if (executeResult == ResultErrorCodes.CARD_WRONG_RETAILER)
                    goTellUser("CARD_WRONG_RETAILER", true);
                else if (executeResult == ResultErrorCodes.CARD_IS_BLANK)
                    goTellUser("CARD_IS_BLANK_ERROR", false);
                else if (executeResult == ResultErrorCodes.CARD_ALREADY_ENCODED)
                    goTellUser("CARD_ALREADY_ENCODED_ERROR", true);
                else if (executeResult == ResultErrorCodes.NO_SAM_ERROR)
                    goTellUser("CARD_NO_SAM_ERROR", false);
                else if (executeResult == ResultErrorCodes.CARD_NO_INIT_VALUE)
                    goTellUser("CARD_NO_INIT_VALUE", false);
                else if (executeResult == ResultErrorCodes.CARD_ENCODE_NO_RETAILER)
                    goTellUser("CARD_ENCODE_NO_RETAILER", false);
                else if (executeResult == ResultErrorCodes.FAIL_UNSPECIFIED_ERROR)
                    goTellUser("CARD_ERROR_INTERNAL", true);
                else if (executeResult == ResultErrorCodes.CARD_INSUFFICIENT_FUNDS)
                {
                    // Insufficient funds tells an empty card (GEM value 0) apart from one with too
                    // little value.
                    if (theCardReader.GemCardValue == "0")
                        goTellUser("CARD_NO_VALUE", true);
                    else
                        goTellUser("CARD_NOT_ENOUGH_VALUE", true);
                }
                else if (nowCommand == READ_KYC)
                    goTellUser("CARD_SWIPE_ERROR_KYC", true);
                else if (nowCommand == READ_MAG)
                    goTellUser("CARD_SWIPE_ERROR", true);
                else
                    goTellUser("CARD_ERROR_INTERNAL", true);
            }
        }

        /// <summary>
        /// Defaults to FF FF when the configured small flag is missing or empty.
        /// </summary>
        private string GetKYCSmallFlag()
        {
            if (this.m_small == null || this.m_small.Length == 0)
                return "FF FF";
            else
                return this.m_small;
        }

        /// <summary>
        /// Builds and caches the display ID from an m_RID longer than 16 characters, with two-digit
        /// hex groups at offsets 9, 12 and 15. The first two form a 16-bit retailer number, and the
        /// third is a sub-ID added after a dash unless it is FF (255). Example: groups 04, 93, E0
        /// give 4*256+147 = 1171 and sub-ID 224, so 1171-224; with FF the result is 1171. Shorter
        /// IDs leave the cache null or empty, and non-hex groups make int.Parse throw.
        /// </summary>
        private string GetKYCDispID()
        {
            if (this.m_displayRID == null || this.m_displayRID.Length == 0)
            {
                string internalId = this.m_RID;

                if (internalId != null && internalId.Length > 16)
                {
                    string hex = internalId.Substring(9, 2);
                    int retailerId = int.Parse(hex, NumberStyles.HexNumber) * 256;

                    hex = internalId.Substring(12, 2);
                    retailerId = retailerId + int.Parse(hex, NumberStyles.HexNumber);

                    this.m_displayRID = retailerId.ToString();

                    hex = internalId.Substring(15, 2);
                    int subId = int.Parse(hex, NumberStyles.HexNumber);
                    if (subId != 255)
                        this.m_displayRID = this.m_displayRID + "-" + subId;
                }
            }

            return this.m_displayRID;
        }


        // SYNCHRONIZED OBJECTS
        private CardDipResultsHandler cardDipResultsHandler;   // for event delivery
        /// <summary>
        /// Null when the device manager had no CARDDIPPERDEVICE.
        /// </summary>
        public ICardReaderDevice theCardReader; // Object which implements all of the communication.

    private LoggingHelper _logger;       // debugging helper

        /// <summary>
        /// executeCmd and commandPending are written by callers and read by the worker;
        /// executeResult and nowCommand belong to the worker while a command runs, and nowCommand
        /// also labels timeout messages.
        /// </summary>
        private int executeResult = 0;
        private Int32 executeCmd = 0;

        private int nowCommand;
        Thread cardDipReal = null; 			// the choice thread
        bool commandPending = false;
        private int m_price;
        private string m_small;
        private System.Timers.Timer timer;

        /// <summary>
        /// Seconds used when command is called with LAST_TIMEOUT.
        /// </summary>
        private int lastTimeout = 0;
        private static CardDipThread cardDipThread = null;
        private int m_initValue = 0;
        /// <summary>
        /// Set by restart, cleared by the worker after CycleDevice.
        /// </summary>
        private bool m_restartNeeded = false;
        /// <summary>
        /// Handoff signal between callers and the worker: released to wake the worker and
        /// re-acquired afterwards, rather than held around the shared fields.
        /// </summary>
        private Mutex commandSynch;


        #region CardDipper Command codes

        /// <summary>
        /// Command codes passed to command; LAST_TIMEOUT is a timeLimitSecs value, not a command.
        /// </summary>
        public const int NULL_CMD =  0;
        public const int READ_MAG =  1;
        public const int READ_KYC =  2;
        public const int DEDUCT_KYC =  3;
        public const int WRITE_RID =  4;
        public const int DUMP_KYC =  5;
        public const int UNLOCK_CARD =  6;
        public const int LAST_TIMEOUT = -1;
        #endregion
    }
}
