using System;
using System.Text;
using System.Security.Cryptography;
using System.Resources;

namespace ZALVALIN.CyleNoUtils.Utils
{
    public static class EncryptionUtil
    {
        /// <summary>
        /// encrypt a byte array using AesCryptoServiceProvider
        /// </summary>
        /// <param name="toEncrypted">toEncrypted</param>
        /// <param name="key">key UTF8</param>
        /// <param name="iv">iv UTF8</param>
        /// <returns>encrypted string</returns>
        public static string Encrypt(byte[] toEncryptedBuffer, byte[] keyBuffer, byte[] ivBuffer)
        {
            AesCryptoServiceProvider encryptorProvider = new System.Security.Cryptography.AesCryptoServiceProvider
            {
                IV = ivBuffer,
                Key = keyBuffer,
                Mode = CipherMode.CBC,
                Padding = PaddingMode.PKCS7
            };

            ICryptoTransform ICTransform = encryptorProvider.CreateEncryptor(encryptorProvider.Key, encryptorProvider.IV);
            byte[] encryptedBuffer = ICTransform.TransformFinalBlock(toEncryptedBuffer, 0, toEncryptedBuffer.Length);
            encryptorProvider.Clear();
            return Convert.ToBase64String(encryptedBuffer, 0, encryptedBuffer.Length);
        }

        /// <summary>
        /// encrypt a byte array using AesCryptoServiceProvider
        /// </summary>
        /// <param name="toEncrypted">toEncrypted</param>
        /// <param name="key">key UTF8</param>
        /// <param name="iv">iv UTF8</param>
        /// <returns>encrypted string</returns>
        public static string Encrypt(byte[] toEncryptedBuffer, string key, string iv)
        {
            byte[] keyBuffer = Encoding.UTF8.GetBytes(key);
            byte[] ivBuffer = Encoding.UTF8.GetBytes(iv);
            return Encrypt(toEncryptedBuffer, keyBuffer, ivBuffer);
        }

        /// <summary>
        /// encrypt a value using AesCryptoServiceProvider
        /// </summary>
        /// <param name="toEncrypted"></param>
        /// <param name="keyBuffer"></param>
        /// <param name="ivBuffer"></param>
        /// <returns></returns>
        public static string Encrypt(string toEncrypted, byte[] keyBuffer, byte[] ivBuffer)
        {
            byte[] toEncryptedBuffer = System.Text.UTF8Encoding.UTF8.GetBytes(toEncrypted);
            return Encrypt(toEncryptedBuffer, keyBuffer, ivBuffer);
        }

        /// <summary>
        /// encrypt a value using AesCryptoServiceProvider
        /// </summary>
        /// <param name="toEncrypted"></param>
        /// <param name="key">UTF8 encoded key</param>
        /// <param name="iv">UTF8 encoded iv</param>
        /// <returns></returns>
        public static string Encrypt(string toEncrypted, string key, string iv)
        {
            byte[] keyBuffer = Encoding.UTF8.GetBytes(key);
            byte[] ivBuffer = Encoding.UTF8.GetBytes(iv);
            byte[] toEncryptedBuffer = System.Text.UTF8Encoding.UTF8.GetBytes(toEncrypted);
            return Encrypt(toEncryptedBuffer, keyBuffer, ivBuffer);
        }

        /// <summary>
        /// encrypt a value using AesCryptoServiceProvider
        /// </summary>
        /// <param name="toEncrypted"></param>
        /// <returns></returns>
        public static string Encrypt(string toEncrypted)
        {
            byte[] keyBuffer = Encoding.UTF8.GetBytes("ENCRYPTION_KEY_PLACEHOLDER_00000");
            byte[] ivBuffer = Encoding.UTF8.GetBytes("IV_PLACEHOLDER00");
            byte[] toEncryptedBuffer = System.Text.UTF8Encoding.UTF8.GetBytes(toEncrypted);
            return Encrypt(toEncryptedBuffer, keyBuffer, ivBuffer);
        }

        /// <summary>
        /// decrypt a byte array using AesCryptoServiceProvider
        /// </summary>
        /// <param name="fromEncrypted"></param>
        /// <param name="key"></param>
        /// <param name="iv"></param>
        /// <returns></returns>
        public static string Decrypt(byte[] fromEncryptedBuffer, byte[] keyBuffer, byte[] ivBuffer)
        {
            return Encoding.UTF8.GetString(DecryptToByteArray(fromEncryptedBuffer, keyBuffer, ivBuffer));
        }

        /// <summary>
        /// decrypt a byte array using AesCryptoServiceProvider
        /// </summary>
        /// <param name="fromEncrypted"></param>
        /// <param name="key">utf8</param>
        /// <param name="iv">utf8</param>
        /// <returns></returns>
        public static string Decrypt(byte[] fromEncryptedBuffer, string key, string iv)
        {
            byte[] keyBuffer = Encoding.UTF8.GetBytes(key);
            byte[] ivBuffer = Encoding.UTF8.GetBytes(iv);
            return Decrypt(fromEncryptedBuffer, keyBuffer, ivBuffer);
        }

        /// <summary>
        /// decrypt a string using AesCryptoServiceProvider
        /// </summary>
        /// <param name="fromEncrypted"></param>
        /// <param name="key">utf8</param>
        /// <param name="iv">utf8</param>
        /// <returns></returns>
        public static string Decrypt(string fromEncrypted, byte[] keyBuffer, byte[] ivBuffer)
        {
            byte[] fromEncryptedBuffer = Convert.FromBase64String(fromEncrypted);
            return Decrypt(fromEncryptedBuffer, keyBuffer, ivBuffer);
        }

        /// <summary>
        /// decrypt a string using AesCryptoServiceProvider
        /// </summary>
        /// <param name="fromEncrypted"></param>
        /// <param name="key">utf8</param>
        /// <param name="iv">utf8</param>
        /// <returns></returns>
        public static string Decrypt(string fromEncrypted, string key, string iv)
        {
            byte[] keyBuffer = Encoding.UTF8.GetBytes(key);
            byte[] ivBuffer = Encoding.UTF8.GetBytes(iv);
            byte[] fromEncryptedBuffer = Convert.FromBase64String(fromEncrypted);
            return Decrypt(fromEncryptedBuffer, keyBuffer, ivBuffer);
        }

        /// <summary>
        /// decrypt a string using AesCryptoServiceProvider
        /// </summary>
        /// <param name="fromEncrypted"></param>
        /// <returns></returns>
        public static string Decrypt(string fromEncrypted)
        {
            byte[] keyBuffer = Encoding.UTF8.GetBytes("ENCRYPTION_KEY_PLACEHOLDER_00000");
            byte[] ivBuffer = Encoding.UTF8.GetBytes("IV_PLACEHOLDER00");
            byte[] fromEncryptedBuffer = Convert.FromBase64String(fromEncrypted);
            return Decrypt(fromEncryptedBuffer, keyBuffer, ivBuffer);
        }

        /// <summary>
        /// decrypt a byte array using AesCryptoServiceProvider
        /// </summary>
        /// <param name="fromEncrypted"></param>
        /// <param name="key">utf8</param>
        /// <param name="iv">utf8</param>
        /// <returns></returns>
        public static byte[] DecryptToByteArray(byte[] fromEncryptedBuffer, byte[] keyBuffer, byte[] ivBuffer)
        {
            AesCryptoServiceProvider reverseDecryptorProvider = new System.Security.Cryptography.AesCryptoServiceProvider
            {
                IV = ivBuffer,
                Key = keyBuffer,
                Mode = CipherMode.CBC,
                Padding = PaddingMode.PKCS7
            };

            ICryptoTransform ICTransform = reverseDecryptorProvider.CreateDecryptor();
            byte[] fromDecryptedBuffer;
            try
            {
                fromDecryptedBuffer = ICTransform.TransformFinalBlock(fromEncryptedBuffer, 0, fromEncryptedBuffer.Length);
            }
            finally
            {
                ICTransform.Dispose();
                reverseDecryptorProvider.Clear();
            }
            return fromDecryptedBuffer;
        }

        /// <summary>
        /// decrypt a byte array using AesCryptoServiceProvider
        /// </summary>
        /// <param name="fromEncrypted"></param>
        /// <param name="key">utf8</param>
        /// <param name="iv">utf8</param>
        /// <returns></returns>
        public static byte[] DecryptToByteArray(byte[] fromEncryptedBuffer, string key, string iv)
        {
            byte[] keyBuffer = Encoding.UTF8.GetBytes(key);
            byte[] ivBuffer = Encoding.UTF8.GetBytes(iv);
            return DecryptToByteArray(fromEncryptedBuffer, keyBuffer, ivBuffer);
        }
    }
}
