/*
 * Reports whether the database is reachable by printing ProcessInitializationSuccess or
 * ProcessInitializationFailed to standard output. Main first probes with TestConnection, which
 * runs DatabaseStartup.exe up to four times. Only if every probe fails does it restart the
 * MSSQLSERVER service with RestartDLXDatabaseWindowsService and probe once more. The restart stops
 * and then starts the service within one shared 30-second budget and logs failures instead of
 * rethrowing them.
 */
using Velneto.RetailPlatform.Logging;
using RpProcessLauncher;
using System;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;

namespace DatabaseStartupLauncher
{
    public class DatabaseStartupLauncher : IWaitForInitialization2
    {
        public int TimeoutInSeconds => 210;


        public static void Main(string[] args)
        {
            // A successful first probe skips the service restart entirely.
            if (TestConnection())
            {
                Console.WriteLine("ProcessInitializationSuccess");
                return;
            }
            RestartDLXDatabaseWindowsService();
            // This second probe alone decides the output, because restart failures are only
            // logged.
            if (TestConnection())
            {
                Console.WriteLine("ProcessInitializationSuccess");
            }
            else
            {
                Console.WriteLine("ProcessInitializationFailed");
            }
        }

        public static void RestartDLXDatabaseWindowsService()
        {
            string serviceName = "MSSQLSERVER";
            int timeoutInMilliseconds = 30000;

            ILoggingHelper _log;
            _log = new LoggingHelper("DatabaseStartupLauncher");
            
            var service = new ServiceController(serviceName);
            try
            {
                var tickCount = Environment.TickCount;
                var timeout = TimeSpan.FromMilliseconds(timeoutInMilliseconds);
                // A failed stop, such as on a service that is not running, is caught here so the
                // start below still runs.
                try
                {
                    service.Stop();
                    service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                }
                catch(Exception se)
                {
                    // The wrapped exception's message is compared in lower case to tell a
                    // not-started service apart from other stop failures.
                    if (se.InnerException != null && se.InnerException.Message.ToLower().Equals("the service has not been started"))
                    {
                        _log.LogWarn("Unable to shut down the DLX database because it was not started.");
                    }
                    else
                    {
                        _log.LogErr("There was a problem attempting to shut down the DLX database.");
                    }
                }
                var tickCount2 = Environment.TickCount;
                // The start wait gets what remains of the 30-second budget; for example, if
                // stopping took 12,000 ms, the start waits up to 18,000 ms.
                timeout = TimeSpan.FromMilliseconds(timeoutInMilliseconds - (tickCount2 - tickCount));
                service.Start();
                service.WaitForStatus(ServiceControllerStatus.Running, timeout);
                _log.LogInfo("Successfully started the DLX database.");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                _log.LogErr("There was a problem attempting to start the DLX database.");
            }
        }

        public static bool TestConnection()
        {
            bool isDbConnected = false;
            int retryCount = 4;
            ILoggingHelper _log;
            _log = new LoggingHelper("DatabaseStartupLauncher");
            // At most four attempts; the loop breaks at the first success.
            for (int i = 0; i < retryCount; i++)
            {
                Process process = null;

                try
                {
                    _log.LogInfo("Start launching DatabaseStartup.exe");
                    process = Process.Start("DatabaseStartup.exe");
                    // The wait below polls once a second until the child exits, with no overall
                    // limit.
                    if (process != null)
                    {
                        while (!process.WaitForExit(1000)) ;

                        // Only a positive exit code counts as connected; zero or negative leads to
                        // a one-second pause before the next attempt.
                        if (process.ExitCode > 0)
                        {
                            isDbConnected = true;
                            _log.LogInfo("DatabaseStartup successfully.");
                            break;
                        }
                        else
                        {
                            _log.LogWarn("DatabaseStartup.exe returned with error.");
                            Thread.Sleep(1000);
                        }
                    }
                }
                finally
                {
                    // The handle is closed on every attempt, even when the start or the wait
                    // throws.
                    if (process != null)
                    {
                        process.Close();
                    }
                }
            }
            return isDbConnected;
        }

    }
}
