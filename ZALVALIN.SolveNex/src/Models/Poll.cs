/*
 * Defines a poll in two shapes, an editing model with bool flags and a transfer record where every
 * flag becomes text, and the one-way conversion between them. ConvertToPollData reads each Poll
 * field, writes each flag as the label DOĞRU for true or YANLIŞ for false, and gives each result a
 * fresh identifier. No method here converts PollData back to Poll, so code reading PollData must
 * compare against those exact labels.
 */
using ZALVALIN.SolveNex.Interfaces;
using Newtonsoft.Json;
using System;

namespace ZALVALIN.SolveNex.Models
{
    /// <summary>
    /// Transferable poll record in which every flag is a string label rather than a bool.
    /// PollConverter creates these from a Poll.
    /// </summary>
    public class PollData
    {
        public String id { get; set; }
        /// <summary>
        /// Holds Poll.Duration written as decimal text; for example, 30 becomes "30".
        /// </summary>
        public String duration { get; set; }
        public DateTime endTime { get; set; }
        public DateTime startTime { get; set; }
        public String IsChoiceCorrect_A { get; set; }
        public String IsChoiceCorrect_B { get; set; }
        public String IsChoiceCorrect_C { get; set; }
        public String IsChoiceCorrect_D { get; set; }
        public String IsChoiceCorrect_E { get; set; }
        public String IsChoiceEnabled_A { get; set; }
        public String IsChoiceEnabled_B { get; set; }
        public String IsChoiceEnabled_C { get; set; }
        public String IsChoiceEnabled_D { get; set; }
        public String IsChoiceEnabled_E { get; set; }
        public String isChoiceCorrect_False { get; set; }
        public String isChoiceCorrect_True { get; set; }
        public String isMultipleChoice { get; set; }
        public String isTrueOrFalse { get; set; }
        public String correctAnswer { get; set; }
        /// <summary>
        /// ConvertToPollData always sets this to an empty string.
        /// </summary>
        public String imageAddress { get; set; }
        public String message { get; set; }
        public PollData()
        {

        }
    }

    /// <summary>
    /// A stateless helper; the conversion reads the poll but never modifies it.
    /// </summary>
    public static class PollConverter
    {
        /// <summary>
        /// Copies the times, duration, answer and text from the poll, and maps each of its fourteen
        /// bool flags to a label. A null poll fails at the first property read with a
        /// NullReferenceException.
        /// </summary>
        public static PollData ConvertToPollData(Poll _poll)
        {
            // The id is a new Guid in default format with its four hyphens removed, leaving 32 hex
            // digits, so converting the same poll twice yields two different ids.
            PollData _pollData = new PollData() { id = Guid.NewGuid().ToString().Replace("-", ""), startTime = _poll.startTime, endTime = _poll.endTime, duration = _poll.Duration.ToString(), correctAnswer = _poll.correctAnswer };
            // Every flag uses the same pair of labels, DOĞRU for true and YANLIŞ for false;
            // changing one label means changing every line below to keep them consistent.
            _pollData.isTrueOrFalse = _poll.IsTrueOrFalse ? "DOĞRU" : "YANLIŞ";
            _pollData.isChoiceCorrect_True = _poll.IsChoiceCorrect_True ? "DOĞRU" : "YANLIŞ";
            _pollData.isChoiceCorrect_False = _poll.IsChoiceCorrect_False ? "DOĞRU" : "YANLIŞ";
            _pollData.isMultipleChoice = _poll.IsMultipleChoice ? "DOĞRU" : "YANLIŞ";
            _pollData.IsChoiceEnabled_A = _poll.IsChoiceEnabled_A ? "DOĞRU" : "YANLIŞ";
            _pollData.IsChoiceEnabled_B = _poll.IsChoiceEnabled_B ? "DOĞRU" : "YANLIŞ";
            _pollData.IsChoiceEnabled_C = _poll.IsChoiceEnabled_C ? "DOĞRU" : "YANLIŞ";
            _pollData.IsChoiceEnabled_D = _poll.IsChoiceEnabled_D ? "DOĞRU" : "YANLIŞ";
            _pollData.IsChoiceEnabled_E = _poll.IsChoiceEnabled_E ? "DOĞRU" : "YANLIŞ";
            _pollData.IsChoiceCorrect_A = _poll.IsChoiceCorrect_A ? "DOĞRU" : "YANLIŞ";
            _pollData.IsChoiceCorrect_B = _poll.IsChoiceCorrect_B ? "DOĞRU" : "YANLIŞ";
            _pollData.IsChoiceCorrect_C = _poll.IsChoiceCorrect_C ? "DOĞRU" : "YANLIŞ";
            _pollData.IsChoiceCorrect_D = _poll.IsChoiceCorrect_D ? "DOĞRU" : "YANLIŞ";
            _pollData.IsChoiceCorrect_E = _poll.IsChoiceCorrect_E ? "DOĞRU" : "YANLIŞ";
            _pollData.message = _poll.TextData;
            _pollData.imageAddress = string.Empty;
            return _pollData;
        }
    }

    /// <summary>
    /// A poll as the teacher sets it up, with real bool flags; PollConverter turns it into PollData.
    /// </summary>
    public class Poll
    {
        public DateTime startTime { get; set; }
        public DateTime endTime { get; set; }
        public int Duration { get; set; }
        public String correctAnswer { get; set; }
        public String TextData { get; set; }
        public bool IsTrueOrFalse { get; set; }
        public bool IsChoiceCorrect_True { get; set; }
        public bool IsChoiceCorrect_False { get; set; }
        public bool IsMultipleChoice { get; set; }
        public bool IsChoiceEnabled_A { get; set; }
        public bool IsChoiceEnabled_B { get; set; }
        public bool IsChoiceEnabled_C { get; set; }
        public bool IsChoiceEnabled_D { get; set; }
        public bool IsChoiceEnabled_E { get; set; }
        public bool IsChoiceCorrect_A { get; set; }
        public bool IsChoiceCorrect_B { get; set; }
        public bool IsChoiceCorrect_C { get; set; }
        public bool IsChoiceCorrect_D { get; set; }
        public bool IsChoiceCorrect_E { get; set; }
    }
}
