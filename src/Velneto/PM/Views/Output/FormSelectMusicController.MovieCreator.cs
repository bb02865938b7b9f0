/*
 * Creates the movie creator on first use and ties seven of its events to this controller's
 * handlers: analysis progress, completion and failure, preview completion, and movie creation
 * completed, failed or cancelled. EnteringForm calls CreateMovieCreator on each visit.
 * HandleAction, HandlePrevious, HandleStartOver and HandleTimeout call RemoveEventHandlers as the
 * screen is left, so no handler runs once the controller has moved on.
 */
using System;
using Velneto.RetailPlatform.RpMovieCreator;

namespace Velneto.PM.Views.Output
{
    /// <summary>
    /// FormSelectMusicController's movie creator: made on entering the screen, its events (analysis, preview, movie creation) led to the
    /// controller's handlers until the screen is left (RemoveEventHandlers).
    /// </summary>
    public partial class FormSelectMusicController
    {
        private bool CreateMovieCreator()
        {
            try
            {
                if (_movieCreator == null)
                {
                    _movieCreator = new RpMovieCreatorClass();
                }
                // Detaching before attaching keeps a second visit from subscribing each handler
                // twice.
                RemoveEventHandlers();
                IRpMovieCreatorEvents_Event events = _movieCreator as IRpMovieCreatorEvents_Event;
                if (events != null)
                {
                    events.AnalysisProgress += OnAnalysisMovieProgress;
                    events.AnalysisCompleted += OnAnalysisMovieCompleted;
                    events.AnalysisFailed += OnAnalysisMovieFailed;
                    events.PreviewCompleted += OnPreviewCompleted;
                    events.CreateMovieCompleted += OnCreateMovieCompleted;
                    events.CreateMovieFailed += OnCreateMovieFailed;
                    events.CreateMovieCanceled += OnCreateMovieCancelled;
                }
                // Returns true even when no event interface is exposed and nothing was attached.
                // It returns false only after a logged exception, which makes EnteringForm skip
                // its order and preview setup.
                return true;
            }
            catch (Exception ex)
            {
                _logger.LogErr("Could not create the movie creator: " + ex.ToString());
                return false;
            }
        }

        private void RemoveEventHandlers()
        {
            IRpMovieCreatorEvents_Event events = _movieCreator as IRpMovieCreatorEvents_Event;
            if (events != null)
            {
                events.AnalysisProgress -= OnAnalysisMovieProgress;
                events.AnalysisCompleted -= OnAnalysisMovieCompleted;
                events.AnalysisFailed -= OnAnalysisMovieFailed;
                events.PreviewCompleted -= OnPreviewCompleted;
                events.CreateMovieCompleted -= OnCreateMovieCompleted;
                events.CreateMovieFailed -= OnCreateMovieFailed;
                events.CreateMovieCanceled -= OnCreateMovieCancelled;
            }
        }
    }
}
