/*
 * Flat request body carrying a session code, poll question, image and answer data, class name and
 * time length, internet and app restrictions, a single username or a username list, a message, a
 * redirect URL and an app id to launch. Every member is optional here, and which ones matter is
 * decided by the code that reads the request.
 */
using System.Collections.Generic;

namespace ZALVALIN.SolveNex.Models.Request
{
    public class HttpAppRequestModel
    {
        public string SessionCode { get; set; }
        public string PollQuestionData { get; set; }
        public bool PollIsWithImage { get; set; }
        public string PollImageAddress { get; set; }
        public string PollAnswerData { get; set; }
        public string ClassName { get; set; }
        /// <summary>
        /// An int with no unit fixed here.
        /// </summary>
        public int SessionTimeLength { get; set; }
        public bool IsInternetLocked { get; set; }
        public bool IsAppRestricted { get; set; }
        public string RestrictedApps { get; set; }
        public string AllowedApps { get; set; }       
        public string Username { get; set; }
        public string ImageAddress { get; set; }
        public string RedirectUrl { get; set; }
        /// <summary>
        /// UsernameList sits alongside Username, and nothing requires one to be set instead of the
        /// other.
        /// </summary>
        public List<string> UsernameList { get; set; }
        public string Message { get; set; }
        public string LaunchByAppId { get; set; }
    }
}
