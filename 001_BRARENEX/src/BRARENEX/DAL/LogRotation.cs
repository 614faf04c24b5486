/*
 * Carries the settings of one log rotation rule as a BusinessBaseObject: who owns it, which
 * condition and action apply, the limits involved, the platform, and the users who added and last
 * changed it. Properties pass straight through to private fields, and nothing fills them from a
 * data row, so values come only from callers setting them.
 */
using System;
using System.Data;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL
{
    public class LogRotation : BusinessBaseObject
    {
        #region fields

        /// <summary>
        /// Fields start at 0 or null until a caller assigns them, and no setter checks ranges, so
        /// negative limits or null type strings are kept exactly as given.
        /// </summary>
        private Int32 _LogRotationId; private int _OwnerId; private string _ConditionType; private string _ActionType; private int _SizeLimit; private int _DaysLimit; private int _FileCountLimit;
        private int _Platform;
        private string _PlatformName;
        private int _AddedBy;
        private int _ModifiedBy;
        #endregion

        #region Properties

        public Int32 LogRotationId
        {
            get { return _LogRotationId; }
            set { _LogRotationId = value; }
        }
        public int OwnerId
        {
            get { return _OwnerId; }
            set { _OwnerId = value; }
        }
        public string ConditionType
        {
            get { return _ConditionType; }
            set { _ConditionType = value; }
        }
        public string ActionType
        {
            get { return _ActionType; }
            set { _ActionType = value; }
        }
        public int SizeLimit
        {
            get { return _SizeLimit; }
            set { _SizeLimit = value; }
        }
        public int DaysLimit
        {
            get { return _DaysLimit; }
            set { _DaysLimit = value; }
        }
        public int FileCountLimit
        {
            get { return _FileCountLimit; }
            set { _FileCountLimit = value; }
        }
        public int Platform
        {
            get { return _Platform; }
            set { _Platform = value; }
        }
        public string PlatformName
        {
            get { return _PlatformName; }
            set { _PlatformName = value; }
        }
        public int AddedBy
        {
            get { return _AddedBy; }
            set { _AddedBy = value; }
        }
        public int ModifiedBy
        {
            get { return _ModifiedBy; }
            set { _ModifiedBy = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Ignores the row, even a null one, and reports success while leaving every field
        /// unchanged.
        /// </summary>
        public override bool MapData(DataRow row)
        {
            return true;
        }
        #endregion

    }
}
