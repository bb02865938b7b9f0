/*
 * Collects the user-editable text areas of a CTS layout file. For each label it keeps the user's
 * value, the area's position in absolute and canvas-normalized units, and a text box when the
 * layer holds text. Initialize must run before the queries and setters see anything; until the map
 * exists they return false, null or empty results. The CTS file is loaded lazily through an
 * injectable reader that defaults to a proxy. Neither the file nor the reader is serialized, so a
 * deserialized helper reloads the file by name on demand. AlterUserSuppliedCTSTextHelper switches
 * to another file and carries over matching values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Common.CTS;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    //--------------------------------------------------------------------------------------------
    [Serializable()]
    public class UserSuppliedTextHelperForCTS : IUserSuppliedCTSTextHelper
    {
        //--------------------------------------------------------------------------------------------
        public UserSuppliedTextHelperForCTS(string ctsFileName, ICTSFileReadWrite ctsFileReadWrite = null)
        {
            // A null reader is allowed; the CtsFileReadWrite getter substitutes a CTSFileProxy on
            // first use.
            CTSFileName = ctsFileName;
            CtsFileReadWrite = ctsFileReadWrite;
        }
        //--------------------------------------------------------------------------------------------
        private string CTSFileName
        {
            get;
            set;
        }

        //--------------------------------------------------------------------------------------------
        private Dictionary<string, UserSuppliedTextInfo> mUserSuppliedTextMap;

        //--------------------------------------------------------------------------------------------
        private Dictionary<string, UserSuppliedTextInfo> UserSuppliedTextMap
        {
            get
            {
                // Created on demand, but the public queries test the backing field first, so
                // reading them never creates an empty map.
                if (mUserSuppliedTextMap == null)
                {
                    mUserSuppliedTextMap = new Dictionary<string, UserSuppliedTextInfo>();
                }
                return mUserSuppliedTextMap;
            }

        }

        //--------------------------------------------------------------------------------------------
        [NonSerialized()]    // Defensive Coding: 86
        private CTSFile mCTSFileInMemory;

        //--------------------------------------------------------------------------------------------
        [NonSerialized()]    // Defensive Coding: 86
        private ICTSFileReadWrite mCtsFileReadWrite;

        //--------------------------------------------------------------------------------------------
        public void Initialize()
        {
            // With no file name there is nothing to scan, and the map stays as it is, possibly
            // never created.
            if (String.IsNullOrEmpty(CTSFileName))
                return;

            // Only layers whose text label starts with the prefix are collected; a null result
            // leaves the map untouched, and an empty array still never creates it.
            string[] userSuppliedTextLabels = CTSExtensions.FindTextLabelsWithSpecifiedPrefix(CTSFileInMemory, "UserSupplied.");
            if (userSuppliedTextLabels != null)
            {
                // Get the CTS total area so we can normalize
                Canvas canvas = CTSFileInMemory.Canvas[0];
                // The canvas width and height are the normalizing denominators, parsed in the
                // current culture; a non-numeric attribute throws a FormatException, and a zero
                // side yields infinite or NaN normalized values rather than an exception.
                double totArea_x = double.Parse(canvas.Width);
                double totArea_y = double.Parse(canvas.Height);

                foreach (string userSuppliedTextLabel in userSuppliedTextLabels)
                {
                    // Find nonReferencingImageHoleLayer...
                    Layer foundLayer = CTSFileInMemory.FindLayerWithTextLabel(userSuppliedTextLabel);
                    // Every prefixed label must match a layer; a missing one stops the pass with
                    // an exception, and entries already added stay in the map.
                    if (foundLayer == null)
                        throw new Exception(String.Format("Failed to find nonReferencingImageHoleLayer for text with label {0} in the original CTS file {1}",
                            userSuppliedTextLabel, CTSFileName));

                    // For example, a 1000 x 500 canvas and a layer at offset (100, 50) sized 400 x
                    // 100 give the normalized roi (0.1, 0.1, 0.4, 0.2) and the absolute roi (100,
                    // 50, 400, 100).
                    Roi normalizedRoi = new Roi(double.Parse(foundLayer.XOffset) / totArea_x,
                                                double.Parse(foundLayer.YOffset) / totArea_y,
                                                double.Parse(foundLayer.Width) / totArea_x,
                                                double.Parse(foundLayer.Height) / totArea_y);

                    Roi nonNormalizedRoi = new Roi(double.Parse(foundLayer.XOffset),
                                                   double.Parse(foundLayer.YOffset),
                                                   double.Parse(foundLayer.Width),
                                                   double.Parse(foundLayer.Height));

                    // Assigning by key replaces any earlier entry for the label. A repeated
                    // Initialize therefore resets the value to empty and drops the old text box,
                    // while labels no longer in the file remain from before.
                    UserSuppliedTextMap[userSuppliedTextLabel] = new UserSuppliedTextInfo()
                    {
                        Value = "",
                        NormalizedRoi = normalizedRoi,
                        NonNormalizedRoi = nonNormalizedRoi,
                    };

                    Text foundText = foundLayer.Item as Text;
                    if (foundText != null)
                    {
                        // A text box is attached only when the layer's item is a Text element; for
                        // other items TextBox stays null, and setters then update only the stored
                        // value.
                        ITextBox textBox = new TextBoxRP(foundLayer, null, true);
                        UserSuppliedTextMap[userSuppliedTextLabel].TextBox = textBox;
                    }
                }
            }
        }

        //--------------------------------------------------------------------------------------------
        public bool HasUserSuppliedText
        {
            get
            {
                if (mUserSuppliedTextMap == null)
                    return false;
                else
                    return mUserSuppliedTextMap.Count > 0;
            }
        }

        //--------------------------------------------------------------------------------------------
        public int NumUserSuppliedText
        {
            get
            {
                if (mUserSuppliedTextMap == null)
                    return 0;
                else
                    return mUserSuppliedTextMap.Count;
            }
        }

        //--------------------------------------------------------------------------------------------
        public bool HasTextLabel(string label)
        {
            if (mUserSuppliedTextMap == null)
            {
                return false;
            }
            // Once the map exists, a null label makes the dictionary throw an
            // ArgumentNullException.
            return UserSuppliedTextMap.ContainsKey(label);
        }

        //--------------------------------------------------------------------------------------------
        public List<string> UserSuppliedTextLabels
        {
            get
            {
                // A new list is built on every call, so callers can change it without touching the
                // map.
                if (mUserSuppliedTextMap != null)
                    return UserSuppliedTextMap.Keys.ToList();
                else
                    return new List<string>();
            }
        }

        //--------------------------------------------------------------------------------------------
        public bool SetUserSuppliedTextValue(string label, string val)
        {
            if (mUserSuppliedTextMap == null)
                return false;

            if (UserSuppliedTextMap.ContainsKey(label))
            {
                var userSuppliedInfo = UserSuppliedTextMap[label];
                userSuppliedInfo.Value = val;
                // The text box is kept in step with the stored value and re-clipped to its area.
                // It must implement ITextBoxLayoutInfo, because otherwise the cast throws after
                // the text has already been set.
                if (userSuppliedInfo.TextBox != null)
                {
                    // Update both in order to keep in sync.
                    userSuppliedInfo.TextBox.Text = val;
                    ((ITextBoxLayoutInfo)userSuppliedInfo.TextBox).Clip();
                }
                return true;
            }

            return false;
        }

        //--------------------------------------------------------------------------------------------
        public string GetUserSuppliedTextValue(string label)
        {
            if (mUserSuppliedTextMap == null)
                return null;

            if (UserSuppliedTextMap.ContainsKey(label))
                return UserSuppliedTextMap[label].Value;

            return null;
        }

        //--------------------------------------------------------------------------------------------
        public ITextBox GetUserSuppliedTextBox(string label)
        {
            if (mUserSuppliedTextMap == null)
                return null;

            if (UserSuppliedTextMap.ContainsKey(label))
                return UserSuppliedTextMap[label].TextBox;

            return null;
        }

        //--------------------------------------------------------------------------------------------
        public Roi GetUserSuppliedTextNonNormalizedRoi(string label)
        {
            if (mUserSuppliedTextMap == null)
                return null;

            if (UserSuppliedTextMap.ContainsKey(label))
                return UserSuppliedTextMap[label].NonNormalizedRoi;

            return null;
        }

        //--------------------------------------------------------------------------------------------
        public void GetUserSuppliedTextLabelsAndNormalizedRois(out List<string> userSuppliedTextLabels, out List<Roi> rois)
        {
            // Both outputs are always assigned, and they are fresh empty lists when there is
            // nothing to report.
            if (mUserSuppliedTextMap == null || UserSuppliedTextMap.Count == 0)
            {
                userSuppliedTextLabels = new List<string>();
                rois = new List<Roi>();
                return;
            }

            userSuppliedTextLabels = UserSuppliedTextLabels;
            // The labels come from Keys and the rois from enumerating the same unchanged
            // dictionary, so index i of each list refers to the same entry.
            rois = UserSuppliedTextMap.Select(x => x.Value.NormalizedRoi).ToList();

            // The caller needs to honor the order of these two lists (aligned in perfect order like a Column-Value HashTable)
        }

        //--------------------------------------------------------------------------------------------
        public CTSFile CTSFileInMemory
        {
            get
            {
                if (mCTSFileInMemory == null)
                {
                    // Load the cts file into memory
                    try
                    {
                        // The file is read at most once until the field is cleared. Any read
                        // failure is rethrown as a plain Exception that carries the file name and
                        // the original exception only as text.
                        mCTSFileInMemory = CtsFileReadWrite.ReadFile(CTSFileName);
                    }
                    catch (Exception e)
                    {
                        throw new Exception(
                            String.Format("Invalid cts file \"{0}\". Exception = {1}",
                                CTSFileName, e.ToString()));
                    }
                }

                return mCTSFileInMemory;
            }

            set
            {
                // Setting null, as AlterUserSuppliedCTSTextHelper does, makes the next read load
                // CTSFileName again.
                mCTSFileInMemory = value;
            }
        }

        //--------------------------------------------------------------------------------------------
        public ICTSFileReadWrite CtsFileReadWrite
        {
            get
            {
                // Because the field is not serialized, a deserialized helper also falls back to a
                // new CTSFileProxy here.
                if (mCtsFileReadWrite == null)
                    mCtsFileReadWrite = new CTSFileProxy();     // create default injectable instance for CTS-read/write ops

                return mCtsFileReadWrite;
            }

            set
            {
                mCtsFileReadWrite = value;
            }
        }

        //--------------------------------------------------------------------------------------------
        public void AlterUserSuppliedCTSTextHelper(string ctfFileName, Dictionary<string, string> defaultUserSuppliedTextValues)
        {
            // An empty name leaves the current file, map and values untouched.
            if (String.IsNullOrEmpty(ctfFileName))
                return;


            // Reset from scratch.

            this.CTSFileInMemory = null;
            // The cached file is dropped before the name changes, so Initialize loads the new file
            // instead of reusing the old one.
            this.CTSFileName = ctfFileName;


            // Save existing state.

            Dictionary<string, UserSuppliedTextInfo> savedUserSuppliedTextMap =
                new Dictionary<string, UserSuppliedTextInfo>(UserSuppliedTextMap);


            // Attempt to initialize under other conditions...

            this.UserSuppliedTextMap.Clear();
            // The snapshot holds references to the existing info objects, so clearing the map
            // leaves their values readable there. If loading the new file throws, the map stays
            // cleared and the new name is kept.
            this.Initialize();
            // Only labels in the new file are visited. An old value beats a supplied default, a
            // default fills a new label, and anything else keeps the empty value from Initialize.
            // Setting properties on entries does not change the dictionary, so iterating Keys here
            // is allowed. Example: the old map has Title = "abc", the new file has Title and
            // Footer, and the defaults give Title = "def" and Footer = "xyz"; the result is Title
            // = "abc" and Footer = "xyz".
            foreach (string theLabel in this.UserSuppliedTextMap.Keys)
            {
                if (savedUserSuppliedTextMap.ContainsKey(theLabel))
                {
                    // There's an existing label-entry, try to keep current text/value settings.

                    this.UserSuppliedTextMap[theLabel].Value = savedUserSuppliedTextMap[theLabel].Value;

                    if (this.UserSuppliedTextMap[theLabel].TextBox != null)
                        this.UserSuppliedTextMap[theLabel].TextBox.Text = savedUserSuppliedTextMap[theLabel].Value;
                }
                else if (defaultUserSuppliedTextValues != null && defaultUserSuppliedTextValues.ContainsKey(theLabel))
                {
                    // Apply default text/value now, if provided.

                    this.UserSuppliedTextMap[theLabel].Value = defaultUserSuppliedTextValues[theLabel];

                    if (this.UserSuppliedTextMap[theLabel].TextBox != null)
                        this.UserSuppliedTextMap[theLabel].TextBox.Text = defaultUserSuppliedTextValues[theLabel];
                }
            }
        }
    }
}
