using System.Collections.Generic;
using Xunit;
using ZALVALIN.CyleNoUtils.Helper;
using ZALVALIN.SolveNex.Models;

namespace Tests.Utils
{
    public class CustomHelperTests
    {
        [Fact]
        public void ApplicationListJoinsWithBarAndSplitsBack()
        {
            var apps = new List<string> { "calc.exe", "mspaint.exe" };

            var text = CustomHelper.ApplicationListToString(apps);

            Assert.Equal("calc.exe|mspaint.exe", text);
            Assert.Equal(apps, CustomHelper.StringToApplicationList(text));
            Assert.Equal(string.Empty, CustomHelper.ApplicationListToString(new List<string>()));
            // Empty text splits into one empty entry, not an empty list, so an empty list does not
            // round-trip.
            Assert.Equal(new List<string> { "" }, CustomHelper.StringToApplicationList(string.Empty));
        }

        [Fact]
        public void ProgressCopyHasItsOwnListsAndNoNulls()
        {
            var sending = new SendingData { SendProcessId = "p1", PendingStudents = new List<string> { "ada" }, TotalByte = 2048, ByteSent = 1024 };

            var progress = CustomHelper.Copy(sending);
            // Added after copying: the copy must not share the source's list.
            sending.PendingStudents.Add("bob");

            Assert.Equal("p1", progress.SendProcessId);
            Assert.Equal(new List<string> { "ada" }, progress.PendingStudents);
            // Lists left unset on the source come out empty, not null.
            Assert.Empty(progress.ReceivedStudents);
            Assert.Empty(progress.FailedStudents);
            Assert.Equal(1024, progress.ByteSent);
        }
    }
}
