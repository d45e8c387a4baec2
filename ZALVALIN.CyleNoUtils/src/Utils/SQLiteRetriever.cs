/*
 * Stores and loads objects in one SQLite file through Dapper and Dapper.Contrib, with one table
 * per type named after the type. Each method except Query first checks sqlite_master for the table
 * and, if it is missing, builds one from the type's properties, then opens a fresh connection for
 * its single operation. Only the file path is kept between calls. Errors raised during the
 * database work are caught and logged rather than thrown, so a failed read returns null or an
 * empty list and a failed write leaves the data unchanged. The primary key is the property whose
 * first attribute is Key or ExplicitKey.
 */
using Dapper;
using Dapper.Contrib.Extensions;
using ZALVALIN.SolveNex.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;

namespace ZALVALIN.CyleNoUtils.Utils
{
    public class SQLiteRetriever : IDisposable
    {
        /// <summary>
        /// Set once by the constructor and used in every connection string; it is the only state
        /// the object holds.
        /// </summary>
        String dbFilePath = String.Empty;

        /// <summary>
        /// With _create_db true (the default) a missing file and its directory are created, giving
        /// an empty database; with false the path is only stored.
        /// </summary>
        public SQLiteRetriever(String _dbFilePath, Boolean _create_db = true)
        {
            dbFilePath = _dbFilePath;
            if (_create_db)
            {
                if (!File.Exists(dbFilePath))
                {
                    String dirPath = Path.GetDirectoryName(dbFilePath);
                    if (!String.IsNullOrEmpty(dirPath) && !Directory.Exists(dirPath))
                    {
                        Directory.CreateDirectory(dirPath);
                    }
                    SQLiteConnection.CreateFile(dbFilePath);
                }
            }
        }
        /// <summary>
        /// Empty because no connection outlives a single method call.
        /// </summary>
        public void Dispose()
        {
            
        }

        /// <summary>
        /// Looks up one row by primary key through Dapper.Contrib. It returns null both when no row
        /// matches and when an error occurred, since the catch only logs.
        /// </summary>
        public T Get<T>(Object primaryKey) where T : class
        {
            T result = null;
            try
            {
                if (!is_table_exist(typeof(T).Name))
                {
                    create_table<T>();
                }

                // Version=3 selects the SQLite 3 file format; the same string is rebuilt in every
                // method.
                using (IDbConnection conn = new SQLiteConnection(String.Format("Data Source={0};Version=3;", dbFilePath)))
                {
                    conn.Open();
                    result = conn.Get<T>(primaryKey);
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "DB ERROR - Get(" + typeof(T).FullName + ") pk_value=" + primaryKey);
            }
            return result;

        }

        /// <summary>
        /// The key column comes from the Key or ExplicitKey attribute. Dapper expands the list
        /// parameter, so keys "a" and "b" each become their own bound parameter inside the IN list
        /// rather than being spliced into the SQL text.
        /// </summary>
        public List<T> Get<T>(List<String> primaryKeys) where T : class
        {
            List<T> result = new List<T>();

            String column_name = get_primary_key_column_name<T>();
            try
            {
                if (!is_table_exist(typeof(T).Name))
                {
                    create_table<T>();
                }

                using (IDbConnection conn = new SQLiteConnection(String.Format("Data Source={0};Version=3;", dbFilePath)))
                {
                    conn.Open();
                    String sql = String.Format("SELECT * FROM {0} WHERE {1} IN @primaryKeys", typeof(T).Name, column_name);
                    IEnumerable<T> temp = conn.Query<T>(sql, new { primaryKeys });
                    if (temp != null)
                    {
                        result = temp.ToList();
                    }

                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "DB ERROR - Get(" + typeof(T).FullName + ") pk_values=" + JsonUtil.SerializeObject(primaryKeys));
            }
            return result;
        }
        public List<T> Get<T>(List<Int32> primaryKeys) where T : class
        {
            List<T> result = new List<T>();

            String column_name = get_primary_key_column_name<T>();
            try
            {
                if (!is_table_exist(typeof(T).Name))
                {
                    create_table<T>();
                }

                using (IDbConnection conn = new SQLiteConnection(String.Format("Data Source={0};Version=3;", dbFilePath)))
                {
                    conn.Open();
                    // Integer keys are written into the SQL text instead: [3, 7] gives WHERE Id IN
                    // (3,7) when the key column is Id.
                    String sql = String.Format("SELECT * FROM {0} WHERE {1} IN ({2})", typeof(T).Name, column_name, String.Join(",", primaryKeys));
                    IEnumerable<T> temp = conn.Query<T>(sql);
                    if (temp != null)
                    {
                        result = temp.ToList();
                    }

                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "DB ERROR - Get(" + typeof(T).FullName + ") pk_values=" + JsonUtil.SerializeObject(primaryKeys));
            }
            return result;
        }

        /// <summary>
        /// Returns every row of the type's table; a newly created table is empty, so the first call
        /// on a type returns an empty list.
        /// </summary>
        public List<T> GetAll<T>() where T : class
        {
            List<T> result = new List<T>();

            try
            {
                if (!is_table_exist(typeof(T).Name))
                {
                    create_table<T>();
                }

                using (IDbConnection conn = new SQLiteConnection(String.Format("Data Source={0};Version=3;", dbFilePath)))
                {
                    conn.Open();
                    IEnumerable<T> temp = conn.GetAll<T>();
                    if (temp != null)
                    {
                        result = temp.ToList();
                    }
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "DB ERROR - GetAll(" + typeof(T).FullName + ")");
            }
            return result;
        }

        /// <summary>
        /// The type must have a property whose first attribute is Key or ExplicitKey, because the
        /// key value is read by reflection before the try block.
        /// </summary>
        public void InsertorUpdate<T>(T _obj) where T : class
        {
            String column_name = get_primary_key_column_name<T>();
            Object primaryKeyValue = _obj.GetType().GetProperty(column_name).GetValue(_obj, null);

            try
            {
                if (!is_table_exist(typeof(T).Name))
                {
                    create_table<T>();
                }

                using (IDbConnection conn = new SQLiteConnection(String.Format("Data Source={0};Version=3;", dbFilePath)))
                {
                    conn.Open();
                    // An existing row with this key means update, none means insert.
                    var temp = conn.Get<T>(primaryKeyValue);
                    if (temp == null)
                    {
                        try
                        {
                            conn.Insert<T>(_obj);
                        }
                        catch (Exception ex)
                        {
                            // If a row with the same key is stored between the lookup and the
                            // insert, the unique-constraint error is recognised by its message
                            // text and the object is updated instead. Any other error goes on to
                            // the outer catch and is logged.
                            if (ex.Message.Contains("UNIQUE constraint failed"))
                            {
                                conn.Update<T>(_obj);
                            }
                            else
                            {
                                throw ex;
                            }
                        }
                    }
                    else
                    {
                        conn.Update<T>(_obj);
                    }
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "DB ERROR - InsertorUpdate(" + typeof(T).FullName + ") values=" + JsonUtil.SerializeObject(_obj));
            }
        }

        /// <summary>
        /// Saves items one at a time through InsertorUpdate, so each item gets its own table check,
        /// lookup and connections. A failure inside one item's database work is logged and the loop
        /// goes on.
        /// </summary>
        public void InsertorUpdateAll<T>(IEnumerable<T> _list) where T : class
        {
            String column_name = get_primary_key_column_name<T>();
            foreach (T item in _list)
            {
                InsertorUpdate(item);
            }
        }

        /// <summary>
        /// Plain insert with no key lookup; a duplicate key raises an error that is only logged, so
        /// the object is not stored.
        /// </summary>
        public void Insert<T>(T _obj) where T : class
        {
            try
            {
                if (!is_table_exist(typeof(T).Name))
                {
                    create_table<T>();
                }

                using (IDbConnection conn = new SQLiteConnection(String.Format("Data Source={0};Version=3;", dbFilePath)))
                {
                    conn.Open();
                    conn.Insert<T>(_obj);
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "DB ERROR - Insert(" + typeof(T).FullName + ") values=" + JsonUtil.SerializeObject(_obj));
            }
        }

        /// <summary>
        /// Has no class constraint. The whole sequence is passed to Dapper.Contrib's Insert on one
        /// connection, and the table is checked and named by the element type.
        /// </summary>
        public void InsertAll<T>(IEnumerable<T> _list)
        {
            try
            {
                if (!is_table_exist(typeof(T).Name))
                {
                    create_table<T>();
                }

                using (IDbConnection conn = new SQLiteConnection(String.Format("Data Source={0};Version=3;", dbFilePath)))
                {
                    conn.Open();
                    conn.Insert(_list);
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "DB ERROR - InsertAll(" + typeof(T).FullName + ") values=" + JsonUtil.SerializeObject(_list));
            }
        }

        /// <summary>
        /// Dapper.Contrib matches the row by the key property; when no row matches, nothing changes
        /// and nothing is logged.
        /// </summary>
        public void Update<T>(T _obj) where T : class
        {
            try
            {
                if (!is_table_exist(typeof(T).Name))
                {
                    create_table<T>();
                }

                using (IDbConnection conn = new SQLiteConnection(String.Format("Data Source={0};Version=3;", dbFilePath)))
                {
                    conn.Open();
                    conn.Update<T>(_obj);
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "DB ERROR - Update(" + typeof(T).FullName + ") values=" + JsonUtil.SerializeObject(_obj));
            }
        }

        /// <summary>
        /// Updates the whole sequence on one connection in one call, with the table checked by
        /// element type.
        /// </summary>
        public void UpdateAll<T>(IEnumerable<T> _list)
        {
            try
            {
                if (!is_table_exist(typeof(T).Name))
                {
                    create_table<T>();
                }

                using (IDbConnection conn = new SQLiteConnection(String.Format("Data Source={0};Version=3;", dbFilePath)))
                {
                    conn.Open();
                    conn.Update(_list);
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "DB ERROR - UpdateAll(" + typeof(T).FullName + ") values=" + JsonUtil.SerializeObject(_list));
            }
        }

        /// <summary>
        /// Removes the row whose key equals the object's key property; the other property values
        /// are ignored.
        /// </summary>
        public void Delete<T>(T _obj) where T : class
        {
            try
            {
                if (!is_table_exist(typeof(T).Name))
                {
                    create_table<T>();
                }

                using (IDbConnection conn = new SQLiteConnection(String.Format("Data Source={0};Version=3;", dbFilePath)))
                {
                    conn.Open();
                    conn.Delete<T>(_obj);
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "DB ERROR - Delete(" + typeof(T).FullName + ") values=" + JsonUtil.SerializeObject(_obj));
            }
        }

        /// <summary>
        /// Deletes every row whose given column equals _value. The value is bound as a parameter,
        /// while the column name goes into the SQL text as given.
        /// </summary>
        public void Delete<T>(String _column_name, Object _value) where T : class
        {
            try
            {
                if (!is_table_exist(typeof(T).Name))
                {
                    create_table<T>();
                }

                using (IDbConnection conn = new SQLiteConnection(String.Format("Data Source={0};Version=3;", dbFilePath)))
                {
                    conn.Open();
                    string sql = String.Format("DELETE FROM {0} WHERE {1} = @value", typeof(T).Name, _column_name);
                    conn.Execute(sql, new { value = _value });
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "DB ERROR - Delete(" + typeof(T).FullName + ") column_name=" + _column_name
                    + " value=" + _value);
            }
        }

        /// <summary>
        /// Uses the same list expansion as the string-keyed Get, so every row whose key is in the
        /// list is removed.
        /// </summary>
        public void Delete<T>(List<String> primaryKeys) where T : class
        {
            String column_name = get_primary_key_column_name<T>();
            try
            {
                if (!is_table_exist(typeof(T).Name))
                {
                    create_table<T>();
                }

                using (IDbConnection conn = new SQLiteConnection(String.Format("Data Source={0};Version=3;", dbFilePath)))
                {
                    conn.Open();
                    String sql = String.Format("DELETE FROM {0} WHERE {1} IN @primaryKeys", typeof(T).Name, column_name);
                    conn.Execute(sql, new { primaryKeys });
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "DB ERROR - Delete(" + typeof(T).FullName + ") pk_values=" + JsonUtil.SerializeObject(primaryKeys));
            }
        }
        /// <summary>
        /// Integer keys are joined into the SQL text, as in the integer-keyed Get: [3, 7] deletes
        /// rows WHERE key IN (3,7).
        /// </summary>
        public void Delete<T>(List<Int32> primaryKeys) where T : class
        {
            String column_name = get_primary_key_column_name<T>();
            try
            {
                if (!is_table_exist(typeof(T).Name))
                {
                    create_table<T>();
                }

                using (IDbConnection conn = new SQLiteConnection(String.Format("Data Source={0};Version=3;", dbFilePath)))
                {
                    conn.Open();
                    String sql = String.Format("DELETE FROM {0} WHERE {1} IN ({2})", typeof(T).Name, column_name, String.Join(",", primaryKeys));
                    conn.Execute(sql);
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "DB ERROR - Delete(" + typeof(T).FullName + ") pk_values=" + JsonUtil.SerializeObject(primaryKeys));
            }
        }

        /// <summary>
        /// Removes every row but keeps the table; for a type never stored before, the table is
        /// first created and then emptied.
        /// </summary>
        public void DeleteAll<T>() where T : class
        {
            try
            {
                if (!is_table_exist(typeof(T).Name))
                {
                    create_table<T>();
                }

                using (IDbConnection conn = new SQLiteConnection(String.Format("Data Source={0};Version=3;", dbFilePath)))
                {
                    conn.Open();
                    conn.DeleteAll<T>();
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "DB ERROR - DeleteAll(" + typeof(T).FullName + ")");
            }
        }

        /// <summary>
        /// Runs caller-supplied SQL with Dapper parameters. Unlike the other methods it creates no
        /// table, and when the database file is missing it returns an empty list without opening a
        /// connection.
        /// </summary>
        public List<T> Query<T>(String _sql, Object _parameters) where T : class
        {
            List<T> result = new List<T>();

            try
            {
                if (File.Exists(dbFilePath))
                {
                    using (IDbConnection conn = new SQLiteConnection(String.Format("Data Source={0};Version=3;", dbFilePath)))
                    {
                        conn.Open();
                        IEnumerable<T> temp = conn.Query<T>(_sql, _parameters);
                        if (temp != null)
                        {
                            result = temp.ToList();
                        }
                        conn.Close();
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "DB ERROR - Query(" + typeof(T).FullName + ") sql=" + _sql + " parameters=" + JsonUtil.SerializeObject(_parameters));
            }
            return result;
        }

        /// <summary>
        /// Has no try of its own; every caller invokes it inside its try, so any exception is
        /// logged there.
        /// </summary>
        Boolean is_table_exist(String tableName)
        {
            Boolean result = false;
            using (IDbConnection conn = new SQLiteConnection(String.Format("Data Source={0};Version=3;", dbFilePath)))
            {
                conn.Open();
                // Matches the table name exactly through a bound parameter; any returned row means
                // the table exists.
                IEnumerable<String> temp = conn.Query<String>("SELECT tbl_name FROM sqlite_master WHERE type='table' AND name = @tableName", new { tableName });
                if (temp != null && temp.Count() > 0)
                {
                    result = true;
                }
                conn.Close();
            }
            return result;
        }

        /// <summary>
        /// Builds a CREATE TABLE statement with one column per public property, named after the
        /// property, and runs it on its own connection. Column types come from the first word of
        /// PropertyInfo.ToString(), which is the type name: "Int32 Count" gives Int32 and then
        /// integer.
        /// </summary>
        void create_table<T>()
        {
            String query = "CREATE TABLE " + typeof(T).Name + " (";
            foreach (MemberInfo property in typeof(T).GetMembers())
            {
                if (property.MemberType.ToString() == "Property")
                {
                    String columnName = property.Name;
                    // String and DateTime print namespace-qualified while primitives do not, which
                    // is why the comparisons below use both forms. A type not listed keeps its
                    // printed name as the column type, and an enum maps to integer.
                    String propertyType = property.ToString().Split(' ')[0];
                    if (propertyType == "System.String")
                    {
                        propertyType = "varchar";
                    }
                    else if (propertyType == "Boolean")
                    {
                        propertyType = "integer";
                    }
                    else if (propertyType == "Single")
                    {
                        propertyType = "float";
                    }
                    else if (propertyType == "Int16")
                    {
                        propertyType = "integer";
                    }
                    else if (propertyType == "Int32")
                    {
                        propertyType = "integer";
                    }
                    else if (propertyType == "Int64")
                    {
                        propertyType = "integer";
                    }
                    else if (propertyType == "System.DateTime")
                    {
                        propertyType = "datetime";
                    }
                    else if (((PropertyInfo)property).PropertyType.IsEnum)
                    {
                        propertyType = "integer";
                    }
                    // Only the first attribute is checked, so a Key or ExplicitKey attribute
                    // placed after another attribute does not make the column a primary key.
                    if (property.CustomAttributes.Count() > 0)
                    {
                        if (property.GetCustomAttributes().ToList()[0].GetType().Name == "KeyAttribute" || property.GetCustomAttributes().ToList()[0].GetType().Name == "ExplicitKeyAttribute")
                        {
                            propertyType += " primary key not null";
                        }
                    }
                    query += columnName + " " + propertyType + ", ";
                }
            }
            // Cuts the trailing ", " left by the last column and closes the list: "A integer, B
            // varchar, " becomes "A integer, B varchar)".
            query = query.Remove(query.Length - 2) + ")";

            using (IDbConnection conn = new SQLiteConnection(String.Format("Data Source={0};Version=3;", dbFilePath)))
            {
                conn.Open();
                conn.Execute(query);
                conn.Close();
            }
        }

        /// <summary>
        /// Returns the name of the first public property whose first attribute is Key or
        /// ExplicitKey, matched by attribute type name. It returns null when there is none, and any
        /// error is logged and also gives null.
        /// </summary>
        String get_primary_key_column_name<T>()
        {
            String column_name = null;
            try
            {
                foreach (MemberInfo property in typeof(T).GetMembers())
                {
                    if (property.MemberType.ToString() == "Property" && property.CustomAttributes.Count() > 0)
                    {
                        if (property.GetCustomAttributes().ToList()[0].GetType().Name == "KeyAttribute" || property.GetCustomAttributes().ToList()[0].GetType().Name == "ExplicitKeyAttribute")
                        {
                            column_name = property.Name;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "DB ERROR - get_primary_key_column_name of table " + typeof(T).FullName);
            }
            return column_name;
        }

    }
}
