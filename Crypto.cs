/*
 * Turns strings into lowercase hex TripleDES ciphertext and back. Each instance reads its key and
 * IV from base64 appSettings when it is built, so a missing or malformed setting throws from the
 * constructor. Because the key and IV are fixed, the same input always gives the same output.
 */
using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Encrypts the ids that go into query strings. The output is hex, so it needs no URL encoding;
/// decrypting text that was not made here throws.
/// </summary>
public class Crypto
{
    private byte[] m_key = Convert.FromBase64String(ConfigurationManager.AppSettings["TripleDESKey"]);
    private byte[] m_iv = Convert.FromBase64String(ConfigurationManager.AppSettings["TripleDESIV"]);

    public string EncryptByTripleDES(string text)
    {
        using (TripleDES des = TripleDES.Create())
        using (ICryptoTransform t = des.CreateEncryptor(m_key, m_iv))
        {
            byte[] input = Encoding.UTF8.GetBytes(text);
            byte[] output = t.TransformFinalBlock(input, 0, input.Length);
            StringBuilder sb = new StringBuilder();
            foreach (byte b in output)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }

    public string DecryptByTripleDES(string text)
    {
        // Each 8-byte TripleDES block becomes 16 hex characters, so real output is a nonzero
        // multiple of 16 long. For example, "42" pads to one block and gives 16 characters.
        if (text.Length == 0 || text.Length % 16 != 0)
        {
            throw new CryptographicException("Not an encrypted value.");
        }
        byte[] input = new byte[text.Length / 2];
        for (int i = 0; i < input.Length; i++)
        {
            // Each pair of hex characters becomes one byte. A pair that is not hex throws
            // FormatException here, before any decryption.
            input[i] = Convert.ToByte(text.Substring(i * 2, 2), 16);
        }
        using (TripleDES des = TripleDES.Create())
        using (ICryptoTransform t = des.CreateDecryptor(m_key, m_iv))
        {
            // Removing the padding fails and throws when the bytes were not made with this key and
            // IV.
            return Encoding.UTF8.GetString(t.TransformFinalBlock(input, 0, input.Length));
        }
    }
}
