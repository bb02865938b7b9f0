using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.RpMovieCreator;
using Velneto.PM.Common.Session;

using System.Messaging;
using EPXCDOUTPUTLib;

using Microsoft.ApplicationBlocks.UIProcess;
using EPXHOPMANAGERLib;

namespace Velneto.PM.AppObjects
{
    public partial class DVDMovieHelper : INotifyOnSessionEnd
    {
        private bool _movieCreationStarted;
        private bool _analyzeStarted;
        private bool _endingSession;
        private bool _suppressOutgoingAnalysisEvents;
        private string _orderID;
        private IRpMovieCreator _movieCreator;
        private LoggingHelper _logger;
        private IRpMovieCreatorEvents_AnalysisCanceledEventHandler _analysisCancelledHandler;
        private IRpMovieCreatorEvents_AnalysisCompletedEventHandler _analysisCompletedHandler;
        private IRpMovieCreatorEvents_AnalysisFailedEventHandler _analysisFailedHandler;

        public event AnalysisCompletedDelegate AnalysisCompleted;

        /// <summary>
        /// Membership up to interface INotifyOnSessionEnd
        /// This function is always called when a session is cancelled
        /// </summary>
        public void SessionCancelled()
        {
            _endingSession = true;
            if (MovieCreationStarted && _orderID != null)
            {
                // stop movie creation, and it will end the job SessionCleanup will be called then. 
                try
                {
                    _logger.LogInfo("Session cancelled, stopping DVD movie creation and ending job for order ID " + _orderID);
                    _movieCreator.StopCreateMovie(_orderID);
                }
                catch
                {
                }
            }
            else if (AnalyzeStarted && _orderID != null)
            {
                _logger.LogInfo("Session cancelled while analysis in progress for order ID {0}. Deferring EndJob().", _orderID);
                // it is possible the session is ending while analyzing (like MCW in RTS... etc..)
                SuppressOutgoingAnalysisEvents = true;  // so that AnalysisHome doesn't receive any EndJob
            }
            else
            {
                if (_orderID != null)  // this is the case when nothing is done after analyzing.     
                {
                    try
                    {
                        _logger.LogInfo("Session cancelled, ending DVD movie job for order ID " + _orderID);
                        EndMovieJob();
                        SessionCleanup();
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // this is the case if session has cancelled prior to run EndMovieJob in PostMovieCreation
                    _logger.LogInfo("Session cancelled.");
                    SessionCleanup();
                }
            }

        }

        /// <summary>
        /// membership up to interface INotifyOnSessionEnd
        /// This function is called when a session ends normally. Some of action sequences might be "cancelled" but 
        /// this function will still be called because the session can find another path.
        /// </summary>
        public void SessionCompleted()
        {
            _logger.LogInfo("Session completed.");
            _endingSession = true;
            
            if (!MovieCreationStarted && !AnalyzeStarted)
            {
                EndMovieJob(); 
                SessionCleanup();
            }
            else
            {
                _logger.LogInfo("SessionCompleted: not ending now, MovieCreationStarted={0} AnalysisStarted={1}", this.MovieCreationStarted, this.AnalyzeStarted);
            }
        }

        /// <summary>
        /// Called when the movie creation COM DLL send an STart Event.
        /// </summary>
        /// <param name="sJobId">Job ID.</param>
        private void OnCreateMovieStart(string sJobId)
        {
            _logger.LogInfo("Movie start event received for job ID: " + sJobId);
        }


        /// <summary>
        /// Called when the Movie Creation COM DLL sends a completion event.
        /// </summary>
        /// <param name="sJobId">Job ID.</param>
        private void OnCreateMovieCompleted(string sJobId)
        {
            _logger.LogInfo("Movie completed event received for job ID: " + sJobId);
            MovieCreationStarted = false;
            if (_endingSession)  
            {
                // when session has ended before movie creation
                //this may occur, but very unlikely
                _logger.LogInfo("OnCreateMovieCompleted: ending session");
                EndMovieJob();
                SessionCleanup();

            }
        }

        /// <summary>
        /// Called when the Movie Creation COM DLL sends a failure event.
        /// </summary>
        /// <param name="sJobId">Job ID.</param>
        /// <param name="errCode">Error code.</param>
        private void OnCreateMovieFailed(string sJobId, int errCode)
        {
            _logger.LogInfo("Movie failed event received for job ID: " + sJobId +
                                             ", error code: " + errCode);
            MovieCreationStarted = false;

            if (_endingSession)
            {
                // when session has ended before movie creation
                _logger.LogInfo("OnCreateMovieFailed: ending session");
                EndMovieJob();
                SessionCleanup();
            }
        }

        /// <summary>
        /// Called when the Movie Conversion COM DLL sends a cancelled event.
        /// </summary>
        /// <param name="sJobId">Job ID.</param>
        private void OnCreateMovieCancelled(string sJobId)
        {
            _logger.LogInfo("Movie cancelled event received for job ID: " + sJobId);
            MovieCreationStarted = false;
            
            if (_endingSession)  
            {
                // when session has ended before movie creation
                _logger.LogInfo("OnCreateMovieCancelled: ending session");
                EndMovieJob();
                SessionCleanup();
            }
        }

        /// <summary>
        /// Called when the Movie Conversion COM DLL sends an analysis cancelled event.
        /// </summary>
        /// <param name="sJobId">Job ID.</param>
        private void OnAnalysisCancelled(string sJobId)
        {
            _logger.LogInfo("Analysis cancelled event received for job ID: {0}", sJobId);
            MovieCreationStarted = false;
            AnalyzeStarted = false;

            if (_endingSession)
            {
                // when session has ended before movie creation
                _logger.LogInfo("OnAnalysisCancelled: ending session");
                EndMovieJob();
                SessionCleanup();
            }
        }

        /// <summary>
        /// Called when the Movie Conversion COM DLL sends an analysis completed event.
        /// </summary>
        /// <param name="sJobId">Job ID.</param>
        private void OnAnalysisCompleted(string sJobId)
        {
            _logger.LogInfo("Analysis completed event received for job ID: {0}", sJobId);
            MovieCreationStarted = false;
            AnalyzeStarted = false;

            if (_endingSession)
            {
                _logger.LogInfo("OnAnalysisCompleted: ending session");
                EndMovieJob();
                SessionCleanup();
            }
            else
            {
                if (!SuppressOutgoingAnalysisEvents && AnalysisCompleted != null)
                    AnalysisCompleted(_orderID);
            }
        }

        /// <summary>
        /// Called when the Movie Conversion COM DLL sends an analysis failed event.
        /// </summary>
        /// <param name="sJobId">Job ID.</param>
        /// <param name="errorCode">The given error code.</param>
        private void OnAnalysisFailed(string sJobId, int errorCode)
        {
            _logger.LogErr("Analysis failed for job ID: {0}, error code: {1}", sJobId, errorCode);
            MovieCreationStarted = false;
            AnalyzeStarted = false;

            if (_endingSession)
            {
                // when session has ended before movie creation
                _logger.LogInfo("OnAnalysisFailed: ending session");

                EndMovieJob();
                SessionCleanup();
            }
            else
            {
                if (!SuppressOutgoingAnalysisEvents && AnalysisCompleted != null)
                    AnalysisCompleted(_orderID);
            }
        }

        /// <summary>
        /// True to suppress analysis-specific events (like analysis completed or failed) from being passed to AnalysisHome.
        /// This is useful for scripts that kick off analysis but then determine that they don't want the original analysis
        /// callback object to do anything.
        /// </summary>
        private bool SuppressOutgoingAnalysisEvents
        {
            get
            {
                return _suppressOutgoingAnalysisEvents;
            }
            set
            {
                _suppressOutgoingAnalysisEvents = value;
            } 
        }

        public bool MovieCreationStarted
        {
            get
            {
                return _movieCreationStarted;
            }
            set
            {
                _movieCreationStarted = value;
            }
        }

        public bool AnalyzeStarted
        {
            get
            {
                return _analyzeStarted;
            }
            set
            {
                _analyzeStarted = value;
            }
        }

        public void CreateMovie(bool blocked, bool enablePreview, string moviePath)
        {
            if (_movieCreator != null && _orderID != null)
            {
                MovieCreationStarted = true;
                _movieCreator.CreateMovie(_orderID, false, false, moviePath);
            }
        }

        public void StopCreateMovie()
        {
            if (_movieCreator != null && _orderID != null && MovieCreationStarted)
            {
                _movieCreator.StopCreateMovie(_orderID);
            }
        }

        public void Analyze()
        {
            if (_movieCreator != null && _orderID != null)
            {
                AnalyzeStarted = true;
                _movieCreator.Analyze(_orderID, false);
            }
        }

        public void StopAnalyze()
        {
            if (AnalyzeStarted)
            {
                SuppressOutgoingAnalysisEvents = true;
            }
        }

    }

    /// <summary>The analysis of an order's DVD movie is done (the order ID).</summary>
    public delegate void AnalysisCompletedDelegate(string orderID);

    /// <summary>
    /// The job part of the session's DVD movie helper ("dvd-movie-orders"): the music screen starts the order's
    /// movie job on its movie creator, the job is ended (EndJob) when the session no longer needs it, and the
    /// session's state of the job is then dropped.
    /// </summary>
    public partial class DVDMovieHelper
    {
        public DVDMovieHelper()
        {
            _logger = new LoggingHelper("DVDMovieHelper");
        }

        /// <summary>The order's movie job runs on this movie creator from now on.</summary>
        public void StartMovieJob(IRpMovieCreator movieCreator, string orderID)
        {
            _logger.LogInfo("Starting the DVD movie job for order ID " + orderID);
            _movieCreator = movieCreator;
            _orderID = orderID;
            _endingSession = false;
            SuppressOutgoingAnalysisEvents = false;
        }

        /// <summary>Ends the order's movie job on the movie creator (nothing when no job was started).</summary>
        public void EndMovieJob()
        {
            if (_movieCreator != null && _orderID != null)
            {
                _logger.LogInfo("Ending the DVD movie job for order ID " + _orderID);
                _movieCreator.EndJob(_orderID);
            }
        }

        private void SessionCleanup()
        {
            MovieCreationStarted = false;
            AnalyzeStarted = false;
            _movieCreator = null;
            _orderID = null;
        }
    }
}
