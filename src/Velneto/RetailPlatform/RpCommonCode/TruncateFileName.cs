/*
 * Shortens the name part of a path so that name plus extension fit a length limit, keeping the
 * directory and extension and optionally appending a tilde and the sequencer's text. Truncate
 * returns true only when it shortened the name. It returns false with the original path when the
 * name already fits. It returns false with null when the format is unknown, the sequencer cannot
 * be turned into text, or nothing of the name would remain.
 */
using System;
using System.IO;

namespace Velneto.RetailPlatform.RpCommonCode
{

    public class TruncateFileName
    {
        private const string _EMPTY_STRING = "";

        public static bool Truncate(
            string fileName,
            object sequencer,
            int maxFileNameAndExtensionLength,
            TruncateFormat format,
            out string truncatedFileName)
        {
            string filename = Path.GetFileNameWithoutExtension(fileName);
            string extension = _EMPTY_STRING;
            if (Path.HasExtension(fileName))
            {
                extension = Path.GetExtension(fileName);
            }

            int lengthOfExtension = extension.Length;
            int allowedLengthOfFileNameTruncated = maxFileNameAndExtensionLength - lengthOfExtension;
            bool truncated = false;
            string rejoin = _EMPTY_STRING;
            int lengthOfRejoin;

            // The first check ignores the suffix; its length is subtracted only once truncation is
            // needed. Example: C:\dir\report_final.txt, sequencer 3, limit 10, tilde format: 10 -
            // 4 = 6 < 12, then 10 - 4 - 2 = 4, giving C:\dir\repo~3.txt.
            if (allowedLengthOfFileNameTruncated < filename.Length)
            {
                truncated = true;
                switch (format)
                {
                    case TruncateFormat.TILDE_SEQUENCE:
                        if (!GetTildeSequencer(sequencer, out rejoin))
                        {
                            truncatedFileName = null;
                            return false;
                        }
                        break;
                    case TruncateFormat.TRUNCATE_ONLY:
                        rejoin = _EMPTY_STRING;
                        break;
                    default:
                        truncatedFileName = null;
                        return false;
                }
                lengthOfRejoin = rejoin.Length;
                allowedLengthOfFileNameTruncated = maxFileNameAndExtensionLength - lengthOfExtension - lengthOfRejoin;
            }
            else
            {
                truncatedFileName = fileName;
                return false;
            }

            // Zero or less means the extension and suffix use up the whole limit, for example
            // limit 5 with .txt and ~12.
            if (allowedLengthOfFileNameTruncated <= 0)
            {
                truncatedFileName = null;
                return false;
            }
            else
            {
                string visible = filename.Substring(0, allowedLengthOfFileNameTruncated);
                string directoryName = Path.GetDirectoryName(fileName);
                // Trailing separators are trimmed and one is put back, so a root directory such as
                // C:\ does not end up with a doubled separator.
                string directoryTrimmed = directoryName.TrimEnd(new char[] { Path.DirectorySeparatorChar });
                System.Text.StringBuilder sb = new System.Text.StringBuilder(directoryTrimmed);
                if (0 < directoryName.Length)
                {
                    sb.Append(Path.DirectorySeparatorChar);
                }
                sb.Append(visible);
                sb.Append(rejoin);
                sb.Append(extension);
                truncatedFileName = sb.ToString();
                return truncated;
            }
        }

        private static bool GetTildeSequencer(object sequencer, out string sequencerString)
        {
            // A null sequencer makes ToString throw NullReferenceException, which is caught and
            // reported as false.
            try
            {
                sequencerString = "~" + sequencer.ToString();
            }
            catch
            {
                sequencerString = null;
                return false;
            }
            return true;
        }

    }
    
}
