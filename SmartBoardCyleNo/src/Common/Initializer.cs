/*
 * Starts the board's background services. Init first sets up logging under local app data and
 * makes sure a SEBIT folder exists. It then starts a raw HttpListener, whose requests go to
 * SmartBoardListenerUtil.ListenerCallback on a dedicated thread, and a pooled HttpServer, whose
 * requests reach the caller's HTTP handler through SmartBoardClientHttpListener. Next it starts
 * the socket server with the caller's socket handler and stores this machine's IP in the
 * SystemManager singleton. Both listeners are kept in static fields so Terminate can stop them
 * later, which means Init must have run first.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using Microsoft.Win32;
using SmartBoardCyleNo.Util;
using SmartBoardCyleNo.Util.SmartBoardSocketUtil;
using SmartBoardCyleNo.Util.SmartBoardClientHttpListener;
using SolveNex.Constants;
using SolveNex.Models.Config;
using ZALVALIN.SolveNex.Utils;
using ZALVALIN.CyleNoUtils;
using ZALVALIN.CyleNoUtils.Utils;

namespace SmartBoardCyleNo.Common
{
    public class Initializer
    {
        /// <summary>
        /// Shared by StartHttpListeners, the request loop thread and StopHttpListeners; the loop
        /// ends once Stop makes IsListening false.
        /// </summary>
        private static HttpListener listener;
        private static HttpServer clientListenerServer = null;
        
        public static void Init(SmartBoardSocketUtil.SocketMessageEventHandler socketHandler, SmartBoardClientHttpListener.HttpMessageEventHandler httpHandler)
        {
            SystemManager manager = SystemManager.GetInstance();

            // Logging is set up before anything else so that the directory check and the listener
            // startup below can write to the log.
            Logger.Init(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "QUANETO", "Log"), "smartboard.log", false);

            CheckQuanetoDirectory();
            StartHttpListeners(httpHandler);
            StartSocketServers(socketHandler);
            manager.OwnIPAddress = SystemChecker.GetMyValidIP();

            // At startup the registry records that no session is active.
            RegistryUtil.SetValue(RegistryHive.CurrentUser, @"Software\QUANETO", "IsActiveSession", "False"); 
            // A value under this key selects the document mode that WebBrowser controls use inside
            // the named executable, here VSINIF.exe.
            RegistryUtil.SetValue(RegistryHive.CurrentUser, @"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION", "VSINIF.exe", 11001);
        }

        public static void Terminate()
        {
            StopHttpListeners();
        }

        private static ConfigModel GetCurrentConfigs()
        {
            return JsonUtil.DeserializeObject<ConfigModel>(File.ReadAllText(SmartBoardConstants.CONFIG_PATH));
        }

        private static void StartHttpListeners(SmartBoardClientHttpListener.HttpMessageEventHandler handler)
        {
            Logger.Log("Http listener is starting...");
            listener = new HttpListener();
            listener.Prefixes.Add(CommunicationConstants.LISTENER_SMARTBOARD_PREFIX);
            listener.Start();

            // The accept loop runs on its own foreground thread, so Init returns while requests
            // keep being served.
            var thread = new System.Threading.Thread(HandleRequests);
            thread.Start();

            Logger.Log("Http listener started: http://+:8093/");

            SmartBoardClientHttpListener clientListener = new SmartBoardClientHttpListener();
            clientListener.Init();
            clientListener.HttpMessageEvent += handler;

            // Each request this server receives goes to clientListener.ListenerCallback, which
            // raises HttpMessageEvent. The handler is attached above, before Start, so it receives
            // even the first request.
            clientListenerServer = new HttpServer(20);
            clientListenerServer.ProcessRequest += clientListener.ListenerCallback;
            clientListenerServer.Start(CommunicationConstants.LISTENER_SMARTBOARD_CLIENT_PREFIX);
        }

        private static void StopHttpListeners()
        {
            listener.Stop();
            clientListenerServer.Stop();
        }

        private static void HandleRequests()
        {
            while (listener.IsListening)
            {
                // Each pass starts one asynchronous accept and blocks until it completes, so only
                // one BeginGetContext is pending at a time. The callback gets the listener as its
                // state object.
                listener.BeginGetContext(SmartBoardListenerUtil.ListenerCallback, listener).AsyncWaitHandle.WaitOne();
            }
        }

        private static void StartSocketServers(SmartBoardSocketUtil.SocketMessageEventHandler handler)
        {
            Logger.Log("Server sockets are starting...");
            SmartBoardSocketUtil.GetInstance().hostServerSocket();
            SmartBoardSocketUtil.GetInstance().SocketMessageEvent += handler;
            Logger.Log("Server sockets are started.");
        }

        private static void CheckQuanetoDirectory()
        {
            var appdataDirectory = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            if (!Directory.Exists(appdataDirectory + @"\SEBIT"))
            {
                Directory.CreateDirectory(appdataDirectory + @"\SEBIT");
                Logger.Log("Created directory: " + appdataDirectory + @"\SEBIT");
            }
            else
                Logger.Log(appdataDirectory + @"\SEBIT directory exists");
        }
    }
}
