/*
 * Converts the program's session, user, poll, file and content models into new event payload
 * objects. Each method is static, keeps no state and builds a fresh result, so the calls can come
 * in any order. Timestamps become "yyyy-MM-dd HH:mm:ss" strings, the IsActive flag becomes 1 or 0,
 * and file lengths become strings; most other values are copied as they stand. Users become
 * event_user_info through one field-by-field mapping that is repeated, either for a single user or
 * for the lists placed in redirect, launch and content events. Null handling differs by method:
 * some return a payload with default fields, others throw.
 */
using ZALVALIN.SolveNex.Models;
using ZALVALIN.SolveNex.Models.EventModels;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ZALVALIN.CyleNoUtils.Helper
{
    public static class EventDataHelper
    {
        /// <summary>
        /// Copies each listed ClassroomSession property one-to-one into a new event_session, and
        /// only StartTime and EndTime change form, becoming "yyyy-MM-dd HH:mm:ss" strings with a
        /// 24-hour clock and no fractional seconds. There is no null check, so a null prm throws as
        /// soon as the initializer reads its first property.
        /// </summary>
        public static event_session convert_session(ClassroomSession prm)
        {
            return new event_session()
            {
                AllowedApps = prm.AllowedApps,
                ClassCode = prm.ClassCode,
                ClassroomId = prm.ClassroomId,
                EndTime = prm.EndTime.ToString("yyyy-MM-dd HH:mm:ss"),
                VersionName = prm.VersionName,
                gotItId = prm.gotItId,
                TeacherName = prm.TeacherName,
                TeacherIpAddress = prm.TeacherIpAddress,
                TeacherDisplayName = prm.TeacherDisplayName,
                Name = prm.Name,
                OSVersion = prm.OSVersion,
                TeacherBranch = prm.TeacherBranch,
                RestrictedApps = prm.RestrictedApps,
                SchoolCode = prm.SchoolCode,
                SchoolName = prm.SchoolName,
                SessionId = prm.SessionId,
                SessionToken = prm.SessionToken,
                SessionType = prm.SessionType,
                SmartboardIpAddress = prm.SmartboardIpAddress,
                StartTime = prm.StartTime.ToString("yyyy-MM-dd HH:mm:ss"),
                status = prm.status,
                studentPrincipalName = prm.studentPrincipalName,
                remoteControlStatus = prm.remoteControlStatus,
                isSynchronized = prm.isSynchronized,
                InternetLocked = prm.InternetLocked,
                gotItStatus = prm.gotItStatus,
                VersionCode = prm.VersionCode,
                examStatus = prm.examStatus
            };
        }

        /// <summary>
        /// Only prm.User is guarded, so a null User yields an event_user_info with every field at
        /// its default, while a null prm throws at the check. The same mapping is repeated in
        /// convert_redirect_url, convert_user_list, convert_launch_app and
        /// convert_send_singleobject, so a field added to event_user_info has to be copied in all
        /// five places to reach every event.
        /// </summary>
        public static event_user_info convert_user_info(UserLesson prm)
        {
            event_user_info user_info = new event_user_info();
            if (prm.User != null)
            {
                user_info.AccessToken = prm.User.AccessToken;
                // The cast stores UserType as its integer value, so the payload carries a number
                // rather than a name.
                user_info.UserType = (int)prm.User.UserType;
                user_info.BatteryLevel = prm.User.BatteryLevel.ToString();
                user_info.TeacherBranch = prm.User.TeacherBranch;
                user_info.Classroom = prm.User.Classroom;
                user_info.Name = prm.User.Name;
                user_info.Id = prm.User.Id;
                user_info.IPAddress = prm.User.IPAddress;
                user_info.StudentNumber = prm.User.StudentNumber;
                user_info.lastAttendanceTime = prm.User.lastAttendanceTime;
                user_info.Surname = prm.User.Surname;
                user_info.StarCount = prm.User.StarCount;
                user_info.MebId = prm.User.MebId;
                user_info.semester = prm.User.semester;
                user_info.PrincipalName = prm.User.PrincipalName;
                // In a custom pattern the ':' is the current culture's time separator, so the time
                // part follows that separator; '-' and the space are literal.
                user_info.ReqTime = prm.User.ReqTime.ToString("yyyy-MM-dd HH:mm:ss");
                user_info.schoolCode = prm.User.SchoolCode;
                user_info.SchoolName = prm.User.SchoolName;
                user_info.selected = prm.User.selected;
                user_info.ModifiedByTeacher = prm.User.ModifiedByTeacher;
                user_info.locked = prm.User.locked;
                user_info.IsGuest = prm.User.IsGuest;
                // The boolean becomes 1 for true and 0 for false.
                user_info.IsActive = prm.User.IsActive ? 1 : 0;
            }
            return user_info;
        }

        /// <summary>
        /// A null prm returns an empty poll_data whose pollData stays null and whose
        /// studentsAnswers is left unset even when studentAnswers was passed, so readers of the
        /// nested poll have to allow for null.
        /// </summary>
        public static poll_data convert_poll_data(PollData prm, string studentAnswers)
        {
            poll_data pollData = new poll_data();
            if (prm != null)
            {
                pollData.studentsAnswers = studentAnswers;
                // imageAddress is written twice: here to the outer pollingImageFile and again to
                // pollData.imageAddress below, so both carry the same string.
                pollData.pollingImageFile = prm.imageAddress;
                pollData.pollData = new poll();
                // Choices A to E each get a correctness flag and an enabled flag, copied as they
                // are; the True/False correctness pair is copied separately below, together with
                // isTrueOrFalse and isMultipleChoice.
                pollData.pollData.IsChoiceCorrect_A = prm.IsChoiceCorrect_A;
                pollData.pollData.IsChoiceCorrect_B = prm.IsChoiceCorrect_B;
                pollData.pollData.IsChoiceCorrect_C = prm.IsChoiceCorrect_C;
                pollData.pollData.IsChoiceCorrect_D = prm.IsChoiceCorrect_D;
                pollData.pollData.IsChoiceCorrect_E = prm.IsChoiceCorrect_E;
                pollData.pollData.IsChoiceEnabled_A = prm.IsChoiceEnabled_A;
                pollData.pollData.IsChoiceEnabled_B = prm.IsChoiceEnabled_B;
                pollData.pollData.IsChoiceEnabled_C = prm.IsChoiceEnabled_C;
                pollData.pollData.IsChoiceEnabled_D = prm.IsChoiceEnabled_D;
                pollData.pollData.IsChoiceEnabled_E = prm.IsChoiceEnabled_E;
                pollData.pollData.correctAnswer = prm.correctAnswer;
                pollData.pollData.duration = prm.duration;
                // Start and end times are formatted only to whole seconds, so sub-second parts are
                // dropped, and duration is copied unchanged without being checked against them.
                pollData.pollData.endTime = prm.endTime.ToString("yyyy-MM-dd HH:mm:ss");
                pollData.pollData.id = prm.id;
                pollData.pollData.imageAddress = prm.imageAddress;
                pollData.pollData.isChoiceCorrect_False = prm.isChoiceCorrect_False;
                pollData.pollData.isChoiceCorrect_True = prm.isChoiceCorrect_True;
                pollData.pollData.isMultipleChoice = prm.isMultipleChoice;
                pollData.pollData.isTrueOrFalse = prm.isTrueOrFalse;
                pollData.pollData.message = prm.message;
                pollData.pollData.startTime = prm.startTime.ToString("yyyy-MM-dd HH:mm:ss");
            }
            return pollData;
        }

        /// <summary>
        /// A null prm returns a poll_answer with no fields set, teacher_id included. Otherwise the
        /// poll and student ids come from prm, and Data becomes studentAnswer.
        /// </summary>
        public static poll_answer convert_poll_answer(UserPoll prm, DateTime answer_date, string teacher_id)
        {
            poll_answer poll_ans = new poll_answer();
            if (prm != null)
            {
                poll_ans.pollingId = prm.PollId;
                poll_ans.studentAnswer = prm.Data;
                // answer_date is stored as a formatted timestamp rather than an elapsed time. For
                // example, an answer at 09:30:05 appears as that day's date followed by
                // "09:30:05", and no difference from the poll's start is computed here.
                poll_ans.studentAnswerDuration = answer_date.ToString("yyyy-MM-dd HH:mm:ss");
                poll_ans.studentId = prm.UserId;
                poll_ans.teacherId = teacher_id;
            }
            return poll_ans;
        }

        /// <summary>
        /// redirectUrl is set before the loop, so it is present even when prm is empty; a null prm
        /// throws at the foreach.
        /// </summary>
        public static redirect_url convert_redirect_url(List<User> prm, string redirectUrl)
        {
            redirect_url red_url = new redirect_url();
            red_url.redirectUrl = redirectUrl;
            red_url.userList = new List<event_user_info>();
            foreach (User user in prm)
            {
                // Null entries are skipped rather than converted, so userList can be shorter than
                // prm: three users with one null among them yield two entries.
                if (user != null)
                {
                    event_user_info user_info = new event_user_info();
                    user_info.AccessToken = user.AccessToken;
                    user_info.UserType = (int)user.UserType;
                    user_info.BatteryLevel = user.BatteryLevel.ToString();
                    user_info.TeacherBranch = user.TeacherBranch;
                    user_info.Classroom = user.Classroom;
                    user_info.Name = user.Name;
                    user_info.Id = user.Id;
                    user_info.IPAddress = user.IPAddress;
                    user_info.StudentNumber = user.StudentNumber;
                    user_info.lastAttendanceTime = user.lastAttendanceTime;
                    user_info.Surname = user.Surname;
                    user_info.StarCount = user.StarCount;
                    user_info.MebId = user.MebId;
                    user_info.semester = user.semester;
                    user_info.PrincipalName = user.PrincipalName;
                    user_info.ReqTime = user.ReqTime.ToString("yyyy-MM-dd HH:mm:ss");
                    user_info.schoolCode = user.SchoolCode;
                    user_info.SchoolName = user.SchoolName;
                    user_info.selected = user.selected;
                    user_info.ModifiedByTeacher = user.ModifiedByTeacher;
                    user_info.locked = user.locked;
                    user_info.IsGuest = user.IsGuest;
                    user_info.IsActive = user.IsActive ? 1 : 0;
                    red_url.userList.Add(user_info);
                }
                
            }
            return red_url;
        }

        /// <summary>
        /// FileInfo supplies the name with its extension, the full path and the byte length, which
        /// is turned into a decimal string. Reading Length for a file that does not exist throws
        /// FileNotFoundException, and a null userList throws at the foreach.
        /// </summary>
        public static redirect_send_document convert_send_document(FileInfo prm, string sharetype, List<string> userList)
        {
            redirect_send_document file_info = new redirect_send_document();
            file_info.fileName = prm.Name;
            // Entries are copied into a new list, so later changes to the caller's list do not
            // alter the payload; order and duplicates are kept.
            file_info.userList = new List<string>();
            foreach (string temp_code in userList)
            {
                file_info.userList.Add(temp_code);
            }
            file_info.shareType = sharetype;
            file_info.fileLength = prm.Length.ToString();
            file_info.filePath = prm.FullName;
            return file_info;
        }

        /// <summary>
        /// Builds the same payload as convert_send_document plus myZALVALINFileId, copied
        /// unchanged; the same exceptions apply for a missing file or a null userList.
        /// </summary>
        public static redirect_send_my_zalvalin_files convert_send_zalvalin_files(FileInfo prm, string sharetype, List<string> userList, string myZALVALINFileId)
        {
            redirect_send_my_zalvalin_files file_info = new redirect_send_my_zalvalin_files();
            file_info.fileName = prm.Name;
            file_info.userList = new List<string>();
            foreach (string temp_code in userList)
            {
                file_info.userList.Add(temp_code);
            }
            file_info.shareType = sharetype;
            file_info.fileLength = prm.Length.ToString();
            file_info.filePath = prm.FullName;
            file_info.myZALVALINFileId = myZALVALINFileId;
            return file_info;
        }

        /// <summary>
        /// Unlike convert_redirect_url, a null user in the list throws here instead of being
        /// skipped.
        /// </summary>
        public static event_user_info_list convert_user_list(List<User> prm)
        {
            event_user_info_list event_user_info_list = new event_user_info_list();
            event_user_info_list.userList = new List<event_user_info>();
            // An empty prm returns an object with an empty, non-null userList, while a null prm
            // throws here.
            foreach (User user in prm)
            {
                event_user_info user_info = new event_user_info();
                user_info.AccessToken = user.AccessToken;
                user_info.UserType = (int)user.UserType;
                user_info.BatteryLevel = user.BatteryLevel.ToString();
                user_info.TeacherBranch = user.TeacherBranch;
                user_info.Classroom = user.Classroom;
                user_info.Name = user.Name;
                user_info.Id = user.Id;
                user_info.IPAddress = user.IPAddress;
                user_info.StudentNumber = user.StudentNumber;
                user_info.lastAttendanceTime = user.lastAttendanceTime;
                user_info.Surname = user.Surname;
                user_info.StarCount = user.StarCount;
                user_info.MebId = user.MebId;
                user_info.semester = user.semester;
                user_info.PrincipalName = user.PrincipalName;
                user_info.ReqTime = user.ReqTime.ToString("yyyy-MM-dd HH:mm:ss");
                user_info.schoolCode = user.SchoolCode;
                user_info.SchoolName = user.SchoolName;
                user_info.selected = user.selected;
                user_info.ModifiedByTeacher = user.ModifiedByTeacher;
                user_info.locked = user.locked;
                user_info.IsGuest = user.IsGuest;
                user_info.IsActive = user.IsActive ? 1 : 0;
                event_user_info_list.userList.Add(user_info);
            }
            return event_user_info_list;
        }

        /// <summary>
        /// Each user is mapped with the same fields as in convert_user_info and without a null
        /// check, so a null entry throws before appId and appdisplayname are set after the loop.
        /// </summary>
        public static event_launch_app convert_launch_app(List<User> prm, string appId, string appdisplayname)
        {
            event_launch_app launch_app = new event_launch_app();
            launch_app.userList = new List<event_user_info>();
            foreach (User user in prm)
            {
                event_user_info user_info = new event_user_info();
                user_info.AccessToken = user.AccessToken;
                user_info.UserType = (int)user.UserType;
                user_info.BatteryLevel = user.BatteryLevel.ToString();
                user_info.TeacherBranch = user.TeacherBranch;
                user_info.Classroom = user.Classroom;
                user_info.Name = user.Name;
                user_info.Id = user.Id;
                user_info.IPAddress = user.IPAddress;
                user_info.StudentNumber = user.StudentNumber;
                user_info.lastAttendanceTime = user.lastAttendanceTime;
                user_info.Surname = user.Surname;
                user_info.StarCount = user.StarCount;
                user_info.MebId = user.MebId;
                user_info.semester = user.semester;
                user_info.PrincipalName = user.PrincipalName;
                user_info.ReqTime = user.ReqTime.ToString("yyyy-MM-dd HH:mm:ss");
                user_info.schoolCode = user.SchoolCode;
                user_info.SchoolName = user.SchoolName;
                user_info.selected = user.selected;
                user_info.ModifiedByTeacher = user.ModifiedByTeacher;
                user_info.locked = user.locked;
                user_info.IsGuest = user.IsGuest;
                user_info.IsActive = user.IsActive ? 1 : 0;
                launch_app.userList.Add(user_info);
            }
            launch_app.appId = appId;
            launch_app.appdisplayname = appdisplayname;
            return launch_app;
        }

        public static event_take_screenshot convert_screenshot(User prm)
        {
            return new event_take_screenshot();
        }

        /// <summary>
        /// Normalizes the thumbnail URL first, then maps each recipient as in convert_user_info,
        /// then copies the Playable fields into a nested event_playable whose transfer state is set
        /// to finished.
        /// </summary>
        public static event_send_singleobject convert_send_singleobject(ZALVALIN.SolveNex.Models.Content.Playable plybl, List<ZALVALIN.SolveNex.Models.User> usr)
        {
            event_send_singleobject sendSingleobject = new event_send_singleobject();
            // Contains here is an ordinal, case-sensitive match, so a URL that already holds the
            // external prefix is used unchanged and any other value is wrapped below; a null
            // THUMBNAIL_URL throws here.
            if (plybl.THUMBNAIL_URL.Contains("lessons.portal.example/EXTERNAL/"))
            {
                sendSingleobject.thumbnailUrl = plybl.THUMBNAIL_URL;
            }
            else
            {
                // The wrap joins the prefix, THUMBNAIL_URL, a dot, THUMBNAIL_TYPE and a fixed
                // query string: a THUMBNAIL_URL of "abc" with THUMBNAIL_TYPE "png" becomes the
                // prefix followed by "abc.png" and that query. A null THUMBNAIL_TYPE gives "abc."
                // because concatenation treats null as empty.
                sendSingleobject.thumbnailUrl = "http://lessons.portal.example/EXTERNAL/" + plybl.THUMBNAIL_URL + "." + plybl.THUMBNAIL_TYPE + "?x=-1&y=270";
            }
            sendSingleobject.userList = new List<event_user_info>();
            // There is no null check here, so a null user in usr throws.
            foreach (ZALVALIN.SolveNex.Models.User user in usr)
            {
                event_user_info user_info = new event_user_info();
                user_info.AccessToken = user.AccessToken;
                user_info.UserType = (int)user.UserType;
                user_info.BatteryLevel = user.BatteryLevel.ToString();
                user_info.TeacherBranch = user.TeacherBranch;
                user_info.Classroom = user.Classroom;
                user_info.Name = user.Name;
                user_info.Id = user.Id;
                user_info.IPAddress = user.IPAddress;
                user_info.StudentNumber = user.StudentNumber;
                user_info.lastAttendanceTime = user.lastAttendanceTime;
                user_info.Surname = user.Surname;
                user_info.StarCount = user.StarCount;
                user_info.MebId = user.MebId;
                user_info.semester = user.semester;
                user_info.PrincipalName = user.PrincipalName;
                user_info.ReqTime = user.ReqTime.ToString("yyyy-MM-dd HH:mm:ss");
                user_info.schoolCode = user.SchoolCode;
                user_info.SchoolName = user.SchoolName;
                user_info.selected = user.selected;
                user_info.ModifiedByTeacher = user.ModifiedByTeacher;
                user_info.locked = user.locked;
                user_info.IsGuest = user.IsGuest;
                user_info.IsActive = user.IsActive ? 1 : 0;
                sendSingleobject.userList.Add(user_info);
            }
            sendSingleobject.playable = new event_playable();
            sendSingleobject.playable.type = plybl.TYPE;
            sendSingleobject.playable.course = plybl.COURSE;
            sendSingleobject.playable.description = plybl.DESCRIPTION;
            sendSingleobject.playable.title = plybl.TITLE;
            // The nested playable keeps the raw THUMBNAIL_URL rather than the wrapped value built
            // above, so the two thumbnail fields differ whenever wrapping took place.
            sendSingleobject.playable.thumbnailUrl = plybl.THUMBNAIL_URL;
            sendSingleobject.playable.eduType = plybl.EDU_TYPE;
            sendSingleobject.playable.id = plybl.ID;
            sendSingleobject.playable.itemNum = plybl.ITEM_NUM;
            sendSingleobject.playable.keywords = plybl.KEYWORDS;
            sendSingleobject.playable.launchUrl = plybl.LAUNCH_URL;
            // percentage, progress, downloading and cancelled are constants, so the event reports
            // the item at 100 with no download running and not cancelled, whatever plybl holds;
            // only sending and downloaded come from plybl. The "%100 " text, trailing space
            // included, is sent verbatim.
            sendSingleobject.playable.percentage = "%100 ";
            sendSingleobject.playable.thumbnailType = plybl.THUMBNAIL_TYPE;
            sendSingleobject.playable.techType = plybl.TECH_TYPE;
            sendSingleobject.playable.size = plybl.SIZE;
            sendSingleobject.playable.sending = plybl.SENDING;
            sendSingleobject.playable.progress = 100;
            sendSingleobject.playable.downloading = false;
            sendSingleobject.playable.downloaded = plybl.DOWNLOADED;
            sendSingleobject.playable.cancelled = false;
            sendSingleobject.playable.version = plybl.VERSION;
            return sendSingleobject;
        }
    }

}
