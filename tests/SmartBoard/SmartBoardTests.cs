using System;
using System.Linq;
using System.Net;
using System.Text;
using SmartBoardCyleNo.Common;
using SmartBoardCyleNo.Util.SmartBoardClientHttpListener;
using SmartBoardCyleNo.Util.SmartBoardSocketUtil;
using SolveNex.Constants;
using SolveNex.Models;
using TeacherStandIn;
using Xunit;
using ZALVALIN.CyleNoUtils.Utils;
using ZALVALIN.SolveNex.Utils;

namespace Tests.SmartBoard
{
    /// <summary>
    /// The smart board against the teacher's tablet stand-in on loopback, through the app's own classes
    /// in the order MainWindow uses them.
    /// </summary>
    public class SmartBoardTests : IClassFixture<SmartBoardApp>, IDisposable
    {
        private const int TeacherPort = 8091;
        private const int WaitMs = 5000;
        private readonly SmartBoardApp app;
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own teacher while the
        /// app fixture is shared.
        /// </summary>
        private readonly TeacherTablet teacher = new TeacherTablet(IPAddress.Loopback);

        public SmartBoardTests(SmartBoardApp app)
        {
            this.app = app;
            // Clear before starting the teacher so no earlier event is taken as this test's.
            app.Clear();
            teacher.Start();
        }

        public void Dispose()
        {
            teacher.Stop();
        }

        /// <summary>MainWindow.joinClassPanel_JoinClass: find the class by its code, then ask to join.</summary>
        private ClassroomSession Join(string sessionCode)
        {
            // Single fails the test if the teacher reports no class or several classes with this
            // code.
            ClassroomSession session = SessionManager.GetActiveClassesFromTeacher(sessionCode).Single(c => c.ClassCode == sessionCode);
            SolveNex.Models.SmartBoard board = new SolveNex.Models.SmartBoard() { IPAddress = app.OwnIPAddress, IsActive = true, ReqTime = DateTime.UtcNow };
            // The body carries the board and the code; the session token travels separately with
            // the request.
            string json = JsonUtil.SerializeObject(new SmartBoardLesson() { SmartBoard = board, SessionCode = sessionCode }, false);
            byte[] reply = HttpConnectionUtil.RequestData(session.TeacherIpAddress, TeacherPort, "smartboardjoinclass", json, session.SessionToken);
            // The teacher answers with UTF-8 text, "Success" when it accepts.
            Assert.Equal("Success", Encoding.UTF8.GetString(reply));
            return session;
        }

        [Fact]
        public void JoiningWithTheTeachersCodeFindsTheClassAndJoins()
        {
            ClassroomSession lesson = teacher.StartSession("Matematik");

            ClassroomSession joined = Join(lesson.ClassCode);

            Assert.Equal("Matematik", joined.Name);
            Assert.Equal(lesson.SessionToken, joined.SessionToken);
            // The teacher keeps the board it was sent, so its address must be the one Initializer
            // holds.
            Assert.Equal(app.OwnIPAddress, teacher.Board.IPAddress);
        }

        [Fact]
        public void AMistypedCodeFindsNoClass()
        {
            string code = teacher.StartSession("Matematik").ClassCode;
            // Moving the third symbol to the next one in this alphabet, wrapping from the last to
            // the first, keeps the code well formed.
            const string symbols = "9zek5a8hb3csfipjxdm4n7wr2gty1vu6";
            // The third symbol carries bits of the address's second byte: the code now names another
            // loopback address, where no teacher listens.
            string wrongCode = code.Substring(0, 2) + symbols[(symbols.IndexOf(code[2]) + 1) % symbols.Length] + code.Substring(3);

            Assert.Empty(SessionManager.GetActiveClassesFromTeacher(wrongCode));
        }

        [Fact]
        public void ATeacherWithoutALessonGivesNoClass()
        {
            // Loopback does have a teacher listening, but it has started no lesson.
            string code = SessionCodeScrambleUtil.Encode(IPAddress.Loopback.GetAddressBytes());

            Assert.Empty(SessionManager.GetActiveClassesFromTeacher(code));
        }

        [Fact]
        public void AnUnreachableTeacherGivesNoClassAndRequestsFail()
        {
            string code = teacher.StartSession("Matematik").ClassCode;
            // Stopping before the lookup leaves nothing listening at the encoded address.
            teacher.Stop();

            // The lookup gives an empty list instead of throwing, while a direct request throws
            // WebException.
            Assert.Empty(SessionManager.GetActiveClassesFromTeacher(code));
            Assert.Throws<WebException>(() => HttpConnectionUtil.RequestData(IPAddress.Loopback.ToString(), TeacherPort, "sendsmartboardstatus", String.Empty, String.Empty));
        }

        [Fact]
        public void TheHeartbeatIsAccepted()
        {
            ClassroomSession session = Join(teacher.StartSession("Matematik").ClassCode);
            // Ten seconds ahead, so the stored time can only match if this heartbeat set it and
            // not the join.
            DateTime reqTime = DateTime.UtcNow.AddSeconds(10);
            SolveNex.Models.SmartBoard board = new SolveNex.Models.SmartBoard() { IPAddress = app.OwnIPAddress, IsActive = true, ReqTime = reqTime };
            string json = JsonUtil.SerializeObject(new SmartBoardLesson() { SmartBoard = board, SessionCode = session.ClassCode }, false);

            byte[] reply = HttpConnectionUtil.RequestData(session.TeacherIpAddress, TeacherPort, "sendsmartboardstatus", json, session.SessionToken);

            Assert.Equal("Success", Encoding.UTF8.GetString(reply));
            Assert.Equal(reqTime, teacher.Board.ReqTime);
        }

        [Fact]
        public void LeavingTellsTheTeacher()
        {
            ClassroomSession session = Join(teacher.StartSession("Matematik").ClassCode);

            // Not awaited; the test waits up to WaitMs for the teacher to see the operation
            // instead.
            HttpConnectionUtil.SendRequestAsync(session.TeacherIpAddress, TeacherPort, "smartboardleaveclass", String.Empty, session.SessionToken);

            Assert.True(teacher.WaitForOperation("smartboardleaveclass", WaitMs));
            // Leaving clears the teacher's board.
            Assert.Null(teacher.Board);
        }

        [Fact]
        public void EachSocketCommandRaisesSocketMessageEvent()
        {
            Join(teacher.StartSession("Matematik").ClassCode);
            // Arguments hold non-ASCII text, a '|', XML and empty strings; each must arrive
            // unchanged.
            string[][] commands =
            {
                new[] { OperationConstants.SOCKET_OPERATION_SEND_IMAGE_TO_SMARTBOARD, "/tmp/sınıf/resim.png" },
                new[] { OperationConstants.SOCKET_OPERATION_OPEN_EVENT_ON_SMARTBOARD, "http://127.0.0.1/event?id=1|2" },
                new[] { OperationConstants.SOCKET_OPERATION_OPEN_WIDGET_ON_SMARTBOARD, "http://127.0.0.1/widget" },
                new[] { OperationConstants.SOCKET_OPERATION_START_RDP_VIEWER, "<E><A KH=\"k\" ID=\"1\"/></E>" },
                new[] { OperationConstants.SOCKET_OPERATION_STOP_RDP_VIEWER, "" },
                new[] { OperationConstants.CLIENT_OPERATION_END_CLASS, "" }
            };

            foreach (string[] command in commands)
            {
                teacher.SendSocketCommand(command[0], command[1]);

                // Each command must raise its event within WaitMs; the command name labels a
                // failure.
                Assert.True(app.SocketMessages.TryTake(out SocketMessageEventArgs e, WaitMs), command[0]);
                Assert.Equal(command[0], e.MessageType);
                Assert.Equal(command[1], e.Args);
            }
        }

        [Fact]
        public void MessagesSplitOrSharingAConnectionEachRaiseOneEvent()
        {
            // A raw connection instead of the teacher, so the test controls how the bytes are
            // split.
            using (System.Net.Sockets.TcpClient client = new System.Net.Sockets.TcpClient())
            {
                client.Connect(IPAddress.Loopback, CommunicationConstants.SOCKET_PORT_SMARTBOARD);
                // Messages are "type|args" ended by "<Client Quit>": this write holds one whole
                // message and a second one cut inside its end marker.
                byte[] first = Encoding.UTF8.GetBytes("sendimagetosmartboard|/tmp/a.png<Client Quit>openwidgetonsmartboard|http://127.0.0.1/w<Client");
                byte[] rest = Encoding.UTF8.GetBytes(" Quit>");
                client.GetStream().Write(first, 0, first.Length);
                client.GetStream().Flush();
                // The pause makes it likely the two writes arrive as separate reads.
                System.Threading.Thread.Sleep(100);
                client.GetStream().Write(rest, 0, rest.Length);

                Assert.True(app.SocketMessages.TryTake(out SocketMessageEventArgs image, WaitMs));
                Assert.True(app.SocketMessages.TryTake(out SocketMessageEventArgs widget, WaitMs));
                Assert.Equal("/tmp/a.png", image.Args);
                Assert.Equal("openwidgetonsmartboard", widget.MessageType);
                Assert.Equal("http://127.0.0.1/w", widget.Args);
            }
        }

        [Fact]
        public void EachHttpCommandRaisesHttpMessageEvent()
        {
            Join(teacher.StartSession("Matematik").ClassCode);
            // Arguments include non-ASCII text and a query with '&', which must arrive unchanged.
            string[][] commands =
            {
                new[] { OperationConstants.CLIENT_OPERATION_OPEN_WIDGET_ON_SMARTBOARD, "http://127.0.0.1/widget" },
                new[] { OperationConstants.CLIENT_OPERATION_LAUNCH_URL_ON_SMARTBOARD, "http://127.0.0.1/sayfa?a=1&b=ş" },
                new[] { OperationConstants.SOCKET_OPERATION_STOP_RDP_VIEWER, "" },
                new[] { OperationConstants.CLIENT_OPERATION_END_CLASS, "" }
            };

            foreach (string[] command in commands)
            {
                // The teacher must get "Success" before the event is checked.
                Assert.Equal("Success", teacher.SendHttpCommand(command[0], command[1]));

                Assert.True(app.HttpMessages.TryTake(out HttpMessageEventArgs e, WaitMs), command[0]);
                Assert.Equal(command[0], e.MessageType);
                Assert.Equal(command[1], e.Args);
            }
        }
    }
}
