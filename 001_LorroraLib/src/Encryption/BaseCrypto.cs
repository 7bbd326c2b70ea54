/*
 * Shared base for the crypto classes: subclasses supply the four encrypt and decrypt methods,
 * while string and byte conversion here goes through one encoding field.
 */
using System.Text;

namespace Lorrora.Lib.Encryption
{
  /// <summary>
  /// Base class for crypto classes
  /// </summary>
  abstract class BaseCrypto : ICrypto
  {
    protected Encoding _encoding;

    public BaseCrypto(){
      // Starts as the platform default encoding; later conversions use whichever encoding
      // SetEncoding set last.
      _encoding = Encoding.Default;
    }

    #region ICrypto members

    public abstract byte[] EncryptString(string input);

    public abstract byte[] DecryptString(string input);

    public abstract byte[] EncryptBytes(byte[] input);

    public abstract byte[] DecryptBytes(byte[] input);

    public string BytesToString(byte[] input)
    {
      return _encoding.GetString(input);
    }

    public byte[] StringToBytes(string input)
    {
      return _encoding.GetBytes(input);
    }
    
    public void SetEncoding(Encoding encoding)
    {
      _encoding = encoding;
    }

    public Encoding GetEncoding()
    {
      return _encoding;
    }

    #endregion
  }
}
