/*
 * Unzips a ZIP archive into a folder, or builds one from a list of files, using Zipper.
 * ParseArguments stores the archive name, folder or file list in static fields and sets at most
 * one mode flag, which Main then reads.
 */
using System;

using Velneto.RetailPlatform.Util.Zipper;


namespace Zipit
{
    internal class Zipit
    {
        private static string filename = "";
        private static string unzip_folder = "";
        private static bool op_unzip = false;
        private static bool op_zip = false;
        private static System.Collections.ArrayList fileList = new System.Collections.ArrayList();

        private static void Usage()
        {
            System.Console.Out.WriteLine("\nUsage:\n");
            System.Console.Out.WriteLine("  ZipIt <zip file> <folder> /U  -- Unzip ZIP file to folder");
            System.Console.Out.WriteLine("  ZipIt <zip file> <file> [<more files>] -- Add one or more files to ZIP file");
        }

        /// <summary>
        /// Prints usage and returns -1 with fewer than two arguments, leaving both flags false;
        /// otherwise returns 0.
        /// </summary>
        private static int ParseArguments(string[] args)
        {
            if (args.Length < 2)
            {
                Usage();
                return -1;
            }

            filename = args[0];
            // Only the third argument is checked, case-insensitively, so "a.zip out /u" unzips.
            if (args.Length > 2 && args[2].ToUpper().Equals("/U"))
            {
                op_unzip = true;
                unzip_folder = args[1];
            }
            else
            {
                op_zip = true;
                // Each argument after the archive name is a file, e.g. "a.zip x.txt y.txt" adds
                // two.
                for (int i = 1; i < args.Length; i++)
                {
                    fileList.Add(args[i]);
                }
            }

            return 0;
        }

        private static void Main(string[] args)
        {
            // The result is ignored; with too few arguments no flag is set and nothing below runs.
            ParseArguments(args);

            Zipper z = new Zipper();

            if (op_unzip)
            {
                z.UnzipArchive(filename, unzip_folder);
            }

            if (op_zip)
            {
                // The archive name is set before files are added, and CreateArchive comes last.
                z.SetAtchiveName(filename);
                foreach (string f in fileList)
                {
                    z.AddFileToArchive(f, f);
                }
                z.CreateArchive();
            }
        }
    }
}
