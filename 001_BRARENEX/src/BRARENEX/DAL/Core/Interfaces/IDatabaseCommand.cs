using System;
using System.Collections.Generic;
using System.Data;

namespace BRARENEX.DAL.Core.Interfaces
{
    /// <summary>
    /// Performs data operations against a data store using explicitly defined commands
    /// </summary>
    public interface IDatabaseCommand : IDisposable
    {
        // Parameter methods for stored procedures

        /// <summary>
        /// Adds an input parameter to the IDatabaseCommand
        /// </summary>
        /// <param name="paramName">Parameter name defined in sp</param>
        /// <param name="paramType">DbType for the parameter. Use FromType()</param>
        /// <param name="paramValue">Initial value data to store in the parameter</param>

        IDbDataParameter AddParameter(string paramName, DbType paramType, object paramValue);

        /// <summary>
        /// Adds a typed parameter with the given direction to the IDatabaseCommand
        /// </summary>
        /// <param name="paramName">The bind name of the parameter to use</param>
        /// <param name="paramType">DbType for the parameter. Use FromType()</param>
        /// <param name="direction">Input or Output</param>

        IDbDataParameter AddParameter(string paramName, DbType paramType, ParameterDirection direction);

        /// <summary>
        /// Adds an input parameter to the IDatabaseCommand
        /// </summary>
        /// <param name="paramName">The bind name of the parameter to use</param>
        /// <param name="paramType">DbType for the parameter. Use FromType()</param>
        /// <param name="paramValue">Initial value data to store in the parameter</param>
        /// <param name="direction">Input or Output</param>

        IDbDataParameter AddParameter(string paramName, DbType paramType, object paramValue, ParameterDirection direction);

        /// <summary>
        /// Adds a typed parameter to the IDatabaseCommand of specified size
        /// </summary>
        /// <param name="paramName">The bind name of the parameter to use</param>
        /// <param name="paramType">DbType for the parameter. Use FromType()</param>
        /// <param name="direction">Input or Output</param>
        /// <param name="size">Length of the parameter value, required for strings</param>

        IDbDataParameter AddParameter(string paramName, DbType paramType, ParameterDirection direction, int size);

        /// <summary>
        /// Adds an typed input parameter of specified size to the IDatabaseCommand
        /// </summary>
        /// <param name="paramName">The bind name of the parameter to use</param>
        /// <param name="paramType">DbType for the parameter. Use FromType()</param>
        /// <param name="paramValue">Initial value data to store in the parameter</param>
        /// <param name="size">Length of the parameter value, required for strings</param>

        IDbDataParameter AddParameter(string paramName, DbType paramType, object paramValue, int size);


        /// <summary>
        /// Adds an input parameter to the IDatabaseCommand
        /// </summary>
        /// <param name="paramName">Parameter name defined in sp</param>
        /// <param name="paramType">DbType for the parameter. Use FromType()</param>
        /// <param name="paramValue">Initial value data to store in the parameter</param>
        /// <param name="size">Length of the parameter value, required for strings</param>
        /// <param name="direction">Input or Output</param>
        IDbDataParameter AddParameter(string paramName, DbType paramType, object paramValue, int size, ParameterDirection direction);

        /// <summary>
        /// Precision only matters for decimal-like DbTypes. Size and precision together describe a
        /// value such as a decimal of size 18 with precision 2.
        /// </summary>
        IDbDataParameter AddParameter(string paramName, DbType paramType, object paramValue, int size, byte precision);

        /// <summary>
        /// Same as the precision overload above, but the direction can be set, so an output decimal
        /// parameter keeps its declared precision.
        /// </summary>
        IDbDataParameter AddParameter(string paramName, DbType paramType, object paramValue, int size, Byte precision, ParameterDirection direction);

        /// <summary>
        /// Returns every row of the result set as records. Callers read columns by name or ordinal,
        /// and an empty result gives an empty list.
        /// </summary>
        IList<IDataRecord> ExecuteRecordset();
        
        /// <summary>
        /// Runs the procedure without reading rows. The returned count is whatever the provider
        /// reports for affected rows.
        /// </summary>
        int Execute();
        
        /// <summary>
        /// T only needs a parameterless constructor, so this can map a single row into types
        /// outside the business entity hierarchy. With no rows the result is default(T).
        /// </summary>
        T FirstOrDefault<T>() where T :  new();
        
        /// <summary>
        /// Unlike FirstOrDefault, T must derive from BusinessBaseObject, because the result is an
        /// EntityCollection of business entities.
        /// </summary>
        Core.Base.EntityCollection<T> ToList<T>() where T : Core.Base.BusinessBaseObject,  new();
        /// <summary>
        /// Reads a parameter back by its bind name, typically an output parameter after Execute has
        /// run.
        /// </summary>
        object GetParameter(string p);
   }
}
