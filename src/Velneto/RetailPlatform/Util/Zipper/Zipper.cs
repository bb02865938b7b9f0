using System;
using System.Runtime.InteropServices;
using System.IO;
using java.io;
using java.util;
using java.util.zip;

//******************************************************************
// Wrapper classes adapting java zipfile resource to new Zipper
//******************************************************************
namespace Velneto.RetailPlatform.Util.Zipper
{
	[GuidAttribute("C6659361-1625-4746-931C-36014B146679")]
	[ClassInterface(ClassInterfaceType.None)]
	public class Zipper : IEKCZipper
	{
        public string[] ExtractedFilenames { get; private set; } 

        //******************************************************************
		// instance vars
		//******************************************************************
		private Vector 
			m_ArchiveList;
		
		private string m_ArchiveName,
			m_ArchiveComment;

		private int m_CompressionLevel;
        private bool m_FolderIncluded;
        private bool m_FolderTraverseRecursive;
		
		private static int COMPRESS_LEVEL_LOWEST  = 0;
		private static int COMPRESS_LEVEL_HIGHEST = 9;

        private bool UNZIP_SKIPPING_FOLDER_NAMES = false;
		//******************************************************************
		// ctor
		//******************************************************************
		public Zipper()
		{
			m_ArchiveName = "temp.zip";
			m_ArchiveComment = "";
			m_CompressionLevel = COMPRESS_LEVEL_HIGHEST;
			m_ArchiveList      = new Vector();
            m_FolderIncluded = false;
            m_FolderTraverseRecursive = true;
		}

		public string GetArchiveName()
		{
			return m_ArchiveName; 
		}

		public void SetAtchiveName(string name)
		{
			m_ArchiveName = name;
		}

		public string GetArchiveComment()
		{
			return m_ArchiveComment;
		}

		public void SetArchiveComment(string comment)
		{
			m_ArchiveComment = comment;
		}

		public bool GetFolderTraverseRecursive()
		{
			return m_FolderTraverseRecursive;
		}

		public void SetFolderTraverseRecursive(bool val)
		{
			m_FolderTraverseRecursive = val;
		}

		public bool AddToArchive(string fileName)
		{
			java.io.File fs_Data = new java.io.File(fileName);

			string zName = fs_Data.getName();
			long accessTime = fs_Data.lastModified();
			if (fs_Data.isFile())
			{
				m_ArchiveList.addElement(new ZipInfo(fileName, zName,  accessTime));
				return true;
			}
			else if (fs_Data.isDirectory())
			{
				Vector v = getDir(fileName);
				Enumeration itor = v.elements();

				while (itor.hasMoreElements())
				{
					//the path strings retrieved from getDir will be the full path
					//so we do not want to keep that full path, we only want to
					//put the relative path of the file
					//m_fullpath(C:\temp) + zipname(test.txt) = C:\temp\test.txt
					//ex: filename = C:\temp\test.zip and folder name= COMBO_FILES
					//into the archive IF m_FolderIncluded=false, we just want
					//put into the archive: test.zip
					//IF m_FolderIncluded=true, we want to include the folder name
					//in the full path name so that when we upzip the files we will
					//end up with the folder name too: COMBO_FILES\test.zip
					
					int folderNameLength = (m_FolderIncluded)? -zName.Length: 1;

					String fName = (String)itor.nextElement();
					//zName: gonna only contain the relative path
					string newzName = fName.Substring(fs_Data.getAbsolutePath().Length + folderNameLength);

					java.io.File file = new java.io.File(fName);
					accessTime = file.lastModified();
					m_ArchiveList.addElement(new ZipInfo(fName, newzName,accessTime));
				}
				return true;
			}
			else
			{
				return false;
			}
		}

		public bool CreateArchive()
		{
			if ( m_ArchiveList.isEmpty() )
			{
				return false;
			}
			try 
			{
				FileOutputStream fs_Data  = new FileOutputStream(m_ArchiveName);
				CheckedOutputStream csum  = new CheckedOutputStream(fs_Data, new Adler32());
				ZipOutputStream zipStream = new ZipOutputStream(new BufferedOutputStream(csum));

				zipStream.setLevel( m_CompressionLevel );
				zipStream.setComment( m_ArchiveComment );
				

				Enumeration itor = m_ArchiveList.elements();
				while (itor.hasMoreElements()) 
				{
					ZipInfo zInfo = (ZipInfo)itor.nextElement();
				
					BufferedInputStream bstream = 
						new BufferedInputStream(
						new FileInputStream(zInfo.getDiskPath())
						);
				
					java.util.zip.ZipEntry archiveFile = new java.util.zip.ZipEntry(zInfo.getZipPath());
					archiveFile.setTime(zInfo.getLastModified());
					zipStream.putNextEntry(archiveFile);
					StreamCopier.copy(bstream, zipStream);
					bstream.close();
				}
				zipStream.close();
				return true;
			} 
			catch ( Exception ) 
			{
				return false;
			}
		}

		public bool UnzipArchive(string zipFile, string destFolder)
		{
			try
			{    
				FileInputStream fis       = new FileInputStream(zipFile);
				ZipInputStream zipStream  = new ZipInputStream(fis);

				//create the destination folder if it does not exist
				DirectoryInfo destDir = new DirectoryInfo(destFolder);
				if (!destDir.Exists)
				{
				    destDir.Create();
				}

				java.util.zip.ZipEntry ze;
				
				Vector ExtractFilenameVect = new Vector();

				while( ( ze = zipStream.getNextEntry() ) != null )
				{
					//ZipEntry.getName() gets the filename or "foldername/filename".
					//It does not include the full path of the original file.
					String zipName = ze.getName();


					//If zipName has folder(s) --> Create the destFolder\folderPath if not exits
					int lastSlashIdx=0;

					lastSlashIdx = zipName.LastIndexOf('/');
					if (lastSlashIdx <= 0) lastSlashIdx = zipName.LastIndexOf('\\');

					if (lastSlashIdx > 0)
					{
						string destPath = destFolder + Path.DirectorySeparatorChar + zipName.Substring(0, lastSlashIdx);
						checkInsideFolder(destFolder, destPath);

						DirectoryInfo d = new DirectoryInfo(destPath);
						if (!d.Exists) 
						{
							//we need to create all the necesary folders
							d.Create();
						}
					}

					// ze.isDirectory() excludes directory entries from being
					// emitted to the file system as plain files.
					if ( !ze.isDirectory() )
					{
						checkInsideFolder(destFolder, destFolder + Path.DirectorySeparatorChar + zipName);
						if (System.IO.File.Exists(destFolder + Path.DirectorySeparatorChar + zipName))
						{
							System.IO.File.SetAttributes(destFolder + Path.DirectorySeparatorChar + zipName, FileAttributes.Normal);
						}
						FileOutputStream fos = new FileOutputStream( destFolder + Path.DirectorySeparatorChar + zipName );
						StreamCopier.copy( zipStream, fos );
						fos.close();
						ExtractFilenameVect.addElement(destFolder + Path.DirectorySeparatorChar + zipName);
					}
				}

				zipStream.close();
				fis.close();
				
				if (ExtractFilenameVect.size()>0)
				{
					ExtractedFilenames = new string[ExtractFilenameVect.size()];
					ExtractFilenameVect.copyInto(ExtractedFilenames);
				}

				return true;
			}

			catch (java.io.IOException ioe) 
			{
				Console.WriteLine("Error unzipping {0}: {1}", zipFile, ioe.ToString());
				return false;
			}
		}

		public bool AddFileToArchive(string fileName, string zName)
		{
			try 
			{ 
				java.io.File fs_Data = new java.io.File(fileName);
			
				//For a specified filename, the zName is just the filename without path.
				//AddToArchive inserts full path of the filename as the zName.  This causes a problem 
				//in AddDirToArchive (used for ErrorFiles) when destFolder is specified.
				//This zName is to be used by ZipInfo.getZipPath() to create folders along
				//the zip files extracted path when UnZipping a zip file containing this file.
				string zName0 = fs_Data.getName();
				long accessTime = fs_Data.lastModified();
				if (fs_Data.isFile())
				{
					string zipEntryName =(zName != null && zName.Length > 0) ? zName : zName0; 
					m_ArchiveList.addElement(new ZipInfo(fileName, zipEntryName, accessTime));
					
					return true;
				}
				else
				{
					return false;
				}
			}
			catch ( Exception e) 
			{
				Console.WriteLine("EXCEPTION in ZIPPER.AddFileToArchive() " + e.ToString());
				return false;
			}
		}

		// These are helper functions; they are private, thus they will not appear on the automation interface
		private string prepFileName(string filename)
		{
			int lastSlashIdx;
			if ((lastSlashIdx = filename.LastIndexOf("/")) >= 0)
			{
				return filename.Substring(lastSlashIdx + 1);
			}
			else if ((lastSlashIdx = filename.LastIndexOf("\\")) >= 0)
			{
				return filename.Substring(lastSlashIdx + 1);
			}
			else
			{
				return filename;
			}
		}

		private static void checkInsideFolder(string destFolder, string path)
		{
			string baseDir, target;
			try
			{
				baseDir = System.IO.Path.GetFullPath(destFolder);
				target = System.IO.Path.GetFullPath(path);
			}
			catch (Exception e)
			{
				throw new java.io.IOException("Invalid zip entry path " + path + ": " + e.Message);
			}
			char[] seps = { System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar };
			baseDir = baseDir.TrimEnd(seps) + System.IO.Path.DirectorySeparatorChar;
			target = target.TrimEnd(seps) + System.IO.Path.DirectorySeparatorChar;
			if (!target.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
			{
				throw new java.io.IOException("Zip entry is outside the destination folder: " + path);
			}
		}

		private bool isFolderName(string name)
		{
			if (name.EndsWith("/") || name.EndsWith("\\"))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		private Vector getDir(string dirName)
		{
			Vector v = new Vector();
			java.io.File f   = new java.io.File(dirName);
			string[] list = f.list();
        
			// false == an empty directory or something
			// went wrong, abort
			if ( null == list )
			{
				return v;
			}
        
			for( int i = 0; i < list.Length; ++i )
			{
				java.io.File t;
                string tPath = f.getAbsolutePath() + Path.DirectorySeparatorChar + list[i];
				t = new java.io.File(tPath);
				if ( t.isFile() )
				{
					v.addElement(tPath);
				}
				else if(m_FolderTraverseRecursive)
				{
					Vector ret = getDir(tPath);

					Enumeration en = ret.elements();
					while(en.hasMoreElements())
					{
						v.addElement(en.nextElement());
					}
				}
			}
			return v;
		}

		
		//******************************************************************
		// utility classes
		//******************************************************************
		public class ZipInfo
		{
			private string m_DiskPath;
			private string m_ZipPath;
			private long m_lastModified;

			public ZipInfo()
			{
			}
			public ZipInfo(string dpath, string zpath)
			{
				m_DiskPath = dpath;
				m_ZipPath = zpath;
			}

			public ZipInfo(string dpath, string zpath, long lastModified)
			{
				m_DiskPath = dpath;
				m_ZipPath = zpath;
				m_lastModified = lastModified;
			}

			public string getDiskPath()
			{
				return m_DiskPath;
			}

			public string getZipPath()
			{
				return m_ZipPath;
			} 

			public long getLastModified()
			{
				return m_lastModified;
			} 
		}

		//******************************************************************
		public class StreamCopier
		{
			public StreamCopier(){}

			public static void copy(java.io.InputStream input, 
				java.io.OutputStream output)
			{
				sbyte[] buffer = new sbyte[256];
				for(;;)
				{
					int len = input.read(buffer);
					if (len == -1) 
					{
						// EOF
						break;
					}
					output.write(buffer, 0, len);
				}

			}
		}
	}

    [System.Runtime.InteropServices.Guid("FA99F02C-90C5-4301-82CA-E853C333DA85")]
    public interface IEKCZipper 
    {
        string GetArchiveName();
        void SetAtchiveName(string name);
        string GetArchiveComment();
        void SetArchiveComment(string comment);
        bool GetFolderTraverseRecursive();
        void SetFolderTraverseRecursive(bool val);
        bool AddToArchive(string fileName);
        bool CreateArchive();
        bool UnzipArchive(string zipFile, string destFolder);
        bool AddFileToArchive(string fileName, string zName);
    }
}
