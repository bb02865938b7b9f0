/*
 * Holds a theme's identity and its list of backgrounds, and converts it to and from the ROX order
 * model. ConvertToROXObject checks for cancellation first, converts each background that can
 * convert itself (passing the theme as the related object), and stops at the first error; it then
 * builds a ROX.ContentTheme that points back at this object. LoadFromROXObject does the reverse:
 * it replaces the identity and the backgrounds, reusing a Background already attached to each
 * resolved ROX entry or loading a new one, then links the ROX object back and reports progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.ContentServiceClient
{
    /// <summary>
    /// A theme of backgrounds (a photo book's theme: the backgrounds its pages take), kept with the product that uses
    /// it and written into (and loaded from) the product's ROX as a ROX.ContentTheme with its ROX.ContentBackgrounds.
    /// </summary>
    [Serializable]
    public class Theme : ContentInfo, ITheme, IConvertToROXObject, ILoadFromROXObject<ROX.ContentTheme>
    {
        /// <summary>
        /// Created once and never replaced; Backgrounds returns this same instance, so a caller
        /// that adds to it changes the theme itself.
        /// </summary>
        private readonly List<IBackground> mBackgrounds = new List<IBackground>();

        public Theme()
        {
        }

        public Theme(string language, string id, string name, List<IBackground> backgrounds)
        {
            Language = language;
            Id = id;
            Name = name;
            // A null list leaves the theme with no backgrounds instead of failing.
            if (backgrounds != null)
            {
                mBackgrounds.AddRange(backgrounds);
            }
        }

        public List<IBackground> Backgrounds
        {
            get { return mBackgrounds; }
        }

        public object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            if (check != null && check.ConversionCancelled)
            {
                err = ConversionErrorType.Cancelled;
                return null;
            }
            List<ROX.ContentBackground> roxBackgrounds = new List<ROX.ContentBackground>();
            foreach (IBackground background in mBackgrounds)
            {
                IConvertToROXObject converter = background as IConvertToROXObject;
                // Backgrounds that cannot convert themselves are skipped without an error, so the
                // written theme can hold fewer backgrounds than this list.
                if (converter == null)
                {
                    continue;
                }
                ROX.ContentBackground roxBackground = converter.ConvertToROXObject(order, this, sessionData, check, out err) as ROX.ContentBackground;
                // The first failing background ends the whole conversion: the error it reported is
                // passed out, null is returned, and the backgrounds converted so far are
                // discarded.
                if (err != ConversionErrorType.NoError)
                {
                    return null;
                }
                roxBackgrounds.Add(roxBackground);
            }
            ROX.ContentTheme roxTheme = new ROX.ContentTheme();
            roxTheme.Identifier = Id;
            roxTheme.Name = Name;
            roxTheme.Language = Language;
            roxTheme.Backgrounds = roxBackgrounds.ToArray();
            // Records the live theme on its ROX form; LoadFromROXObject sets the same link when
            // reading.
            roxTheme.RetailObject = this;
            err = ConversionErrorType.NoError;
            return roxTheme;
        }

        public void DumpROXLabels()
        {
            foreach (IConvertToROXObject converter in mBackgrounds.OfType<IConvertToROXObject>())
            {
                converter.DumpROXLabels();
            }
        }

        public void LoadFromROXObject(ROX.ContentTheme obj, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker)
        {
            Id = obj.Identifier;
            Name = obj.Name;
            Language = obj.Language;
            // Clearing first makes a load replace the backgrounds rather than append to them; a
            // null Backgrounds array leaves the theme empty.
            mBackgrounds.Clear();
            if (obj.Backgrounds != null)
            {
                foreach (ROX.ContentBackground written in obj.Backgrounds)
                {
                    ROX.ContentBackground roxBackground = written.Resolve(sessionData);
                    Background background = roxBackground.RetailObject as Background;
                    // When the resolved entry already carries a Background, that object is reused,
                    // so one background is not built twice; otherwise a new one is filled from the
                    // entry.
                    if (background == null)
                    {
                        background = new Background();
                        background.LoadFromROXObject(roxBackground, order, sessionData, tracker);
                    }
                    mBackgrounds.Add(background);
                }
            }
            obj.RetailObject = this;
            if (tracker != null)
            {
                // The tracker is optional; it is told once for the theme, after all its
                // backgrounds.
                tracker.ObjectLoaded();
            }
        }
    }
}
