/*
 * A process-wide singleton holding session state: session code and token, the heartbeat timer and
 * its retry count, the lesson, teacher and own addresses, classroom info, configuration and client
 * credentials. Initializer fills in OwnIPAddress. The other properties are plain get/set with no
 * checks.
 */
using System.Net;
using System.Timers;
using SolveNex.Models;
using SolveNex.Models.Config;

namespace SmartBoardCyleNo.Common
{
    class SystemManager
    {
        private static SystemManager instance;
        /// <summary>
        /// Creates the instance on the first call; every later call returns that same object.
        /// </summary>
        public static SystemManager GetInstance()
        {
            if (instance == null)
            {
                instance = new SystemManager();
            }
            return instance;
        }

        #region Properties

        public string SessionCode { get; set; }
        public string SessionToken { get; set; }

        public Timer HeartbeatTimer { get; set; }

        public SmartBoardLesson SmartBoardLesson { get; set; }

        public IPAddress TeacherIp { get; set; }

        public string OwnIPAddress { get; set; }

        public string Classroom { get; set; }

        public ClassroomSession classinfo { get; set; }

        public SmartBoard smartboard { get; set; }

        public ConfigModel Configurations { get; set; }

        public bool IsCyleNoServerAvailable { get; set; }

        public int TryCountForHeartbeat { get; set; }

        public string AOKey { get; set; }

        public string AOIV { get; set; }
        
        public string ClientId { get; set; }
        
        public string ClientSecret { get; set; }

        #endregion
    }
}
