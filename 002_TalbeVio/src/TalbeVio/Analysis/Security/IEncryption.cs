/*
 * Declares a contract pairing string encryption with the matching decryption.
 */
namespace TalbeVio.Analysis.Security
{
    interface IEncryption
    {
        string Encrypt(string plainText);
        string Decrypt(string encryptedText);
    }
}
