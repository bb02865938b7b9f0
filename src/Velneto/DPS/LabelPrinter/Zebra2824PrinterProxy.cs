/*
 * Sends print commands to a private MSMQ queue instead of driving the printer directly. Init reads
 * the queue path from configuration, creates the queue if it is missing and binds m_AlertMQ to it,
 * so Init must run before any Print. Print accepts only three command names, checks that the order
 * number parses as an integer, then sends the number as the message body with the command name as
 * its label. Terminate and the two ticket methods are thin wrappers over Print.
 */
using System;
using System.Text;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using System.Messaging;
using System.Diagnostics;

namespace Velneto.DPS.LabelPrinter
{
    public class Zebra2824PrinterProxy
    {
        const string m_identification = "ZebraLp2824";
        MessageQueue m_AlertMQ;
        /// <summary>
        /// Default path, replaced by whatever GetConfiguration reads.
        /// </summary>
        string m_MessageQueue = @".\PRIVATE$\ZebraPrinterQueue";

        public Zebra2824PrinterProxy()
        {
        }

        public bool Init()
        {
            bool result = true;

            // Runs first so the existence check and Path below use the configured queue.
            GetConfiguration();
            try
            {
                if (!MessageQueue.Exists(m_MessageQueue))
                {
                    m_AlertMQ = MessageQueue.Create(m_MessageQueue);
                }
                else
                {
                    m_AlertMQ = new MessageQueue();
                }
                m_AlertMQ.Path = m_MessageQueue;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("ComZebra2824Printer", "exception: " + ex.ToString(), EventLogEntryType.Error);
                result = false;
            }
            
            return result;
        }

        /// <summary>
        /// Closing all the applications that interact with the printer.
        /// </summary>
        public bool Terminate()
        {
            // "00" is sent only to pass the integer check in Print.
            return this.Print("terminate", "00");
        }

        /// <summary>
        /// For Manage my Orders
        /// Printing an order receipt for a given Order number.
        /// </summary>
        public bool PrintTrackingTicket(int orderNumber)
        {
            return this.Print("PrintTracking", orderNumber.ToString());
        }

        /// <summary>
        /// For Manage my Orders
        /// Printing a receipt for a given order.
        /// </summary>
        public bool PrintReceiptTicket(int orderNumber)
        {
            return this.Print("PrintReceipt", orderNumber.ToString());
        }

        /// <summary>
        /// Converts the number to text and uses the string overload, which repeats the integer
        /// check.
        /// </summary>
        public bool Print(string name, int orderNumber)
        {
            return this.Print(name, orderNumber.ToString());
        }

        public bool Print(string name, string orderNumber)
        {
            bool result = false;

            // The name check ignores case; any other name returns false without sending.
            if ((name.ToLower() == "printtracking")
                || (name.ToLower() == "printreceipt")
                || (name.ToLower() == "terminate"))
            {
                try
                {
                    // Validation only: a non-numeric or out-of-range value throws, is logged, and
                    // the method returns false.
                    Convert.ToInt32(orderNumber);
                    // The second argument of Send is the message label, so readers of the queue
                    // can tell the command apart from the order number in the body.
                    m_AlertMQ.Send(orderNumber, name);
                    result = true;
                }
                catch (Exception ex)
                {
                    EventLog.WriteEntry("ComZebra2824Printer", "exception: " + ex.ToString(), EventLogEntryType.Error);
                }
            }

            return result;
        }


        private bool GetConfiguration()
        {
            bool result = true;
            string section = "DPSLabelService";

            try
            {
                // "none" is the fallback value, and that case is reported as a false result.
                m_MessageQueue = Cfg.GetString(section, "MessageQueue", "none");
                if(m_MessageQueue == "none") result = false;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("ComZebra2824Printer", "exception: " + ex.ToString(), EventLogEntryType.Error);
                result = false;
            }

            return result;
        }
    }
}
