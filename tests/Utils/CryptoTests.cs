using System.Security.Cryptography;
using System.Text;
using Xunit;
using ZALVALIN.CyleNoUtils.Utils;

namespace Tests.Utils
{
    public class CryptoTests
    {
        [Fact]
        public void AesManagerTextEncryptedInCfbIsReadBackByTheCfbDecryptor()
        {
            var key = Encoding.UTF8.GetBytes("0123456789abcdef");
            var iv = Encoding.UTF8.GetBytes("fedcba9876543210");

            var cipher = AESManager.EncryptStringToBytes_AES("Ödev: sayfa 12", key, iv);
            var plain = new AESManager().DecryptByteFromBytes_AES(cipher, key, iv, CipherMode.CFB, PaddingMode.PKCS7);

            Assert.Equal("Ödev: sayfa 12", Encoding.UTF8.GetString(plain));
        }

        [Fact]
        public void EncryptionUtilDefaultKeyRoundTripsThroughBase64()
        {
            var cipher = EncryptionUtil.Encrypt("token-42");

            Assert.NotEqual("token-42", cipher);
            Assert.Equal("token-42", EncryptionUtil.Decrypt(cipher));
        }
    }
}
