using System;
using System.Collections.Generic;
using System.IO;
using SolveNex.Models;
using Xunit;
using ZALVALIN.CyleNoUtils.Utils;

namespace Tests.Utils
{
    public class DBManagerTests : IDisposable
    {
        /// <summary>
        /// A unique folder per test instance, so tests never share a database file; Dispose removes
        /// it.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "dbmanager-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        [Fact]
        public void StudentRowIsStoredFoundUpdatedAndDeletedInSqliteFile()
        {
            // The folder is not created here, so opening this path must create it.
            var path = Path.Combine(dir, "class.db");
            using (var db = new DBManager(path))
            {
                var student = new ClassroomStudentInfo { PrincipalName = "ada@school", Name = "Ada", IsActive = true };
                // Inserts return the number of rows written.
                Assert.Equal(1, db.InsertEntity(student));
                // The principal name is the key: a second insert fails, the upsert updates instead.
                Assert.Equal(0, db.InsertEntity(new ClassroomStudentInfo { PrincipalName = "ada@school" }));
                student.Surname = "Lovelace";
                // The upsert finds the existing key and updates that one row.
                Assert.Equal(1, db.InsertOrUpdateEntity(student));

                Assert.Equal(1, db.UpdateEntities<ClassroomStudentInfo>(
                    new Dictionary<string, object> { { "IsActive", false } },
                    new Dictionary<string, object> { { "PrincipalName", "ada@school" } }));

                var found = db.Find<ClassroomStudentInfo>("ada@school");
                Assert.Equal("Lovelace", found.Surname);
                Assert.False(found.IsActive);

                Assert.Equal(1, db.DeleteEntity<ClassroomStudentInfo>("ada@school"));
                Assert.Null(db.Find<ClassroomStudentInfo>("ada@school"));
            }
            // Checked after Dispose, so the file must still be valid once the connection is
            // closed.
            Assert.True(DBManager.CheckDB(path));
        }

        [Fact]
        public void DictionaryUpdateKeepsNullAndDatesTypedInSetAndWhere()
        {
            using (var db = new DBManager(Path.Combine(dir, "class.db")))
            {
                var reqTime = new DateTime(2024, 3, 5, 14, 30, 0);
                db.InsertEntity(new ClassroomStudentInfo { PrincipalName = "ada@school", Surname = "Lovelace" });

                // A null value and a DateTime given through the dictionary must be stored as NULL
                // and as a date, not as text.
                Assert.Equal(1, db.UpdateEntities<ClassroomStudentInfo>(
                    new Dictionary<string, object> { { "Surname", null }, { "ReqTime", reqTime } },
                    new Dictionary<string, object> { { "PrincipalName", "ada@school" } }));
                Assert.Null(db.Find<ClassroomStudentInfo>("ada@school").Surname);
                // A LINQ query on the stored date must match, so it is stored in the form queries
                // compare against.
                Assert.Equal(1, db.Entity<ClassroomStudentInfo>().Where(s => s.ReqTime == reqTime).Count());

                // Null in the where dictionary must match the row; a plain "= NULL" comparison in
                // SQL matches nothing.
                Assert.Equal(1, db.UpdateEntities<ClassroomStudentInfo>(
                    new Dictionary<string, object> { { "IsActive", true } },
                    new Dictionary<string, object> { { "Surname", null }, { "ReqTime", reqTime } }));
                Assert.True(db.Find<ClassroomStudentInfo>("ada@school").IsActive);
            }
        }

        [Fact]
        public void BareFileNameOpensInTheCurrentFolder()
        {
            Directory.CreateDirectory(dir);
            // The current directory is process-wide, so it is restored in finally for every other
            // test.
            var previous = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            try
            {
                using (var db = new DBManager("class.db"))
                {
                    Assert.Equal(1, db.InsertEntity(new ClassroomStudentInfo { PrincipalName = "ada@school" }));
                }
            }
            finally
            {
                Environment.CurrentDirectory = previous;
            }
            // The file lands in dir, which was the current folder when it was opened.
            Assert.True(DBManager.CheckDB(Path.Combine(dir, "class.db")));
        }
    }
}
