using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Lorrora.Lib.Encryption
{
  /// <summary>
  /// AES with PKCS7 padding, using the key and IV given at construction for every call.
  /// </summary>
  sealed class AES : BaseCrypto
  {
    #region members

    byte[] _key;
    byte[] _iv;
    PaddingMode _padding;

    #endregion

    /// <summary>
    /// Default constructor
    /// </summary>
    /// <param name="key">key to configure algorithm for symettric encryption</param>
    public AES(byte[] key, byte[] iv)
    {
      _padding =  PaddingMode.PKCS7;
      Initialise(key, iv);
    }

    public AES(byte[] key, byte[] iv, Encoding e)
    {
      SetEncoding(e);
      _padding = PaddingMode.PKCS7;
      Initialise(key, iv);
    }

    private void Initialise(byte[] key, byte[] iv)
    {
      _key = key;
      _iv = iv;
    }

    private void AesSetup(AesManaged aes)
    {
      aes.Padding = _padding;
      
      // KeySize is set from the supplied key length, e.g. 16 bytes gives 128 bits; only lengths
      // AES accepts (16, 24 or 32 bytes) will work.
      aes.KeySize = _key.Length * 8;
      // Placeholder arrays are assigned first and then replaced by the supplied key and IV below.
      aes.Key = new byte[32];
      aes.IV = new byte[16];
      aes.Key = _key;
      // The IV must be 16 bytes, the AES block size.
      aes.IV = _iv;
    }

    #region overriden methods

    /// <summary>
    /// Encrypts the string input by converting to byte array
    /// </summary>
    /// <param name="input">string to convert</param>
    /// <returns>encrypted byte array</returns>
    public override byte[] EncryptString(string input)
    {
      byte[] data = StringToBytes(input);

      return EncryptBytes(data);
    }

    /// <summary>
    /// Decrypts the string input
    /// </summary>
    /// <param name="input">encoded byte array</param>
    /// <returns></returns>
    public override byte[] DecryptString(string input)
    { 
      // Encrypted bytes passed as text go through the current encoding; bytes that the encoding
      // cannot round-trip will fail to decrypt or raise a CryptographicException.
      byte[] data = StringToBytes(input);

      return DecryptBytes(data);
    }

    /// <summary>
    /// Encrypts the byte array input
    /// </summary>
    /// <param name="input">data to encrypt</param>
    /// <returns></returns>
    public override byte[] EncryptBytes(byte[] input)
    {
      return EncryptDecrypt(input, true);
    }

    /// <summary>
    /// Decrypts the byte array input
    /// </summary>
    /// <param name="input">data to decrypt</param>
    /// <returns></returns>
    public override byte[] DecryptBytes(byte[] input)
    { 
      return EncryptDecrypt(input, false);
    }
    #endregion

    /// <summary>
    /// A new AesManaged is created per call, so the instance holds no transform state between
    /// calls.
    /// </summary>
    private byte[] EncryptDecrypt(byte[] input, bool encrypt)
    {
      byte[] output;
      using (AesManaged aes = new AesManaged())
      {
        AesSetup(aes);
        // create a encryptor/decryptor from the default implementations
        ICryptoTransform transform;
        if (true == encrypt)
        {
          transform = aes.CreateEncryptor(aes.Key, aes.IV);
        }
        else
        {
          transform = aes.CreateDecryptor(aes.Key, aes.IV);
        }
        // create streams for encryption
        using (MemoryStream msEncrypt = new MemoryStream())
        {
          // The CryptoStream must be disposed before the memory stream is read, because disposing
          // it writes the final padded block.
          using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, transform, CryptoStreamMode.Write))
          {
            // send the data through the stream (unencrypted)
            csEncrypt.Write(input, 0, input.Length);
          }
          
          // return the encrypted data
          output = msEncrypt.ToArray();
        }
      }
      return output;
    }
  }
}
