using System.Text;

namespace Lorrora.Lib.Encryption
{
  /// <summary>
  /// AES is currently the only choice; the factory also maps any other value to AES.
  /// </summary>
  public enum EAvailableCrypto
  {
    AES
  }

  /// <summary>
  /// Cryptography template
  /// </summary>
  public interface ICrypto
  {
    /// <summary>
    /// Encrypts the string input returning a byte array
    /// </summary>
    byte[] EncryptString(string input);

    /// <summary>
    /// Decrypts the string input returning a byte array
    /// </summary>
    byte[] DecryptString(string input);

    /// <summary>
    /// Encrypts the byte array input
    /// </summary>
    byte[] EncryptBytes(byte[] input);

    /// <summary>
    /// Decrypts the byte array input
    /// </summary>
    byte[] DecryptBytes(byte[] input);

    /// <summary>
    /// Converts the byte array to string with current encoding defined
    /// </summary>
    string BytesToString(byte[] input);

    /// <summary>
    /// Converts the string to byte array with current encoding defined
    /// </summary>
    byte[] StringToBytes(string input);

    /// <summary>
    /// Sets the character encoding
    /// </summary>
    void SetEncoding(Encoding encoding);
    
    /// <summary>
    /// Gets the character encoding map
    /// </summary>
    Encoding GetEncoding();
  }
}
