using System;

namespace BRARENEX.DAL.Core.Interfaces
{
    /// <summary>
    /// The IDatabaseContext interface is used to execute IDatabaseCommands
    /// </summary>
    public interface IDatabaseContext : IDisposable
    {
        /// <summary>
        /// Creates a new IDatabaseCommand based off the stored procedure name specified
        /// </summary>
        /// <param name="procName">The stored procedure name to use</param>
        /// <returns>IDatabaseCommand ready to use with the specified stored procedure</returns>
        IDatabaseCommand CreateCommand(string procName);

        /// <summary>
        /// Saves all changes to the database.
        /// </summary>
        void SaveChanges();
    }
}
