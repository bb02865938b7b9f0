/*
 * Adapts the base product setup helper to work on a substitute State and session-state table that
 * the caller supplies in place of the real ones.
 */
namespace Velneto.PM.ProductSetupHelpers
{
    using System;
    using System.Collections;
    using Microsoft.ApplicationBlocks.UIProcess;

    using Velneto.PM.AppObjects;
    using Velneto.PM.Common.Session;
    using Velneto.PM.MIKEObjects;
    using Velneto.RetailPlatform.ProductSupport;
    using Velneto.RetailPlatform.BusinessObjects;
    using Velneto.RetailPlatform.Config;

    /// <summary>
    /// Summary description for ProductSetupHelper.
    /// </summary>
    [System.CLSCompliant(false)]
    public class ProductSetupHelperCustom : ProductSetupHelperBase
    {
        /// <summary>
        /// Returned by the SessionState override. The caller holds the same Hashtable object, so
        /// changes made through the helper are visible to it.
        /// </summary>
        protected Hashtable _fakeSessionState;


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="state">State of sender <see cref="Microsoft.ApplicationBlocks.UIProcess.ApplicationControllerBase"/>.</param>
        public ProductSetupHelperCustom(State state, State fakeState, Hashtable fakeSessionState)
            : base(state)
        {
            // The base constructor receives the real state and _state is then overwritten with
            // fakeState, so anything reading _state afterwards sees the substitute.
            _state = fakeState;
            _fakeSessionState = fakeSessionState;
        }

        #region "protected properties"

        /// <summary>
        /// Base members that read SessionState get the table passed to the constructor, which is
        /// null if the caller passed null.
        /// </summary>
        protected override Hashtable SessionState
        {
            get { return _fakeSessionState; }
        }
        #endregion
    }
}
