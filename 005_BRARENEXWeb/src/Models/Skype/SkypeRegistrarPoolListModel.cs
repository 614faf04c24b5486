/*
 * Wraps a list of registrar pool entries together with whatever status fields StatusModel
 * supplies.
 */
#region Imports
using System.Collections.Generic;
using System.Web;
using BRARENEX.Common;
using BRARENEX.Web.Models.Shared;
#endregion Imports

namespace BRARENEX.Web.Models.Skype
{
    public class SkypeRegistrarPoolListModel : StatusModel
    {
        #region Constructors
        public SkypeRegistrarPoolListModel()
        { }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// A public field rather than a property; the empty constructor leaves it null until a
        /// caller assigns a list.
        /// </summary>
        public IList<SkypeRegistrarPoolModel> Pools;
        #endregion
    }
}
