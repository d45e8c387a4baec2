/*
 * Encrypts text and decrypts data with AES through the Rijndael implementation, using CBC with
 * PKCS7 unless the caller passes another mode and padding. Every method builds its own
 * RijndaelManaged from the given key and IV and wraps a MemoryStream in a CryptoStream. It then
 * closes the streams and clears the algorithm in a finally block, so no cipher state is shared
 * between calls. The overloads that take key and IV as strings only turn them into UTF-8 bytes and
 * forward to the byte-array versions. Text from EncryptStringToBytes_AES round-trips through
 * DecryptStringFromBytes_AES when both get the same key and IV.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System;

namespace CyleNoUtils.Utils
{
    /// <summary>
    /// Has no fields. The static methods are called on the type, while the two overloads taking
    /// CipherMode and PaddingMode are instance methods and need an AESManager object.
    /// </summary>
    public class AESManager
    {
        /// <summary>
        /// Returns the ciphertext for the whole string. Null or empty text, key or IV throw
        /// ArgumentNullException before any crypto work, so an empty string cannot be encrypted.
        /// The key must be 16, 24 or 32 bytes and the IV 16 bytes, or the property setters below
        /// throw. The output is the UTF-8 byte count rounded up to the next multiple of 16, with a
        /// full extra block when it already is one: 5 ASCII characters give 16 bytes, and 16 give
        /// 32.
        /// </summary>
        public static byte[] EncryptStringToBytes_AES(string plainText, byte[] Key, byte[] IV)
        {
            if (plainText == null || plainText.Length <= 0)
            {
                throw new ArgumentNullException("plainText");
            }
            if (Key == null || Key.Length <= 0)
            {
                throw new ArgumentNullException("Key");
            }
            if (IV == null || IV.Length <= 0)
            {
                throw new ArgumentNullException("Key");
            }

            MemoryStream memoryStream = null;
            CryptoStream cryptoStream = null;
            StreamWriter streamWriter = null;

            RijndaelManaged rijndaelManaged = null;
            try
            {
                rijndaelManaged = new RijndaelManaged();

                rijndaelManaged.Key = Key;
                rijndaelManaged.IV = IV;
                // CBC, the mode every decrypt method here without explicit mode arguments uses.
                rijndaelManaged.Mode = CipherMode.CBC;
                rijndaelManaged.Padding = PaddingMode.PKCS7;

                ICryptoTransform encryptor = rijndaelManaged.CreateEncryptor(rijndaelManaged.Key, rijndaelManaged.IV);

                memoryStream = new MemoryStream();

                cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);

                // StreamWriter defaults to UTF-8 without a byte-order mark and buffers its
                // characters, so the text is only sure to reach the crypto stream once the writer
                // is closed.
                streamWriter = new StreamWriter(cryptoStream);
                streamWriter.Write(plainText);

            }
            finally
            {

                // The writer closes before the crypto stream so that its buffered text is flushed
                // into the CryptoStream, and closing the CryptoStream then encrypts and writes the
                // final padded block. Closing the crypto stream first would finalize it before the
                // buffered text arrives.
                if (streamWriter != null)
                    streamWriter.Close();
                if (cryptoStream != null)
                    cryptoStream.Close();
                if (memoryStream != null)
                    memoryStream.Close();

                // Clear releases the key and IV held by the algorithm object.
                if (rijndaelManaged != null)
                    rijndaelManaged.Clear();
            }

            // The array is read after the finally block because the last block exists only once
            // the streams are closed, and MemoryStream.ToArray still returns the contents after
            // Close.
            return memoryStream.ToArray();
        }

        /// <summary>
        /// Returns the whole decrypted text as a string. The StreamReader decodes UTF-8 unless the
        /// data starts with another byte-order mark, which matches what EncryptStringToBytes_AES
        /// writes. A wrong key, a wrong IV or damaged data usually surfaces as a
        /// CryptographicException for bad padding when the last block is read.
        /// </summary>
        public static string DecryptStringFromBytes_AES(byte[] cipherText, byte[] Key, byte[] IV)
        {
            if (cipherText == null || cipherText.Length <= 0)
            {
                throw new ArgumentNullException("cipherText");
            }
            if (Key == null || Key.Length <= 0)
            {
                throw new ArgumentNullException("Key");
            }
            if (IV == null || IV.Length <= 0)
            {
                throw new ArgumentNullException("Key");
            }

            MemoryStream memoryStream = null;
            CryptoStream cryptoStream = null;
            StreamReader streamReader = null;

            RijndaelManaged rijndaelManaged = null;
            string plaintext = null;
            try
            {
                rijndaelManaged = new RijndaelManaged();

                rijndaelManaged.Key = Key;
                rijndaelManaged.IV = IV;
                rijndaelManaged.Mode = CipherMode.CBC;
                rijndaelManaged.Padding = PaddingMode.PKCS7;

                ICryptoTransform decryptor = rijndaelManaged.CreateDecryptor(rijndaelManaged.Key, rijndaelManaged.IV);

                // The MemoryStream reads straight from the caller's array, and decryption leaves
                // that array unchanged.
                memoryStream = new MemoryStream(cipherText);

                cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);

                streamReader = new StreamReader(cryptoStream);

                // ReadToEnd drains the crypto stream, which strips the PKCS7 padding from the
                // final block.
                plaintext = streamReader.ReadToEnd();

            }
            finally
            {
                if (streamReader != null)
                    streamReader.Close();
                if (cryptoStream != null)
                    cryptoStream.Close();
                if (memoryStream != null)
                    memoryStream.Close();

                if (rijndaelManaged != null)
                    rijndaelManaged.Clear();
            }

            return plaintext;
        }

        /// <summary>
        /// Decrypts CBC and PKCS7 ciphertext into raw bytes. The decryptor removes the PKCS7
        /// padding, so plaintext that ends in 0x00 keeps those bytes.
        /// </summary>
        public static byte[] DecryptByteFromBytes_AES(byte[] cipherText, byte[] Key, byte[] IV)
        {
            if (cipherText == null || cipherText.Length <= 0)
            {
                throw new ArgumentNullException("cipherText");
            }
            if (Key == null || Key.Length <= 0)
            {
                throw new ArgumentNullException("Key");
            }
            if (IV == null || IV.Length <= 0)
            {
                throw new ArgumentNullException("Key");
            }

            MemoryStream memoryStream = null;
            CryptoStream cryptoStream = null;
            StreamReader streamReader = null;

            RijndaelManaged rijndaelManaged = null;
            byte[] plaintext;
            int decryptedBytes;
            try
            {
                rijndaelManaged = new RijndaelManaged();

                rijndaelManaged.Key = Key;
                rijndaelManaged.IV = IV;
                rijndaelManaged.Mode = CipherMode.CBC;
                rijndaelManaged.Padding = PaddingMode.PKCS7;

                ICryptoTransform decryptor = rijndaelManaged.CreateDecryptor(rijndaelManaged.Key, rijndaelManaged.IV);

                memoryStream = new MemoryStream(cipherText);

                cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);

                // The buffer is sized to the ciphertext length. PKCS7 output is never longer than
                // that, so one buffer is enough. Bytes beyond those decrypted stay zero and are not
                // copied below.
                plaintext = new byte[cipherText.Length];

                // Read fills the buffer until the stream ends, so the count is the plaintext length
                // once the padding is removed.
                decryptedBytes = cryptoStream.Read(plaintext, 0, plaintext.Length);

                Encoding.UTF8.GetString(plaintext, 0, decryptedBytes);

            }
            finally
            {
                if (streamReader != null)
                    streamReader.Close();
                if (cryptoStream != null)
                    cryptoStream.Close();
                if (memoryStream != null)
                    memoryStream.Close();

                if (rijndaelManaged != null)
                    rijndaelManaged.Clear();
            }

            // For example, a 32-byte buffer holding 20 decrypted bytes yields those 20 bytes.
            int last = decryptedBytes - 1;
            // Here last + 1 equals decryptedBytes, so nothing is trimmed, because the PKCS7
            // padding is already gone. Ciphertext of empty plaintext is a single block of pure
            // padding; it gives 0 bytes and an empty array.
            var data = new byte[last + 1];
            Array.Copy(plaintext, data, last + 1);

            return data;
        }

        /// <summary>
        /// Instance overload of the byte decryption that lets the caller choose the cipher mode and
        /// padding. Only with padding None or Zeros, which the decryptor does not remove, are
        /// trailing zero bytes trimmed.
        /// </summary>
        public byte[] DecryptByteFromBytes_AES(byte[] cipherText, byte[] Key, byte[] IV, CipherMode cm, PaddingMode pm)
        {
            if (cipherText == null || cipherText.Length <= 0)
            {
                throw new ArgumentNullException("cipherText");
            }
            if (Key == null || Key.Length <= 0)
            {
                throw new ArgumentNullException("Key");
            }
            if (IV == null || IV.Length <= 0)
            {
                throw new ArgumentNullException("Key");
            }

            MemoryStream memoryStream = null;
            CryptoStream cryptoStream = null;
            StreamReader streamReader = null;

            RijndaelManaged rijndaelManaged = null;
            byte[] plaintext;
            int decryptedBytes;
            try
            {
                rijndaelManaged = new RijndaelManaged();

                rijndaelManaged.Key = Key;
                rijndaelManaged.IV = IV;
                // Mode and padding come from the caller. The check above still demands a non-empty
                // IV, and the IV setter a 16-byte one, even for ECB, which ignores it.
                rijndaelManaged.Mode = cm;
                rijndaelManaged.Padding = pm;

                ICryptoTransform decryptor = rijndaelManaged.CreateDecryptor(rijndaelManaged.Key, rijndaelManaged.IV);

                memoryStream = new MemoryStream(cipherText);

                cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);

                plaintext = new byte[cipherText.Length];

                // With None or Zeros the decryptor keeps every decrypted byte, zero fill included,
                // and the loop below trims that fill.
                decryptedBytes = cryptoStream.Read(plaintext, 0, plaintext.Length);

                Encoding.UTF8.GetString(plaintext, 0, decryptedBytes);

            }
            finally
            {
                if (streamReader != null)
                    streamReader.Close();
                if (cryptoStream != null)
                    cryptoStream.Close();
                if (memoryStream != null)
                    memoryStream.Close();

                if (rijndaelManaged != null)
                    rijndaelManaged.Clear();
            }

            int last = decryptedBytes - 1;
            // Walks back from the last decrypted byte while it is zero, but only for None or
            // Zeros. Example: with Zeros padding, 16 bytes holding "ABC" and 13 zeros start last
            // at 15 and stop it at 2, so 3 bytes are copied. All-zero plaintext ends at -1 and
            // yields an empty array. Zeros that really belong to the data at the end are removed
            // the same way.
            while (last >= 0 && (pm == PaddingMode.None || pm == PaddingMode.Zeros) && plaintext[last] == 0)
            {
                last--;
            }
            var data = new byte[last + 1];
            Array.Copy(plaintext, data, last + 1);

            return data;
        }

        /// <summary>
        /// Key and IV strings are used as their UTF-8 bytes. A 16-character ASCII key gives AES-128
        /// and a 32-character one AES-256, while a non-ASCII character takes two or more bytes and
        /// changes the length. A null string throws from GetBytes before the checks run.
        /// </summary>
        public byte[] DecryptByteFromBytes_AES(byte[] bytes, string aoKey, string aoIV, CipherMode cipherMode, PaddingMode paddingMode)
        {
            return DecryptByteFromBytes_AES(bytes, Encoding.UTF8.GetBytes(aoKey), Encoding.UTF8.GetBytes(aoIV), cipherMode, paddingMode);
        }

        public static string DecryptStringFromBytes_AES(byte[] bytes, string aoKey, string aoIV)
        {
            // Uses the same string-to-UTF-8 conversion for the CBC and PKCS7 text decryption.
            return DecryptStringFromBytes_AES(bytes, Encoding.UTF8.GetBytes(aoKey), Encoding.UTF8.GetBytes(aoIV));
        }

        public static byte[] DecryptByteFromBytes_AES(byte[] bytes, string aoKey, string aoIV)
        {
            // Uses the same conversion for the static CBC and PKCS7 byte decryption, and the
            // resulting bytes still have to meet the key and IV lengths.
            return DecryptByteFromBytes_AES(bytes, Encoding.UTF8.GetBytes(aoKey), Encoding.UTF8.GetBytes(aoIV));
        }

    }
}
