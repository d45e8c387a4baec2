using System.Net;
using Xunit;
using ZALVALIN.CyleNoUtils.Utils;

namespace Tests.Utils
{
    public class SessionCodeScrambleUtilTests
    {
        [Fact]
        public void Ipv4AddressBecomesSevenCharacterCodeAndBack()
        {
            var ip = IPAddress.Parse("127.0.0.1").GetAddressBytes();

            var code = SessionCodeScrambleUtil.Encode(ip);

            // The four address bytes become seven characters, and decoding gives the dotted
            // address back.
            Assert.Equal(7, code.Length);
            Assert.Equal("127.0.0.1", SessionCodeScrambleUtil.GetIPAddress(SessionCodeScrambleUtil.Decode(code)));
        }
    }
}
