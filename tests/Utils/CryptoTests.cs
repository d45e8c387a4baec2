using System.Security.Cryptography;
using System.Text;
using Xunit;
using ZALVALIN.CyleNoUtils.Utils;

namespace Tests.Utils
{
    public class CryptoTests
    {
        /// <summary>
        /// 16 bytes each: an AES-128 key and an IV of one AES block.
        /// </summary>
        private static readonly byte[] Key = Encoding.UTF8.GetBytes("0123456789abcdef");
        private static readonly byte[] IV = Encoding.UTF8.GetBytes("fedcba9876543210");

        [Fact]
        public void AesManagerTextIsReadBackByItsOwnDecryptor()
        {
            var cipher = AESManager.EncryptStringToBytes_AES("Ödev: sayfa 12", Key, IV);

            Assert.Equal("Ödev: sayfa 12", AESManager.DecryptStringFromBytes_AES(cipher, Key, IV));
        }

        [Theory]
        [InlineData("sayfa 12, satır 3\0\0")]
        [InlineData("\0\0\0")]
        public void AesManagerBytesKeepTheirTrailingZeros(string text)
        {
            var cipher = AESManager.EncryptStringToBytes_AES(text, Key, IV);

            Assert.Equal(Encoding.UTF8.GetBytes(text), AESManager.DecryptByteFromBytes_AES(cipher, Key, IV));
            // The instance overload with explicit CBC and PKCS7 must give the same bytes as the
            // static one.
            Assert.Equal(Encoding.UTF8.GetBytes(text), new AESManager().DecryptByteFromBytes_AES(cipher, Key, IV, CipherMode.CBC, PaddingMode.PKCS7));
        }

        [Fact]
        public void EncryptionUtilDefaultKeyRoundTripsThroughBase64()
        {
            // No key is passed, so the default key is used on both sides.
            var cipher = EncryptionUtil.Encrypt("token-42");

            Assert.NotEqual("token-42", cipher);
            Assert.Equal("token-42", EncryptionUtil.Decrypt(cipher));
        }
    }
}
