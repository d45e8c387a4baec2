// Stand-in for the teacher's tablet app (not in this repository), from what the smart-board app (SmartBoardCyleNo)
// expects of it: an HTTP listener on port 8091 that serves the class to a board holding its session code
// and takes the board's join, heartbeat and leave; and the teacher's commands sent to the board over
// its socket (port 5017) and its HTTP listener (port 8096).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using EvveRel;
using Newtonsoft.Json;
using SolveNex.Constants;
using SolveNex.Models;
using ZALVALIN.CyleNoUtils.Utils;

namespace TeacherStandIn
{
    public class TeacherTablet
    {
        private const string NO_SESSION = "No Session";
        private const string SUCCESS = "Success";
        private const string FAIL = "Fail";

        private readonly IPAddress address;
        private readonly HttpListener listener = new HttpListener();
        private readonly List<string> operations = new List<string>();

        public TeacherTablet(IPAddress address)
        {
            this.address = address;
        }

        /// <summary>Running lesson, or null: then the board is told "No Session".</summary>
        public ClassroomSession Session { get; private set; }

        /// <summary>The board that joined the lesson, or null.</summary>
        public SmartBoard Board { get; private set; }

        public void Start()
        {
            listener.Prefixes.Add("http://" + address + ":" + CommunicationConstants.PORT_CLIENT_LISTENER + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "TeacherStandIn" }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        /// <summary>Starts a lesson whose class code is the session code of this tablet's address.</summary>
        public ClassroomSession StartSession(string name)
        {
            Session = new ClassroomSession()
            {
                SessionId = Guid.NewGuid().ToString(),
                ClassCode = SessionCodeScrambleUtil.Encode(address.GetAddressBytes()),
                SessionToken = Guid.NewGuid().ToString("N"),
                Name = name,
                TeacherIpAddress = address.ToString(),
                StartTime = DateTime.Now,
                SessionType = "SmartBoard"
            };
            return Session;
        }

        public void EndSession()
        {
            Session = null;
            Board = null;
        }

        /// <summary>Waits until a request with this operation has been answered.</summary>
        public bool WaitForOperation(string operation, int timeoutMs)
        {
            DateTime until = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            lock (operations)
            {
                while (!operations.Contains(operation))
                {
                    int left = (int)(until - DateTime.UtcNow).TotalMilliseconds;
                    if (left <= 0 || !Monitor.Wait(operations, left))
                    {
                        return operations.Contains(operation);
                    }
                }
                return true;
            }
        }

        /// <summary>Sends a command over the board's socket through EvveRel's ClientSocket: operation, '|' and argument.</summary>
        public void SendSocketCommand(string operation, string args)
        {
            ClientSocket client = new ClientSocket();
            client.ConnecttoServer(IPAddress.Parse(Board.IPAddress), CommunicationConstants.SOCKET_PORT_SMARTBOARD);
            bool sent = client.SendMessage(operation + (String.IsNullOrEmpty(args) ? String.Empty : "|" + args));
            client.Disconnect();
            if (!sent)
                throw new IOException("The board could not be reached on its socket.");
        }

        /// <summary>Posts a command to the board's HTTP listener and returns its reply.</summary>
        public string SendHttpCommand(string operation, string args)
        {
            byte[] reply = HttpConnectionUtil.RequestData(Board.IPAddress, CommunicationConstants.PORT_SMARTBOARD_CLIENT_LISTENER, operation, args, Session.SessionToken);
            return Encoding.UTF8.GetString(reply);
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                string operation = context.Request.Headers[CommunicationConstants.HTTP_HEADER_OPERATION];
                string token = context.Request.Headers[CommunicationConstants.HTTP_HEADER_ACCESS_TOKEN];
                string body;
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }

                string reply = Answer(operation, token, body);
                if (reply == null)
                {
                    context.Response.StatusCode = (int)HttpStatusCode.BadRequest;
                    reply = "Unknown operation";
                }
                byte[] data = Encoding.UTF8.GetBytes(reply);
                context.Response.ContentLength64 = data.Length;
                context.Response.OutputStream.Write(data, 0, data.Length);
                context.Response.Close();
                Console.WriteLine(operation + " -> " + reply);

                lock (operations)
                {
                    operations.Add(operation);
                    Monitor.PulseAll(operations);
                }
            }
        }

        private string Answer(string operation, string token, string body)
        {
            ClassroomSession session = Session;
            switch (operation)
            {
                case OperationConstants.CLIENT_OPERATION_GET_CLASS_INFO_FROM_TEACHER_FOR_SB:
                    return session == null ? NO_SESSION : JsonConvert.SerializeObject(session);
                case OperationConstants.CLIENT_OPERATION_SMARTBOARD_JOIN_CLASS:
                    {
                        if (session == null)
                            return NO_SESSION;
                        SmartBoardLesson lesson = JsonConvert.DeserializeObject<SmartBoardLesson>(body);
                        if (token != session.SessionToken || lesson == null || lesson.SessionCode != session.ClassCode || lesson.SmartBoard == null)
                            return FAIL;
                        Board = lesson.SmartBoard;
                        return SUCCESS;
                    }
                case OperationConstants.CLIENT_OPERATION_SEND_SMARTBOARD_STATUS:
                    {
                        if (session == null)
                            return NO_SESSION;
                        SmartBoardLesson lesson = JsonConvert.DeserializeObject<SmartBoardLesson>(body);
                        if (token != session.SessionToken || Board == null || lesson == null || lesson.SmartBoard == null)
                            return FAIL;
                        Board.ReqTime = lesson.SmartBoard.ReqTime;
                        Board.IsActive = lesson.SmartBoard.IsActive;
                        return SUCCESS;
                    }
                case OperationConstants.CLIENT_OPERATION_SMARTBOARD_LEAVE_CLASS:
                    if (session == null)
                        return NO_SESSION;
                    if (token != session.SessionToken)
                        return FAIL;
                    Board = null;
                    return SUCCESS;
                default:
                    return null;
            }
        }
    }
}
