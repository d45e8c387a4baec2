namespace ZALVALIN.SolveNex.Models
{
    /// <summary>
    /// Members without explicit values are numbered from 0 in declaration order. Json.NET writes
    /// enums as numbers by default, so reordering changes stored or sent values.
    /// </summary>
    public enum TestModeType
    {
        Consortium,
        CyleNo,
        VCollab,
        Web
    }

    /// <summary>
    /// Starts at 1, so a default value of 0 matches no named member.
    /// </summary>
    public enum DownloadType
    {
        AO = 1,
        MobileApp = 2,
        Document = 3,
        File = 4,
        OnlineExam = 5
    }

    public enum UserPlatform
    {
        ActiveDirectory,
        Sharepoint,
    }

    public enum LogPlatform
    {
        EventLogs,
        Log4Net
    }

    /// <summary>
    /// WIN7 and WIN10 come after NONE; add new members at the end so existing
    /// numbers stay the same.
    /// </summary>
    public enum OSVersion
    {
        WIN8,
        WIN8_1,
        NONE,
        WIN7,
        WIN10,
    }

    public enum OSLanguage
    {
        TURKISH,
        ENGLISH,
        RUSSIAN,
        NONE,
    }

    public enum UpdatePlatform
    {
        SCCM,
        /// <summary>
        /// The product's own update server (ConfigModel.UpdateHttpConn).
        /// </summary>
        OwnPlatform
    }

    /// <summary>
    /// Zero means no session is active: the console is free, so downloaded updates can be
    /// installed. The service sets Closed when the session flag is off, which is the same state.
    /// </summary>
    public enum CyleNoStatus
    {
        CyleNoNotAvailable,
        Running,
        Ready,
        Closed = CyleNoNotAvailable
    }

    public enum ActiveCyleNoServerType
    {
        SchoolServer,
        GlobalServer,
        None
    }

    public enum PageType
    {
        /// <summary>
        /// Lower-case names become the text whenever a value is written by name.
        /// </summary>
        lessonPlan, workPlan, exam
    }

    public enum ReceivingFileType
    {
        Unknown,
        Image,
        Resource,
        Widget,
        File,
        SPDocuments,
        Object,
        Exam,
        WorkPlan
    }

    public enum LicenseStatus
    {
        LicenseIsValid,
        LicenseExpired,
        ValidationFailed
    }

    /// <summary>
    /// Starts at 1; an unset value (0) matches no member.
    /// </summary>
    public enum DeviceType
    {
        DomainJoined = 1,
        NonDomainJoined = 2
    }

    public enum ProcessorType
    {
        X86,
        ARM,
        X64
    }
}
