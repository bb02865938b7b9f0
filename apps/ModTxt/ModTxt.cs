/*
 * A command-line tool that edits one text file in place. It parses the arguments into static mode
 * flags, loads the whole file into a shared StringBuilder, applies one edit (replace, prepend,
 * append, insert before or after, or delete), and writes the buffer back over the same file. Main
 * sets the order of steps: ParseArguments, an existence check, GetFileEncoding to pick a reader
 * encoding from any byte order mark, then ModifyString to read the file and dispatch to
 * ReplaceString, InsertString or DeleteString. Last, a StreamWriter saves the buffer with the
 * detected encoding unless /U or /ASCII overrides it. Each failing stage returns its own negative
 * exit code, and a target that is not found still yields 0.
 */
using System;
using System.IO;
using System.Text;


namespace ModTxt
{
   /// <summary>
   /// All state lives in static fields that ParseArguments sets once and the edit methods read, so
   /// the class handles a single run and its methods assume ParseArguments has already returned 0.
   /// </summary>
   class ModTxt
   {
      static String filename                 = "";
      /// <summary>
      /// Text to find for replace, insert and delete; for /B and /E it is instead the text to
      /// prepend or append. The case-insensitive replace paths overwrite it with the matched text
      /// from the file.
      /// </summary>
      static String targetStr                = "";
      /// <summary>
      /// Replacement text, or the text inserted by /IB and /IA; stays empty for /B, /E and /D.
      /// </summary>
      static String replaceStr               = "";
      static Boolean respectCase             = false;
      static Boolean replaceAll              = false;
      static Boolean prependFile             = false;
      static Boolean appendFile              = false;
      static Boolean insertBefore            = false;
      static Boolean insertAfter             = false;
      static Boolean deleteString            = false;
      /// <summary>
      /// /L widens insert and delete from the matched text to the whole CR LF delimited line that
      /// holds it.
      /// </summary>
      static Boolean modifyLine              = false;
      static Boolean useAsciiEncoding        = false;
      static Boolean useUnicodeEncoding      = false;
      /// <summary>
      /// Whole file contents, filled by ModifyString, edited in place by the edit methods and
      /// written out by Main.
      /// </summary>
      static StringBuilder sb;
      
      /// <summary>
      /// Prints the syntax help; every argument error path calls it before returning -1.
      /// </summary>
      static void Usage () 
      {
         // Engineering Note: In VS, double-quotes need to be quoted again using '\'
         Console.WriteLine ("\nUsage:\n");
         Console.WriteLine (" ModTxt <filename> \"<string>\" \"<replacement string>\"  [/C] [/A] [/U | /ASCII]");
         Console.WriteLine (" ModTxt <filename> \"<string to prepend>\" /B [/U | /ASCII]");
         Console.WriteLine (" ModTxt <filename> \"<string to append>\"  /E [/U | /ASCII]");
         Console.WriteLine (" ModTxt <filename> \"<string>\" \"<string to insert>\"  /IB [/C] [/L] [/U | /ASCII]");
         Console.WriteLine (" ModTxt <filename> \"<string>\" \"<string to insert>\"  /IA [/C] [/L] [/U | /ASCII]");
         Console.WriteLine (" ModTxt <filename> \"<string to delete>\" /D [/C] [/L] [/U | /ASCII]");
         Console.WriteLine ("\nwhere:");
         Console.WriteLine ("\t<filename> - is the name of the text file to operated upon");
         Console.WriteLine ("\t<string> - is the string to find");
         Console.WriteLine ("\t<replacement string> - is the string to replace the found string");
         Console.WriteLine ("\t/C  - Turns on case sensitivity");
         Console.WriteLine ("\t/A  - Replaces ALL occurrences of the string (default is first only)");
         Console.WriteLine ("\t/B  - Prepends the string at beginning of the file");
         Console.WriteLine ("\t/E  - Appends the string at end of the file");
         Console.WriteLine ("\t/IB - Inserts the string before the found string");
         Console.WriteLine ("\t/IA - Inserts the string after the found string");
         Console.WriteLine ("\t/D  - Deletes the given string");
         Console.WriteLine ("\t/L  -  Update the entire line containing the found string");
         Console.WriteLine ("\t/ASCII  - Convert file encoding to ASCII");
         Console.WriteLine ("\t/U  - Convert file encoding to Unicode");
         Console.WriteLine ("\nNote: 1) double-quotes need to be escaped.  To replace the string 'a and \"b\"':");
         Console.WriteLine ("\t\tModTxt text.txt \"a and \\\"b\\\"\" \"c and \\\"d\\\"\"");
         Console.WriteLine ("      2) newlines can be deleted/replaced by using \"\\r\\n\":");
         Console.WriteLine ("\t\tModTxt text.txt \"removing break\\r\\n\" \"removing break\"");
      }
      
      /// <summary>
      /// Returns 0 when the arguments form an accepted combination, or -1 after printing usage. The
      /// third argument selects the mode: /B, /E, /D, or otherwise the replacement text;
      /// unrecognised switches are ignored.
      /// </summary>
      static int ParseArguments (String[] args)
      {
         if (args.Length < 3)
         {
            Usage ();
            return -1;
         }
         filename  = args[0];
         targetStr = args[1];
         // Turns the typed four-character sequence backslash r backslash n into a real line break,
         // so line breaks can be matched from the command line.
         targetStr = targetStr.Replace ("\\r\\n", Environment.NewLine);   // replace "\r\n", symbols with newline
         
         if (args[2].ToUpper().Equals ("/B"))
         {
            prependFile = true;
         }
         else if (args[2].ToUpper().Equals ("/E"))
         {
            appendFile = true;
         }
         else
         {
            if (args[2].ToUpper().Equals ("/D"))
            {
               deleteString = true;
            }
            else
            {
               replaceStr   = args[2];
               replaceStr   = replaceStr.Replace ("\\r\\n", Environment.NewLine);   // replace "\r\n", symbols with newline
            }
            
            // Mode switches from the fourth argument on are only read in this branch, so /C, /A,
            // /IB, /IA and /L have no effect after /B or /E.
            for (int i = 3; i < args.Length; i++)
            {
               if (args[i].ToUpper().Equals ("/C"))
               {
                  respectCase = true;
               }
               if (args[i].ToUpper().Equals ("/A"))
               {
                  replaceAll  = true;
               }
               if (args[i].ToUpper().Equals ("/IB"))
               {
                  insertBefore = true;
               }
               if (args[i].ToUpper().Equals ("/IA"))
               {
                  insertAfter = true;
               }
               if (args[i].ToUpper().Equals ("/L"))
               {
                  modifyLine = true;
               }
               // /B or /E given after a search string would conflict with the replace mode already
               // chosen, so it is rejected.
               if (args[i].ToUpper().Equals ("/B") || args[i].ToUpper().Equals ("/E"))
               {
                  Usage ();
                  return -1;
               }
            }
         }
         
         // Encoding switches are read in every mode, including /B and /E.
         for (int i = 3; i < args.Length; i++)
         {
            if (args[i].ToUpper().Equals ("/U"))
            {
               useUnicodeEncoding = true;
            }
            if (args[i].ToUpper().Equals ("/ASCII"))
            {
               useAsciiEncoding   = true;
            }
         }
         
         // check for invalid excess arguments
         if (prependFile && (respectCase || replaceAll)           ||
             appendFile  && (respectCase || replaceAll)           ||
             prependFile && appendFile                            ||
             insertBefore && insertAfter                          ||
             deleteString && (prependFile || appendFile || insertBefore || insertAfter)    ||
             modifyLine   && (prependFile || appendFile)          ||
             useUnicodeEncoding && useAsciiEncoding)
         {
            Usage ();
            return -1;
         }
   
         return 0;
      }
      
      /// <summary>
      /// Replaces the first match of targetStr, or every match with /A, comparing exactly with /C
      /// and ignoring case under the current culture otherwise, and reports how many were changed.
      /// </summary>
      static void ReplaceString ()
      {
         if (respectCase)
         {
            if (replaceAll)
            {
               Console.WriteLine ("Performing case-sensitive replacement of all occurrences of '{0}' with '{1}'", targetStr, replaceStr);
               // Counts non-overlapping matches by stepping past each one, the same way
               // StringBuilder.Replace scans; for 'aaaa' and target 'aa', matches are found at 0
               // and 2, giving 2.
               int count = 0;
               int i = 0;
               // determine number of replacements to be performed
               while (i >= 0) 
               {
                  i = sb.ToString().IndexOf (targetStr, i);
                  if (i >= 0)
                  {
                     count++;
                     i += Math.Max (targetStr.Length, 1);
                  }
               }

               if (count > 0)
               {
                  // Replaces every occurrence in one call; the count above only serves the report.
                  sb.Replace (targetStr, replaceStr);
                  Console.WriteLine ("{0} occurrences replaced", count);
               }
               else
                  Console.WriteLine ("Target string '{0}' not found in file {1}", targetStr, filename);
            }
            else
            {
               Console.WriteLine ("Performing case-sensitive replacement of first occurrence of '{0}' with '{1}'", targetStr, replaceStr);
               int i = sb.ToString().IndexOf (targetStr);
               if (i >= 0)
               {
                  // Limiting the search to the matched span at i makes StringBuilder.Replace
                  // change only this occurrence.
                  sb.Replace (targetStr, replaceStr, i, targetStr.Length);
                  Console.WriteLine ("1 occurrence replaced");
               }
               else
                  Console.WriteLine ("Target string '{0}' not found in file {1}", targetStr, filename);
            }
         }
         else  // case-INsensitive replacement
         {
            if (replaceAll)
            {
               Console.WriteLine ("Performing case-insensitive replacement of all occurrences of '{0}' with '{1}'", targetStr, replaceStr);
               int count = 0;
               int i = 0;
               while (i >= 0) 
               {
                  i  = sb.ToString().IndexOf (targetStr, i, StringComparison.CurrentCultureIgnoreCase);
                  if (i >= 0)
                  {
                     targetStr = sb.ToString().Substring (i, targetStr.Length);  // resets targetStr to matched string
                     // StringBuilder.Replace compares exactly, so it needs the buffer's own
                     // casing, and the span limit keeps it to this single match.
                     sb.Replace (targetStr, replaceStr, i, targetStr.Length);
                     count++;
                     // Skipping the inserted text stops a replacement that contains the target
                     // from being matched again; for 'Foo foo', target 'FOO' and replacement 'x',
                     // matches at 0 and then 2 give 'x x' with a count of 2.
                     i += replaceStr.Length;                                     // continue after the inserted text
                  }
               }
               if (count > 0)
                  Console.WriteLine ("{0} occurrences replaced", count);
               else
                  Console.WriteLine ("Target string '{0}' not found in file {1}", targetStr, filename);
            }
            else
            {
               Console.WriteLine ("Performing case-insensitive replacement of first occurrence of '{0}' with '{1}'", targetStr, replaceStr);
               int i = sb.ToString().IndexOf (targetStr, StringComparison.CurrentCultureIgnoreCase);
               if (i >= 0)
               {
                  targetStr = sb.ToString().Substring (i, targetStr.Length);  // resets targetStr to matched string
                  sb.Replace (targetStr, replaceStr, i, targetStr.Length);
                  Console.WriteLine ("1 occurrence replaced");
               }
               else
                  Console.WriteLine ("Target string '{0}' not found in file {1}", targetStr, filename);
            }
         }
      }
      
      
      /// <summary>
      /// Inserts replaceStr at the first match of targetStr only, directly before or after it, or
      /// with /L as a separate line above or below the matched line. Line boundaries are found by
      /// searching for CR LF pairs.
      /// </summary>
      static void InsertString ()
      {
         int i = 0;
         
         if (insertBefore)
         {
            if (respectCase)
            {
               Console.WriteLine ("Performing case-sensitive insertion of '{0}' before '{1}'", replaceStr, targetStr);
               i = sb.ToString().IndexOf (targetStr);
            }
            else
            {
               Console.WriteLine ("Performing case-insensitive insertion of '{0}' before '{1}'", replaceStr, targetStr);
               i = sb.ToString().IndexOf (targetStr, StringComparison.CurrentCultureIgnoreCase);
            }
            
            if (i >= 0)
            {
               // if modifying entire line, then move i to beginning of line
               if (modifyLine)                       // if '/L', then update entire line
               {
                  // For 'a\r\nbXc' and target 'X', the match is at 4 and the CR LF before it is at
                  // 1, so insertion starts at 3; inserting 'new' gives 'a\r\nnew\r\nbXc'.
                  int iLineFeed = sb.ToString().LastIndexOf ("\r\n", i);   // search back for beginning of line
                  if (iLineFeed >= 0)
                     i = iLineFeed+2;
                  else
                     i = 0;                        // first line, but still add newline
               }
               sb.Insert (i, replaceStr);
               if (modifyLine)                       // if '/L', then update entire line
                  sb.Insert (i+replaceStr.Length, "\r\n");
               Console.WriteLine ("string inserted before");
            }
         }
         else if (insertAfter)
         {
            if (respectCase)
            {
               Console.WriteLine ("Performing case-sensitive insertion of '{0}' after '{1}'", replaceStr, targetStr);
               i = sb.ToString().IndexOf (targetStr);
            }
            else
            {
               Console.WriteLine ("Performing case-insensitive insertion of '{0}' after '{1}'", replaceStr, targetStr);
               i = sb.ToString().IndexOf (targetStr, StringComparison.CurrentCultureIgnoreCase);
            }
            
            if (i >= 0)
            {
               // Without /L the text lands right after the matched characters.
               int newStrPos = i + targetStr.Length;
               if (modifyLine)                       // if '/L', then update entire line
               {
                  int iLineFeed = sb.ToString().IndexOf ("\r\n", i);
                  if (iLineFeed >= 0)
                     newStrPos = iLineFeed;
                  else
                     newStrPos = sb.Length;        // don't have a lineFeed, so goes to end of buffer
                  // Breaking the line first and inserting after the break puts the new text at the
                  // start of the following line; for 'bXc\r\nd' and 'new', the break at 3 yields
                  // 'bXc\r\nnew\r\nd', and 'bXc' with no break becomes 'bXc\r\nnew'.
                  sb.Insert (newStrPos, "\r\n");
                  newStrPos += 2;                  // jump past newline chars
               }
               sb.Insert (newStrPos, replaceStr);
               
               Console.WriteLine ("string inserted after");
            }
         }
         // i stays negative only when the chosen search found nothing.
         if (i < 0)
            Console.WriteLine ("Target string '{0}' not found in file {1}", targetStr, filename);
      }
      
      
      
      
      /// <summary>
      /// Removes the first match of targetStr, or with /L the whole line that holds it, as long as
      /// the target contains no line break of its own.
      /// </summary>
      static void DeleteString ()
      {
         int iPosition        = 0;
         int iLinefeed        = 0;
         int lenToRemove      = targetStr.Length;
         
         if (respectCase)
         {
            Console.WriteLine ("Performing case-sensitive deletion of '{0}'", targetStr);
            iPosition = sb.ToString().IndexOf (targetStr);
         }
         else
         {
            Console.WriteLine ("Performing case-insensitive deletion of '{0}'", targetStr);
            iPosition = sb.ToString().IndexOf (targetStr, StringComparison.CurrentCultureIgnoreCase);
         }
            
         if (iPosition >= 0)
         {
            if (modifyLine && ! targetStr.Contains (Environment.NewLine))      // if '/L' and not deleting chars at linefeed
            {
               iPosition = sb.ToString().LastIndexOf ("\r\n", iPosition);      // search back for beginning of line
               if (iPosition < 0)
               {
                  iPosition = 0;             // first line
                  iLinefeed = 2;             // no previous linefeed, so remove trailing linefeed chars
               }
               // set length of text to remove to length of line
               int iLineEnd = sb.ToString().IndexOf ("\r\n", iPosition+1);
               // When a previous CR LF exists, removal starts on it and stops before the line's
               // own CR LF, so the neighbouring lines keep one break between them: 'a\r\nbXc\r\nd'
               // with target X removes 5 characters from index 1, leaving 'a\r\nd'. On the first
               // line the trailing CR LF goes instead, so 'bXc\r\nd' becomes 'd'.
               lenToRemove = iLineEnd - iPosition + iLinefeed;
               // On the last line the preceding CR LF and the line go together, so 'a\r\nbX'
               // becomes 'a'.
               if (iLineEnd < 0)
                  lenToRemove = sb.Length - iPosition;   // if no trailing CrLf found, then remove to end of buffer
            }
            if (iPosition >= 0)
            {
               sb.Remove (iPosition, lenToRemove);    
               Console.WriteLine ("string deleted");
            }
         }
         else
            Console.WriteLine ("Target string '{0}' not found in file {1}", targetStr, filename);
      }
      
      /// <summary>
      /// Reads the whole file through the given reader, closing it on both success and failure
      /// before Main reopens the file for writing, then runs one edit chosen in the fixed order
      /// prepend, append, insert, delete, replace. Returns -4 if reading fails, otherwise 0 whether
      /// or not the target was found.
      /// </summary>
      static int ModifyString (StreamReader reader)
      {
         try
         {
            sb = new StringBuilder (reader.ReadToEnd());
            reader.Close();
         }
         catch (Exception e)
         {
            Console.WriteLine ("Error -- unable to read file {0}", filename);
            Console.WriteLine ("Exception detail: {0}", e.ToString());
            reader.Close();
            return -4;
         }
         
         if (prependFile)
         {
            Console.WriteLine ("Inserting string '{0}' at the beginning of the file", targetStr);
            // The text and a line break become a new first line ahead of the existing content.
            sb.Insert (0, targetStr);
            sb.Insert (targetStr.Length, Environment.NewLine);
         }
         else if (appendFile)
         {
            Console.WriteLine ("Appending string '{0}' at the end of the file", targetStr);
            // The line break comes first so the text starts a new last line; no break is added
            // after it.
            sb.AppendLine ();
            sb.Append (targetStr);
         }
         else if (insertBefore || insertAfter)
         {
            InsertString ();
         }
         else if (deleteString)
         {
            DeleteString ();
         }
         else
         {
            ReplaceString ();
         }
      
         return 0;
      }
      
      /// <summary>
      /// Chooses the encoding from a byte order mark in the first bytes, falling back to Latin-1
      /// when none matches or the file cannot be read. Bytes past the end of a file shorter than
      /// five bytes stay zero, and zeros never complete one of these markers.
      /// </summary>
      public static Encoding GetFileEncoding (string srcFile) 
      {
         Encoding enc = Encoding.GetEncoding ("iso-8859-1");    // Latin-1 is the default Encoding: it keeps every byte of a file without a marker, UTF-8 or ANSI

         // Use FileStream to check for encoding marker.
         try 
         {
            byte[] buffer = new byte[5];
            FileStream  file = new FileStream (srcFile, FileMode.Open);
            file.Read (buffer, 0, 5);
            file.Close ();

            if (buffer[0] == 0xef && buffer[1] == 0xbb && buffer[2] == 0xbf)
            {
               enc = Encoding.UTF8;
            }
            else if (buffer[0] == 0xfe && buffer[1] == 0xff) 
            {
               enc = Encoding.BigEndianUnicode;
            }
            else if (buffer[0] == 0xff  &&  buffer[1] == 0xfe)
            {
               enc = Encoding.Unicode;
            }
            else if (buffer[0] == 0  &&  buffer[1] == 0  &&
                     buffer[2] == 0xfe  &&  buffer[3] == 0xff) 
            {
               enc = Encoding.UTF32;
            }
            else if (buffer[0] == 0x2b  &&  buffer[1] == 0x2f  &&  buffer[2] == 0x76)
            {
               enc = Encoding.UTF7;
            }
         }
         catch (Exception e)
         {
            // The failure is reported but not rethrown, so the caller always receives an encoding.
            Console.WriteLine ("Warning -- unable to read file encoding for file {0}; defaulting to Latin-1.  Exception: {1}", filename, e.ToString());
         }

         return enc;
      }
      
      /// <summary>
      /// Exit codes: -1 bad arguments, -2 missing file, -3 open failure, -4 read failure, -5 write
      /// failure, 0 otherwise.
      /// </summary>
      static int Main (string[] args)
      {
         int rc = ParseArguments (args);
         if (rc < 0)
            return rc;
         
         if (! File.Exists(filename))
         {
            Console.WriteLine ("Error -- File not found: {0}", filename);
            return -2;
         }
         // Resetting attributes to Normal clears flags such as read-only, which would otherwise
         // block the later overwrite.
         File.SetAttributes (filename, FileAttributes.Normal);
         
         StreamReader reader   = null;
         Encoding enc          = null;
         try
         {
            enc = GetFileEncoding (filename);
            // StreamReader also checks for a byte order mark itself and does not return it as
            // text, so the marker does not end up in the buffer.
            reader = new StreamReader (filename, enc);
         }
         catch (Exception e)
         {
            Console.WriteLine ("Error -- unable to open file {0}", filename);
            Console.WriteLine ("Exception detail: {0}", e.ToString());
            return -3;
         }
         
         rc = ModifyString (reader);
         if (rc < 0)
            return rc;
            
         StreamWriter writer;
         try
         {
            // default is what the original encoding of the file was
            if (useUnicodeEncoding)
            {
               Console.WriteLine ("Converting file to Unicode");
               enc = Encoding.Unicode;
            }
            else if (useAsciiEncoding)
            {
               Console.WriteLine ("Converting file to ASCII");
               // Characters outside ASCII are written as '?' by this encoding.
               enc = Encoding.ASCII;
            }
            else if (enc == null)
            {
               enc = Encoding.ASCII;
            }

            // Overwrites the file rather than appending; Encoding.UTF8 and Encoding.Unicode write
            // a byte order mark first, while Latin-1 and ASCII write none, so a file read without
            // a marker is saved without one.
            writer = new StreamWriter (filename, false, enc);
            writer.Write (sb.ToString());
            writer.Close();
         }
         catch (Exception e)
         {
            Console.WriteLine ("Error -- unable to write file {0}", filename);
            Console.WriteLine ("Exception detail: {0}", e.ToString());
            return -5;
         }
      
         return 0;
      }
   }
}
