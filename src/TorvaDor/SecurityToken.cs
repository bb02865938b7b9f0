/*
 * Holds one RSA public key taken from a JWKS entry, together with its key id, and verifies RS256
 * signatures with it. A key is used only when its kid matches the token's kid, ignoring case.
 * Base64URL converts the unpadded URL-safe encoding used by JWT segments and JWK fields into
 * standard base64 before decoding.
 */
using System;
using System.Security.Cryptography;
using Velneto.RetailPlatform.Instrumentation;

namespace TorvaDor
{
   class SecurityToken : IDisposable
   {
      private string mMetadataURL;
      private string mKeyId;
      private RSACryptoServiceProvider mRSA;

      private ITraceLoggingHelper mLog;

      /// <summary>
      /// A bad modulus or exponent is logged, and Dispose leaves mRSA null, so this key rejects
      /// every signature instead of throwing.
      /// </summary>
      public SecurityToken(string metadataURL, string keyId, string encodedModulus, string encodedExponent, ITraceLoggingHelper log)
      {
         try
         {
            mLog = log;
            mMetadataURL = metadataURL;
            mKeyId = keyId;

            byte[] mod = Base64URL.Decode(encodedModulus);
            byte[] exp = Base64URL.Decode(encodedExponent);

            mRSA = new RSACryptoServiceProvider();
            mRSA.ImportParameters(new RSAParameters() { Exponent = exp, Modulus = mod });
         }
         catch (Exception e)
         {
            Log.LogException(e, "TorvaDor.SecurityToken constructor with metadata URL = \"{0}\", modulus = {1}, and exponent = {2}",
                             metadataURL, encodedModulus, encodedExponent);
            Dispose();
         }
      }

      public bool CheckSignature(string accessToken, byte[] message, byte[] signature, string keyid)
      {
         try
         {
            if (mRSA == null)
            {
               return false;
            }
            // Key ids are compared ignoring case. A null on either side is a mismatch.
            if ((mKeyId == null) || (keyid == null) || (string.Compare(mKeyId, keyid, true) != 0))
            {
               return false;
            }
            // Hashes the message with SHA-256 and checks it against the PKCS#1 v1.5 signature,
            // which is what RS256 means.
            if (mRSA.VerifyData(message, CryptoConfig.MapNameToOID("SHA256"), signature))
            {
               return true;
            }
         }
         catch (Exception e)
         {
            Log.LogWarn("Exception while verifying RS256 signature of bearer token (metdata URL = {0}): {1}",
                        mMetadataURL, e.Message);
         }
         return false;
      }

      /// <summary>
      /// Can be called repeatedly, because mRSA is set to null after the first call.
      /// </summary>
      public void Dispose()
      {
         if (mRSA != null)
         {
            try
            {
               mRSA.Dispose();
            }
            catch { }
            mRSA = null;
         }
      }

      private ITraceLoggingHelper Log
      {
         get { return mLog; }
      }
   }

   // helper class that supports only DECODING, not encoding
   class Base64URL
   {
      public static byte[] Decode(string val)
      {
         // Maps URL-safe characters back and restores the padding. For example, "YQ" has length 2,
         // becomes "YQ==", and decodes to the single byte 0x61. A length of 1 modulo 4 gets no
         // padding and makes FromBase64String throw.
         val = val.Replace('-', '+').Replace('_', '/');
         switch (val.Length % 4)
         {
            case 2: val += "=="; break;
            case 3: val += "="; break;
         }

         return System.Convert.FromBase64String(val);
      }
   }

}
