/*
 * Tests four separate library helpers: enum labels, CSV field quoting, an AES round trip and short
 * GUID encoding. Each test builds its own inputs and shares no state with the others.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Xml.Serialization;
using Lorrora.Lib.Encryption;
using Lorrora.Lib.Primitive;
using Lorrora.Lib.Primitive.Strings.Csv;
using Xunit;

namespace TalbeVio.Tests
{
    public class LorroraLibTests
    {
        public enum Labelled
        {
            [Description("Described"), XmlEnum("xml-name")] Both,
            [XmlEnum("xml-only")] XmlOnly,
            Plain
        }

        /// <summary>
        /// Both carries both attributes, so Description must win over XmlEnum; Plain carries none
        /// and falls back to its member name.
        /// </summary>
        [Fact]
        public void EnumDescriptionPrefersDescriptionThenXmlEnumThenName()
        {
            Assert.Equal("Described", Utils.GetEnumAttributeDescription(Labelled.Both));
            Assert.Equal("xml-only", Utils.GetEnumAttributeDescription(Labelled.XmlOnly));
            Assert.Equal("Plain", Utils.GetEnumAttributeDescription(Labelled.Plain));
        }

        [Fact]
        public void CsvQuotesOnlyFieldsThatNeedIt()
        {
            // The identity selector makes each string its own field text.
            var csv = new CsvRfc4180<string>(new[] { "a", "b,c", "say \"hi\"", "d" }, s => s);
            // Plain fields stay bare; a comma forces quotes; inner quotes are doubled inside a
            // quoted field, per RFC 4180.
            Assert.Equal("a,\"b,c\",\"say \"\"hi\"\"\",d", csv.ToString());
        }

        [Fact]
        public void AesDecryptInvertsEncrypt()
        {
            // A 32-byte key and 16-byte IV, base64-encoded as the factory takes them.
            var key = Convert.ToBase64String(new byte[32] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32 });
            var iv = Convert.ToBase64String(new byte[16] { 9, 8, 7, 6, 5, 4, 3, 2, 1, 0, 1, 2, 3, 4, 5, 6 });
            var crypto = CryptoFactory.GetInstance(EAvailableCrypto.AES, key, iv, Encoding.UTF8);
            var cipher = crypto.EncryptString("farm nutrient budget");
            Assert.NotEqual(crypto.StringToBytes("farm nutrient budget"), cipher);
            Assert.Equal("farm nutrient budget", crypto.BytesToString(crypto.DecryptBytes(cipher)));
        }

        [Fact]
        public void ShortGuidRoundTripsIn22UrlSafeCharacters()
        {
            var guid = Guid.NewGuid();
            var encoded = ShortGuidEncoder.Encode(guid);
            // Sixteen bytes give 24 base64 characters with two padding marks, so 22 means the
            // padding is dropped.
            Assert.Equal(22, encoded.Length);
            Assert.DoesNotContain("/", encoded);
            Assert.DoesNotContain("+", encoded);
            Assert.Equal(guid, ShortGuidEncoder.Decode(encoded));
        }
    }
}
