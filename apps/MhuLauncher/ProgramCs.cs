/*
 * Parses a single command-line option and hands it to a Launcher instance. Boolean results from
 * the inventory checks and hashing helpers become process exit codes, 0 for success and 1 for
 * failure. Only the first argument selects the action, matched case-insensitively against a long
 * and usually a short spelling, and the two hash options also read a second argument as a file
 * name. With no arguments the default check-and-launch path runs, and an unrecognised option
 * prints usage and exits with 1.
 */
using System;

namespace MhuLauncher
{
    class Program
    {
        static void Main(string[] args)
        {
            // The Launcher is built before any argument is examined, so every branch constructs
            // it, including the usage-error ones.
            Launcher launcher = new Launcher();

            if (args.Length > 0)
            {
                // Each comparison lowercases the argument first, so "-V", "-VerifyFileList" and
                // "-v" all match. Arguments after the first are ignored except by the two hash
                // options.
                if (args[0].ToLower().Equals("-verifyfilelist") || args[0].ToLower().Equals("-v"))
                {
                    bool rtc = launcher.IsInventoryComplete;
                    Console.WriteLine("IsInventoryComplete = {0}", rtc);
                    // Exiting 0 for true and 1 for false lets a calling script test the check
                    // result directly.
                    Environment.Exit(rtc ? 0 : 1);
                }
                else if (args[0].ToLower().Equals("-checkhash"))
                {
                    bool rtc = launcher.IsInventoryValid;
                    Console.WriteLine("IsInventoryValid = {0}", rtc);
                    Environment.Exit(rtc ? 0 : 1);
                }
                else if (args[0].ToLower().Equals("-now") || args[0].ToLower().Equals("-n"))
                {
                    // The -now, -resetstartdate and -cleanup branches never call Environment.Exit,
                    // so Main returns normally and the process ends with exit code 0.
                    launcher.LaunchWithDisabledTimeCheck();
                }
                else if (args[0].ToLower().Equals("-resetstartdate") || args[0].ToLower().Equals("-r"))
                {
                    launcher.LaunchWithResetStartDate();
                }
                else if (args[0].ToLower().Equals("-cleanup") || args[0].ToLower().Equals("-c"))
                {
                    launcher.CleanUp();
                }
                else if (args[0].ToLower().Equals("-hashfile") || args[0].ToLower().Equals("-hf"))
                {
                    // Without a file name the command line is incomplete, so usage is printed and
                    // the process exits with 1.
                    if (args.Length > 1)
                    {
                        string hash = launcher.GenerateHash(args[1]);
                        if (string.IsNullOrEmpty(hash))
                        {
                            // Hasher class handles error messaging
                            Environment.Exit(1);
                        }
                        else
                        {
                            // Only a non-empty hash is written, so standard output holds just the
                            // digest for a caller capturing it.
                            Console.WriteLine(hash);
                        }
                    }
                    else
                    {
                        Usage();
                        Environment.Exit(1);
                    }
                }
                else if (args[0].ToLower().Equals("-hashfilelist") || args[0].ToLower().Equals("-hfl"))
                {
                    if (args.Length > 1)
                    {
                        // A true result lets Main return with exit code 0, and a false result
                        // exits with 1.
                        if (!launcher.GenerateHashCodesFromFileList(args[1]))
                        {
                            Environment.Exit(1);
                        }
                    }
                    else
                    {
                        Usage();
                        Environment.Exit(1);
                    }
                }
                else
                {
                    Usage();
                    Environment.Exit(1);
                }
            }
            else
            {
                launcher.CheckAndLaunch();
            }
        }


        static void Usage()
        {
            // The option names are listed in mixed case, but Main ignores case when matching, and
            // -CheckHash has no short form.
            Console.WriteLine("Usage : MHULauncher [-VerifyFileList|-v|-Now|-n|-ResetStartDate|-r|-CleanUp|-c|-HashFile fileName|-HashFileList fileList|-CheckHash]");
            Console.WriteLine("Where :  ");
            Console.WriteLine("   Now or n = Disregard acceptable launch hours and launch now.");
            Console.WriteLine("   ResetStartDate or r = Reset start date to now.");
            Console.WriteLine("   VerifyFileList or v = If inventory is complete exit-0, else exit-1");
            Console.WriteLine("   CleanUp or c = Remove self from sched tasks and remove temp files");
            Console.WriteLine("   HashFile fileName = Generate a hash value for the fileName contents.");
            Console.WriteLine("   HashFileList fileList = Generate fn:hash for each file in fileList");
            Console.WriteLine("   CheckHash = Like -v but also checks the hash codes (slow). exit-0, else exit-1");
        }

    }
}
