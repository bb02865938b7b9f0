using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Globalization;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.InstallBorders
{
	/// <summary>
	/// Copies a border's XML file to a target folder, adjusting its DTD and image paths
	/// and reading the page and main window sizes from it.
	/// </summary>
	public class InstallBorderHelper
	{

		LoggingHelper mLog;
		double ProductInfo_MainHoleWidth;
		double ProductInfo_MainHoleHeight;
		double ProductInfo_PageWidth;
		double ProductInfo_PageHeight;

		private string m_Path = "";
		private string m_TargetPath = "";
		private string m_pathString = "";

		private string m_Name = "";

		public InstallBorderHelper()
		{
			mLog = new LoggingHelper("InstallBorderHelper");
		}

		/// <summary>
		/// Writes the adjusted border XML to the target folder and reads its sizes.
		/// </summary>
		/// <returns> true on success false otherwise</returns>
		public bool MakeNewXmlFile(string sourcePath, string pathString, string targetPath, out double MainHoleWidth, out double MainHoleHeight, out double PageWidth, out double PageHeight)
		{
			m_TargetPath = targetPath;
			m_pathString = pathString;

			MainHoleWidth = 0;
			MainHoleHeight = 0;
			PageWidth = 0;
			PageHeight = 0;

			bool requiredFilesFound = CheckFiles(sourcePath); 
			bool result;

			if (!ModifyXMLFile(m_Path + m_Name + ".xml")) 
			{
				mLog.LogEvent(EventSeverity.Warning, "No source file to render new border XML '" + sourcePath +"'");
				result = false;
			}
			else
			{            
				result = true;
			}

			if (result)
			{
				MainHoleWidth = ProductInfo_MainHoleWidth;
				MainHoleHeight = ProductInfo_MainHoleHeight;
				PageWidth = ProductInfo_PageWidth;
				PageHeight = ProductInfo_PageHeight;
			}

			return result && requiredFilesFound;
		}

		/// <summary>
		/// Delete the installed borders that the delete file (Content.dlt) of the border CD at cdPath lists
		/// (its Identifier elements): their product records and destinations.
		/// </summary>
		public void DeleteContentDeleteList(string cdPath)
		{
			string deleteFile = new BorderCDAccessor().getBorderContentDeleteFile(cdPath);
			if (deleteFile == null)
			{
				return;
			}
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(deleteFile);
			InstallBorderObject borders = new InstallBorderObject();
			foreach (XmlNode identifier in doc.SelectNodes("//Identifier"))
			{
				borders.BorderDeleteProductInfo(identifier.InnerText);
			}
		}

		public bool CheckFiles(string path)
		{            
			if (path.Substring(path.Length - 1,1) != Path.DirectorySeparatorChar.ToString()) 
			{
				m_Path = path + Path.DirectorySeparatorChar;
			}
			else
			{
				m_Path = path;
			}

			string trimmedPath = path.TrimEnd(Path.DirectorySeparatorChar);
			int k = trimmedPath.LastIndexOf(Path.DirectorySeparatorChar);

			if (k == -1)
			{
				m_Name = trimmedPath;					
			}
			else
			{
				m_Name = trimmedPath.Substring(k+1);
			}

			if (!RequiredFileExists(m_Path + m_Name + ".101")) //创意框架图    
			{
				return false;
			}

			return true;
		}
		private bool ModifyXMLFile(string path)
		{
			string mOneLineText="";
				

			StreamWriter sw = null;
			StreamReader sr = null;

			try
			{
				sw = new StreamWriter(m_TargetPath + m_Name + ".xml",false,Encoding.UTF8);
				sr = new StreamReader(path,Encoding.UTF8);

				while (sr.Peek() > -1)
				{
					mOneLineText = sr.ReadLine();

					mOneLineText = setNewPathTitle(mOneLineText);

					output(sw,mOneLineText);					

				}
			}
			catch (Exception excpt)
			{
				mLog.LogEvent(EventSeverity.Warning, "There is a problem with the '" + m_Path + m_Name +".xml' file " + excpt.ToString());
				return false;				
			}
			finally
			{
				if(sr != null)
					sr.Close();
				if(sw != null)
					sw.Close();
			}

			{
				XmlDocument xmlDoc = null;
				XmlNodeList nodeLst = null;
				XmlNode node = null;

				try
				{
					xmlDoc = new XmlDocument();
					xmlDoc.Load(m_TargetPath + m_Name +".xml");
				
			
					//=================================================================
					//change all ImageFile tags to local path 
					//=================================================================
					nodeLst = xmlDoc.SelectNodes("//ImageFile");
					for(int i=0;i< nodeLst.Count;i++)
					{
						node = nodeLst [i];

						string file = System.IO.Path.GetFileName(node.Attributes["Pathname"].Value);		
						node.Attributes["Pathname"].Value = file;
					}

					////////////////////////////////////
					//get page/plate size from Canvas tag
					////////////////////////////////////
					nodeLst = xmlDoc.SelectNodes("//Canvas");
					ProductInfo_PageWidth = 0;
					ProductInfo_PageHeight = 0;
					for(int i=0;i< nodeLst.Count;i++)
					{
						node = nodeLst [i];

						ProductInfo_PageWidth = System.Convert.ToDouble(node.Attributes["Width"].Value, CultureInfo.InvariantCulture);
						ProductInfo_PageHeight = System.Convert.ToDouble(node.Attributes["Height"].Value, CultureInfo.InvariantCulture);
					}
					///////////////////////////////
					//get window size from layer tag
					///////////////////////////////
					nodeLst = xmlDoc.SelectNodes("//Layer");
					ProductInfo_MainHoleWidth = 0;
					ProductInfo_MainHoleHeight = 0;
					for(int i=0;i< nodeLst.Count;i++)
					{
						node = nodeLst [i];

						if (node.Attributes["Label"].Value.ToString().Equals("Layer0"))
						{
							ProductInfo_MainHoleWidth = System.Convert.ToDouble(node.Attributes["Width"].Value, CultureInfo.InvariantCulture);
							ProductInfo_MainHoleHeight = System.Convert.ToDouble(node.Attributes["Height"].Value, CultureInfo.InvariantCulture);
						}
					}
					
					xmlDoc.Save(m_TargetPath + m_Name +".xml");
				}
				catch (Exception excpt)
				{
					mLog.LogEvent(EventSeverity.Warning, "There is a problem with the '" + m_Path + m_Name +".xml' file " + excpt.ToString());
					return false;
				}            
				finally
				{
					if(xmlDoc != null)
						xmlDoc = null;
					if(nodeLst != null)
						nodeLst = null;
					if(node != null)
						node = null;
				}
			}

			return true;
		}

		string setNewPathTitle(string mOneLineText) 
		{
			if (mOneLineText.ToUpper().IndexOf("\\CTS.DTD") >= 0) 
			{
				try
				{
					string currentline = mOneLineText;

					int p1 = currentline.ToUpper().IndexOf("\\CTS.DTD");
					string p2 = currentline.Substring(p1);
					string p3 = currentline.Substring(0,p1);
					string p31 = p3.Substring(0, p3.LastIndexOf("\"")+1);
					p3 = p31 + "\\CTS\\DTD" + p2;
					mOneLineText = p3;		
				}
				catch(Exception excpt)
				{
					mLog.LogEvent(EventSeverity.Warning," setNewPathTitle " + excpt.ToString());
				}
			}

			return mOneLineText;
		}
		/// <summary>
		/// checks to see that the file exists
		/// </summary>
		/// <param name="path"> path to the file</param>
		/// <returns>true if file exists, false otherwise</returns>
		private bool RequiredFileExists(string path) 
		{
			if (File.Exists(path))
			{
				return true;
			} 
			else 
			{
				mLog.LogEvent(EventSeverity.Warning,"Required file " + path + " does not exist.");
				return false;
			}
		}

		/// <summary>
		/// writes a line to the given writer
		/// </summary>
		/// <param name="s"> the content to be written to the file</param>
		private void output(StreamWriter sw, string s) 
		{
			if (sw != null)
			{ 
				sw.WriteLine(s);
			} 
		}
	}
}
