using System.Data;

namespace BRARENEX.DAL.Core.Base
{
    /// <summary>
    /// Base of every business entity. Entities are plain classes mapped to tables by
    /// DatabaseSchema; MapData fills one from a row returned by a named procedure.
    /// </summary>
    public abstract class BusinessBaseObject
    {
        /// <summary>The page a listing asks for (criteria only, not stored).</summary>
        public int PageNumber { get; set; }
        public int PageSize { get; set; }

        public virtual bool MapData(DataRow row)
        {
            return true;
        }
    }
}
