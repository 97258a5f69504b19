using System;
using System.Text;

namespace AutoMailer
{
    /// <summary>
    /// Reversible encoding of the licence registry value: the UTF-8 bytes XORed with the key's bytes
    /// (repeated), then Base64. An empty key leaves the bytes as they are. It checks no key.
    /// </summary>
    public static class CEncryption
    {
        public static string Encode(string data, string key)
        {
            return Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(data), key));
        }

        /// <summary>
        /// The inverse of Encode; "" for text that is not Base64 or does not decode to UTF-8.
        /// </summary>
        public static string Decode(string data, string key)
        {
            try
            {
                return new UTF8Encoding(false, true).GetString(Xor(Convert.FromBase64String(data), key));
            }
            catch (Exception)
            {
                return "";
            }
        }

        private static byte[] Xor(byte[] bytes, string key)
        {
            byte[] k = Encoding.UTF8.GetBytes(key ?? "");
            for (int i = 0; k.Length > 0 && i < bytes.Length; i++)
            {
                bytes[i] ^= k[i % k.Length];
            }
            return bytes;
        }
    }
}
