using System;
using System.Security.Cryptography;
using System.Text;
using Lorrora.Lib.Encryption;

namespace TalbeVio.Analysis.Security
{
    /// <summary>
    /// Rijndael (AES) cipher for the security adapter. The key and IV are made when the instance
    /// is, so only this instance decrypts what it encrypted.
    /// </summary>
    internal class RijndaelEncryption : IEncryption
    {
        private readonly ICrypto _crypto;

        public RijndaelEncryption()
        {
            using (var aes = new AesManaged())
            {
                _crypto = CryptoFactory.GetInstance(EAvailableCrypto.AES, Convert.ToBase64String(aes.Key), Convert.ToBase64String(aes.IV), Encoding.UTF8);
            }
        }

        public string Encrypt(string plainText)
        {
            return Convert.ToBase64String(_crypto.EncryptString(plainText));
        }

        public string Decrypt(string encryptedText)
        {
            return _crypto.BytesToString(_crypto.DecryptBytes(Convert.FromBase64String(encryptedText)));
        }
    }
}
