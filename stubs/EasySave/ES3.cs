// Stand-in of Easy Save 3 (ES3, ES3Settings): keys kept in a file as a JSON object (values via System.Text.Json), optionally AES-encrypted with a password.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

public static class ES3
{
    public enum EncryptionType { None, AES }

    private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions
    {
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
    };

    public static void Save<T>(string key, T value, string filePath)
    {
        Save(key, value, filePath, new ES3Settings());
    }

    // Adds or replaces the key in the file, keeping its other keys. The path is used as given.
    public static void Save<T>(string key, T value, string filePath, ES3Settings settings)
    {
        if (key == null) throw new ArgumentNullException(nameof(key));
        if (settings == null) settings = new ES3Settings();
        JsonObject root = File.Exists(filePath) ? ReadFile(filePath, settings) : new JsonObject();
        // Each key holds the bare JSON of its value, while Easy Save wraps every key's value in an
        // object with "__type" and "value" entries, so files written by the two cannot be read by
        // each other.
        root[key] = JsonSerializer.SerializeToNode(value, JsonOptions);
        string dir = Path.GetDirectoryName(Path.GetFullPath(filePath));
        if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
        byte[] bytes = Encoding.UTF8.GetBytes(root.ToJsonString(JsonOptions));
        if (settings.encryptionType == EncryptionType.AES) bytes = Encrypt(bytes, settings.encryptionPassword);
        File.WriteAllBytes(filePath, bytes);
    }

    // Throws FileNotFoundException for a missing file, KeyNotFoundException for a missing key, and
    // a JSON or cryptographic error when the file was written with other settings.
    public static T Load<T>(string key, string filePath, ES3Settings settings)
    {
        if (settings == null) settings = new ES3Settings();
        if (!File.Exists(filePath)) throw new FileNotFoundException("File \"" + filePath + "\" could not be found.", filePath);
        JsonObject root = ReadFile(filePath, settings);
        JsonNode node;
        if (!root.TryGetPropertyValue(key, out node)) throw new KeyNotFoundException("Key \"" + key + "\" was not found in file \"" + filePath + "\".");
        return node == null ? default(T) : node.Deserialize<T>(JsonOptions);
    }

    private static JsonObject ReadFile(string filePath, ES3Settings settings)
    {
        byte[] bytes = File.ReadAllBytes(filePath);
        if (settings.encryptionType == EncryptionType.AES) bytes = Decrypt(bytes, settings.encryptionPassword);
        JsonNode root = JsonNode.Parse(Encoding.UTF8.GetString(bytes));
        if (root is JsonObject obj) return obj;
        throw new FormatException("File \"" + filePath + "\" is not an Easy Save file.");
    }

    // AES file layout: 16-byte salt, 16-byte IV, then AES-256-CBC (PKCS7) of the UTF-8 JSON text.
    // The key is PBKDF2-SHA256(password, salt, 10000 rounds).
    private const int SaltSize = 16, IvSize = 16, KeySize = 32, Rounds = 10000;

    private static byte[] DeriveKey(string password, byte[] salt)
    {
        return Rfc2898DeriveBytes.Pbkdf2(password ?? "", salt, Rounds, HashAlgorithmName.SHA256, KeySize);
    }

    private static byte[] Encrypt(byte[] plain, string password)
    {
        byte[] salt = RandomNumberGenerator.GetBytes(SaltSize);
        byte[] iv = RandomNumberGenerator.GetBytes(IvSize);
        using (Aes aes = Aes.Create())
        {
            aes.Key = DeriveKey(password, salt);
            byte[] cipher = aes.EncryptCbc(plain, iv, PaddingMode.PKCS7);
            byte[] result = new byte[SaltSize + IvSize + cipher.Length];
            Buffer.BlockCopy(salt, 0, result, 0, SaltSize);
            Buffer.BlockCopy(iv, 0, result, SaltSize, IvSize);
            Buffer.BlockCopy(cipher, 0, result, SaltSize + IvSize, cipher.Length);
            return result;
        }
    }

    private static byte[] Decrypt(byte[] data, string password)
    {
        int cipherLen = data.Length - SaltSize - IvSize;
        if (cipherLen <= 0 || cipherLen % 16 != 0) throw new CryptographicException("The file is not AES-encrypted with these settings.");
        byte[] salt = new byte[SaltSize];
        byte[] iv = new byte[IvSize];
        Buffer.BlockCopy(data, 0, salt, 0, SaltSize);
        Buffer.BlockCopy(data, SaltSize, iv, 0, IvSize);
        using (Aes aes = Aes.Create())
        {
            aes.Key = DeriveKey(password, salt);
            return aes.DecryptCbc(new ReadOnlySpan<byte>(data, SaltSize + IvSize, cipherLen), iv, PaddingMode.PKCS7);
        }
    }
}

public class ES3Settings
{
    public ES3.EncryptionType encryptionType = ES3.EncryptionType.None;
    public string encryptionPassword = "password";

    /// <summary>
    /// Only an ES3.EncryptionType among the enums has an effect here; Easy Save's own ES3Settings
    /// also applies other enums passed this way, such as ES3.Location, ES3.Directory and
    /// ES3.Format.
    /// </summary>
    public ES3Settings(params Enum[] enums)
    {
        foreach (Enum e in enums)
        {
            if (e is ES3.EncryptionType t) encryptionType = t;
        }
    }

    public ES3Settings(ES3.EncryptionType encryptionType, string encryptionPassword)
    {
        this.encryptionType = encryptionType;
        this.encryptionPassword = encryptionPassword;
    }
}
