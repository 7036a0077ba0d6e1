/*
 * Wraps AES in CBC mode with PKCS7 padding, from two key sources. AES_Encrypt and AES_Decrypt use
 * the fixed local key and IV. The PHP pair uses a caller-supplied key whose first 16 bytes also
 * serve as the IV, and combines it with raw deflate. Both decrypt methods catch any exception, log
 * it and return "". GetMD5HashFromString gives a lower-case hex digest.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// AES for the local settings store. The key and IV are fixed, so the same text always encrypts
/// to the same string: LocalData finds its entries by the encrypted key.
/// </summary>
public static class ResourcesEncryption
{
    /// <summary>
    /// These are the UTF-8 bytes of fixed strings. AES accepts only 16, 24 or 32 key bytes and a
    /// 16-byte IV. Any change to them makes entries stored earlier decrypt to "".
    /// </summary>
    private static readonly byte[] localKey = Encoding.UTF8.GetBytes("ZenretecLocalDataAesKey-32Bytes!");
    private static readonly byte[] localIV = Encoding.UTF8.GetBytes("ZenretecLocalIV!");

    internal static Aes CreateAes(byte[] key, byte[] iv)
    {
        // The key's length picks the AES size, for example 32 bytes gives AES-256.
        Aes aes = Aes.Create();
        aes.Key = key;
        aes.IV = iv;
        aes.Mode = CipherMode.CBC;
        aes.Padding = PaddingMode.PKCS7;
        return aes;
    }

    public static string AES_Encrypt(string text)
    {
        using (Aes aes = CreateAes(localKey, localIV))
        using (ICryptoTransform encryptor = aes.CreateEncryptor())
        {
            // Null is treated as empty. An empty text still encrypts to one 16-byte padding block,
            // which is 24 base64 characters.
            byte[] data = Encoding.UTF8.GetBytes(text ?? "");
            return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
        }
    }

    /// <summary>Returns "" for a text that was not made by AES_Encrypt.</summary>
    public static string AES_Decrypt(string text)
    {
        try
        {
            using (Aes aes = CreateAes(localKey, localIV))
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
            {
                // Null text, bad base64 and wrong padding all throw here and land in the catch.
                byte[] data = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning("[ResourcesEncryption.AES_Decrypt] " + e.Message);
            return "";
        }
    }

    /// <summary>
    /// The web API's encoding of a message: deflate, then AES with the request's key (PhpManager.GetKey),
    /// then base64.
    /// </summary>
    public static string AES_PHPEncryptAndCompress(string text, string key)
    {
        MemoryStream packed = new MemoryStream();
        // The deflate stream must be disposed before packed.ToArray, because disposing flushes the
        // final compressed block.
        using (DeflateStream deflate = new DeflateStream(packed, CompressionMode.Compress))
        {
            byte[] data = Encoding.UTF8.GetBytes(text ?? "");
            deflate.Write(data, 0, data.Length);
        }
        // The whole key is the AES key and its first 16 bytes are the IV. It must be 16, 24 or 32
        // UTF-8 bytes. A shorter key throws here, uncaught, while the decrypt method catches the
        // same error.
        byte[] keyBytes = Encoding.UTF8.GetBytes(key);
        using (Aes aes = CreateAes(keyBytes, SubArray(keyBytes, 16)))
        using (ICryptoTransform encryptor = aes.CreateEncryptor())
        {
            byte[] data = packed.ToArray();
            return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
        }
    }

    /// <summary>Reverses AES_PHPEncryptAndCompress; "" for a text it can't read.</summary>
    public static string AES_PHPDecryptAndDecompress(string text, string key)
    {
        try
        {
            byte[] keyBytes = Encoding.UTF8.GetBytes(key);
            byte[] packed;
            using (Aes aes = CreateAes(keyBytes, SubArray(keyBytes, 16)))
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
            {
                byte[] data = Convert.FromBase64String(text);
                packed = decryptor.TransformFinalBlock(data, 0, data.Length);
            }
            // Reads raw deflate data with no zlib header, matching what the encrypt method writes.
            using (DeflateStream deflate = new DeflateStream(new MemoryStream(packed), CompressionMode.Decompress))
            using (StreamReader reader = new StreamReader(deflate, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning("[ResourcesEncryption.AES_PHPDecryptAndDecompress] " + e.Message);
            return "";
        }
    }

    public static string GetMD5HashFromString(string text)
    {
        using (MD5 md5 = MD5.Create())
        {
            // A null text throws here, uncaught. Each of the 16 hash bytes becomes two hex digits,
            // giving 32 characters.
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
            StringBuilder sb = new StringBuilder();
            foreach (byte b in hash)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }

    private static byte[] SubArray(byte[] data, int length)
    {
        byte[] result = new byte[length];
        // Copies the first length bytes and throws if data is shorter than length.
        Array.Copy(data, result, length);
        return result;
    }
}
