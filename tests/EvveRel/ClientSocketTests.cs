using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using EvveRel;
using Xunit;

namespace Tests.EvveRel
{
    public class ClientSocketTests
    {
        [Fact]
        public async Task SendMessageReadsTheReplyWhenWaitDataIsSet()
        {
            // Every test in these files listens on its own port (47101 to 47108), so no test can
            // connect to another test's listener.
            var listener = new TcpListener(IPAddress.Loopback, 47105);
            listener.Start();
            string seen = null;
            // Peer: reads up to the end marker ClientSocket appends, then answers.
            var peer = Task.Run(() =>
            {
                using (var conn = listener.AcceptTcpClient())
                {
                    var stream = conn.GetStream();
                    var text = new StringBuilder();
                    var buffer = new byte[256];
                    // The peer stops at the end marker rather than at end of stream, so it can
                    // still answer while the client stays connected to read the reply.
                    while (!text.ToString().EndsWith("<Client Quit>"))
                    {
                        int n = stream.Read(buffer, 0, buffer.Length);
                        // Zero bytes means the client closed before sending the marker; the loop
                        // ends here and the check on seen fails.
                        if (n == 0) break;
                        text.Append(Encoding.UTF8.GetString(buffer, 0, n));
                    }
                    seen = text.ToString();
                    var reply = Encoding.UTF8.GetBytes("Success");
                    stream.Write(reply, 0, reply.Length);
                }
            });
            try
            {
                var client = new ClientSocket();
                string reply = null;
                client.messageReceived += (s, e) => reply = e;
                client.SetWaitData(true);
                client.ConnecttoServer(IPAddress.Loopback, 47105);

                // SendMessage runs on its own task so that a hang shows up as the 5 s timeout
                // below instead of a stuck test.
                var send = Task.Run(() => client.SendMessage("endclass"));

                // WhenAny returns send only if it finished before the 5000 ms delay.
                Assert.Same(send, await Task.WhenAny(send, Task.Delay(5000)));
                Assert.True(await send);
                Assert.Equal("endclass<Client Quit>", seen);
                Assert.Equal("Success", reply);
                client.Disconnect();
            }
            finally
            {
                listener.Stop();
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ConnectionRefusedReachesOnError(bool byMachineName)
        {
            var client = new ClientSocket();
            Exception error = null;
            client.OnError += ex => error = ex;

            // Nothing listens on 47106; both ways of connecting must report the refusal through
            // OnError, and before the call returns.
            if (byMachineName)
                client.ConnecttoServerByMachineName("localhost", 47106);
            else
                client.ConnecttoServer(IPAddress.Loopback, 47106);

            Assert.Equal(SocketError.ConnectionRefused, Assert.IsType<SocketException>(error).SocketErrorCode);
        }

        [Fact]
        public void SendingBytesAfterDisconnectReachesOnError()
        {
            var listener = new TcpListener(IPAddress.Loopback, 47107);
            listener.Start();
            try
            {
                var client = new ClientSocket();
                Exception error = null;
                client.OnError += ex => error = ex;
                client.ConnecttoServer(IPAddress.Loopback, 47107);
                client.Disconnect();

                // Sending after Disconnect must reach OnError as ObjectDisposedException instead
                // of throwing to the caller.
                client.SendMessage(Encoding.UTF8.GetBytes("endclass"));

                Assert.IsType<ObjectDisposedException>(error);
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
