/*
 * Moves licensed content between three order forms: business-object rows, ROX objects and artifact
 * inputs of an order. The static Load picks a concrete input class through a config lookup on the
 * row's "inputBOName" and lets that class load itself. LoadFromROX builds a LicensedAudio from a
 * ROX object. Conversion to ROX shares the mROXLabel field: the first call registers a new
 * labelled object in the session, and later calls return only a reference to that label until
 * DumpROXLabels or LoadFromROXObject clears it. Subclasses supply the log, the identifier, the
 * factory ID and the type-specific loading.
 */
using System;
using System.Collections.Generic;
using ROX;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Input
{
    [Serializable()]
    public abstract class LicensedContent : IConvertProductInput, IHaveMetadataOnImageItems, IConvertArtifactInput, IConvertToROXObject, IConvertToROXProductInput, ILoadFromROXObject<ROX.LicensedContent>
    {
        /// <summary>
        /// Not serialized, so a deserialized instance starts with no label and registers a fresh
        /// ROX object on its next conversion.
        /// </summary>
        [NonSerialized]
        string mROXLabel;

        /// <summary>
        /// Subclasses supply these; ContentIdentifier and ContentFactoryID are written both into
        /// artifact input rows and into the ROX VendorId and Type.
        /// </summary>
        protected abstract LoggingHelper Log { get; }
        protected abstract string ContentIdentifier { get; }
        protected abstract string ContentFactoryID { get; }
        protected abstract void LoadFromROXContentType(ROX.LicensedContent licensedContent, //ROX object
                                                        SessionData sessionData,            //Session data (ROX.Session and ROX.LicensedContents objects)
                                                        ITrackLoadProgress tracker);        //Load progress tracker

        /// <summary>
        /// Starts the metadata list empty, so readers see an empty list rather than null unless a
        /// subclass replaces it through the protected setter.
        /// </summary>
        public LicensedContent()
        {
            MetadataOnImageItems = new List<KeyValuePair<string, object>>();
        }

        /// <summary>
        /// Returns an object of a config-named type, which need not be a LicensedContent. Throws on
        /// a missing name, an unknown config key, or a type that cannot be resolved or created.
        /// </summary>
        public static object Load(object orderObj,
                                    object busObj,
                                    ITrackLoadProgress tracker,
                                    LoadedData ld)
        {
            // busObj must be an IRow; any other object fails with an InvalidCastException here.
            object obj = ((IRow)busObj)["inputBOName"];

            #region Validate input BO factory id key and get its cfg details 
            // Database rows can hand back DBNull rather than null for an empty column, so both are
            // rejected.
            if (obj == null || Convert.IsDBNull(obj))
            {
                throw new Exception("Value of field \"inputBOName\" of business object passed to LicensedContent.Load is null");
            }

            string inputBOFactoryIDKey = (string)obj;
            if (inputBOFactoryIDKey.Length == 0)
            {
                throw new Exception("Value of field \"inputBOName\" of business object passed to LicensedContent.Load is an empty string");
            }            
            #endregion

            #region Get IProductInput object's type
            // The factory ID is the key under the ShoppingCartConversion\LoadTypes section; the
            // null default sends an absent key to the check below.
            string productInputTypeFullName = Cfg.GetString("ShoppingCartConversion\\LoadTypes", inputBOFactoryIDKey, null);

            if (productInputTypeFullName == null || productInputTypeFullName.Length == 0)
            {
                throw new Exception("During LicensedContent.Load, config value \"ShoppingCartConversion\\LoadType\\" + inputBOFactoryIDKey + "\" was null or empty");
            }

            ILoadFromBusinessObject loadableIPO = null;

            Type productInputType = Type.GetType(productInputTypeFullName); //User of this method not necessarily in same assembly as input BO classes, 
            //so we must use the full type name obtained from the config file
            if (productInputType == null)
            {
                throw new Exception
                    ("While in LicensedContent.Load, System.Type.GetType(\"" + productInputTypeFullName + 
                    "\") returned null (bus. obj. factory ID = \"" + inputBOFactoryIDKey + "\")");
            }

            // The type needs a public parameterless constructor, and the cast below throws if it
            // does not implement ILoadFromBusinessObject.
            object po = Activator.CreateInstance(productInputType);
            if (po == null)
            {
                throw new Exception
                    ("While in LicensedContent.Load, System.Activator.CreateInstance failed for \"" + 
                    productInputTypeFullName + "\" (bus. obj. factory ID = \"" + inputBOFactoryIDKey + "\")");
            }

            loadableIPO = (ILoadFromBusinessObject)po;
            #endregion

            // The third argument is passed as null; the loaded object itself is returned, so the
            // caller must cast it.
            loadableIPO.LoadFromBusinessObject(orderObj, busObj, null, tracker, ld);
            return loadableIPO;
        }

        public static LicensedContent LoadFromROX
            (ROX.LicensedContent licensedContent,
             ROX.Order order,
             SessionData      sessionData,
             ITrackLoadProgress tracker)
        {
            // Only "LicensedAudio" is recognised; any other Type string, including null, reaches
            // the exception below.
            if (licensedContent.Type == "LicensedAudio")
            {
                // Called through the interface, so LoadFromROXObject resets the label, runs the
                // subclass load and links the ROX object back to the new instance.
                ILoadFromROXObject<ROX.LicensedContent> retObj = new LicensedAudio();
                retObj.LoadFromROXObject(licensedContent, order, sessionData, tracker);

                return (LicensedContent) retObj;
            }

            throw new Exception("Unrecognized or null ROX.LicensedContent type while in LicensedContent.LoadFromROX");            
        }

        #region IConvertProductInput Members

        /// <summary>Licensed content has no business object of its own: it goes into an order as an artifact's input.</summary>
        public IBusinessObj AddProductInputToOrder(IBusinessObj order, IBusinessObj product, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            throw new NotImplementedException("Velneto.RetailPlatform.Input.LicensedContent does not implement IConvertProductInput.AddProductInputToOrder (it is added as an artifact input)");
        }

        /// <summary>
        /// Nothing to drop, because this input keeps no business-object references.
        /// </summary>
        public void DumpCachedInputBOReferences(bool bForwardCallToUpstreamObjects)
        {
        }

        #endregion

        #region IConvertArtifactInput Members

        /// <summary>
        /// Returns the new StaticArtifactInput row, or null with err giving the reason. Each step
        /// logs its own exception instead of throwing.
        /// </summary>
        public IBusinessObj AddArtifactInputToOrder(IBusinessObj order, IBusinessObj artifact, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            if (check != null && check.ConversionCancelled)
            {
                err = ConversionErrorType.CancelledByUser;
                return null;
            }

            // Set to failure up front, so every early return below reports ConversionFailed
            // without setting err again.
            err = ConversionErrorType.ConversionFailed;

            // Get the collection of artifacts from the artifact.
            IRowCollection artifactInputCollection = null;
            try
            {
                // The artifact must be an IRow with an ArtifactInputCollection child; a cast
                // failure is caught like any other error.
                artifactInputCollection = (IRowCollection)(((IRow)artifact).GetChild("ArtifactInputCollection"));
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught in LicensedContent.AddArtifactInputToOrder, when getting ArtifactInputCollection: {0}", ex.ToString());
                return null;
            }

            // Add a new StaticArtifactInput to the artifactInputCollection.
            IRow ireturn = null;
            try
            {
                ireturn = artifactInputCollection.AddRow("StaticArtifactInput");
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught in LicensedContent.AddArtifactInputToOrder, when adding new StaticArtifactInput to ArtifactInputCollection: {0}", ex.ToString());
                return null;
            }

            try
            {
                // The identifier and the factory ID are the only data stored; the row holds none
                // of the content itself.
                ireturn["referenceidentifier"] = this.ContentIdentifier;
                ireturn["inputboname"] = this.ContentFactoryID;
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught in LicensedContent.AddArtifactInputToOrder, when setting attributes on new StaticArtifactInput: {0}", ex.ToString());
                return null;
            }

            err = ConversionErrorType.Success;
            return ireturn;
        }

        #endregion

        #region IConvertToROXObject Members

        /// <summary>
        /// Traced: on a first call with mROXLabel null, this creates an object and sets VendorId
        /// and Type when an identifier exists. It then takes a new label from
        /// sessionData.LicensedContents, adds the object to that container and to the session, and
        /// recurses. The recursive call finds the label and returns a new object carrying only
        /// Reference. So on success the caller gets a reference object, and the labelled one lives
        /// in the session.
        /// </summary>
        public object ConvertToROXObject(ROX.Order order, object relatedObj, SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            ROX.LicensedContent licensedContent = null;
            err = ConversionErrorType.Success;

            try
            {
                // Cancellation is checked before anything is registered, so a cancelled call
                // leaves the session untouched.
                if (check.ConversionCancelled)
                {
                    err = ConversionErrorType.CancelledByUser;
                    return null;
                }

                licensedContent = new ROX.LicensedContent();

                if (mROXLabel != null) //If we already generated a label 
                {
                    licensedContent.Reference = mROXLabel;
                    return licensedContent;
                }

                // An empty or null identifier leaves VendorId and Type unset, but the object is
                // still labelled and registered.
                if (ContentIdentifier != null && ContentIdentifier.Length > 0)
                {
                    licensedContent.VendorId = ContentIdentifier;
                    licensedContent.Type = ContentFactoryID;
                }

                licensedContent.Label = sessionData.LicensedContents.GenerateLabel();  //Generate a new label for this object and
                mROXLabel = licensedContent.Label;                                     //remember it.

                //Add it to ROX container for reference by collages
                sessionData.LicensedContents.Add(licensedContent);

                //Add a reference to ROX.SessionData
                sessionData.Session.Add(licensedContent);

                //Now that we have a label for our ROX object, do what's necessary to finish
                //converting the contents of the object
                return ConvertToROXObject(order, relatedObj, sessionData, check, out err);
            }
            catch (Exception ex)
            {
                // On failure the returned object may be null, or a partly built object that may
                // already be registered; err is the value to rely on.
                Log.LogErr("Exception caught in LicensedContent.ConvertToROXObject: {0}", ex.ToString());
                err = ConversionErrorType.ConversionFailed;
            }

            return licensedContent;
        }

        #endregion

        #region IConvertToROXProductInput Members

        /// <summary>
        /// Clearing the label makes the next ConvertToROXObject register a new ROX object instead
        /// of returning a reference to the old one.
        /// </summary>
        public void DumpROXLabels()
        {
            mROXLabel = null;
        }

        public ROX.ProductInput ConvertToROXProductInput(ROX.Order order, ROX.Product product, SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            err = ConversionErrorType.Success;

            try
            {
                ROX.LicensedContent licensedContents = null;

                // No related object is passed, and err from this call decides the outcome.
                licensedContents = (ROX.LicensedContent)this.ConvertToROXObject(order, null, sessionData, check, out err);

                // Cancellation and failure both return null, but err keeps the value
                // ConvertToROXObject set, so the caller can tell them apart.
                if (err == ConversionErrorType.CancelledByUser) 
                {
                    return null;
                }
                else if (err != ConversionErrorType.Success)
                {
                    return null;
                }

                // The product input wraps the reference-only object, so it points at the labelled
                // object already registered in the session.
                ROX.ProductInput pi = new ProductInput();
                pi.LicensedContent = licensedContents;
                return pi;
            }
            catch (Exception ex)
            {
                Log.LogErr("Unexpected exception while in LicensedContent.ConvertToROXProductInput: {0}", ex.ToString());
                err = ConversionErrorType.ConversionFailed;
            }

            return null;
        }

        #endregion

        #region ILoadFromROXObject<ROX.LicensedContent> Members

        public void LoadFromROXObject(ROX.LicensedContent licensedContent, ROX.Order order, SessionData sessionData, ITrackLoadProgress tracker)
        {
            // Cleared first, so a conversion after a reload registers a fresh labelled object
            // rather than reusing a label from an earlier conversion.
            mROXLabel = null;

            // Load from the ROX objects.
            this.LoadFromROXContentType(licensedContent, sessionData, tracker);

            // Remember this object on the ROX object.
            licensedContent.RetailObject = this;
        }

        #endregion

        #region IHaveMetadataOnImageItems Members

        /// <summary>
        /// Key-value pairs this input carries for image items; the base class only creates the list
        /// and never fills it.
        /// </summary>
        public List<KeyValuePair<string, object>> MetadataOnImageItems { get; protected set; }

        #endregion
    }
}
