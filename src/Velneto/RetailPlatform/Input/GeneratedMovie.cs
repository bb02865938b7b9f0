/*
 * Holds the file name, theme, pan-and-zoom flag and titles of a movie the kiosk generates, and
 * moves them between an order's business-object rows, the ROX order model and this serializable
 * object. LoadFromBusinessObject reads a "GeneratedMovie" row and the rows of its
 * MovieTitleCollection child, loads the inputs through the base class's LoadInputs and registers
 * the movie in LoadedData.sourceObjs. FillInArtifactAttributes writes the same values onto an
 * artifact row. ConvertToROXArtifactType and LoadFromROXArtifactType carry them to and from
 * ROX.GeneratedMovie. The protected overrides supply the base Artifact with its log, input limit
 * and factory ID.
 */
using System;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using ROX;

namespace Velneto.RetailPlatform.Input
{
    [Serializable]
    public class GeneratedMovie : Artifact, IGeneratedMovie, ILoadFromBusinessObject
    {
        // properties
        string mFilename;
        string mThemeName;
        string[] mTitles;
        /// <summary>
        /// Defaults to true, so a movie built with the parameterless constructor has pan-and-zoom
        /// on; LoadFromBusinessObject also keeps true when the row's field is null or DBNull.
        /// </summary>
        bool mEnablePanZoom = true;

        /// <summary>
        /// Not serialized, so it is null after deserialization; the Log getter builds it again on
        /// first use.
        /// </summary>
        [NonSerialized]
        private Logging.LoggingHelper mLog;

        public GeneratedMovie() : base()
        {
        }

        /// <summary>
        /// The filename stays null here and can be set later through Filename.
        /// </summary>
        public GeneratedMovie(string theme, bool panzoom, string[] titles)
        {
            mThemeName = theme;
            mEnablePanZoom = panzoom;
            mTitles = titles;
        }

        public GeneratedMovie(string filename, string theme, bool panzoom, string[] titles)
        {
            mFilename = filename;
            mThemeName = theme;
            mEnablePanZoom = panzoom;
            mTitles = titles;
        }

        public string Filename
        {
            get
            {
                return mFilename;
            }
            set
            {
                mFilename = value;
            }
        }

        public string ThemeName
        {
            get
            {
                return mThemeName;
            }
            set
            {
                mThemeName = value;
            }
        }

        public bool EnablePanZoomEffect
        {
            get
            {
                return mEnablePanZoom;
            }
            set
            {
                mEnablePanZoom = value;
            }
        }

        /// <summary>
        /// The getter returns the stored array itself, so changing its elements changes this
        /// movie's titles.
        /// </summary>
        public string[] Titles
        {
            get
            {
                return mTitles;
            }
            set
            {
                mTitles = value;
            }
        }

        /// <summary>
        /// Sets the state of the object using the corresponding BO.
        /// </summary>
        public void LoadFromBusinessObject(object orderObj, object busObj, object parentObj, ITrackLoadProgress tracker, LoadedData ld)
        {

            BusinessObjects.IRow busObjRow = (BusinessObjects.IRow)busObj;

            // A "ProductInput" row only yields the metadata-on-image items; the method returns
            // there without reading movie fields, loading inputs, registering in ld or notifying
            // the tracker.
            if( busObjRow.Name == "ProductInput" )
            {
                MetadataOnImageItems = ((BusinessObjects.IHaveMetadataOnImageChildren)busObj).LoadMetadataOnImageItems();
                return;
            }

            // Any name other than the two handled ones is an error, reported with the row's name
            // and id.
            if (busObjRow.Name != "GeneratedMovie" )
            {
                throw new Exception("Wrong type of business object (\"" + busObjRow.Name +
                                    "\") passed to GeneratedMovie.LoadFromBusinessObject (business object id = " +
                                    busObjRow.Id.ToString() + ")");
            }

            // Read the filename
            string filename = null;
            // Values are gathered in locals and copied to the fields only after the titles and
            // LoadInputs succeeded, so a throw before that leaves the fields unchanged.
            string movieThemeName = null;
            bool enablePanAndZoom = true;
            string[] titleNames = null;
            object nullObj = null;
            // A field is taken only when it is neither null nor DBNull; otherwise the default
            // stays (null for the strings, true for pan-and-zoom). A value of another type makes
            // the cast throw.
            nullObj = busObjRow["filename"];
            if( (null != nullObj) && !Convert.IsDBNull(nullObj) )
                filename = (string)nullObj;
            nullObj = busObjRow["moviethemename"];
            if( (null != nullObj) && !Convert.IsDBNull(nullObj) )
                movieThemeName = (string)nullObj;
            nullObj = busObjRow["enablepanandzoom"];
            if( (null != nullObj) && !Convert.IsDBNull(nullObj) )
                enablePanAndZoom = (bool)nullObj;

            // Unlike a missing field, a missing title collection is an error.
            BusinessObjects.IRowCollectionBase movieTitleCollection = (BusinessObjects.IRowCollectionBase)busObjRow.GetChild("MovieTitleCollection");

            if ((null == movieTitleCollection) || Convert.IsDBNull(movieTitleCollection))
            {
                throw new Exception("While in GeneratedMovie.LoadFromBusinessObj, could not retrieve title collection from business object with id = " + busObjRow.Id.ToString() + " (factory id = \"" + busObjRow.Name + "\")");
            }

            // Get the rows.
            BusinessObjects.IRow[] titleRows = null;
            // All-rows collections are read with FindRows and referenced ones with GetRows(false),
            // as in InputMedia.LoadSources.
            if (movieTitleCollection.IsGetAllRowsCollection)
            {
                titleRows = movieTitleCollection.FindRows();
            }
            else
            {
                titleRows = movieTitleCollection.GetRows(false);
            }

            // A null or empty row array leaves titleNames null, so the movie ends with null Titles
            // rather than an empty array.
            if ((titleRows != null) && (titleRows.Length > 0))
            {
                titleNames = new string[titleRows.Length];
                for (int i = 0; i < titleNames.Length; i++)
                {
                    object nullStr = titleRows[i]["titlename"];
                    // A null title becomes "" so the array keeps one slot per row: rows "a",
                    // DBNull, "c" give {"a", "", "c"}.
                    if ((null == nullStr) || Convert.IsDBNull(nullStr))
                    {
                        titleNames[i] = "";
                    }
                    else
                    {
                        titleNames[i] = (string)nullStr;
                    }
                }
            }

            LoadInputs((BusinessObjects.IRow)orderObj, busObjRow, tracker, ld);

            // return values
            mFilename = filename;
            mThemeName = movieThemeName;
            mEnablePanZoom = enablePanAndZoom;
            mTitles = titleNames;

            // Keyed by the row's id and factory name.
            ld.sourceObjs.Add(Velneto.RetailPlatform.ShoppingCart.Conversion.BOKey.Key((int)busObjRow.Id, busObjRow.Name), this);

            if (null != tracker)
            {
                tracker.ObjectLoaded();
            }
        }

        protected override Logging.LoggingHelper Log
        {
            get
            {
                if (null == mLog)
                {
                    mLog = new Velneto.RetailPlatform.Logging.LoggingHelper("GeneratedMovie");
                }
                return mLog;
            }
        }

        protected override int MaxInputsAllowed
        {
            get
            {
                // No limit on the number of inputs.
                return Int32.MaxValue;
            }
        }

        protected override string FactoryID
        {
            get
            {
                return "GeneratedMovie";
            }
        }

        protected override void FillInArtifactAttributes(BusinessObjects.IRow artifact)
        {
            // Filename and theme are written only when non-empty, so null and "" both leave the
            // field unset; enablePanAndZoom is always written.
            if (null != mFilename && mFilename.Length > 0)
            {
                artifact["Filename"] = mFilename;
            }
            if (null != mThemeName && mThemeName.Length > 0)
            {
                artifact["movieThemeName"] = mThemeName;
            }
            artifact["enablePanAndZoom"] = mEnablePanZoom;

            // fill in additional detail
            if ((null != mTitles) && (mTitles.Length > 0))
            {
                // Get the title collection from artifact.
                BusinessObjects.IRowCollection titleColl = (BusinessObjects.IRowCollection)artifact.GetChild("MovieTitleCollection");

                // Fill it in with title collection items.
                for (int i = 0; i < mTitles.Length; i++)
                {
                    // One MovieTitle row per title, in array order; a null title is written as "".
                    // Null or empty Titles add no rows.
                    BusinessObjects.IRow titleRow = titleColl.AddRow("MovieTitle");
                    titleRow["titleName"] = (null != mTitles[i]) ? mTitles[i] : "";
                }

            }
        }

        protected override void ConvertToROXArtifactType( ROX.Order order, ROX.Artifact artifact, SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            ROX.GeneratedMovie generatedMovie = null;
            err = Velneto.RetailPlatform.ShoppingCart.Conversion.ConversionErrorType.Success;

            try
            {
                // On cancellation nothing is built, artifact.GeneratedMovie is left as it was and
                // err is ConversionAborted.
                if (check.ConversionCancelled)
                {
                    err = Velneto.RetailPlatform.ShoppingCart.Conversion.ConversionErrorType.ConversionAborted;
                    return;
                }

                generatedMovie = new ROX.GeneratedMovie();

                // Same rule as FillInArtifactAttributes: file name and theme only when non-empty,
                // PanZoom always; Title receives this object's array.
                if ( null != mFilename && mFilename.Length > 0 )
                    generatedMovie.FileName = mFilename;
                generatedMovie.PanZoom = mEnablePanZoom;
                if ( null != mThemeName && mThemeName.Length > 0 )
                    generatedMovie.Theme = mThemeName;
                if ( null != mTitles && mTitles.Length > 0 )
                    generatedMovie.Title = mTitles;
                artifact.GeneratedMovie = generatedMovie;
            }
            catch (Exception e)
            {
                // Assigning artifact.GeneratedMovie is the last step, so an exception leaves the
                // artifact without a movie and err CouldNotConvert.
                Log.LogErr("Exception caught in GeneratedMovie.ConvertToROXArtifactType: {0}", e.ToString());
                err = Velneto.RetailPlatform.ShoppingCart.Conversion.ConversionErrorType.CouldNotConvert;
            }
        }

        protected override void DumpROXArtifactTypeLabels()
        {
        }

        protected override void LoadFromROXArtifactType(ROX.Artifact artifact, SessionData sessionData, ITrackLoadProgress tracker)
        {
            if (null != artifact.GeneratedMovie)
            {
                // Unlike conversion, every value is copied as it comes, so a ROX movie without a
                // theme sets mThemeName to null; when artifact.GeneratedMovie is null the fields
                // keep their values.
                ROX.GeneratedMovie generatedMovie = artifact.GeneratedMovie.Resolve(sessionData);
                mFilename = generatedMovie.FileName;
                mEnablePanZoom = generatedMovie.PanZoom;
                mThemeName = generatedMovie.Theme;
                mTitles = generatedMovie.Title;
            }
        }

    }
}
