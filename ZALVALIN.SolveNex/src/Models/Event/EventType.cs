/*
 * Lists the classroom session events, such as starting and ending sessions, messages, polls, URLs,
 * images, online exams, internet and app restrictions, screen sharing, smartboard control,
 * streaming, locking, files, stars, widgets, work plans and test modes. Many actions appear as a
 * Send and Receive pair, while others such as DismissSession or ReceivingFile stand alone.
 */
namespace ZALVALIN.SolveNex.Models.Event
{
    public enum EventType
    {
        /// <summary>
        /// No member has an explicit value, so StartSession is 0 and each later member is one more,
        /// which makes ReceivingFile 68.
        /// </summary>
        StartSession,
        EndSession,
        SendJoinSession,
        ReceiveSmartBoardJoinSession,
        ReceiveStudentJoinSession,
        DismissSession,
        DropFromSession,
        ReceiveSmartBoardLeaveClass,
        SendMessage,
        ReceiveMessage,
        SendPoll,
        ReceivePoll,
        SendPollAnswer,
        ReceivePollAnswer,
        SendUrl,
        ReceiveUrl,
        SendImage,
        ReceiveImage,
        SendImageToSmartBoard,
        SendSmartBoardImageToStudents,
        SendOnlineExam,
        ReceiveOnlineExam,
        SendOnlineExamResult,
        ReceiveOnlineExamResult,
        SendEnableInternet,
        ReceiveEnableInternet,
        SendDisableInternet,
        ReceiveDisableInternet,
        SendUpdateAppRestrictions,
        ReceiveUpdateAppRestrictions,
        StartScreenShare,
        StopScreenShare,
        SendGetScreenshot,
        ReceiveGetScreenshot,
        SendStartSmartboardStudentControl,
        ReceiveStartSmartboardStudentControl,
        SendStopSmartboardStudentControl,
        ReceiveStopSmartboardStudentControl,
        SendStartStudentStreaming,
        ReceiveStartStudentStreaming,
        SendStopStudentStreaming,
        ReceiveStopStudentStreaming,
        SendLockComputer,
        ReceiveLockComputer,
        SendUnlockComputer,
        ReceiveUnlockComputer,
        ReceiveLaunchApp,
        StartSmartboardControl,
        StopSmartboardControl,
        SendFile,
        ReceiveFile,
        GiveStarToStudents,
        ReceiveStarFromTeacher,
        SendResource,
        ReceiveWidget,
        LaunchAppByStudent,
        SendEndPoll,
        ReceiveEndPoll,
        ReceiveFinishOnlineExam,
        ReceiveWorkPlan,
        SendSingleObject,
        ReceiveSingleObject,
        /// <summary>
        /// SendLaunchApp, SendWorkPlan and SendFinishOnlineExam sit near the end, apart from their
        /// Receive counterparts, and inserting members anywhere before them would shift the numbers
        /// of all later members.
        /// </summary>
        SendLaunchApp,
        SendWorkPlan,
        SendFinishOnlineExam,
        EnableSelectedTestMode,
        DisableSelectedTestMode,
        DownloadingWorkplan,
        ReceivingFile
    }
}
