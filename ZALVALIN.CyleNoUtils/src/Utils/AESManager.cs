using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ZALVALIN.CyleNoUtils.Utils
{
    /// <summary>
    /// Static helpers for AES (Rijndael) encryption and decryption of strings and byte arrays with
    /// a caller-supplied key and IV.
    /// </summary>
    public class AESManager
    {
        /// <summary>
        /// Encrypts the string as UTF-8 text using CBC mode with PKCS7 padding, as the decrypt
        /// methods below read it; throws on a null or empty string, key or IV.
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

            RijndaelManaged rijAlg = null;
            MemoryStream msEncrypt = null;
            CryptoStream csEncrypt = null;
            StreamWriter swEncrypt = null;

            try
            {
                rijAlg = new RijndaelManaged();
                rijAlg.Key = Key;
                rijAlg.IV = IV;
                rijAlg.Mode = CipherMode.CBC;
                rijAlg.Padding = PaddingMode.PKCS7;

                // Create an encryptor to perform the stream transform.
                ICryptoTransform encryptor = rijAlg.CreateEncryptor(rijAlg.Key, rijAlg.IV);

                msEncrypt = new MemoryStream();
                csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);
                swEncrypt = new StreamWriter(csEncrypt);

                swEncrypt.Write(plainText);
            }
            finally
            {
                // The writer must be closed first so the CryptoStream flushes its final padded
                // block into the memory stream.
                if (swEncrypt != null)
                    swEncrypt.Close();
                if (csEncrypt != null)
                    csEncrypt.Close();
                if (msEncrypt != null)
                    msEncrypt.Close();
                if (rijAlg != null)
                    rijAlg.Clear();
            }

            // Return the encrypted bytes from the memory stream.
            return msEncrypt.ToArray();
        }

        /// <summary>
        /// Decrypts CBC/PKCS7 ciphertext into a string; a wrong key, IV or mode surfaces as a
        /// CryptographicException from the read.
        /// </summary>
        public static string DecryptStringFromBytes_AES(byte[] cipherText, byte[] Key, byte[] IV)
        {
            // Check arguments.
            if (cipherText == null || cipherText.Length <= 0)
                throw new ArgumentNullException("cipherText");
            if (Key == null || Key.Length <= 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length <= 0)
                throw new ArgumentNullException("Key");

            // Declare the RijndaelManaged object
            // used to decrypt the data.
            RijndaelManaged rijAlg = null;

            // Create the streams used for decryption.
            MemoryStream msDecrypt = null;
            CryptoStream csDecrypt = null;
            StreamReader srDecrypt = null;

            // Declare the string used to hold
            // the decrypted text.
            string plaintext = null;

            try
            {
                rijAlg = new RijndaelManaged();

                // Set the mode, padding and block size.
                rijAlg.Key = Key;
                rijAlg.IV = IV;
                rijAlg.Mode = CipherMode.CBC;
                rijAlg.Padding = PaddingMode.PKCS7;

                // Create a decrytor to perform the stream transform.
                ICryptoTransform decryptor = rijAlg.CreateDecryptor(rijAlg.Key, rijAlg.IV);

                msDecrypt = new MemoryStream(cipherText);
                csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read);
                srDecrypt = new StreamReader(csDecrypt);

                // Read the decrypted bytes from the decrypting stream
                // and place them in a string.
                plaintext = srDecrypt.ReadToEnd();
            }
            finally
            {
                // Close the streams.
                if (srDecrypt != null)
                    srDecrypt.Close();
                if (csDecrypt != null)
                    csDecrypt.Close();
                if (msDecrypt != null)
                    msDecrypt.Close();

                // Clear the RijndaelManaged object.
                if (rijAlg != null)
                    rijAlg.Clear();
            }

            return plaintext;
        }

        /// <summary>
        /// Decrypts CBC/PKCS7 ciphertext into bytes, without the padding.
        /// </summary>
        public static byte[] DecryptByteFromBytes_AES(byte[] cipherText, byte[] Key, byte[] IV)
        {
            // Check arguments.
            if (cipherText == null || cipherText.Length <= 0)
                throw new ArgumentNullException("cipherText");
            if (Key == null || Key.Length <= 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length <= 0)
                throw new ArgumentNullException("Key");

            // Declare the RijndaelManaged object
            // used to decrypt the data.
            RijndaelManaged rijAlg = null;

            // Create the streams used for decryption.
            MemoryStream msDecrypt = null;
            CryptoStream csDecrypt = null;

            // Declare the buffer used to hold
            // the decrypted bytes.
            byte[] plaintext = null;
            int length = 0;

            try
            {
                rijAlg = new RijndaelManaged();

                // Set the mode, padding and block size.
                rijAlg.Key = Key;
                rijAlg.IV = IV;
                rijAlg.Mode = CipherMode.CBC;
                rijAlg.Padding = PaddingMode.PKCS7;

                // Create a decrytor to perform the stream transform.
                ICryptoTransform decryptor = rijAlg.CreateDecryptor(rijAlg.Key, rijAlg.IV);

                msDecrypt = new MemoryStream(cipherText);
                csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read);
                // The buffer is sized to the ciphertext, which is always at least as long as the
                // unpadded plaintext, so one read takes all of it.
                plaintext = new byte[cipherText.Length];
                // Read the decrypted bytes from the decrypting stream; the count excludes the
                // padding the decryptor removed.
                length = csDecrypt.Read(plaintext, 0, plaintext.Length);
            }
            finally
            {
                // Close the streams.
                if (csDecrypt != null)
                    csDecrypt.Close();
                if (msDecrypt != null)
                    msDecrypt.Close();

                // Clear the RijndaelManaged object.
                if (rijAlg != null)
                    rijAlg.Clear();
            }

            // Keeps exactly the bytes read, so plaintext that really ends in 0x00 keeps them; for
            // example, a 16-byte buffer holding 5 data bytes yields a 5-byte result.
            byte[] temp = new byte[length];

            Array.Copy(plaintext, temp, length);
            return temp;
        }

        /// <summary>
        /// Instance overload that lets the caller choose the cipher mode and padding; it otherwise
        /// follows the same read steps as the static version.
        /// </summary>
        public byte[] DecryptByteFromBytes_AES(byte[] cipherText, byte[] Key, byte[] IV, CipherMode cm, PaddingMode pm)
        {
            // Check arguments.
            if (cipherText == null || cipherText.Length <= 0)
                throw new ArgumentNullException("cipherText");
            if (Key == null || Key.Length <= 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length <= 0)
                throw new ArgumentNullException("Key");

            // Declare the RijndaelManaged object
            // used to decrypt the data.
            RijndaelManaged rijAlg = null;

            // Create the streams used for decryption.
            MemoryStream msDecrypt = null;
            CryptoStream csDecrypt = null;

            // Declare the buffer used to hold
            // the decrypted bytes.
            byte[] plaintext = null;
            int length = 0;

            try
            {
                rijAlg = new RijndaelManaged();

                // Set the mode, padding and block size.
                rijAlg.Key = Key;
                rijAlg.IV = IV;
                rijAlg.Mode = cm;
                rijAlg.Padding = pm;

                // Create a decrytor to perform the stream transform.
                ICryptoTransform decryptor = rijAlg.CreateDecryptor(rijAlg.Key, rijAlg.IV);

                msDecrypt = new MemoryStream(cipherText);
                csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read);
                plaintext = new byte[cipherText.Length];
                // Read the decrypted bytes from the decrypting stream.
                length = csDecrypt.Read(plaintext, 0, plaintext.Length);
            }
            finally
            {
                // Close the streams.
                if (csDecrypt != null)
                    csDecrypt.Close();
                if (msDecrypt != null)
                    msDecrypt.Close();

                // Clear the RijndaelManaged object.
                if (rijAlg != null)
                    rijAlg.Clear();
            }

            // Only PaddingMode.Zeros leaves its padding in what is read, so only then are trailing
            // zero bytes trimmed.
            int i = length - 1;
            while (pm == PaddingMode.Zeros && i >= 0 && plaintext[i] == 0)
            {
                --i;
            }

            byte[] temp = new byte[i + 1];

            Array.Copy(plaintext, temp, i + 1);
            return temp;
        }

        /// <summary>
        /// The key and IV strings are turned into bytes as UTF-8, so their byte lengths must be
        /// valid AES key and block sizes, e.g. 16 ASCII characters for a 128-bit key.
        /// </summary>
        public byte[] DecryptByteFromBytes_AES(byte[] bytes, string aoKey, string aoIV, CipherMode cipherMode, PaddingMode paddingMode)
        {
            return DecryptByteFromBytes_AES(bytes, Encoding.UTF8.GetBytes(aoKey), Encoding.UTF8.GetBytes(aoIV), cipherMode, paddingMode);
        }

        /// <summary>
        /// UTF-8 key and IV strings; a non-ASCII character takes more than one byte and changes the
        /// length the algorithm sees.
        /// </summary>
        public static string DecryptStringFromBytes_AES(byte[] bytes, string aoKey, string aoIV)
        {
            return DecryptStringFromBytes_AES(bytes, Encoding.UTF8.GetBytes(aoKey), Encoding.UTF8.GetBytes(aoIV));
        }

        public static byte[] DecryptByteFromBytes_AES(byte[] bytes, string aoKey, string aoIV)
        {
            return DecryptByteFromBytes_AES(bytes, Encoding.UTF8.GetBytes(aoKey), Encoding.UTF8.GetBytes(aoIV));
        }
    }
}
