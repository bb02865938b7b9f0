/*
 * For settings files older than version 2.0, rewrites the backslash-separated Name attribute of
 * each top-level element that has children, so that its worker parts match the destination it
 * names. The last part is the destination. The part before it becomes the fulfiller worker from
 * CommonGateHelperClass, and the one before that becomes HoldCDorDVD or HoldPrints.
 */
using System;
using System.Xml;

namespace Velneto.PM.SaveLoadSettings
{
    public class PrintHoldSettingsEditor : SettingsEditorBase, Velneto.PM.SaveLoadSettings.ISettingsEditor2
    {
        public PrintHoldSettingsEditor()
		{
		}

		/// <summary>
		/// Update the settings in the provided xml document
		/// </summary>
		/// <param name="doc">the settings XmlDocument</param>
		/// <param name="loadVersion">the load version from the XML</param>
        /// <param name="fileVersion">the file version from the XML</param>
        public bool UpdateSettings(XmlDocument doc, string loadVersion, double fileVersion)
		{
            // checks for outdated values
            bool ret = fileVersion < 2.0;

            if (ret)
            {
                foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                {
                    if (node.ChildNodes.Count > 0)
                    {
                        string qualName = node.Attributes["Name"].Value;
                        string[] qName = qualName.Split(new char[] { '\\' });

                        // At least four parts keep index Length-3 in range. For example, A\B\C\D
                        // keeps A, sets B to the hold type and sets C to the worker for
                        // destination D.
                        if (qName.Length > 3)
                        {
                            bool isDirty = false;
                            string dest = qName[qName.Length - 1];
                            string worker = CommonGateHelperClass.GetFulfillerWorker(dest);
                            if (worker != qName[qName.Length - 2])
                            {
                                qName[qName.Length - 2] = worker;
                                isDirty = true;
                            }

                            string subWorker = CommonGateHelperClass.IsCDorDVD(dest) ? "HoldCDorDVD" : "HoldPrints";
                            if (subWorker != qName[qName.Length - 3])
                            {
                                qName[qName.Length - 3] = subWorker;
                                isDirty = true;
                            }

                            try
                            {
                                // The attribute is rewritten only when a part changed.
                                if (isDirty)
                                {
                                    string newStr = string.Join(@"\", qName);
                                    node.Attributes["Name"].Value = newStr;
                                }
                            }
                            catch (Exception e)
                            {
                                Logger.LogErr("Could not change entire file " + e.Message);
                            }
                        }
                    }
                }
            }

			// Returns true even when the version check skips the rewrite or nothing changed.
			return true;
		}
    }
}
