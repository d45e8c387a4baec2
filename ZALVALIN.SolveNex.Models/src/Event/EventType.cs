/*
 * Integer codes for session and classroom events, many of them in Send and Receive pairs. The
 * values are explicit, so the numbers stay fixed when members are moved or added.
 */
namespace ZALVALIN.SolveNex.Models.Event
{
    public enum EventType
    {
        /// <summary>
        /// StartSession is 0 and is therefore also the default of an unset EventType.
        /// </summary>
        StartSession = 0,
        EndSession = 1,
        
        SendJoinSession = 2,
        ReceiveSmartBoardJoinSession = 3,
        ReceiveStudentJoinSession = 4,

        DismissSession = 5,
        DropFromSession = 6,
        ReceiveSmartBoardLeaveClass = 7,

        SendMessage = 8,
        ReceiveMessage = 9,
        SendPoll = 10,
        ReceivePoll = 11,
        SendPollAnswer = 12,
        ReceivePollAnswer = 13,
        SendUrl = 14,
        ReceiveUrl = 15,
        SendImage = 16,
        ReceiveImage = 17,
        SendImageToSmartBoard = 18,
        SendSmartBoardImageToStudents = 19,

        SendOnlineExam = 20,
        ReceiveOnlineExam = 21,
        SendOnlineExamResult = 22,
        ReceiveOnlineExamResult = 23,

        SendEnableInternet = 24,
        ReceiveEnableInternet = 25,
        SendDisableInternet =26,
        ReceiveDisableInternet =27,

        SendUpdateAppRestrictions = 28,
        ReceiveAllowedAppRestrictions = 29,

        /// <summary>
        /// The numbering is not contiguous, and casting an int outside the listed values still
        /// yields an EventType. Enum.IsDefined tells whether a number names a member.
        /// </summary>
        SendGetScreenshot = 32,
        ReceiveGetScreenshot = 33,
        
        SendLockComputer = 42,
        ReceiveLockComputer = 43,
        SendUnlockComputer = 44,
        ReceiveUnlockComputer = 45,
        ReceiveLaunchApp = 46,

        StartSmartboardControl = 47,
        StopSmartboardControl = 48,

        SendFile =49,
        ReceiveFile =50,

        GiveStarToStudents = 51,
        ReceiveStarFromTeacher =52,

        SendResource = 53,

        SendEndPoll = 56,
        ReceiveEndPoll = 57,

        ReceiveFinishOnlineExam =58,

        SendSingleObject =60,
        ReceiveSingleObject = 61,

        SendLaunchApp =62,

        SendFinishOnlineExam =64,

        ReceiveRestrictedAppRestrictions = 69,

        CloseGotIt = 96,
        OpenGotIt = 98,
        /// <summary>
        /// Listed after 98 but valued 93; the order in the source has no effect, and only the
        /// assigned number counts.
        /// </summary>
        TakeScreenshotFromStudent=93,

        SendSingleObjectToSmartBoard = 99,

        
        SendMyZalvalinFiles = 102,
        
        StartEtude = 1001,
        EndEtude = 1002
    }
}
