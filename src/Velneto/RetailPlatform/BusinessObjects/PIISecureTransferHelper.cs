namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using Velneto.RetailPlatform.Config;

    /// <summary>
    /// Encrypts the customer's personal data (the string fields of the Customer table) before a Row stores
    /// them and decrypts them when it reads them, while the PII secure transfer setting is on. The AES key
    /// and IV are base64 values of the same setting (\RPBusinessObjectSettings\PIISecureTransfer: Enabled, Key, IV).
    /// </summary>
    public class PIISecureTransferHelper
    {
        private const string SettingsKey = "\\RPBusinessObjectSettings\\PIISecureTransfer";

        public bool PIISecureTransferEnabled
        {
            get
            {
                return Cfg.KeyExists(SettingsKey) && Cfg.GetBool(SettingsKey, "Enabled", false);
            }
        }

        public byte[] EncryptStringToBytes_Aes(string plainText)
        {
            using (Aes aes = CreateAes())
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            using (MemoryStream stream = new MemoryStream())
            {
                using (CryptoStream cryptoStream = new CryptoStream(stream, encryptor, CryptoStreamMode.Write))
                using (StreamWriter writer = new StreamWriter(cryptoStream))
                {
                    writer.Write(plainText);
                }
                return stream.ToArray();
            }
        }

        public string DecryptStringFromBytes_Aes(byte[] cipherText)
        {
            using (Aes aes = CreateAes())
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
            using (MemoryStream stream = new MemoryStream(cipherText))
            using (CryptoStream cryptoStream = new CryptoStream(stream, decryptor, CryptoStreamMode.Read))
            using (StreamReader reader = new StreamReader(cryptoStream))
            {
                return reader.ReadToEnd();
            }
        }

        private static Aes CreateAes()
        {
            Aes aes = Aes.Create();
            aes.Key = Convert.FromBase64String(Cfg.GetString(SettingsKey, "Key"));
            aes.IV = Convert.FromBase64String(Cfg.GetString(SettingsKey, "IV"));
            return aes;
        }
    }
}
