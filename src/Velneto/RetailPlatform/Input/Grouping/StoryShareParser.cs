using System;
using System.Collections;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using System.Xml;

namespace Velneto.RetailPlatform.Input.Grouping 
{
	public class StoryShareParser
	{
		#region Local Variables
		private System.Xml.XmlDocument _document;
		private System.Collections.ArrayList _imageAssestsList;
		private LoggingHelper m_EventLogger;
        string _Filepath = "";
		#endregion

		#region StoryShareParser
        public StoryShareParser()
        {
            m_EventLogger = new LoggingHelper("StoryShareParser");
        }
		#endregion

		#region ReadStoryShare
        /// <summary>
        /// Will attempt to open the AssetDescriptor or Story File, parse and create an ordered arraylist of image files
        /// </summary>
        /// <param name="Filepath"></param>
        /// <returns></returns>
		public bool ReadStoryShare(string Filepath)
        {
            bool result = false;

			try
			{
				// Remove the Assert descriptor file name from the end of the path
				_Filepath = Filepath.Remove((Filepath.Length - 12), 12);

                _document = new XmlDocument();
                XmlTextReader myReader = new XmlTextReader(Filepath);
                myReader.XmlResolver = null;
                myReader.Read();
                myReader.Skip();	// This will allow us to skip the xml header tag that causes a parsing error

                _document.Load(myReader);
                
                result = true;
            }

            catch (Exception ex)
            {
                m_EventLogger.LogErr("StoryShareReader.ReadStoryShare() - failed to load decriptor file: {0}, exception : {1}", 
                                           Filepath, ex.ToString());
            }
            
			return result;
        }
		#endregion

		#region GetStoryShareOrderedFileList
        /// <summary>
        /// Reads the Xml doc and puts the contents into the arraylist
        /// </summary>
        /// <returns></returns>
        public ArrayList GetStoryShareOrderedFileList()
        {
            // Create a new list for this file 
            _imageAssestsList = new ArrayList();

			try
			{
				if (_document != null)
				{
					// Get Root node
					XmlNode myXmlRootNode = _document.FirstChild;

					while (myXmlRootNode != null)
					{
						if (myXmlRootNode.HasChildNodes)
						{
							for (int k = 0; k < myXmlRootNode.ChildNodes.Count; k++)
							{
								// Get First child of Root node
								XmlNode myXmlNode = myXmlRootNode.ChildNodes[k];
								string test = myXmlNode.InnerText;

								if (myXmlNode.HasChildNodes)
								{
									// Go through the child node of this first child of Root
									for (int i = 0; i < myXmlNode.ChildNodes.Count; i++)
									{
										// Get First child of Root node
										XmlNode myXmlNode2 = myXmlNode.ChildNodes[i];
										test = myXmlNode2.InnerText;

										if (myXmlNode2.HasChildNodes)
										{
											// Go through the child node of this first child of Root
											for (int j = 0; j < myXmlNode2.ChildNodes.Count; j++)
											{
												// Return the none decode version of the URL
												XmlNode myXmlNode3 = myXmlNode2.ChildNodes[j];
												string localName = myXmlNode3.LocalName;

												if(localName.CompareTo("LastURL") == 0)	
												{
													// 1. Get the Inner Text from the LastURL node
													test = myXmlNode3.InnerText;

													// 2. Append a path to the beginning
													// 3. Remove the ./ preceding the file or dir names
													string combinedFilePath = _Filepath + (test.Remove(0, 2));

													// 4. Created this filename for use in retreiving the extension
													string myFileString = combinedFilePath.Substring((combinedFilePath.Length - 4), 4);

													// 5. If the the file extension is equal to .wav then do not add it to the ArrayList
													if(string.Compare(myFileString, ".WAV", true) != 0)
													{
														_imageAssestsList.Add(combinedFilePath);
													}

												}
											}
										}
									}
								}
							}
						}
						myXmlRootNode = _document.NextSibling;
					}
				}
				_document = null;
			}

			catch (Exception exp)
			{
				m_EventLogger.LogErr("StoryShareReader.GetStoryShareOrderedFileList() - Threw an exception: {0}", exp.Message);
			}

			return _imageAssestsList;
		}
		#endregion
	}
}
