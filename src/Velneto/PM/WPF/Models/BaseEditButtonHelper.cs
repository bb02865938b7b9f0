using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.WPF.Models
{
    public class BaseEditButtonHelper : IEditButton
    {
        #region Data Members
        protected State _state;
        protected LoggingHelper _logger;
        protected string _editUserMode;
        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseEditButtonHelper" /> class.
        /// </summary>
        /// <param name="editUserMode">The edit user mode.</param>
        /// <param name="state">The state.</param>
        public BaseEditButtonHelper(string editUserMode, State state)
        {
            _logger = new LoggingHelper("BaseEditButtonHelper : IEditButton");
            _editUserMode = editUserMode;
            _state = state;
        }

        #endregion


        #region IEditButton Members

        /// <summary>
        /// Determines whether this instance is available.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is available; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool IsAvailable()
        {
            bool available = true;

            // edit modes listed in the filter are not offered
            if (StateData.Contains("image-edit-filter"))
            {
                object filter = StateData["image-edit-filter"];
                if (filter != null && !string.IsNullOrEmpty(filter.ToString()))
                {
                    string[] filteredModes = StateData["image-edit-filter"].ToString().Split(new char[] { ',' });
                    foreach (string mode in filteredModes)
                    {
                        if (_editUserMode != null && mode.Equals(_editUserMode))
                        {
                            available = false;
                            break;
                        }
                    }
                }
            }

            return available;
        }

        /// <summary>
        /// Gets or sets the state data.
        /// </summary>
        public virtual State StateData
        {
            get
            {
                if (_state == null)
                {
                    _logger.LogWarn("State information not assigned.");
                    _state = new State();
                }
                return _state;
            }
            set { _state = value; }
        }

        #endregion
    } 

}
