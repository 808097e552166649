/*
 * Stores floats in a reversible linear encoding: Encrypt maps x to -2x + 397, and Decrypt inverts
 * it. So Encrypt(1) is 395, Decrypt(395) is 1, and Zero is 397.
 */
using UnityEngine;

/// <summary>
/// Defines a Obfuscate Float
/// </summary>
public class SecureFloat
{
    /// <summary>
    /// Gets a float equal to 0, encrypted
    /// </summary>
    public static float Zero { get { return Encrypt(0); } }

    /// <summary>
    /// Encrypts the given original float and obfuscates it.
    /// </summary>
    /// <param name="original">Original float to encrypt.</param>
    /// <returns>The encrypted float.</returns>
    public static float Encrypt (float original)
    {
	    return -2.0f*original+397.0f;
    }

    /// <summary>
    /// Decrypt a given encrypted value.
    /// </summary>
    /// <param name="encryptedValue">Encrypted value.</param>
    /// <returns>The original float.</returns>
    public static float Decrypt (float encryptedValue)
    {
	    // Float rounding can make very large values come back slightly off.
	    return (encryptedValue-397.0f)/-2.0f;
    }
}
