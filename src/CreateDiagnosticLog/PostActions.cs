/*
 * Deletes a source file or directory after its diagnostic data has been copied, first qualifying
 * the path. Errors are logged and reported as a false return instead of being thrown.
 */
using System;
using Velneto.RetailPlatform.Config;
namespace CreateDiagnosticLog
{
	/// <summary>
	/// PostAction is the action to do after the diag data is copied to output.
	/// </summary>
	public class PostActions
	{
		public PostActions()
		{
		}


		public static bool DeleteSourceFile (string srcfile)
		{
			// Directories are deleted non-recursively by default, so a non-empty directory fails
			// and returns false.
			return DeleteSourceFile(srcfile, false);
		}

		public static  bool DeleteSourceFile (string srcfile, bool bRecursive)
		{
			bool bSuccess = false;
			srcfile=PathAccessor.Qualify(srcfile);
			System.IO.FileInfo sfile = new System.IO.FileInfo (srcfile);
			// FileInfo.Exists is false for a directory, so a directory path goes to the else
			// branch below.
			if (sfile.Exists)
			{
				try
				{
					if (sfile.Attributes != System.IO.FileAttributes.Directory)
					{
						sfile.Delete();
					}
					else
					{
						System.IO.Directory.Delete(srcfile, bRecursive);
					}
					bSuccess = true;
				}
				catch (Exception ex)
				{
					bSuccess = false;
					CreationLog.Log("***PostAction-DeleteSourceFile- \n"+ex.ToString());
				}
			}
			else 
			{
				// Directory.Delete throws if the path is not a directory or, when bRecursive is
				// false, if the directory still has contents.
				CreationLog.Log("***PostAction-DeleteSourceFile- "+srcfile+" not found. Now try to delete as a directory.");
				try
				{
					System.IO.Directory.Delete(srcfile, bRecursive);
					bSuccess = true;
				}
				catch (Exception ex)
				{
					bSuccess = false;
					CreationLog.Log("***PostAction-DeleteSourceFile- \n"+ex.ToString());
				}
			}


			return bSuccess;
		}
	}
}
