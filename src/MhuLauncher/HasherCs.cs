/*
 * Computes a hexadecimal digest of a file's whole contents, using an algorithm chosen by name at
 * construction; SHA1 is the default. HashFile switches on that name to one of three per-algorithm
 * methods. Each reads the full file into memory, hashes it, and formats the bytes as uppercase hex
 * without separators. Read errors, hash errors and unknown algorithm names are logged under the
 * MHU_HASHER source and give a null result instead of an exception.
 */
using MhuLib;
using System;
using System.IO;
using System.Security.Cryptography;

namespace MhuLauncher
{
    /// <summary>
    /// Hash file contents.
    /// </summary>
    public class Hasher
    {
        EventLoggingHelper log;

        /// <summary>
        /// HashFile matches this exactly and case-sensitively, so "sha1" or "SHA-256" reach the
        /// default branch.
        /// </summary>
        string currentAlgorithm = "SHA1";

        public Hasher()
        {
            log = new EventLoggingHelper("MHU_HASHER");
        }

        /// <summary>
        /// The name is stored unchecked, so an invalid name only shows up when HashFile runs and
        /// logs an error.
        /// </summary>
        public Hasher(string algorithm)
        {
            log = new EventLoggingHelper("MHU_HASHER");
            currentAlgorithm = algorithm;
        }

        /// <summary>
        /// Generate a hash for the fileName.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public string HashFile( string fileName )
        {
            string hash = null;

            switch( currentAlgorithm )
            {
                case "MD5":
                    {
                        hash = MD5_HashFile(fileName);
                    }
                    break;

                case "SHA1":
                    {
                        hash = SHA1_HashFile(fileName);
                    }
                    break;

                case "SHA256":
                    {
                        hash = SHA256_HashFile(fileName);
                    }
                    break;

                // An unknown name leaves hash null, so callers must treat null as failure.
                default:
                    {
                        log.LogErr(string.Format("HashFile: currentAlgorithm [{0}] is not a valid choice", currentAlgorithm));
                    }
                    break;
            }

            return hash;
        }

        public string MD5_HashFile(string fileName)
        {
            string hash = null;
            try
            {
                MD5 md5 = MD5.Create();
                // ReadAllBytes loads the entire file, so memory use grows with file size. A
                // missing or locked file throws here and is caught below.
                byte[] hashBytes = md5.ComputeHash(File.ReadAllBytes(fileName));
                // BitConverter produces uppercase pairs joined by dashes, such as "0A-1B".
                // Removing the dashes gives "0A1B", so the 16-byte MD5 digest becomes 32
                // characters.
                hash = BitConverter.ToString(hashBytes).Replace("-", "");
            }
            catch (Exception ex)
            {
                log.LogErr(string.Format("MD5_HashFile File: {0} Error: {1}", fileName, ex.Message));
            }

            return hash;
        }

        public string SHA1_HashFile(string fileName)
        {
            string hash = null;
            try
            {
                SHA1 theSHA1 = SHA1.Create();
                byte[] hashBytes = theSHA1.ComputeHash(File.ReadAllBytes(fileName));
                // This uses the same formatting as MD5, so the 20-byte SHA1 digest becomes 40 hex
                // characters.
                hash = BitConverter.ToString(hashBytes).Replace("-", "");
            }
            catch (Exception ex)
            {
                log.LogErr(string.Format("SHA1_HashFile File: {0} Error: {1}", fileName, ex.Message));
            }

            return hash;
        }

        public string SHA256_HashFile(string fileName)
        {
            string hash = null;
            try
            {
                SHA256 theSHA256 = SHA256.Create();
                byte[] hashBytes = theSHA256.ComputeHash(File.ReadAllBytes(fileName));
                // The 32-byte SHA256 digest becomes 64 hex characters.
                hash = BitConverter.ToString(hashBytes).Replace("-", "");
            }
            catch (Exception ex)
            {
                log.LogErr(string.Format("SHA256_HashFile File: {0} Error: {1}", fileName, ex.Message));
            }

            return hash;
        }
    }
}
