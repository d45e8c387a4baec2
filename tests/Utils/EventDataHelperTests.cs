using System;
using System.Collections.Generic;
using Xunit;
using ZALVALIN.CyleNoUtils.Helper;
using ZALVALIN.SolveNex.Models;
using ZALVALIN.SolveNex.Models.Content;

namespace Tests.Utils
{
    public class EventDataHelperTests
    {
        private static User Ada()
        {
            // Single-digit time parts check that the text dates are zero-padded.
            return new User { PrincipalName = "ada@school", Name = "Ada", MebId = "12345", IsActive = true,
                BatteryLevel = 0.5f, ReqTime = new DateTime(2024, 3, 5, 14, 7, 9) };
        }

        [Fact]
        public void UserTravelsWithNumericFlagsAndTextDates()
        {
            var info = EventDataHelper.convert_user_info(new UserLesson { User = Ada() });

            Assert.Equal("12345", info.MebId);
            // Booleans travel as 1 or 0.
            Assert.Equal(1, info.IsActive);
            // The float travels as its own ToString text, so comparing against the same call keeps
            // this independent of culture.
            Assert.Equal(0.5f.ToString(), info.BatteryLevel);
            // Dates travel as "yyyy-MM-dd HH:mm:ss" text.
            Assert.Equal("2024-03-05 14:07:09", info.ReqTime);
            // A lesson without a user gives info with null fields instead of throwing.
            Assert.Null(EventDataHelper.convert_user_info(new UserLesson()).PrincipalName);

            // Null users are skipped, leaving only Ada.
            var redirect = EventDataHelper.convert_redirect_url(new List<User> { null, Ada() }, "http://127.0.0.1/x");
            Assert.Equal("ada@school", Assert.Single(redirect.userList).PrincipalName);
        }

        [Fact]
        public void TeachersPollReachesDevicesWithTextFlagsAndAnswersCarryIds()
        {
            var poll = new Poll { startTime = new DateTime(2024, 3, 5, 14, 0, 0), endTime = new DateTime(2024, 3, 5, 14, 1, 0),
                Duration = 60, correctAnswer = "B", TextData = "2+2?", IsMultipleChoice = true, IsChoiceEnabled_A = true, IsChoiceCorrect_B = true };

            var message = EventDataHelper.convert_poll_data(PollConverter.ConvertToPollData(poll), "A;B");

            Assert.Equal("A;B", message.studentsAnswers);
            // The poll gets a 32-character id, which an answer must carry back.
            Assert.Equal(32, message.pollData.id.Length);
            // Duration 60 travels as the text "60".
            Assert.Equal("60", message.pollData.duration);
            Assert.Equal("2024-03-05 14:01:00", message.pollData.endTime);
            // Choice flags travel as text: "DOĞRU" when set, "YANLIŞ" when not.
            Assert.Equal("DOĞRU", message.pollData.IsChoiceCorrect_B);
            Assert.Equal("YANLIŞ", message.pollData.IsChoiceCorrect_A);
            Assert.Equal("2+2?", message.pollData.message);
            // Null poll data gives a message with null pollData rather than throwing.
            Assert.Null(EventDataHelper.convert_poll_data(null, "A").pollData);

            var answer = EventDataHelper.convert_poll_answer(new UserPoll { PollId = message.pollData.id, Data = "B", UserId = "ada" },
                new DateTime(2024, 3, 5, 14, 0, 30), "teacher");
            Assert.Equal(message.pollData.id, answer.pollingId);
            Assert.Equal("B", answer.studentAnswer);
            Assert.Equal("ada", answer.studentId);
            // The answer duration field holds the given answer time as text, not an elapsed span.
            Assert.Equal("2024-03-05 14:00:30", answer.studentAnswerDuration);
        }

        [Fact]
        public void SingleObjectThumbnailIsPrefixedOnceWithThePortalPath()
        {
            // A bare thumbnail name is joined to the portal path and its type, with "?x=-1&y=270"
            // appended; the playable keeps the bare name.
            var plain = EventDataHelper.convert_send_singleobject(new Playable { THUMBNAIL_URL = "abc", THUMBNAIL_TYPE = "png" }, new List<User> { Ada() });
            var full = EventDataHelper.convert_send_singleobject(new Playable { THUMBNAIL_URL = "http://lessons.portal.example/EXTERNAL/abc.png" }, new List<User>());

            Assert.Equal("http://lessons.portal.example/EXTERNAL/abc.png?x=-1&y=270", plain.thumbnailUrl);
            Assert.Equal("abc", plain.playable.thumbnailUrl);
            Assert.Equal(100, plain.playable.progress);
            Assert.Single(plain.userList);
            // A URL that already starts with the portal path is neither prefixed again nor given
            // the query.
            Assert.Equal("http://lessons.portal.example/EXTERNAL/abc.png", full.thumbnailUrl);
        }
    }
}
