/*
 * Holds the fixed Turkish texts that MainWindow shows in toasts and message boxes, as static
 * readonly strings that are read without creating an instance.
 */
namespace SmartBoardCyleNo.Util
{
    using System; using System.Collections.Generic; using System.Net; using System.Net.Sockets; using System.Text.RegularExpressions;
    class SBMessageConstants
    {
        public SBMessageConstants()
        {
        }

        /// <summary>
        /// Shown when the join request throws and when six heartbeats in a row fail.
        /// </summary>
        public static readonly string TEACHER_CAN_NOT_BE_REACHED = "Öğretmen tabletine ulaşılamıyor.";
        public static readonly string COURSE_HAS_ENDED = "Ders sona erdi.";
        public static readonly string CONNECTION_HAS_BEEN_ESTABLISHED = "Bağlantı kuruldu.";
        public static readonly string COURSE_CODE_IS_INCORRECT = "Ders kodu hatalı. Lütfen tekrar deneyiniz.";
        /// <summary>
        /// Used when the entered code returns no active class and when a heartbeat tick finds no
        /// session.
        /// </summary>
        public static readonly string COURSES_NOT_FOUND = "Ders bulunamadı.";
        public static readonly string LEAVE_THE_COURSE = "Dersten Ayrıl";
        public static readonly string JOIN_COURSE = "Derse Katıl";
        /// <summary>
        /// Confirmation text for the end-session button, with WARNING as the caption.
        /// </summary>
        public static readonly string COURSE_THE_END = "Dersi sonlandırmak istediğinizden emin misiniz?";
        public static readonly string WARNING = "Uyarı";
    }
}
