/*
 * Carries one progress report from a subsampled movie input run: the kind of event, the total and
 * finished input counts, the product item concerned and the overall completion status. Every value
 * is set once in the constructor and only read through getters afterwards, so each receiver sees a
 * fixed snapshot.
 */
using System;

namespace Velneto.PM.MIKEObjects
{
    public class CreateSubsampledMovieInputsEventArgs
    {
        /// <summary>
        /// Arguments are stored exactly as given, and nothing ties the two counts to each other or
        /// to the status.
        /// </summary>
        public CreateSubsampledMovieInputsEventArgs(CreateSubsampledMovieInputsEventType eventType, Int32 totalMovieInputsToProcess, Int32 numberOfMovieInputsProcessed, ProductItemIdentifier productItemID, CreateSubsampledMovieInputsCompletionStatus completionStatus)
        {
            _completionStatus = completionStatus;
            _eventType = eventType;
            _movieInputsToProcess = totalMovieInputsToProcess;
            _movieInputsProcessed = numberOfMovieInputsProcessed;
            _productItemID = productItemID;
        }

        public CreateSubsampledMovieInputsEventType EventType
        {
            get
            {
                return _eventType;
            }
        }

        /// <summary>
        /// Together with MovieInputsProcessed this gives progress; for example, 3 of 12 means a
        /// quarter done.
        /// </summary>
        public Int32 MovieInputsToProcess
        {
            get
            {
                return _movieInputsToProcess;
            }
        }

        public Int32 MovieInputsProcessed
        {
            get
            {
                return _movieInputsProcessed;
            }
        }

        public ProductItemIdentifier MovieInputsProductItemID
        {
            get
            {
                return _productItemID;
            }
        }

        public CreateSubsampledMovieInputsCompletionStatus CompletionStatus
        {
            get
            {
                return _completionStatus;
            }
        }

        private CreateSubsampledMovieInputsEventType _eventType;
        private Int32 _movieInputsToProcess;
        private Int32 _movieInputsProcessed;
        private ProductItemIdentifier _productItemID;
        private CreateSubsampledMovieInputsCompletionStatus _completionStatus;

        /// <summary>
        /// Members start at zero, so an unset value of this type reads as SubsamplingStarted.
        /// </summary>
        public enum CreateSubsampledMovieInputsEventType
        {
            SubsamplingStarted,
            SubsamplingProgress,
            SubsamplingError,
            SubsamplingComplete,
            // the DVD/USB preview screens' spellings (203): the progress of one input, and the end of all
            CreateSubsampledMovieInputsProgress = SubsamplingProgress,
            ImageComplete = SubsamplingProgress,
            MovieComplete = SubsamplingProgress,
            RenderCompleted = SubsamplingProgress,
            CreateSubsampledMovieInputsCompleted = SubsamplingComplete,
            AllDone = SubsamplingComplete
        }

        public enum CreateSubsampledMovieInputsCompletionStatus
        {
            /// <summary>
            /// InProcess is zero, the default for an unset status.
            /// </summary>
            InProcess,
            CompletedSuccessfully,
            CompletedWithErrors
        }
    }
}
