/*
 * Stores ints in a reversible encoding. Encrypt adds 397 and flips all bits, and Decrypt flips
 * them back and subtracts 397. For example, Encrypt(1) is ~398, which is -399, and Decrypt(-399)
 * gives 398 - 397 = 1.
 */
using UnityEngine;

/// <summary>
/// Defines a Obfuscate Integer
/// </summary>
public class SecureInt
{
    /// <summary>
    /// Gets a int equal to 0, encrypted
    /// </summary>
    public static int Zero { get { return Encrypt(0); }}

    /// <summary>
    /// Gets a int equal to 1, encrypted
    /// </summary>
    public static int One { get { return Encrypt(1); } }

    /// <summary>
    /// Encrypts the given original int and obfuscates it.
    /// </summary>
    /// <param name="original">Original int to encrypt.</param>
    /// <returns>The encrypted int.</returns>
    public static int Encrypt (int original)
    {
	    // Unchecked addition wraps, and the inverse wraps back the same way.
	    return ~(original + 397);
    }

    /// <summary>
    /// Decrypt a given encrypted value.
    /// </summary>
    /// <param name="encryptedValue">Encrypted value.</param>
    /// <returns>The original Int.</returns>
    public static int Decrypt(int encryptedValue)
    {
	    return ~encryptedValue - 397;
    }
}
