using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Text;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ServiceModel.Configuration;

using Velneto.RetailPlatform.Net2RetailServices;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    /* REGION DEFINES THIS ENDPOINT BEHAVIOR EXTENSION
     *********************************************************************************************************************/
    #region AD_HOC_COMUNICATION_SECRETS_HEADER_AND_SECURITY_BEHAVIOR

    public class Net2RetailSecurityBehaviorExtensionElement : BehaviorExtensionElement
    {

        /// <summary>
        /// BehaviorType
        /// which type of behavior to create.
        /// </summary>
        public override Type BehaviorType
        {
            get
            {
                return typeof(Net2RetailSecurity);
            }
        }

        /// <summary>
        /// CreateBehavior
        /// this creates the behavior
        /// </summary>
        protected override object CreateBehavior()
        {
            return new Net2RetailSecurity();
        }
    }

    public class Net2RetailSecurityUtilities
    {

        /// <summary>
        /// CreatePasswordDigest builds the nonce, created and password digests
        /// </summary>
        public static void CreatePasswordDigest(string nonce, DateTime created, string password, out string nonceDigest, out string createdDigest, out string passwordDigest)
        {

            // Convert the Password to bytes
            byte[] localPwd = System.Text.Encoding.UTF8.GetBytes(password);
            string pwd = Convert.ToBase64String(localPwd);

            // Convert the nonce to a Base64
            byte[] localNonce = System.Text.Encoding.UTF8.GetBytes(nonce);
            nonceDigest = Convert.ToBase64String(localNonce);

            // Format the created time as UTC
            string creation = System.Xml.XmlConvert.ToString(new DateTime(created.Year, created.Month, created.Day, created.Hour, created.Minute, created.Second, 1, DateTimeKind.Local), XmlDateTimeSerializationMode.Utc);
            byte[] localCreation = System.Text.Encoding.UTF8.GetBytes(creation);
            createdDigest = creation;

            // Concatenate Nonce + Created + Pwd
            byte[] concatbytes = new byte[localNonce.Length + localCreation.Length + localPwd.Length];
            localNonce.CopyTo(concatbytes, 0);
            localCreation.CopyTo(concatbytes, localNonce.Length);
            localPwd.CopyTo(concatbytes, localNonce.Length + localCreation.Length);

            // SHA-1 Hashing the concatenated bytes
            SHA1 mySHA1 = SHA1.Create();
            byte[] hashedbytes = mySHA1.ComputeHash(concatbytes);

            //To Base64 the digest
            passwordDigest = Convert.ToBase64String(hashedbytes);
        }
    }

    #endregion AD_HOC_COMUNICATION_SECRETS_HEADER_AND_SECURITY_BEHAVIOR

}
