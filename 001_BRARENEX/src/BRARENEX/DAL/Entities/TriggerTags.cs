using System;
using System.Data;
#region custom using  
#endregion
namespace BRARENEX.DAL.Entities
{       
    /// <summary>
    /// One row of [TriggerTags], pairing a tag name with a trigger. Neither mapped column is the
    /// primary key, so one trigger may carry several tags.
    /// </summary>
    public class TriggerTags :BRARENEX.DAL.Core.Base.BusinessBaseObject // Base
    {
        #region Private Variables 
        string _triggerTagName;
        int _triggerId; 
        #endregion 
 		/// <summary>
		/// Property Maps To SQL Table.Field: [TriggerTags].[TriggerTagName]  
		/// Data Type : nvarchar
		/// Primary Key : False</summary> 
		public string TriggerTagName
		{
			get
			{              
			    return _triggerTagName;                
			}
			set { _triggerTagName = value; }
		}
 		/// <summary>
		/// Property Maps To SQL Table.Field: [TriggerTags].[TriggerId]  
		/// Data Type : int
		/// Primary Key : False</summary> 
		public int TriggerId
		{
			get
			{              
			    return _triggerId;                
			}
			set { _triggerId = value; }
		}
		/// <summary>
		/// Reads nothing from the row and always reports success, so callers that rely on this
		/// method get an object with default values: a null tag name and trigger id 0.
		/// </summary>
		public override bool MapData(DataRow row) {
			return true;
		}
    } //End of class TriggerTags
} //End of namespace
