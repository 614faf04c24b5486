/*
 * Wraps one ADO.NET stored-procedure command built from a linq2db DataConnection. The constructor
 * binds the command to that connection and to its current transaction, and the AddParameter
 * overloads fill in its parameters. One of Execute, FirstOrDefault or ToList then runs it, and
 * after the run GetParameter reads back output values. Result rows are read in full into a list of
 * records, which Map turns into objects by matching column names to writable properties. Dispose
 * releases only the command; the connection stays with the DataConnection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using LinqToDB.Data;

namespace BRARENEX.DAL.Core
{
    /// <summary>
    /// Runs one named stored procedure on the connection (and transaction) of a DatabaseContext.
    /// </summary>
    public class DatabaseCommand : IDatabaseCommand
    {
        /// <summary>
        /// Created once per instance and reused by every call, so parameters build up across
        /// AddParameter calls and each run sends all of them.
        /// </summary>
        private readonly DbCommand _command;

        public DatabaseCommand(DataConnection db, string procName)
        {
            // OpenDbConnection gives the DataConnection's own connection, opened if needed.
            // Copying its Transaction next puts this command inside any transaction already begun
            // there, so its work commits or rolls back with the rest of the context.
            _command = db.OpenDbConnection().CreateCommand();
            _command.Transaction = db.Transaction;
            _command.CommandType = CommandType.StoredProcedure;
            // With CommandType.StoredProcedure the text is a procedure name rather than SQL, and
            // the parameters are passed by name.
            _command.CommandText = procName;
        }

        /// <summary>
        /// The shorter overloads all forward to the six-argument one. Where an argument isn't given
        /// they pass size 0, precision 0 and Input, and 0 leaves the provider's default in place.
        /// </summary>
        public IDbDataParameter AddParameter(string paramName, DbType paramType, object paramValue)
            => AddParameter(paramName, paramType, paramValue, 0, 0, ParameterDirection.Input);

        public IDbDataParameter AddParameter(string paramName, DbType paramType, ParameterDirection direction)
            => AddParameter(paramName, paramType, null, 0, 0, direction);

        public IDbDataParameter AddParameter(string paramName, DbType paramType, object paramValue, ParameterDirection direction)
            => AddParameter(paramName, paramType, paramValue, 0, 0, direction);

        public IDbDataParameter AddParameter(string paramName, DbType paramType, ParameterDirection direction, int size)
            => AddParameter(paramName, paramType, null, size, 0, direction);

        public IDbDataParameter AddParameter(string paramName, DbType paramType, object paramValue, int size)
            => AddParameter(paramName, paramType, paramValue, size, 0, ParameterDirection.Input);

        public IDbDataParameter AddParameter(string paramName, DbType paramType, object paramValue, int size, ParameterDirection direction)
            => AddParameter(paramName, paramType, paramValue, size, 0, direction);

        public IDbDataParameter AddParameter(string paramName, DbType paramType, object paramValue, int size, byte precision)
            => AddParameter(paramName, paramType, paramValue, size, precision, ParameterDirection.Input);

        /// <summary>
        /// Builds and attaches one parameter. A null value becomes DBNull.Value, so the procedure
        /// receives SQL NULL. Size and precision are set only when positive.
        /// </summary>
        public IDbDataParameter AddParameter(string paramName, DbType paramType, object paramValue, int size, byte precision, ParameterDirection direction)
        {
            var parameter = _command.CreateParameter();
            parameter.ParameterName = paramName;
            parameter.DbType = paramType;
            parameter.Direction = direction;
            parameter.Value = paramValue ?? DBNull.Value;
            if (size > 0) parameter.Size = size;
            if (precision > 0) parameter.Precision = precision;
            // Returned so callers can keep it and read its Value once an output or return-value
            // parameter has been filled.
            _command.Parameters.Add(parameter);
            return parameter;
        }

        /// <summary>
        /// Runs the procedure and reads every row of the first result set only, closing the reader
        /// before returning.
        /// </summary>
        public IList<IDataRecord> ExecuteRecordset()
        {
            using (var reader = _command.ExecuteReader())
            {
                // DbDataReader enumerates copies of its rows, so they outlive the reader.
                return reader.Cast<IDataRecord>().ToList();
            }
        }

        /// <summary>
        /// Runs without reading rows; output parameters can be read through GetParameter
        /// afterwards.
        /// </summary>
        public int Execute()
        {
            return _command.ExecuteNonQuery();
        }

        /// <summary>
        /// Reads all rows but maps only the first; with no rows it returns default(T), which is
        /// null for a class type.
        /// </summary>
        public T FirstOrDefault<T>() where T : new()
        {
            var record = ExecuteRecordset().FirstOrDefault();
            return record == null ? default(T) : Map<T>(record);
        }

        /// <summary>
        /// Maps every row to a T; no rows give an empty collection.
        /// </summary>
        public EntityCollection<T> ToList<T>() where T : BusinessBaseObject, new()
        {
            return new EntityCollection<T>(ExecuteRecordset().Select(Map<T>));
        }

        public object GetParameter(string p)
        {
            var value = _command.Parameters[p].Value;
            // DBNull comes back as null, so callers test for null rather than DBNull.
            return value == DBNull.Value ? null : value;
        }

        /// <summary>Sets each writable property named like a column (any case).</summary>
        private static T Map<T>(IDataRecord record) where T : new()
        {
            // Properties with no matching column keep whatever the parameterless constructor left
            // in them.
            var item = new T();
            for (var i = 0; i < record.FieldCount; i++)
            {
                // Matching is by name without regard to case: a column USERID fills UserId, but
                // user_id does not.
                var property = typeof(T).GetProperty(record.GetName(i), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                var value = record.GetValue(i);
                // Columns with no property, read-only properties and NULL values are skipped, so a
                // NULL leaves the property at its default instead of failing conversion.
                if (property == null || !property.CanWrite || value == DBNull.Value) continue;
                // For a Nullable<T> property the conversion targets T, and SetValue accepts the
                // boxed T for the nullable.
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                // Convert.ChangeType cannot produce an enum, hence Enum.ToObject. A column holding
                // 2 for an enum property becomes the member whose value is 2, while a long 5 for
                // an int property becomes int 5.
                property.SetValue(item, type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type));
            }
            return item;
        }

        public void Dispose()
        {
            _command.Dispose();
        }
    }
}
