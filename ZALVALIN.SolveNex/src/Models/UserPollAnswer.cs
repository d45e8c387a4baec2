/*
 * Wraps a poll answer as one settable text field, answerData.
 */
using Newtonsoft.Json;
using System;

namespace ZALVALIN.SolveNex.Models
{
    public class UserPollAnswer 
    {
        public String answerData { get; set; }
        public UserPollAnswer()
        {

        }
    }
}
