using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// AES of the game socket's MessagePack mode: the server's packets come encrypted.
/// </summary>
public static class EncryptUtils
{
    public static readonly byte[] KEY = Encoding.UTF8.GetBytes("ZenretecSocket16");
    public static readonly byte[] IV = Encoding.UTF8.GetBytes("ZenretecSocketIV");

    /// <summary>null when the data is not a packet made with this key.</summary>
    public static byte[] Decrypt(byte[] data, byte[] key, byte[] iv)
    {
        try
        {
            using (Aes aes = ResourcesEncryption.CreateAes(key, iv))
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
            {
                return decryptor.TransformFinalBlock(data, 0, data.Length);
            }
        }
        catch (CryptographicException e)
        {
            Debug.LogWarning("[EncryptUtils.Decrypt] " + e.Message);
            return null;
        }
    }
}
