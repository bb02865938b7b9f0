namespace PdfProcessorLib
{
    /// <summary>
    /// A helper class to run processes asynchronously while buffering the standard error and output stream
    /// into the resulting string.
    /// </summary>
    public static class ProcessAsyncHelper
    {
        public interface IAsyncProcessEventHandler
        {
            void OnProcessFinished(Result result);
        }

        public class Result
        {
            /// <summary>
            /// This data is handy for contexting any action that the typical properties don't cover
            /// </summary>
            public object privateData { set; get; }

            /// <summary>
            /// The exit code of the process.
            /// </summary>
            public int? ExitCode { get; set; }

            /// <summary>
            /// The buffered stderr stream of the process.
            /// </summary>
            public string StdErr { get; set; } = "";

            /// <summary>
            /// The buffered stdout stream of the process.
            /// </summary>
            public string StdOut { get; set; } = "";
        };

        /// <summary>
        /// Runs a given PocessStartInfo asynchronously while buffering the standard error and output stream
        /// into the result.
        /// </summary>
        /// <param name="startInfo">The process to start including the filename and arguments.</param>
        /// <param name="timeoutMs">
        /// An optional timeout in milliseconds after which the process will be canceled. If the timeout is set to null, the task
        /// will wait for the process to finish without apply a timeout. The default value is null.
        /// </param>
        /// <param name="privateData">This data will be passed to the event handler if one is defined</param>
        /// <param name="asyncProcessEventHandler">An event handler will be called async when the process completes or times out</param>
        /// <returns>An instance of ProcessHelperResult with the exit code and buffered stderr and stdout</returns>
        public async static System.Threading.Tasks.Task<Result> RunAsync(System.Diagnostics.ProcessStartInfo startInfo,
            int? timeoutMs = null,
            IAsyncProcessEventHandler asyncProcessEventHandler = null,
            object privateData = null)
        {
            var result = new Result();
            result.privateData = privateData;       // Could be null

            using (var process = new System.Diagnostics.Process())
            {
                process.StartInfo = startInfo;
                process.EnableRaisingEvents = true;

                var tasks = new System.Collections.Generic.List<System.Threading.Tasks.Task>();

                // Wait for the process to exit
                var processExitEvent = new System.Threading.Tasks.TaskCompletionSource<object>();
                process.Exited += (sender, args) =>
                {
                    processExitEvent.TrySetResult(true);
                };

                tasks.Add(processExitEvent.Task);

                // Get the standard out string
                var stdOutBuilder = new System.Text.StringBuilder();
                if (process.StartInfo.RedirectStandardOutput)
                {
                    var stdOutCloseEvent = new System.Threading.Tasks.TaskCompletionSource<bool>();

                    process.OutputDataReceived += (s, e) =>
                    {
                        if (e.Data == null)
                        {
                            stdOutCloseEvent.TrySetResult(true);
                        }
                        else
                        {
                            stdOutBuilder.AppendLine(e.Data);
                        }
                    };

                    tasks.Add(stdOutCloseEvent.Task);
                }

                // Get the error string
                var stdErrBuilder = new System.Text.StringBuilder();
                if (process.StartInfo.RedirectStandardError)
                {
                    var stdErrCloseEvent = new System.Threading.Tasks.TaskCompletionSource<bool>();

                    process.ErrorDataReceived += (s, e) =>
                    {
                        if (e.Data == null)
                        {
                            stdErrCloseEvent.TrySetResult(true);
                        }
                        else
                        {
                            stdErrBuilder.AppendLine(e.Data);
                        }
                    };

                    tasks.Add(stdErrCloseEvent.Task);
                }

                // Start the process
                if (!process.Start())
                {
                    // No process is associated with this component, so there is no exit code to read.
                    result.ExitCode = null;

                    return result;
                }

                // If we have registered to receive the standard out/error streams, begin reading
                // them asynchronously.
                if (process.StartInfo.RedirectStandardOutput)
                {
                    process.BeginOutputReadLine();
                }

                if (process.StartInfo.RedirectStandardError)
                {
                    process.BeginErrorReadLine();
                }

                // Wait for our cancel condition (process exits or we time out
                var processCompletionTask = System.Threading.Tasks.Task.WhenAll(tasks);
                var waitTask = timeoutMs.HasValue ? System.Threading.Tasks.Task.WhenAny(System.Threading.Tasks.Task.Delay(timeoutMs.Value), processCompletionTask)
                    : System.Threading.Tasks.Task.WhenAny(processCompletionTask);

                if (await waitTask.ConfigureAwait(false) == processCompletionTask)
                {
                    result.ExitCode = process.ExitCode;
                }
                else
                {
                    // If we timed out, kill the process.
                    try
                    {
                        process.Kill();
                    }
                    catch
                    {
                        // There is a potential race condition associated with checking
                        // if the process has terminated before calling Kill, so it's possible
                        // that this can throw an exception. We ignore it as it doesn't actually
                        // indicate a logical error condition.
                    }
                }

                result.StdOut = stdOutBuilder.ToString();
                result.StdErr = stdErrBuilder.ToString();
            }

            if (asyncProcessEventHandler != null)
            {
                asyncProcessEventHandler.OnProcessFinished(result);
            }

            return result;
        }
    }
}
