/*
 * Holds a content-services theme and reports the largest input count that any of its layouts
 * accepts. A non-serialized dirty flag is raised whenever the theme reference changes, and the
 * load and save hooks do nothing.
 */
using System;
using System.Linq;
using System.Security.Permissions;
using System.Xml.Serialization;
using Velneto.RetailPlatform.BusinessObjects;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.CommonDefs;

using Velneto.RetailPlatform.Imaging.Common;


namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
    [Serializable]
    public class CTSLayoutSelector : ICTSLayoutSelector
    {
        #region member variables
        ICTSTheme mCTSTheme;

        /// <summary>
        /// Because this flag is not serialized, a deserialized instance starts with Dirty false.
        /// </summary>
        [NonSerialized]
        bool mDirty;

        #endregion

        #region constructors
        public CTSLayoutSelector(ICTSTheme ctsTheme)
        {
            this.CTSTheme = ctsTheme;
        }
        #endregion

        #region public methods / properties

        public ICTSTheme CTSTheme
        {
            get
            {
                return this.mCTSTheme;
            }
            private set
            {
                // Interfaces cannot overload ==, so this compares references, and assigning the
                // same theme object again leaves Dirty unchanged.
                if (value != this.mCTSTheme)
                {
                    this.Dirty = true;
                    this.mCTSTheme = value;
                }
            }
        }


        public int MaxNumInputs
        {
            get
            {
                if (CTSTheme != null)
                {
                    // Layouts accepting 2, 4 and 3 inputs yield 4; an empty Layouts sequence makes
                    // Max throw InvalidOperationException.
                    return CTSTheme.Layouts.Select(x => x.MaxNumInputs).Max();
                }
                // Without a theme, the result is zero rather than an exception.
                return 0;
            }
        }

        #endregion


        #region Dirty and save/load handling
        public bool Dirty
        {
            get
            {
                return mDirty;
            }
            set
            {
                mDirty = value;
            }
        }

        public void OnLoaded(IObjectStore store, IObjectRecord record)
        {
        }

        public void OnSaved(IObjectStore store, IObjectRecord record)
        {
        }

        public void OnSaving(IObjectStore store, IObjectRecord record)
        {
        }

        public string StorageName
        {
            // A fixed name, identical for every instance.
            get { return "CTSLayoutSelector"; }
        }

        public DateTime LastModified
        {
            get;
            set;
        }

        public long DBRecordId
        {
            get;
            set;
        }

        #endregion

    }
}
