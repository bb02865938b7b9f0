using System;
using System.Diagnostics;
using System.Reflection;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using System.Runtime.InteropServices;
using System.Threading;

namespace RpProcessLauncher
{
    [Guid("707202AA-5755-4181-80C5-627A06689EE7")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class RpProcessLauncher : EpxSimpleLauncherLib.IEpxLaunch
    {
        private bool _processInitializationSuccess = false;
        private AutoResetEvent _waitForProcessInitialization = new AutoResetEvent(false);
        public const string _PROCESS_INITIALIZATION_SUCCESS = "ProcessInitializationSuccess";
        public const string _PROCESS_INITIALIZATION_FAILED = "ProcessInitializationFailed";

        public object Launch(String bstrComponentName, String bstrInitString,
                                out String pbstrFriendlyName, out String pbstrPermServiceName)
        {
            pbstrFriendlyName = bstrComponentName;    // Populate with useful information
            pbstrPermServiceName = bstrComponentName;

            LoggingHelper log = new LoggingHelper("RpProcessLauncher");
            try
            {
                string exe;
                string arg;
                SplitCmdLine(bstrInitString, out exe, out arg);

                // Some service and agent executables were launched with either BIN/ or
                // DATA/KSSYSTEM/BIN/ but now all EXE's must start with BIN/ (when using full path).
                exe = PathAccessor.Qualify(exe);

                if (arg != null)
                {
                    log.LogInfo("Launching: Exe = \"{0}\", Args = \"{1}\"", exe, arg);

                    // For executables using args, don't bother setting up to wait
                    // for/receive process initialization.
                    using (Process p = Process.Start(exe, arg))
                    {
                    }
                }
                else
                {
                    // Only try wait for/receive process initialization if the launched
                    // process impelements IWaitForInitialization.
                    bool waitForInitialization = false;

                    // Use reflection to get the assembly type and see if it is of type
                    // IWaitForInitialization.
                    // Obviously, this won't work for native executables that implement the Control interface and it is not
                    // required to get this process working for native executables.
                    try
                    {
                        // Get Assembly type.
                        if (!exe.EndsWith(".bat", StringComparison.OrdinalIgnoreCase))
                        {
                            var assembly = Assembly.LoadFrom(exe);
                            var types = assembly.GetTypes();

                            foreach (var type in types)
                            {
                                Type typeInterface =
                                    type.GetInterface("RpProcessLauncher.IWaitForInitialization", false);

                                if (null != typeInterface)
                                {
                                    waitForInitialization = true;
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        waitForInitialization = false;
                        log.LogInfo("Launch - problem getting type information from '{0}'.{1}{1}{2}",
                            exe,
                            System.Environment.NewLine,
                            e);
                    }

                    log.LogInfo("Launching: Exe = \"{0}\"", exe);

                    using (Process p = new Process())
                    {
                        p.StartInfo = new ProcessStartInfo(exe);
                        p.StartInfo.CreateNoWindow = true;
                        p.StartInfo.UseShellExecute = false;

                        if (waitForInitialization)
                        {
                            // Inform the child process !NOT! to use a window.
                            // Redirect the standard input, output, and error streams
                            // so that a parent process can communicate with the child process.
                            p.StartInfo.RedirectStandardError = true;
                            p.StartInfo.RedirectStandardInput = true;
                            p.StartInfo.RedirectStandardOutput = true;
                            p.OutputDataReceived += new DataReceivedEventHandler(p_OutputDataReceived);
                        }

                        if (!p.Start())
                        {
                            throw new ApplicationException(
                                String.Format("The process for '{0}' failed to start.", exe));
                        }

                        //At this point the process is Launched.

                        if (waitForInitialization)
                        {
                            // Start listening for asynchronous output data.
                            p.BeginOutputReadLine();

                            // Wait up to 120 seconds to get initialization data from the spawned process.
                            _waitForProcessInitialization.WaitOne(120000);

                            // Stop listening for asynchronous output data.
                            p.CancelOutputRead();
                            p.OutputDataReceived -= new DataReceivedEventHandler(p_OutputDataReceived);

                            // If the spawned process did not return initialization success report the problem.
                            if (!_processInitializationSuccess)
                            {
                                throw new ApplicationException(
                                    "The IWaitForInitialization process failed to initialize.");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.LogErr("Exception when parsing command line (\"{0}\") or launching executable: {1}",
                                    bstrInitString, ex.ToString());
                throw;  
            }

            return this;
        }

        private void SplitCmdLine( string cmdLine, out string exe, out string arg )
        {
            if (cmdLine == null)
            {
                throw new Exception("Null command line string");
            }

            cmdLine = cmdLine.Trim();
            if (cmdLine.Length == 0)
            {
                throw new Exception("Empty command line string");
            }
            else
            {
                exe = cmdLine;
                arg = null;

                // If exe is enclosed in double quotes, search for terminating double quote
                if (cmdLine[0] == '"')
                {
                    int endPos = cmdLine.IndexOf('"', 1);
                    if (endPos < 1)
                    {
                        // no closing double quote
                        throw new Exception("Error parsing command line (missing double quote?): \"" + cmdLine + "\"");
                    }
                    else if (endPos == 1)
                    {
                        throw new Exception("Empty string for exe name in command line: \"" + cmdLine + "\"");
                    }
                    else
                    {
                        exe = cmdLine.Substring(1, endPos - 1);
                        if (endPos < cmdLine.Length - 2)
                        {
                            if (cmdLine[endPos + 1] != ' ')
                            {
                                throw new Exception("Error parsing command line (no space following close quote?): \"" + cmdLine + "\"");
                            }

                            arg = cmdLine.Substring(endPos + 2);
                        }
                    }
                }
                else
                {
                    // Look for single space, if any
                    int pos = cmdLine.IndexOf(' ');
                    if (pos > 0)
                    {
                        exe = cmdLine.Substring(0, pos);
                        arg = cmdLine.Substring(pos + 1);
                    }
                }
            }
        }

        // Report any async data from the spawned process to the waiting thread.
        private void p_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (RpProcessLauncher._PROCESS_INITIALIZATION_SUCCESS == e.Data)
            {
                _processInitializationSuccess = true;
                _waitForProcessInitialization.Set();
            }
            else if (RpProcessLauncher._PROCESS_INITIALIZATION_FAILED == e.Data)
            {
                _processInitializationSuccess = false;
                _waitForProcessInitialization.Set();
            }
        }
    }
}
