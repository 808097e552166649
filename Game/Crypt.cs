/*
 * Encrypts UTF-8 strings to bytes and back with AES in ECB mode, using the ASCII bytes of a string
 * secret as the key. GenerateKey builds a 16-character key, either random digits or a padded
 * caller string, so the ASCII key is 16 bytes, the AES-128 size. Encrypt zero-fills the plaintext
 * to a 16-byte multiple before the cipher adds its own PKCS7 padding. Decrypt removes PKCS7 inside
 * the cipher and then strips the trailing zero bytes with Unpad, so both calls must use the same
 * secret.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Manages the encryption and decryption of data with specified keys
/// </summary>
public static class Crypt
{
    const int BLOCK_SIZE = 16;

    /// <summary>
    /// One shared cryptographic generator serves every GenerateKey call.
    /// </summary>
    static readonly RandomNumberGenerator mRandom = RandomNumberGenerator.Create();

    /// <summary>
    /// Generates a random key of a specific size that can be padded and compressed
    /// </summary>
    /// <returns>The key.</returns>
    public static string GenerateKey()
    {
        char[] key = new char[BLOCK_SIZE];
        byte[] randomBytes = new byte[4];
        for (int i = 0; i < BLOCK_SIZE; i++)
        {
            mRandom.GetBytes(randomBytes);
            // Each 4-byte random value is reduced modulo 10 and offset to the character '0',
            // giving a digit. For example, a value of 1234567 gives 7, so the character '7'.
            key[i] = (char)(48 + BitConverter.ToUInt32(randomBytes, 0) % 10);
        }
        return new string(key);
    }

    public static string GenerateKey(string proposedKey, char padChar)
    {
        var key = new StringBuilder(BLOCK_SIZE);
        key.Append(proposedKey);
        // A proposedKey of 16 or more characters is returned unchanged. "abc" with pad '0' becomes
        // "abc" followed by thirteen '0' characters.
        for (int i = proposedKey.Length; i < BLOCK_SIZE; i++)
        {
            key.Append(padChar);
        }
        return key.ToString();
    }

    /// <summary>
    /// Encrypt using Aes
    /// </summary>
    /// <param name="data">input data string</param>
    /// <param name="secret">key</param>
    /// <returns>encrypted data</returns>
    public static byte[] Encrypt(string data, string secret)
    {
        byte[] key = Encoding.ASCII.GetBytes(secret);

        byte[] toEncryptArray = Encoding.UTF8.GetBytes(data);

        // For example, 20 UTF-8 bytes grow to 32 with the last 12 zero, while exactly 32 bytes
        // stay as they are.
        Pad(ref toEncryptArray);

        using (var aes = Aes.Create())
        {
            aes.Key = key;
            aes.Padding = PaddingMode.PKCS7;
            aes.Mode = CipherMode.ECB;

            var encryptor = aes.CreateEncryptor();

            using (var memoryStream = new MemoryStream())
            {
                using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                {
                    cryptoStream.Write(toEncryptArray, 0, toEncryptArray.Length);
                }
                return memoryStream.ToArray();
            }
        }
    }

    public static string Decrypt(byte[] data, string secret)
    {
        // The buffer has the ciphertext's length, which is never shorter than the plaintext. The
        // decrypted bytes fill its start and the remainder stays zero.
        var bytes = new byte[data.Length];
        using (var memStream = new System.IO.MemoryStream(bytes))
        {
            using (Aes aesCrypto = Aes.Create())
            {
                aesCrypto.Mode = CipherMode.ECB;
                aesCrypto.Padding = PaddingMode.PKCS7;
                aesCrypto.Key = Encoding.ASCII.GetBytes(secret);
                using (CryptoStream cryptStream = new CryptoStream(memStream, aesCrypto.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    cryptStream.Write(data, 0, data.Length);
                }
            }
        }
        // Drops the zeros left by both the oversized buffer and by Pad.
        Unpad(ref bytes);
        return Encoding.UTF8.GetString(bytes);
    }

    static void Pad(ref byte[] data)
    {
        if (data.Length % BLOCK_SIZE != 0)
        {
            Array.Resize(ref data, data.Length + BLOCK_SIZE - data.Length % BLOCK_SIZE);
        }
    }

    static void Unpad(ref byte[] data)
    {
        // just check the last character, if it's a NULL then may have padded originally
        if (data.Length > 0 && data[data.Length - 1] == 0)
        {
            // iterate backwards till we find a non-null character, then reduce the length of the byte array appropriately
            int i = 1;
            // i counts the run of trailing zeros. If every byte is zero, i reaches data.Length and
            // the array becomes empty.
            while (i < data.Length && data[data.Length - i - 1] == 0)
            {
                i++;
            }
            Array.Resize(ref data, data.Length - i);
        }
    }
}
