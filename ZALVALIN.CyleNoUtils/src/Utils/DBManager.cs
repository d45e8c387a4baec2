/*
 * Wraps one sqlite-net connection, opened when the object is built and released by Dispose, and
 * offers create, find, insert, update and delete operations for a mapped type T. Most methods
 * catch any exception, log it through Logger and return a fixed value instead of throwing:
 * default, an empty list, 0 or -1. Entity, and the CreateTable call in InsertOrUpdateEntity, let
 * errors reach the caller. Methods that write their own SQL use typeof(T).Name as the table name
 * and the mapping's primary key column. The two private helpers add the SET and WHERE clauses and
 * put their values, in order, into one shared argument list. Insert methods create the table
 * first, so callers need not call CreateTable beforehand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using SQLite;
using ZALVALIN.CyleNoUtils.Utils;

namespace ZALVALIN.CyleNoUtils.Utils
{
    /// <summary>
    /// provides simple API for manipulating SQLite DB Data.
    /// supports create table, insert, update, delete, select 
    /// </summary>
    public class DBManager : IDisposable
    {
        #region Class Properties

        /// <summary>
        /// gets DBPath.
        /// </summary>
        public string DBPath { get; private set; }
        /// <summary>gets Database connection.
        /// </summary>
        public SQLiteConnection DBConnection { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// constructor.
        /// </summary>
        /// <param name="dbPath"></param>
        public DBManager(string dbPath)
        {
            DBPath = dbPath;
            // Creates the folder for the database file if it does not exist, so opening the file
            // does not fail. GetFullPath makes a bare file name resolve against the current
            // directory, so GetDirectoryName returns a real folder instead of an empty one.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(DBPath)));
            // The false argument turns off sqlite-net's storeDateTimeAsTicks, so DateTime values
            // are stored as text rather than tick counts.
            DBConnection = new SQLiteConnection(DBPath, false);
        }

        #endregion

        #region DBManager Methods

        /// <summary>
        /// Starts a transaction that the caller must end with Commit, since this class has no
        /// rollback method.
        /// </summary>
        public void BeginTransaction()
        {
            if (DBConnection != null)
            {
                DBConnection.BeginTransaction();
            }
        }

        public void Commit()
        {
            if (DBConnection != null)
            {
                DBConnection.Commit();
            }
        }

        public void Dispose()
        {
            if (DBConnection != null)
            {
                DBConnection.Dispose();
            }
        }

        /// <summary>
        /// sqlite-net creates the table or adds missing columns to it. Failures are only logged, so
        /// the caller gets no sign that the table is missing.
        /// </summary>
        public void CreateTable<T>() where T : new()
        {
            try
            {
               DBConnection.CreateTable<T>();
            }
            catch (Exception ex)
            {
                Logger.LogError("DB ERROR: CreateTable " + typeof(T).FullName);
            }
        }

        /// <summary>
        /// Reads every row of T's table just to see whether the query succeeds. Any exception, even
        /// one not caused by a missing table, gives false.
        /// </summary>
        public bool TableExists<T>() where T : new()
        {
            try
            {
                var not_used = DBConnection.Table<T>().ToList<T>();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Makes sure the table exists, then returns a lazy query. Unlike the other methods, it
        /// rethrows after logging, so the caller sees the failure.
        /// </summary>
        public TableQuery<T> Entity<T>() where T : new()
        {
            try
            {

                DBConnection.CreateTable<T>();
                return DBConnection.Table<T>();
            }
            catch (Exception ex)
            {
                Logger.LogError("DB ERROR: Entity " + typeof(T).FullName);
                throw;
            }
        }

        /// <summary>
        /// Returns default when T has no primary key mapping. The key is bound as a string, so 42
        /// is sent as "42", and SQLite's column affinity turns it back into a number for an integer
        /// key column. A null key is bound as an empty string.
        /// </summary>
        public T Find<T>(object primaryKey) where T : new()
        {
            try
            {
                var mapping = DBConnection.GetMapping(typeof(T));
                if (mapping.PK == null)
                {
                    return default(T);
                }

                string sql = string.Format("SELECT * FROM {0} WHERE {1} = ?", typeof(T).Name, mapping.PK.Name);
                List<T> res = DBConnection.Query<T>(sql, Convert.ToString(primaryKey));
                return res.FirstOrDefault();
            }

            catch (Exception ex)
            {
                Logger.LogError("DB ERROR: Find " + typeof(T).FullName);
                return default(T);
            }
        }

        /// <summary>
        /// Adds one placeholder per key and binds null keys as empty strings. For example,
        /// ["a","b"] gives "IN (?,?)" with the arguments "a" and "b". Any SQL error, or a missing
        /// primary key mapping, gives an empty list.
        /// </summary>
        public List<T> FindAll<T>(List<string> primaryKeys) where T : new()
        {
            try
            {
                var mapping = DBConnection.GetMapping(typeof(T));
                if (mapping.PK == null)
                {
                    return new List<T>();
                }
                string sql = string.Format("SELECT * FROM {0} WHERE {1} IN ({2})", typeof(T).Name, mapping.PK.Name, string.Join(",", primaryKeys.Select(k => "?")));
                return DBConnection.Query<T>(sql, primaryKeys.Select(k => (object)(k ?? string.Empty)).ToArray());
            }

            catch (Exception ex)
            {
                Logger.LogError("DB ERROR: FindAll " + typeof(T).FullName);
                return new List<T>();
            }
        }

        /// <summary>
        /// Integer keys are written straight into the SQL text instead of being bound, so [3,7]
        /// gives "IN (3,7)" with no arguments.
        /// </summary>
        public List<T> FindAll<T>(List<int> primaryKeys) where T : new()
        {
            try
            {
                var mapping = DBConnection.GetMapping(typeof(T));
                if (mapping.PK == null)
                {
                    return new List<T>();
                }
                string sql = string.Format("SELECT * FROM {0} WHERE {1} IN ({2})", typeof(T).Name, mapping.PK.Name, string.Join(",", primaryKeys));
                return DBConnection.Query<T>(sql);
            }

            catch (Exception ex)
            {
                Logger.LogError("DB ERROR: FindAll " + typeof(T).FullName);
                return new List<T>();
            }
        }

        /// <summary>
        /// Returns the number of rows inserted. It returns 0 when the insert throws, for example on
        /// a duplicate primary key.
        /// </summary>
        public int InsertEntity<T>(T entity) where T : new()
        {
            try
            {
                DBConnection.CreateTable<T>();
                return DBConnection.Insert(entity);
            }
            catch (Exception ex)
            {
                Logger.LogError("DB ERROR: InsertEntity " + typeof(T).FullName);
                return 0;
            }
        }

        /// <summary>
        /// "OR REPLACE" makes a row whose primary key already exists replace the stored row instead
        /// of failing the batch. Returns the number of rows written, or 0 on error.
        /// </summary>
        public int InsertEntities<T>(IEnumerable<T> entities) where T : new()
        {
            try
            {
                DBConnection.CreateTable<T>();
                return DBConnection.InsertAll(entities, "OR REPLACE");
            }
            catch (Exception ex)
            {
                Logger.LogError("DB ERROR: InsertEntities " + typeof(T).FullName);
                return 0;
            }
        }

        /// <summary>
        /// Updates the row that matches the entity's primary key. It returns 0 both when no row
        /// matches and on error. It does not create the table first.
        /// </summary>
        public int UpdateEntity<T>(T entity)
        {
            try
            {
                return DBConnection.Update(entity);
            }
            catch (Exception ex)
            {
                Logger.LogError("DB ERROR: UpdateEntity " + typeof(T).FullName);
                return 0;
            }
        }

        public int UpdateEntities<T>(IEnumerable<T> entities)
        {
            try
            {
                return DBConnection.UpdateAll(entities);
            }
            catch (Exception ex)
            {
                Logger.LogError("DB ERROR: UpdateEntities " + typeof(T).FullName );
                return 0;
            }
        }

        /// <summary>
        /// The SET clause is built before the WHERE clause because both add to the same args list,
        /// and the values must line up with the placeholders. For example, set {Name:"x"} and where
        /// {Id:5} give "UPDATE T SET  Name = ? WHERE  Id IS ?" with the arguments ["x",5]. A null
        /// or empty where dictionary gives no WHERE clause, so every row is updated. An empty set
        /// dictionary makes SQL that fails, so the method returns 0.
        /// </summary>
        public int UpdateEntities<T>(Dictionary<string, object> updateFieldNameValueDictionary, Dictionary<string, object> whereFieldNameValueDictionary)
        {
            try
            {
                List<object> args = new List<object>();
                string setSQL = CreateSetSQLFromDictionary(updateFieldNameValueDictionary, args);
                string whereSQL = CreateWhereSQLFromDictionary(whereFieldNameValueDictionary, args);
                string sql = string.Format("UPDATE {0}{1}{2}", typeof(T).Name, setSQL, whereSQL);
                return DBConnection.Execute(sql, args.ToArray());
            }
            catch (Exception ex)
            {
                Logger.LogError("DB ERROR: UpdateEntities " + typeof(T).FullName);
                return 0;
            }
        }

        /// <summary>
        /// CreateTable sits outside the try block, so its errors reach the caller. If Insert throws
        /// for any reason, such as a duplicate key, the method tries Update by primary key instead,
        /// and it returns 0 only if both fail.
        /// </summary>
        public int InsertOrUpdateEntity<T>(T entity) where T : new()
        {
            DBConnection.CreateTable<T>();
            try
            {
                return DBConnection.Insert(entity);
            }
            catch
            {
                try
                {
                    return DBConnection.Update(entity);
                }
                catch
                {
                    Logger.LogError("DB ERROR: InsertOrUpdateEntity " + typeof(T).FullName);
                    return 0;
                }
            }
        }

        /// <summary>
        /// Failure returns -1 here, unlike the insert and update methods, which return 0. This lets
        /// callers tell an error apart from zero rows deleted.
        /// </summary>
        public int DeleteEntity<T>(object primaryKey)
        {
            try
            {
                return DBConnection.Delete<T>(primaryKey);
            }
            catch (Exception ex)
            {
                Logger.LogError("DB ERROR: DeleteEntity " + typeof(T).FullName);
                return -1;
            }
        }

        /// <summary>
        /// Builds one placeholder per key, like the string FindAll. Returns -1 when T has no
        /// primary key mapping or the statement fails.
        /// </summary>
        public int DeleteEntities<T>(List<string> primaryKeys) where T : new()
        {
            try
            {
                var mapping = DBConnection.GetMapping(typeof(T));
                if (mapping.PK == null)
                {
                    return -1;
                }
                string sql = string.Format("DELETE FROM {0} WHERE {1} IN ({2})", typeof(T).Name, mapping.PK.Name, string.Join(",", primaryKeys.Select(k => "?")));
                return DBConnection.Execute(sql, primaryKeys.Select(k => (object)(k ?? string.Empty)).ToArray());
            }
            catch (Exception ex)
            {
                Logger.LogError("DB ERROR: DeleteEntities " + typeof(T).FullName);
                return -1;
            }
        }

        /// <summary>
        /// Integer keys are written straight into the IN list. For example, [3,7] deletes "IN
        /// (3,7)".
        /// </summary>
        public int DeleteEntities<T>(List<int> primaryKeys) where T : new()
        {
            try
            {
                var mapping = DBConnection.GetMapping(typeof(T));
                if (mapping.PK == null)
                {
                    return -1;
                }
                string sql = string.Format("DELETE FROM {0} WHERE {1} IN ({2})", typeof(T).Name, mapping.PK.Name, string.Join(",", primaryKeys));
                return DBConnection.Execute(sql);
            }
            catch (Exception ex)
            {
                Logger.LogError("DB ERROR: DeleteEntities " + typeof(T).FullName);
                return -1;
            }
        }

        /// <summary>
        /// A null field name or a null value returns -1 without touching the database. Because of
        /// this, this overload cannot delete rows whose field IS NULL.
        /// </summary>
        public int DeleteEntities<T>(string fieldName, object fieldValue) where T : new()
        {
            Dictionary<string, object> whereFieldNameValueDictionary = new Dictionary<string, object>();
            if (fieldName != null && fieldValue != null)
            {
                whereFieldNameValueDictionary[fieldName] = fieldValue;
                return DeleteEntities<T>(whereFieldNameValueDictionary);
            }
            return -1;
        }

        /// <summary>
        /// A null or empty dictionary gives "DELETE FROM T " with no WHERE clause, which deletes
        /// every row.
        /// </summary>
        public int DeleteEntities<T>(Dictionary<string, object> whereFieldNameValueDictionary) where T : new()
        {
            try
            {
                List<object> args = new List<object>();
                string whereSQL = CreateWhereSQLFromDictionary(whereFieldNameValueDictionary, args);
                string sql = string.Format("DELETE FROM {0} {1}", typeof(T).Name, whereSQL);
                return DBConnection.Execute(sql, args.ToArray());
            }
            catch (Exception ex)
            {
                Logger.LogError("DB ERROR: DeleteEntities " + typeof(T).FullName);
                return -1;
            }
        }

        public int DeleteAll<T>() where T : new()
        {
            try
            {
                return DBConnection.DeleteAll<T>();
            }
            catch (Exception ex)
            {
                Logger.LogError("DB ERROR: DeleteAll " + typeof(T).FullName);
                return -1;
            }
        }

        #endregion

        #region Check If DB Exists

        /// <summary>
        /// Static, so it can be called before constructing a DBManager, whose constructor opens the
        /// path. It only checks that the file exists, not that it is a valid database.
        /// </summary>
        public static bool CheckDB(string dbPath)
        {
            return File.Exists(dbPath);
        }
        #endregion

        # region HelperMethods

        /// <summary>
        /// The first entry gets the prefix " SET " and each later one gets ", ". Each value is
        /// added to args in the order the dictionary is enumerated, which keeps it matched to its
        /// placeholder. A null dictionary gives an empty string.
        /// </summary>
        private string CreateSetSQLFromDictionary(Dictionary<string, object> setFieldNameValueDictionary, List<object> args)
        {
            StringBuilder setSQL = new StringBuilder(string.Empty);
            if (setFieldNameValueDictionary != null)
            {
                foreach (KeyValuePair<string, object> entry in setFieldNameValueDictionary)
                {
                    string setFieldName = entry.Key;
                    object setFieldValue = entry.Value;

                    setSQL.Append((setSQL.Length == 0 ? " SET " : ", "));
                    setSQL.Append(string.Format(" {0} = ?", setFieldName));
                    args.Add(setFieldValue);
                }
            }
            return setSQL.ToString();
        }

        /// <summary>
        /// Uses IS instead of = so that a null value matches NULL columns. For example,
        /// {Status:null} gives " WHERE  Status IS ?" bound to null, which matches rows whose Status
        /// is NULL. Later entries are joined with AND.
        /// </summary>
        private string CreateWhereSQLFromDictionary(Dictionary<string, object> whereFieldNameValueDictionary, List<object> args)
        {
            StringBuilder whereSQL = new StringBuilder(string.Empty);
            if (whereFieldNameValueDictionary != null)
            {
                foreach (KeyValuePair<string, object> entry in whereFieldNameValueDictionary)
                {
                    string whereFieldName = entry.Key;
                    object whereFieldValue = entry.Value;

                    whereSQL.Append((whereSQL.Length == 0 ? " WHERE " : " AND "));
                    whereSQL.Append(string.Format(" {0} IS ?", whereFieldName));
                    args.Add(whereFieldValue);
      
                }
            }
            return whereSQL.ToString();
        }
        # endregion
    }
}
