using System;

namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// Event args class for input source grouping events
    /// </summary>
    public class InputSourceGroupEventArgs : EventArgs
    {
        /// <summary>
        /// Enumeration for types of input source group events
        /// </summary>
        public enum InputSourceGroupEventType
        {
            InputSourceGroupingStart,
            InputSourceGroupingProgress,
            InputSourceGroupingError,
            InputSourceGroupingComplete,
            InputSourceGroupingCancelled,
            // the short spellings of the XL prints and enlargements screen (224 PrintsAndEnlargementsExController)
            Progress = InputSourceGroupingProgress,
            Complete = InputSourceGroupingComplete
        };

        /// <summary>
        /// Gets or sets the type of input source group event - start, progress or complete..
        /// </summary>
        /// <value>The type of the namespace group event.</value>
        public InputSourceGroupEventType TypeOfInputSourceGroupEvent
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the input source grouping progress as a percentage between 0 and 100. Only set if event is of type InputSourceGroupingProgress
        /// </summary>
        /// <value>The input source grouping progress.</value>
        public int InputSourceGroupingProgress
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the input source grouping error. Only set if event is of type InputSourceGroupingError.
        /// </summary>
        /// <value>The input source grouping error.</value>
        public string InputSourceGroupingError
        {
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets the number of input sources. Only set if event is of type InputSourceGroupingStart or InputSourceGroupingComplete
        /// </summary>
        /// <value>The number of input sources.</value>
        public int NumberOfInputSources
        {
            get;
            set;
        }
    }
}
