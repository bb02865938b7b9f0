/*
 * Keeps one shared ContentAccess object for creative-content controllers, created together with
 * the helper the first time Instance is read.
 */
using System;
using Velneto.PM.ContentInteractor;

namespace Velneto.PM.ApplicationControllers
{
    /// <summary>
    /// The sealed singleton helper class used by CreativeContentApplicationController
    /// </summary>
    [CLSCompliant(false)]
    public sealed class CreativeContentApplicationControllerHelper
    {
        #region singleton access
        private CreativeContentApplicationControllerHelper()
        {
            ContentAccess = new ContentAccess();
        }

        public static CreativeContentApplicationControllerHelper Instance => _lazy.Value;

        /// <summary>
        /// Lazy&lt;T&gt; in its default thread-safe mode builds the helper once, even if several
        /// threads read Instance at the same time.
        /// </summary>
        private static readonly Lazy<CreativeContentApplicationControllerHelper> _lazy =
            new Lazy<CreativeContentApplicationControllerHelper>(() => new CreativeContentApplicationControllerHelper());
        #endregion

        public ContentAccess ContentAccess { get; }
    }
}
