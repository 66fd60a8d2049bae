/*
 * Output is Base64 of salt (16 bytes), nonce (12), tag (16), then the ciphertext, and Decrypt
 * splits it in that order. A fresh salt and nonce per call make the same text and password encrypt
 * differently every time.
 */
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Password-based encryption to Base64 text: a key derived from the password and a random salt
/// (PBKDF2), then AES-GCM, so a wrong password throws instead of giving garbage.
/// </summary>
public static class AES
{
    private const int SaltSize = 16;
    private const int NonceSize = 12;
    private const int TagSize = 16;
    private const int Iterations = 10000;

    public static string Encrypt(string plain, string password)
    {
        // A new salt per message gives a different key for each message, even with the same
        // password.
        byte[] salt = RandomNumberGenerator.GetBytes(SaltSize);
        byte[] nonce = RandomNumberGenerator.GetBytes(NonceSize);
        byte[] data = Encoding.UTF8.GetBytes(plain);
        // GCM adds no padding, so the ciphertext is exactly as long as the UTF-8 plaintext.
        byte[] cipher = new byte[data.Length];
        byte[] tag = new byte[TagSize];
        using (AesGcm aes = new AesGcm(DeriveKey(password, salt), TagSize)) {
            aes.Encrypt(nonce, data, cipher, tag);
        }
        // Example: a 2-byte plaintext gives 16+12+16+2 = 46 bytes, which is 64 Base64 characters.
        byte[] result = new byte[SaltSize + NonceSize + TagSize + cipher.Length];
        Buffer.BlockCopy(salt, 0, result, 0, SaltSize);
        Buffer.BlockCopy(nonce, 0, result, SaltSize, NonceSize);
        Buffer.BlockCopy(tag, 0, result, SaltSize + NonceSize, TagSize);
        Buffer.BlockCopy(cipher, 0, result, SaltSize + NonceSize + TagSize, cipher.Length);
        return Convert.ToBase64String(result);
    }

    public static string Decrypt(string cipherText, string password)
    {
        // Throws FormatException if the text is not valid Base64.
        byte[] all = Convert.FromBase64String(cipherText);
        // The 44-byte header alone is the output for an empty plaintext, so anything shorter
        // cannot be valid.
        if (all.Length < SaltSize + NonceSize + TagSize) {
            throw new CryptographicException("Cipher text is too short");
        }
        byte[] salt = new byte[SaltSize];
        byte[] nonce = new byte[NonceSize];
        byte[] tag = new byte[TagSize];
        byte[] cipher = new byte[all.Length - SaltSize - NonceSize - TagSize];
        Buffer.BlockCopy(all, 0, salt, 0, SaltSize);
        Buffer.BlockCopy(all, SaltSize, nonce, 0, NonceSize);
        Buffer.BlockCopy(all, SaltSize + NonceSize, tag, 0, TagSize);
        Buffer.BlockCopy(all, SaltSize + NonceSize + TagSize, cipher, 0, cipher.Length);
        byte[] plain = new byte[cipher.Length];
        using (AesGcm aes = new AesGcm(DeriveKey(password, salt), TagSize)) {
            // Throws a CryptographicException when the tag does not match, whether from a wrong
            // password or altered bytes.
            aes.Decrypt(nonce, cipher, tag, plain);
        }
        return Encoding.UTF8.GetString(plain);
    }

    private static byte[] DeriveKey(string password, byte[] salt)
    {
        // The result is a 32-byte key, which selects AES-256. Changing the iteration count or the
        // hash makes existing ciphertexts undecryptable.
        return Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(password), salt, Iterations, HashAlgorithmName.SHA256, 32);
    }
}
