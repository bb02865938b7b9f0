using System;
using MhuLib;

namespace InstallNotifier
{
    class Program
    {
        static void Main(string[] args)
        {
            bool isCondor = false;
            // Only one or two arguments are accepted; any other count prints usage and leaves
            // isCondor false, so the process exits with -1.
            if (args.Length > 0 && args.Length < 3)
            {
                bool isSuccessful = false;
                try
                {
                    // bool.Parse accepts only "true" or "false", ignoring case; anything else
                    // throws FormatException, which the catch reports before printing usage.
                    isSuccessful = bool.Parse(args[0]);
                    if (args.Length > 1)
                    {
                        // The optional second argument goes to Notifier with the parsed flag.
                        Notifier n = new Notifier(isSuccessful, args[1]);
                        isCondor = n.copyToRemoteHost();
                    }
                    else
                    {
                        Notifier n = new Notifier(isSuccessful);
                        isCondor = n.copyToRemoteHost();
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    Usage();
                }
            }
            else
            {
                Usage();
            }

            // Exit code is 0 only when copyToRemoteHost returned true; bad arguments, exceptions
            // or a false result give -1.
            if (isCondor == true)
            {
                Environment.Exit(0);
            }
            else
            {
                Environment.Exit(-1);
            }
            
        }

        private static void Usage()
        {
            Console.WriteLine("Usage : InstallNotifier [isSuccessful] [errorMessage]");
            Console.WriteLine("Example 1 : InstallNotifier true");
            Console.WriteLine("Example 2 : InstallNotifier false FailureCode12345");
        }
    }
}
