using Xunit;
using ZALVALIN.CyleNoUtils.Utils;
using ZALVALIN.SolveNex.Models;

namespace Tests.Utils
{
    public class DataUtilAndObjectCheckerTests
    {
        [Fact]
        public void FileNameLosesSeparatorsWhileFolderNameKeepsThem()
        {
            // NUL and '/' are both dropped from a file name.
            Assert.Equal("report2024", DataUtil.GetValidFileName("re\0port/2024"));
            // A folder name drops NUL but keeps '/'.
            Assert.Equal("report/2024", DataUtil.GetValidFolderName("re\0port/2024"));
        }

        [Fact]
        public void NullStringPropertiesBecomeEmptyAndSetOnesStay()
        {
            var user = new User { Name = "Ada", StarCount = 3 };

            // Only null string properties change; the int StarCount is left alone.
            ObjectChecker.CheckStringIfNull(user);

            Assert.Equal("Ada", user.Name);
            Assert.Equal(string.Empty, user.Surname);
            Assert.Equal(string.Empty, user.MebId);
            Assert.Equal(3, user.StarCount);
        }
    }
}
