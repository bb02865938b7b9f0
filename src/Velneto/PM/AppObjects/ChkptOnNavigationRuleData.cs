/*
 * Holds the data for one navigation rule: the source and target view names, a flag for whether the
 * rule applies to the source view, and a UIProcess State object. Each property passes its value
 * straight to or from its field, with no validation.
 */
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.AppObjects
{
    internal class ChkptOnNavigationRuleData
    {
        private string _fromViewName;
        private string _toViewName;
        /// <summary>
        /// Exposed as CurrentState. The field keeps the State reference it is given, so changes
        /// made through that object are also seen here.
        /// </summary>
        private State _state;
        private bool _navigationRuleAppliesToFromView;

        public string FromViewName
        {
            get
            {
                return this._fromViewName;
            }
            set
            {
                this._fromViewName = value;
            }
        }

        public string ToViewName
        {
            get
            {
                return this._toViewName;
            }
            set
            {
                this._toViewName = value;
            }
        }

        public bool NavigationRuleAppliesToFromView
        {
            get
            {
                return this._navigationRuleAppliesToFromView;
            }
            set
            {
                this._navigationRuleAppliesToFromView = value;
            }
        }

        public State CurrentState
        {
            get
            {
                return this._state;
            }
            set
            {
                this._state = value;
            }
        }
    }
}
