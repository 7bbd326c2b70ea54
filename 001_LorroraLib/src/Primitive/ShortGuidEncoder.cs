/*
 * Turns a Guid into a 22-character text form of its 16 bytes and back, using Base64 with '/' and
 * '+' swapped for '_' and '-'.
 */
using System;

namespace Lorrora.Lib.Primitive
{
  public static class ShortGuidEncoder
  {
    public static string Encode()
    {
      var guid = Guid.NewGuid();
      return Encode(guid);
    }

    public static string Encode(string guidText)
    {
      var guid = new Guid(guidText);
      return Encode(guid);
    }

    public static string Encode(Guid guid)
    {
      string encoded = Convert.ToBase64String(guid.ToByteArray());
      encoded = encoded.Replace("/", "_");
      encoded = encoded.Replace("+", "-");
      // 16 bytes give 24 Base64 characters whose last two are always '=' padding, so keeping 22
      // keeps every byte.
      return encoded.Substring(0, 22);
    }

    public static Guid Decode(string encoded)
    {
      encoded = encoded.Replace("_", "/");
      encoded = encoded.Replace("-", "+");
      // Restores the two padding characters dropped by Encode.
      var buffer = Convert.FromBase64String(encoded + "==");
      return new Guid(buffer);
    }
  }
}
