/*
 * Builds an ICrypto from Base64 key and IV text; the overload taking an encoding builds first,
 * then sets the encoding.
 */
using System.Text;
using System;

namespace Lorrora.Lib.Encryption
{
  public class CryptoFactory
  {
    public static ICrypto GetInstance(EAvailableCrypto alg, string key, string iv)
    { 
      // Text that is not valid Base64 makes Convert throw a FormatException before any object is
      // built.
      byte[] keyBytes = Convert.FromBase64String(key);
      byte[] ivBytes = Convert.FromBase64String(iv);
      switch (alg)
      {
        case EAvailableCrypto.AES :
          return new AES(keyBytes, ivBytes);
        default :
          // Any other value also yields AES.
          return new AES(keyBytes, ivBytes);
      }
    }

    public static ICrypto GetInstance(EAvailableCrypto alg, string key, string iv, Encoding e)
    {
      var crypto = GetInstance(alg, key, iv);
      crypto.SetEncoding(e);
      return crypto;
    }
  }
}
