/*
 * Finds the classroom session a teacher machine is running. The session code is decoded into the
 * teacher's IP, that machine is asked over HTTP for its class info, and the JSON reply becomes a
 * ClassroomSession. GetActiveClassesFromTeacher wraps the result in a list that holds zero or one
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SolveNex.Constants;
using SolveNex.Models;
using ZALVALIN.SolveNex.Utils;
using ZALVALIN.CyleNoUtils.Utils;

namespace SmartBoardCyleNo.Common
{
    public class SessionManager
    {
        public static ClassroomSession GetClassInfoFromTeacher(string teacherIpAddress)
        {
            ClassroomSession classInfo = null;
            byte[] data = HttpConnectionUtil.RequestData(teacherIpAddress, CommunicationConstants.PORT_CLIENT_LISTENER, "getclassinfofromteacherforsmartboard", String.Empty, String.Empty);
            string reply = Encoding.UTF8.GetString(data);
            // The exact reply "No Session" means the teacher has no class open and yields null;
            // any other reply is parsed as JSON.
            if (reply != "No Session")
                classInfo = JsonUtil.DeserializeObject<ClassroomSession>(reply);
            return classInfo;
        }
        
        public static List<ClassroomSession> GetActiveClassesFromTeacher(string sessionCode)
        {
            List<ClassroomSession> activeClasses = new List<ClassroomSession>();
            // Decoding happens before the try, so its exceptions reach the caller. Failures in the
            // request or in parsing are swallowed and leave the list empty.
            string ipAddress = SessionCodeScrambleUtil.GetIPAddress(SessionCodeScrambleUtil.Decode(sessionCode));
            try
            {
                if (!String.IsNullOrEmpty(ipAddress))
                {
                    ClassroomSession classInfo = GetClassInfoFromTeacher(ipAddress);

                    if (classInfo != null)
                        activeClasses.Add(classInfo);
                }

            }
            catch (Exception)
            {
              
            }
            return activeClasses;
        }
    }
}
