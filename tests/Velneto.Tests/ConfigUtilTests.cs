/*
 * Exercises ConfigUtil's config documents: creating and finding a key path, setting and clearing
 * an attribute on a key, an encrypt and decrypt round trip, and a save that is refused without a
 * password.
 */
using System.IO;
using System.Xml;
using Velneto.RetailPlatform.Config;
using Xunit;

namespace Velneto.Tests
{
    public class ConfigUtilTests
    {
        [Fact]
        public void FindKeyNodeCreatesTheKeyPathOnceAndFindsItAgain()
        {
            var doc = ConfigUtil.CreateEmptyConfigDocument();
            Assert.Null(doc.FindKeyNode(@"Session\SessionManager"));
            // Leading and trailing backslashes are accepted, and the node created here is the same
            // one found later without them.
            var made = doc.FindKeyNode(@"\Session\SessionManager\", true);
            doc.SetAttributeValueOnKey(@"Session\SessionManager", "UIPListener", "false");
            Assert.Same(made, doc.FindKeyNode(@"Session\SessionManager"));
            Assert.Equal("false", doc.FindKeyNode(@"Session\SessionManager").Attributes["UIPListener"].Value);
            // There is only one Session key under the root, so the later calls found the created
            // path instead of adding another.
            Assert.Single(doc.SelectNodes("/Configuration/Key[@Name='Session']"));
            // A null value removes the attribute rather than setting it to empty.
            doc.SetAttributeValueOnKey(@"Session\SessionManager", "UIPListener", null);
            Assert.Null(made.Attributes["UIPListener"]);
        }

        [Fact]
        public void EncryptedStringDecryptsBackAndABadStringGivesNull()
        {
            var salt = new byte[16];
            var secret = ConfigUtil.EncryptString("kiosk value", "pw", salt);
            Assert.NotEqual("kiosk value", secret);
            // Decrypting needs the same password and salt that were used to encrypt.
            Assert.Equal("kiosk value", ConfigUtil.DecryptString(secret, "pw", salt));
            // Input that is not hex comes back as null instead of throwing.
            Assert.Null(ConfigUtil.DecryptString("zz-not-hex", "pw", salt));
        }

        [Fact]
        public void SavingEncryptedWithoutAPasswordFailsAndLeavesTheFile()
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
            File.WriteAllText(path, "<Configuration />");
            try
            {
                var doc = ConfigUtil.CreateEmptyConfigDocument();
                // A null password with the encrypt option makes the save return false without
                // touching the existing file.
                Assert.False(doc.SaveToFile(path, new XmlWriterSettings(), null, "encrypt"));
                Assert.Equal("<Configuration />", File.ReadAllText(path));
            }
            finally
            {
                // This runs even when an assertion fails, so no temp file is left behind.
                File.Delete(path);
            }
        }
    }
}
