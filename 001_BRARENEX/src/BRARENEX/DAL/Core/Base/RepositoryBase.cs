/*
 * Runs stored procedures for derived repositories through one private helper. Each call opens a
 * DatabaseContext and takes its write connection: the open UnitOfWorkScope's, else a new
 * ReadCommitted transaction. It builds the command, lets the caller's delegate execute it, copies
 * output values back and calls SaveChanges. Inside a scope the commit is left to the scope. A
 * procedure that throws skips SaveChanges, so the disposed context drops its own transaction.
 */
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;

namespace BRARENEX.DAL.Core.Base
{
    /// <summary>
    /// The shared base of the stored-procedure repositories: runs a named procedure with its
    /// parameters in the open UnitOfWorkScope, or else in a transaction of its own that commits
    /// when the call succeeds. Output parameter values are copied back to the given parameters.
    /// </summary>
    public abstract class RepositoryBase
    {
        protected object ExecProcScalar(string procName, params SqlParameter[] parameters)
        {
            // ExecuteScalar yields the first column of the first row, or null when the procedure
            // returns no rows.
            return Exec(procName, parameters, command => command.ExecuteScalar());
        }

        protected DataSet ExecProcDS(string procName, params SqlParameter[] parameters)
        {
            // Each result set becomes one DataTable, in order: two SELECTs give Tables[0] and
            // Tables[1].
            return Exec(procName, parameters, command =>
            {
                var dataSet = new DataSet();
                using (var reader = command.ExecuteReader())
                {
                    // DataTable.Load moves the reader on to the next result set.
                    while (!reader.IsClosed)
                    {
                        var table = new DataTable();
                        table.Load(reader);
                        dataSet.Tables.Add(table);
                    }
                }
                return dataSet;
            });
        }

        protected int ExecProcNonQuery(string procName, params SqlParameter[] parameters)
        {
            return Exec(procName, parameters, command => command.ExecuteNonQuery());
        }

        private static TResult Exec<TResult>(string procName, SqlParameter[] parameters, System.Func<DbCommand, TResult> run)
        {
            using (var context = new DatabaseContext())
            {
                var db = context.WriteDb;
                using (var command = db.OpenDbConnection().CreateCommand())
                {
                    command.Transaction = db.Transaction;
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandText = procName;
                    // ToList forces this lazy Select before the command runs, so every parameter
                    // is attached, and keeps the copies in the given order for the output loop
                    // below.
                    var sent = parameters.Select(p =>
                    {
                        var parameter = command.CreateParameter();
                        parameter.ParameterName = p.ParameterName;
                        parameter.Direction = p.Direction;
                        parameter.Value = p.Value ?? System.DBNull.Value;
                        if (p.Size > 0) parameter.Size = p.Size;
                        command.Parameters.Add(parameter);
                        return parameter;
                    }).ToList();
                    var result = run(command);
                    // This runs after the delegate has finished and any reader is closed, since
                    // output and return values are only set then; sent[i] matches parameters[i] by
                    // index.
                    for (var i = 0; i < parameters.Length; i++)
                        if (parameters[i].Direction != ParameterDirection.Input)
                            parameters[i].Value = sent[i].Value;
                    context.SaveChanges();
                    return result;
                }
            }
        }
    }
}
