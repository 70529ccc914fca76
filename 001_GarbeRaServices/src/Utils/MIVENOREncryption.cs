using System.Security.Cryptography;
using System.Text;

namespace GarbeRa.Services.Utils;

/// <summary>
/// Encryption of the values the program keeps at rest (tokens, licence flags, drive tokens) and
/// a stable hash used as the id of tabs and tree nodes.
/// EncryptToString/DecryptString use AES-256 with a key derived from this machine and user, so a
/// settings file copied elsewhere does not open. EncryptDataWithToken/DecryptDataWithToken use a
/// key derived from the access token, so a value is readable only with the token it was stored
/// with. DPApiEncryptString/DPApiDecryptString use the Windows data protection API (emulated by
/// Mono) for the current user.
/// Every cipher text is Base64 of a random 16-byte IV followed by the AES-CBC (PKCS7) output.
/// </summary>
public static class MIVENOREncryption
{
    private const int KeySize = 32;
    private const int IvSize = 16;
    private const int Iterations = 10000;
    private static readonly byte[] MachineSalt = Encoding.UTF8.GetBytes("GarbeRa.Services.MIVENOREncryption.Machine");
    private static readonly byte[] TokenSalt = Encoding.UTF8.GetBytes("GarbeRa.Services.MIVENOREncryption.Token");
    private static readonly byte[] DpapiEntropy = Encoding.UTF8.GetBytes("GarbeRa.Services.MIVENOREncryption.DPApi");
    private static byte[] _machineKey;

    /// <summary>
    /// The key of this machine and user, derived once per process.
    /// </summary>
    private static byte[] MachineKey
    {
        get
        {
            if (_machineKey == null)
            {
                _machineKey = DeriveKey(Environment.MachineName + "\\" + Environment.UserName, MachineSalt);
            }
            return _machineKey;
        }
    }

    /// <summary>
    /// Encrypts a value for storage on this machine; an empty value is encrypted too, and null is
    /// taken as empty.
    /// </summary>
    public static string EncryptToString(string plainText)
    {
        return Encrypt(plainText ?? string.Empty, MachineKey);
    }

    /// <summary>
    /// Decrypts a value stored by EncryptToString. Null or empty gives an empty string; text that
    /// is not Base64 throws FormatException.
    /// </summary>
    public static string DecryptString(string cipherText)
    {
        if (string.IsNullOrEmpty(cipherText))
        {
            return string.Empty;
        }
        return Decrypt(cipherText, MachineKey);
    }

    /// <summary>
    /// Encrypts a value with a key derived from the token. Without data or without a token there
    /// is nothing it can be bound to, and an empty string is returned.
    /// </summary>
    public static string EncryptDataWithToken(string data, string token)
    {
        if (string.IsNullOrEmpty(data) || string.IsNullOrEmpty(token))
        {
            return string.Empty;
        }
        return Encrypt(data, DeriveKey(token, TokenSalt));
    }

    /// <summary>
    /// Decrypts a value stored by EncryptDataWithToken. A value that this token cannot open (no
    /// value, no token, another token, damaged text) reads as an empty string, so a check such as
    /// "== True" fails.
    /// </summary>
    public static string DecryptDataWithToken(string data, string token)
    {
        if (string.IsNullOrEmpty(data) || string.IsNullOrEmpty(token))
        {
            return string.Empty;
        }
        try
        {
            return Decrypt(data, DeriveKey(token, TokenSalt));
        }
        catch (FormatException)
        {
            return string.Empty;
        }
        catch (CryptographicException)
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Protects a value with the data protection API for the current user. Null or empty gives an
    /// empty string.
    /// </summary>
    public static string DPApiEncryptString(string plainText)
    {
        if (string.IsNullOrEmpty(plainText))
        {
            return string.Empty;
        }
        byte[] protectedBytes = ProtectedData.Protect(Encoding.UTF8.GetBytes(plainText), DpapiEntropy, DataProtectionScope.CurrentUser);
        return Convert.ToBase64String(protectedBytes);
    }

    /// <summary>
    /// Opens a value stored by DPApiEncryptString. Null or empty gives an empty string.
    /// </summary>
    public static string DPApiDecryptString(string cipherText)
    {
        if (string.IsNullOrEmpty(cipherText))
        {
            return string.Empty;
        }
        byte[] plainBytes = ProtectedData.Unprotect(Convert.FromBase64String(cipherText), DpapiEntropy, DataProtectionScope.CurrentUser);
        return Encoding.UTF8.GetString(plainBytes);
    }

    /// <summary>
    /// A hash of the text that stays the same across runs and processes (unlike
    /// string.GetHashCode): the first four bytes of its SHA-256. Null hashes as empty text.
    /// </summary>
    public static int GetHashCode(string value)
    {
        using (SHA256 sha = SHA256.Create())
        {
            byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(value ?? string.Empty));
            return BitConverter.ToInt32(hash, 0);
        }
    }

    private static byte[] DeriveKey(string secret, byte[] salt)
    {
        using (var pbkdf2 = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(secret), salt, Iterations))
        {
            return pbkdf2.GetBytes(KeySize);
        }
    }

    private static string Encrypt(string plainText, byte[] key)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = key;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.GenerateIV();
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            {
                byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);
                byte[] cipherBytes = encryptor.TransformFinalBlock(plainBytes, 0, plainBytes.Length);
                byte[] result = new byte[IvSize + cipherBytes.Length];
                Buffer.BlockCopy(aes.IV, 0, result, 0, IvSize);
                Buffer.BlockCopy(cipherBytes, 0, result, IvSize, cipherBytes.Length);
                return Convert.ToBase64String(result);
            }
        }
    }

    private static string Decrypt(string cipherText, byte[] key)
    {
        byte[] data = Convert.FromBase64String(cipherText);
        if (data.Length <= IvSize)
        {
            throw new CryptographicException("The encrypted value is too short.");
        }
        using (Aes aes = Aes.Create())
        {
            aes.Key = key;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            byte[] iv = new byte[IvSize];
            Buffer.BlockCopy(data, 0, iv, 0, IvSize);
            aes.IV = iv;
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
            {
                byte[] plainBytes = decryptor.TransformFinalBlock(data, IvSize, data.Length - IvSize);
                return Encoding.UTF8.GetString(plainBytes);
            }
        }
    }
}
