/*
 * Numbers each classroom event kind, from session start and end through messages, polls, exams,
 * internet and app restrictions, screen sharing, smartboard control, locking, files and work
 * plans. Every member has an explicit value, mostly in Send/Receive pairs with the Send value
 * first. A member's number therefore stays fixed when members are moved around. Any new member
 * needs an unused number, which here means 69 or higher.
 */
namespace SolveNex.Models.Event
{
    public enum EventType
    {
        /// <summary>
        /// StartSession is 0, so default(EventType) reads as StartSession rather than as an unset
        /// value.
        /// </summary>
        StartSession=0,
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
        
        
        /// <summary>
        /// Numbering runs on straight from 19 here; the blank lines mark no gap in values.
        /// </summary>
        SendOnlineExam = 20,
        ReceiveOnlineExam = 21,
        
        SendOnlineExamResult = 22,
        ReceiveOnlineExamResult = 23,
        
        SendEnableInternet = 24,
        ReceiveEnableInternet = 25,
        SendDisableInternet = 26,
        ReceiveDisableInternet = 27,
        
        SendUpdateAppRestrictions = 28,
        ReceiveUpdateAppRestrictions = 29,
        StartScreenShare = 30,
        StopScreenShare = 31,
        
        SendGetScreenshot = 32,
        ReceiveGetScreenshot = 33,
        
        SendStartSmartboardStudentControl = 34,
        ReceiveStartSmartboardStudentControl = 35,
        
        SendStopSmartboardStudentControl = 36,
        ReceiveStopSmartboardStudentControl = 37,
        
        SendStartStudentStreaming = 38,
        ReceiveStartStudentStreaming = 39,
        
        SendStopStudentStreaming = 40,
        ReceiveStopStudentStreaming = 41,
       
        SendLockComputer = 42,
        ReceiveLockComputer = 43,
        
        SendUnlockComputer = 44,
        ReceiveUnlockComputer = 45,
        /// <summary>
        /// ReceiveLaunchApp sits alone here; its counterpart SendLaunchApp comes much later, at 62.
        /// </summary>
        ReceiveLaunchApp = 46,
        
        StartSmartboardControl = 47,
        StopSmartboardControl = 48,
       
        SendFile = 49,
        ReceiveFile = 50,
        
        GiveStarToStudents = 51,
        ReceiveStarFromTeacher = 52,
       
        
        SendResource = 53,
        ReceiveWidget = 54,
        LaunchAppByStudent = 55,
        
        SendEndPoll = 56,
        ReceiveEndPoll = 57,
        ReceiveFinishOnlineExam = 58,
        ReceiveWorkPlan = 59,
        SendSingleObject = 60,
        ReceiveSingleObject = 61,
        SendLaunchApp = 62,
        SendWorkPlan = 63,
        SendFinishOnlineExam = 64,
        /// <summary>
        /// Declared before 65 and 66 but valued 67, so sorting by number puts
        /// EnableSelectedTestMode and DisableSelectedTestMode ahead of DownloadingWorkplan.
        /// </summary>
        DownloadingWorkplan=67,
        EnableSelectedTestMode=65,
        DisableSelectedTestMode=66,
        ReceivingFile = 68

    }
}
