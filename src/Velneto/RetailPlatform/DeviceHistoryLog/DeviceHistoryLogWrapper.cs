/*
 * Runs the device history log from the command line. DoCmd matches the first argument to a command
 * case-insensitively and calls a shared logger, which appends to or truncates its log file.
 * Results and errors go to the console. The return code is 0 for success and 1 for failure or
 * usage. An unrecognised command matches no case, prints nothing and returns 0.
 */
using System;

namespace Velneto.RetailPlatform.DeviceHistoryLog
{
    public class DeviceHistoryLogWrapper
    {
        /// <summary>
        /// One logger serves every DoCmd call, but it re-reads the Enabled setting from
        /// configuration on each access, so a changed setting is seen without restarting.
        /// </summary>
        static DeviceHistoryLogger mLogger = new DeviceHistoryLogger();

        static public int DoCmd(string[] args)
        {

            //there must be at least 1 argument
            if ((args.Length == 0) || ((args.Length == 1) && ((args[0] == "/?") || (args[0] == "?") || (args[0] == "/help"))))
            {
                DisplayUsage();

                return 1;
            }

            //no error
            int retCode = 0;
            string cmd = args[0];

            //ignore case
            cmd = cmd.ToLower();
            switch (cmd)
            {
                //options documented in CardRead Design Specification
                case "enabled":
                    {
                        bool enabledFlag = mLogger.Enabled;
                        Console.WriteLine(enabledFlag.ToString());
                        // The exit code carries the state, 0 when enabled and 1 when disabled, so
                        // a script can test it without parsing the printed text.
                        retCode = (enabledFlag) ? 0 : 1;

                    }

                    break;

                case "flush":
                    {
                        // The logger's Flush only logs a warning and returns when disabled, so
                        // without this check the command would report success.
                        if (!mLogger.Enabled)
                        {
                            Console.WriteLine("Unable to flush the DeviceHistoryLog because logging is disabled.");
                            retCode = 1;
                        }
                        else
                        {
                            try
                            {
                                mLogger.Flush();
                                retCode = 0;

                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine("Unable to flush the DeviceHistoryLog: " + ex.ToString());
                                retCode = 1;
                            }

                        }
                        break;
                    }

                //documented in CardRead Design Specification
                case "addentry":
                    {
                        // AddEntry needs exactly a source and a message, e.g. AddEntry x y; the
                        // logger cuts the source to 64 characters and the message to 256.
                        if (args.Length != 3)
                        {
                            Console.WriteLine("Number of parameters are wrong.");
                            DisplayUsage();
                            retCode = 1;
                        }
                        else
                        {
                            if (!mLogger.Enabled)
                            {
                                Console.WriteLine("Unable to add entry the DeviceHistoryLog because logging is disabled.");
                                retCode = 1;
                            }
                            else
                            {
                                string source = args[1];
                                string message = args[2];
                                try
                                {
                                    mLogger.AddEntry(new DeviceHistoryLogEntry(source, message));
                                    retCode = 0;

                                }
                                catch (Exception ex)
                                {
                                    // Failures such as a missing LogFileName setting, a null field
                                    // or a file write error arrive here as exceptions and are
                                    // printed in full.
                                    Console.WriteLine("Unable to add entry the DeviceHistoryLog: " + ex.ToString());
                                    retCode = 1;
                                }

                            }
                        }

                        break;

                    }


            }

            return retCode;
        }


        private static void DisplayUsage()
        {
            Console.WriteLine();
            Console.Write("Usage:  DeviceHistoryLog [");
            Console.Write("AddEntry | ");
            Console.Write("Enabled | ");
            Console.Write("Flush ");
            Console.WriteLine("]");
            Console.WriteLine();
            Console.WriteLine("AddEntry x y -> Adds an entry to the Device History Log with a source of 'x' and message of 'y'");
            Console.WriteLine("Enabled ------> Determines if the Device History Log is enabled");
            Console.WriteLine("Flush --------> Clears the Device History Log by removing all entries");
        }

    }
}
