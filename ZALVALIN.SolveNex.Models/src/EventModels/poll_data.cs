/*
 * poll_data bundles a poll definition with the students' answers and an image file name, both as
 * strings. poll describes the question itself: timing, per-choice flags, the correct answer, an
 * image address and a message.
 */
namespace ZALVALIN.SolveNex.Models.EventModels {
    public class poll_data {
        public string studentsAnswers { get; set; }
        public string pollingImageFile { get; set; }
        public poll pollData { get; set; }
    }

    /// <summary>
    /// Every field is a string, including duration, startTime and endTime, so nothing here checks
    /// or converts them.
    /// </summary>
    public class poll {
        public string id { get; set; }

        public string duration { get; set; }
        public string endTime { get; set; }
        public string startTime { get; set; }
        /// <summary>
        /// The correctness and enabled flags for choices A to E are strings rather than bools, so
        /// their accepted values are whatever the producing code writes.
        /// </summary>
        public string IsChoiceCorrect_A { get; set; }
        public string IsChoiceCorrect_B { get; set; }
        public string IsChoiceCorrect_C { get; set; }
        public string IsChoiceCorrect_D { get; set; }
        public string IsChoiceCorrect_E { get; set; }
        public string IsChoiceEnabled_A { get; set; }
        public string IsChoiceEnabled_B { get; set; }
        public string IsChoiceEnabled_C { get; set; }
        public string IsChoiceEnabled_D { get; set; }
        public string IsChoiceEnabled_E { get; set; }
        /// <summary>
        /// The true/false and question-kind flags are also strings; nothing stops isMultipleChoice
        /// and isTrueOrFalse from both being set.
        /// </summary>
        public string isChoiceCorrect_False { get; set; }
        public string isChoiceCorrect_True { get; set; }
        public string isMultipleChoice { get; set; }
        public string isTrueOrFalse { get; set; }
        public string correctAnswer { get; set; }
        public string imageAddress { get; set; }
        public string message { get; set; }
    }
}
