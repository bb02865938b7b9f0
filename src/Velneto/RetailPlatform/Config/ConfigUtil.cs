/*
 * Stores configuration as an XML document with a Configuration root and nested Key elements, each
 * named by a Name attribute and addressed by backslash-separated key paths. FindKeyNode turns a
 * key path into an XPath query one segment at a time through BreakPath, and can create any missing
 * Key elements on the way down. SaveToFile and LoadFromFile move documents to and from disk,
 * optionally in a two-line encrypted form that EncryptString and DecryptString produce and read as
 * dash-separated hex text. Copies of a file can be kept in a rotating set of error files, and
 * Generate builds random printable strings.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using Velneto.RetailPlatform.Logging;
using System.Security.Cryptography;

namespace Velneto.RetailPlatform.Config
{
	public static class ConfigUtil
	{
		public static string pwdcomp = "<PWDCOMP_PLACEHOLDER>";
		public static byte[] encsalt = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

		/// <summary>
		/// Strips root from rest of path with no deimiters.
		/// </summary>
		/// <param name="path">Path.</param>
		/// <param name="root">Root.</param>
		/// <param name="remainder">Remainder.</param>
		public static void BreakPath(string path, ref string root, ref string remainder)
		{
			// Example: "/Store/Tills/" becomes "\Store\Tills\", the trims give "Store\Tills", and
			// the split yields root "Store" with remainder "Tills". A path made only of delimiters
			// sets both outputs to null.
			path = path.Replace('/', '\\');	// key paths made with Path.Combine on Linux
			while (path.Length > 0 && path[0] == '\\')
				path = path.Substring(1);
			while (path.Length > 0 && path[path.Length - 1] == '\\')
				path = path.Substring(0, path.Length - 1);
			if (path.Length == 0) {
				root = null;
				remainder = null;
				return;
			}
			int i = path.IndexOf('\\');
			if (i < 0) {
				root = path;
				remainder = null;
				return;
			}
			root = path.Substring(0, i);
			remainder = path.Substring(i+1);
		}

		public static string PathCombine(string path1, string path2)
		{
			if (string.IsNullOrEmpty(path2))
				throw new Exception("Null or empty string passed to PathCombine for path2");
		    // Leading backslashes are stripped one at a time by recursion, so "\\A" and "A"
		    // combine the same way.
		    if (path2[0] == '\\')
		        return PathCombine(path1, path2.Substring(1));
			if (path1 == null || path1.Length == 0)
				return path2;
		    return Path.Combine(path1, path2);
		}

		public static string MakePath(params string[] parts)
		{
			// An empty parts array throws here, because parts[0] is read without a check.
			var sb = parts[0];
			for (int i = 1; i < parts.Length; i++)
				sb += "\\" + parts[i];
			return sb;
		}

		/// <summary>
		/// The fixed password that encrypts the per-file password on the first line of an encrypted
		/// file.
		/// </summary>
		private static string p0 { get { return "<ENCRYPTION_PASSWORD_PLACEHOLDER>"; } }
		/// <summary>
		/// Used as the IV for both encryption layers. The getter builds a new array on each access,
		/// so a caller that changes the array does not affect later calls.
		/// </summary>
		private static byte[] p2 { get { return new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 }; } }

		private static bool IsHexDigit(char c)
		{
			// Char.IsDigit also accepts non-ASCII decimal digits.
			if (Char.IsDigit(c))
				return true;
			if ("ABCDEF".IndexOf(c) >= 0)
				return true;
			if ("abcdef".IndexOf(c) >= 0)
				return true;
			return false;
		}

		public static bool SaveToFile(this XmlDocument doc, string filename, XmlWriterSettings xmlWriterSettings, Action<EventSeverity, string> logger, params string[] options)
		{
            // This overload discards whether encryption happened.
            var didEncryption = false;
            var retVal = SaveToFile(doc, filename, xmlWriterSettings, logger, out didEncryption, options);
			return retVal;
		}
		public static bool SaveToFile(this XmlDocument doc, string filename, XmlWriterSettings xmlWriterSettings, Action<EventSeverity, string> logger, out bool didEncryption, params string[] options)
		{
			bool retval = true;
            bool encrypt = false;
            didEncryption = false;
            string optionP1 = null;     // used for encrypting
			try {
                if (options != null) {
                    foreach(var opt in options) {
                        if (opt != null) {
                            // "encrypt" is matched without regard to case, but the "p1=" prefix is
                            // case-sensitive. Whatever follows "p1=" becomes the password for the
                            // document body.
                            if (opt.ToLower() == "encrypt")
                                encrypt = true;
                            else if (opt.StartsWith("p1="))
						        optionP1 = opt.Substring(3);
                        }
                    }
                }
				var sb = new System.Text.StringBuilder();
				// Writing into a StringBuilder lets the text be checked and encrypted before the
				// file is touched, so a failure leaves any existing file unchanged.
				using (XmlWriter w = XmlWriter.Create(sb, xmlWriterSettings)) { 
					doc.Save(w);
					w.Flush();
					w.Close();
				}
				string fileContent = sb.ToString();
				fileContent.Replace("\0", "");

				if (string.IsNullOrEmpty(fileContent)) {
					throw new Exception("Conversion of XmlDocument to string failed -- resulting string was empty. Did not write to " + filename);
				}
				if (encrypt) {
                    didEncryption = true;
					// The body is encrypted with the caller's password, and that password is
					// encrypted with the fixed one. LoadFromFile needs the line order to be
					// password first, then body.
					var passwordEnc = EncryptString(fileContent, optionP1, p2);
					var passwordPwdEnc = EncryptString(optionP1, p0, p2);
					if (passwordEnc == null || passwordPwdEnc == null)
						throw new Exception("Encryption of XmlDocument failed. Did not write to " + filename);
					fileContent = passwordPwdEnc + Environment.NewLine + passwordEnc;
				}
				if (File.Exists(filename)) {
					var attributes = File.GetAttributes(filename);
					// The ReadOnly flag is cleared so that WriteAllText can overwrite the file. If
					// that fails, only a warning is logged, and the write itself then fails into
					// the outer catch.
					if ((attributes & FileAttributes.ReadOnly) != 0) {
						var newAttrs = attributes & ~FileAttributes.ReadOnly;
						try {
							File.SetAttributes(filename, newAttrs);
						} catch (Exception) {
							if (logger != null)
								logger(EventSeverity.Warning, "Could not remove ReadOnly attribute from file: " + filename);
						}
					}
				}
				else {		// maybe directory does not exist
				    var dirName = Path.GetDirectoryName(filename);
				        if (!string.IsNullOrEmpty(dirName) && !Directory.Exists(dirName)) {
						Directory.CreateDirectory(dirName);
				    }
				}
				// The file is written as UTF-16 with a byte order mark, which ReadAllText in
				// LoadFromFile detects.
				File.WriteAllText(filename, fileContent, System.Text.Encoding.Unicode);
			} catch (Exception e) {
				if (logger != null)
					logger(EventSeverity.Error, "Could not save Xml document to " + filename + "; " + e.ToString());
				retval = false;
			}
			return retval;
		}

		public static XmlDocument LoadFromFile(string filename, out DateTime loadTimeStamp, out bool isEncrypted, Action<EventSeverity, string> logger)
		{
			// This local time is returned only when the file is missing. Otherwise it is replaced
			// by the file's last write time in UTC.
			loadTimeStamp = DateTime.Now;
			isEncrypted = false;
			if (File.Exists(filename)) {
			    XmlDocument retval;
				try {
					retval = new XmlDocument();
					// An empty file makes the fileContent[0] check below throw, which the catch
					// turns into a null result.
					loadTimeStamp = File.GetLastWriteTimeUtc(filename);
				    var fileContent = File.ReadAllText(filename);
                    // we need to determine if this is an encrypted file. Assumption is that decrypted file content begins with '<'. Encrypted file will begin with hex characters
                    if (!IsHexDigit(fileContent[0])) {
                        // not encrypted
                        retval.LoadXml(fileContent);
                        isEncrypted = false;
                    }
                    else {
                        isEncrypted = true;
                        var tokens = fileContent.Split('\n');
                        var optionP1 = DecryptString(tokens[0], p0, p2);
                        var decrypted = DecryptString(tokens[1], optionP1, p2);
						if (string.IsNullOrEmpty(decrypted)) {
							throw new Exception("decryption failure");
						}
                        retval.LoadXml(decrypted);
					}
				} catch (Exception e) {
					if (logger != null)
						logger(EventSeverity.Error, "Exception loading " + filename + ": " + e.Message);
					retval = null;
				}
				return retval;
			}
			if (logger != null)
				logger(EventSeverity.Warning, "File does not exist: " + filename);
			return null;
		}

		public static string EncryptString(string str, string password, byte[] salt)
		{
			MemoryStream decrypted_stream = null;
			Stream decrypted_input = null;
			try {
				// Text is encoded with the default code page when it survives a round trip through
				// it, and as UTF-8 otherwise. DecryptString mirrors this choice when it decodes.
				byte[] plain = System.Text.Encoding.Default.GetBytes(str);
				if (System.Text.Encoding.Default.GetString(plain) != str)
					plain = System.Text.Encoding.UTF8.GetBytes(str);	// text outside the ANSI code page
				using (var encrypted_stream = decrypted_stream = new MemoryStream()) {
					using (Stream encrypted_input = decrypted_input = new MemoryStream(plain)) {
						using (SymmetricAlgorithm crypt = System.Security.Cryptography.SymmetricAlgorithm.Create("Rijndael")) {
							crypt.Key = GetEncryptionKey(password, 256);
							crypt.IV = salt;

							// In Read mode the CryptoStream pulls plaintext from the input and
							// yields ciphertext, including the final padded block, until Read
							// returns 0.
							using (CryptoStream encrypter = new CryptoStream(decrypted_input, crypt.CreateEncryptor(), CryptoStreamMode.Read)) {
								Int32 read = 0;
								byte[] n = new byte[1024];
								do {
									read = encrypter.Read(n, 0, 1024);
									encrypted_stream.Write(n, 0, read);
								} while (read > 0);
								encrypted_stream.Flush();
								encrypter.Clear();
								encrypter.Close();
							}
						}
					}
				}
			}
			catch (Exception e) {
				// Any failure, such as a null password, makes the method return null. SaveToFile
				// checks for that null.
				var junk = e.Message;
				return null;
			}
			// The stream was disposed by the using blocks, but MemoryStream.ToArray still returns
			// its contents. Example: bytes 0x0A and 0xFF become "0A-FF".
			return BitConverter.ToString(decrypted_stream.ToArray());
		}

		public static string DecryptString(string str, string password, byte[] salt)
		{
			MemoryStream decrypted_stream = null;
			Stream encrypted_input = null;
			CryptoStream decrypter = null;
			try {
				using (var encrypted_stream = decrypted_stream = new MemoryStream()) {
					using (encrypted_input = new MemoryStream(GetBytesFromByteString(str))) {
						using (SymmetricAlgorithm crypt = System.Security.Cryptography.SymmetricAlgorithm.Create("Rijndael")) {
							crypt.Key = GetEncryptionKey(password, 256);
							crypt.IV = salt;

							// In Write mode the ciphertext is pushed through the decryptor into
							// decrypted_stream. Close processes the final block and removes the
							// padding.
							using (decrypter = new CryptoStream(decrypted_stream, crypt.CreateDecryptor(), CryptoStreamMode.Write)) {
								Int32 read = 0;
								byte[] n = new byte[1024];
								do {
									read = encrypted_input.Read(n, 0, 1024);
									decrypter.Write(n, 0, read);
								} while (read > 0);
								decrypter.Flush();
								decrypter.Close();
							}
						}
					}
				}
			}
			catch (Exception e) {
				var junk = e.Message;
				return null;
			}
			var plain = decrypted_stream.ToArray();
			try {
				// A strict UTF-8 decoder throws on invalid bytes; DecoderFallbackException derives
				// from ArgumentException and is caught below. Text that decodes but fits the
				// default code page is decoded again with that code page.
				var text = new System.Text.UTF8Encoding(false, true).GetString(plain);
				if (System.Text.Encoding.Default.GetString(System.Text.Encoding.Default.GetBytes(text)) != text)
					return text;	// EncryptString wrote UTF-8 only for text outside the ANSI code page
			} catch (ArgumentException) {
			}
			return System.Text.Encoding.Default.GetString(plain);
		}

		private static byte[] GetEncryptionKey(string password, int bits)
		{
			// The salt is a fresh array of bits/8 bytes, so the key depends only on the password.
			// This is what lets DecryptString derive the same key that EncryptString used.
			byte[] salt = new byte[bits / 8];
			PasswordDeriveBytes pass_gen = new PasswordDeriveBytes(password, salt);
			pass_gen.HashName = "MD5";
			byte[] key = pass_gen.GetBytes(bits / 8);
			return key;
		}

		public static byte[] GetBytesFromByteString(string str)
		{
			// This is the inverse of BitConverter.ToString. Example: "0A-FF" gives { 0x0A, 0xFF }.
			// An empty string yields one empty token, and byte.Parse throws on it.
			var tok = str.Split('-');
			var result = new byte[tok.Length];
			for (int i = 0; i < tok.Length; i++) {
				result[i] = byte.Parse(tok[i], System.Globalization.NumberStyles.HexNumber);
			}
			return result;
		}

		public static void SaveXmlDocumentToErrorFile(string filename, Action<EventSeverity, string> logger)
		{
			try {
				var errorFileName = GetErrorFileName(filename);
				File.Copy(filename, errorFileName, true);
				// File.Copy over an existing file does not set a new creation time, so it is set
				// here. Without this, the slot just written would not count as newest when
				// GetErrorFileName next picks the oldest slot.
				File.SetCreationTime(errorFileName, DateTime.Now);
			} catch (Exception e) {
				if (logger != null)
					logger(EventSeverity.Error, "Exception saving " + filename + " to error file. " + e.ToString());
			}
		}
		public static string GetErrorFileName(string baseFileName)
		{
			// start with the simple one: base file name with .error suffix

			var fileName = baseFileName + ".error.xml";
			if (!File.Exists(fileName))
				return fileName;

			int errorFileNum;

			// Slots are tried in order: name.error.xml, then name.error.0.xml through
			// name.error.3.xml. Once all five exist, the numbered slot with the earliest creation
			// time is reused, while the unnumbered one is never reused.
			for (errorFileNum = 0; errorFileNum < 4; errorFileNum++) {
				fileName = baseFileName + ".error." + errorFileNum + ".xml";
				if (!File.Exists(fileName))
					return fileName;
			}
			// if we get here, then find oldest file and return that name
			var creationTime = DateTime.Now;
			var oldestFileName = "";
			DateTime ft;
			for (errorFileNum = 0; errorFileNum < 4; errorFileNum++) {
				fileName = baseFileName + ".error." + errorFileNum + ".xml";
				ft = File.GetCreationTime(fileName);
				if (ft < creationTime) {
					creationTime = ft;
					oldestFileName = fileName;
				}
			}
			return oldestFileName;
		}

		public static XmlDocument CreateEmptyConfigDocument()
		{
			var doc = new XmlDocument();
			var confignode = doc.CreateElement("Configuration");
			doc.AppendChild(confignode);
			return doc;
		}

		public static bool SetAttributeValueOnKey(this XmlDocument doc, string keypath, string attributeName, string attributeValue)
		{
			var bCreatedAsEmptyNode = false;
			// The Name attribute is never changed because it is what FindKeyNode matches on. For
			// that attribute the method does nothing and returns false.
			if (attributeName != "Name") {
				// The non-creating lookup is used, so a missing key leaves the document unchanged
				// and returns false.
				var keyNode = doc.FindKeyNode(keypath);
				if (keyNode != null) {
					var attr = keyNode.Attributes[attributeName];
					if (attr != null) {
						if (attributeValue == null) {
							keyNode.Attributes.Remove(attr);
						}
						else
							attr.Value = attributeValue;
					}
					else if (attributeValue != null) {
						attr = doc.CreateAttribute(attributeName);
						attr.Value = attributeValue;
						keyNode.Attributes.Append(attr);
					}
					else
						bCreatedAsEmptyNode = true;
				}
			}
			return bCreatedAsEmptyNode;
		}

		public static string Generate()
		{
			var sb = new System.Text.StringBuilder();
			using (var ro = RandomNumberGenerator.Create()) {
				int i_size, i;
				// NextRandom excludes its maximum. The length is therefore 25 to 44, and the
				// character codes run from 34 to 125, which excludes space, '!' and '~'.
				for (i_size = (NextRandom(ro, 0, 20) + 25), i = 0; i < i_size; i++) {
					sb.Append(Convert.ToChar(NextRandom(ro, 34, 126)));
				}
			}
			var str = sb.ToString();
			return str;
		}

		private static int NextRandom(RandomNumberGenerator rng, int minValue, int maxValue)
		{
			var buffer = new byte[4];
			rng.GetBytes(buffer);
			// The random unsigned value is reduced modulo the range. Example: a range of 34 to 126
			// adds a value from 0 to 91 to 34.
			return minValue + (int)(BitConverter.ToUInt32(buffer, 0) % (uint)(maxValue - minValue));
		}

		public static XmlNode FindKeyNode(this XmlDocument doc, string keypath)
		{
			return FindKeyNode(doc, keypath, false);
		}

		public static XmlNode FindKeyNode(this XmlDocument doc, string keypath, bool create)
		{
			// A null or empty path returns the Configuration element itself.
			if (keypath == null || keypath.Length == 0)
				return doc.SelectSingleNode("Configuration");			// root node
			var xpath = new System.Text.StringBuilder("/Configuration");
			string root = "";
			string remainder = keypath;
			while (remainder != null) {
				BreakPath(remainder, ref root, ref remainder);
				// A name containing an apostrophe is quoted with double quotes so the XPath
				// literal stays valid. Example: "Store\Tills" becomes
				// /Configuration/Key[@Name='Store']/Key[@Name='Tills'].
				if (root.Contains("'")) {
					xpath.Append("/Key[@Name=\"");
					xpath.Append(root);
					xpath.Append("\"]");
				}
				else {
					xpath.Append("/Key[@Name='");
					xpath.Append(root);
					xpath.Append("']");
				}
			}
			var n = doc.SelectSingleNode(xpath.ToString());
			if (n != null)
				return n;
			if (!create)
				return null;
			root = "";
			// need to create new node(s)
			XmlNode parent = FindKeyNode(doc, "");	// get root to start going down the tree
			remainder = keypath;
			// The creating pass walks down from the root one segment at a time. It reuses each
			// existing Key and appends a new Key with that Name where none exists, then returns
			// the deepest node.
			while (remainder != null) {
				BreakPath(remainder, ref root, ref remainder);
				string xp;
				if (root.Contains("'"))
					xp = "Key[@Name=\"" + root + "\"]";
				else
					xp = "Key[@Name='" + root + "']";
				XmlNode n2 = parent.SelectSingleNode(xp);
				if (n2 == null) {
					var newnode = doc.CreateElement("Key");
					var attr = doc.CreateAttribute("Name");
					attr.Value = root;
					newnode.Attributes.Append(attr);
					parent.AppendChild(newnode);
					parent = newnode;
				}
				else
					parent = n2;
			}
			return parent;
		}
		
	}
}
