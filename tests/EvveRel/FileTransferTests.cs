using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using EvveRel;
using SolveNex.Models;
using Xunit;

namespace Tests.EvveRel
{
    public class FileTransferTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own folder and Dispose
        /// removes it.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "evverel-" + Guid.NewGuid().ToString("N"));

        public FileTransferTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Theory]
        [InlineData(true, 47101)]
        [InlineData(false, 47102)]
        public void FileArrivesWholeWithProgress(bool typed, int port)
        {
            var data = new byte[6000];
            new Random(port).NextBytes(data);
            File.WriteAllBytes(Path.Combine(dir, "lesson.png"), data);

            var server = new FileTransferServer();
            FTFile received = null;
            ReceiveFileProgressData progress = null;
            Exception error = null;
            var done = new ManualResetEventSlim();
            // The progress entry is taken when the receive starts, because it is gone from
            // ReceiveFileProgressDataList once the file has arrived.
            server.receiveStarted += (s, state) => progress = FileTransferServer.ReceiveFileProgressDataList
                .First(p => p.ReceivingProcessId == state.receiveFileProcessId);
            server.messageReceived += (s, file) => { received = file; done.Set(); };
            // Only the first error reported is kept.
            server.OnError += (s, ex) => error = error ?? ex;
            server.Init(port);
            server.StartServer();
            server.StartListening();
            try
            {
                var client = new FileTransferClient();
                client.ConnecttoServer(IPAddress.Loopback, port);
                if (typed)
                    client.SendFile(dir, "lesson.png", ReceivingFileType.Image);
                else
                    client.SendFile(dir, "lesson.png");

                // The message carries the error, so a failed wait shows why nothing arrived.
                Assert.True(done.Wait(5000), "no file received; error: " + error);
                client.Disconnect();
            }
            finally
            {
                server.StopListening();
            }

            Assert.Equal("lesson.png", received.fileName);
            Assert.Equal(data, received.file);
            // A file sent without a type arrives as Unknown.
            Assert.Equal(typed ? ReceivingFileType.Image : ReceivingFileType.Unknown, received.fileType);
            // All 6000 bytes counted and 100 percent show the entry was updated through to the end
            // before it was removed.
            Assert.Equal(6000, progress.TotalBytes);
            Assert.Equal(6000, progress.BytesReceived);
            Assert.Equal(100, progress.ProgressPercentage);
            Assert.DoesNotContain(progress, FileTransferServer.ReceiveFileProgressDataList);
        }

        [Fact]
        public void StopListeningClosesTheListeningSocket()
        {
            var server = new FileTransferServer();
            server.Init(47103);
            server.StartServer();
            server.StartListening();

            server.StopListening();

            using (var probe = new TcpClient())
            {
                // After StopListening nothing accepts on 47103, so the connect must fail.
                Assert.Throws<SocketException>(() => probe.Connect(IPAddress.Loopback, 47103));
            }
        }

        [Fact]
        public void ConnectionRefusedReachesOnError()
        {
            var client = new FileTransferClient();
            Exception error = null;
            client.OnError += ex => error = ex;

            client.ConnecttoServer(IPAddress.Loopback, 47104);

            var socketError = Assert.IsType<SocketException>(error);
            Assert.Equal(SocketError.ConnectionRefused, socketError.SocketErrorCode);
        }

        [Fact]
        public void TwoClientsSendingAtOnceAllArrive()
        {
            File.WriteAllBytes(Path.Combine(dir, "page.bin"), new byte[200000]);
            var server = new FileTransferServer();
            int received = 0;
            Exception error = null;
            // Two clients send at once, so the handler may run on several threads; Interlocked
            // keeps the count exact.
            server.messageReceived += (s, file) => Interlocked.Increment(ref received);
            server.OnError += (s, ex) => error = error ?? ex;
            server.Init(47108);
            server.StartServer();
            server.StartListening();
            try
            {
                // Each client sends the file 20 times, one connection each.
                ThreadStart send = () =>
                {
                    // Two threads times 20 sends gives the 40 files awaited below.
                    for (int i = 0; i < 20; i++)
                    {
                        var client = new FileTransferClient();
                        client.ConnecttoServer(IPAddress.Loopback, 47108);
                        client.SendFile(dir, "page.bin");
                        client.Disconnect();
                    }
                };
                var first = new Thread(send);
                var second = new Thread(send);
                first.Start();
                second.Start();
                first.Join();
                second.Join();

                // The wait ends early on the first error, so a failure shows that error instead of
                // waiting the full 10 s.
                Assert.True(SpinWait.SpinUntil(() => received == 40 || error != null, 10000), "only " + received + " of 40 files received");
                Assert.Null(error);
            }
            finally
            {
                server.StopListening();
            }
        }
    }
}
