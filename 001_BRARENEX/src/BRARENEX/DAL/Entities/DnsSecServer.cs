/*
 * Carries the DNSSEC settings tied to a server role as a plain property bag. It holds an id, the
 * owning ServerRoleId and an on/off switch, plus text values for the denial-of-existence mode, key
 * rollover, signing keys and key lengths. Nothing converts or checks these values, so callers read
 * and write them exactly as given.
 */
using System;
using System.Data;
using System.Resources;
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core;
namespace BRARENEX.DAL.Entities
{
	public class DnsSecServer : BusinessBaseObject
	{
		public DnsSecServer()
		{

		}
		
		private System.Int32 _DnsSecId;
		public System.Int32 DnsSecId
		{
			get { return _DnsSecId; } set { _DnsSecId = value; } 
		}
		
		private System.Int32 _ServerRoleId;
		public System.Int32 ServerRoleId
		{
			get { return _ServerRoleId; } set { _ServerRoleId = value; } 
		}
		
		private System.Boolean _EnableDnsSec;
		public System.Boolean EnableDnsSec
		{
			get { return _EnableDnsSec; } set { _EnableDnsSec = value; } 
		}
		
		private System.String _DenialOfExistence;
		public System.String DenialOfExistence
		{
			get { return _DenialOfExistence; } set { _DenialOfExistence = value; } 
		}
		
		/// <summary>
		/// This is held as a string rather than a Boolean like EnableDnsSec, so any parsing is left
		/// to the code that reads it.
		/// </summary>
		private System.String _EnableRfcKeyRollover;
		public System.String EnableRfcKeyRollover
		{
			get { return _EnableRfcKeyRollover; } set { _EnableRfcKeyRollover = value; } 
		}
		
		private System.String _KeySigningKey;
		public System.String KeySigningKey
		{
			get { return _KeySigningKey; } set { _KeySigningKey = value; } 
		}
		
		private System.String _ZoneSigningKey;
		public System.String ZoneSigningKey
		{
			get { return _ZoneSigningKey; } set { _ZoneSigningKey = value; } 
		}
		
		/// <summary>
		/// Key lengths are kept as text too, so no numeric range is enforced.
		/// </summary>
		private System.String _KSKKeyLength;
		public System.String KSKKeyLength
		{
			get { return _KSKKeyLength; } set { _KSKKeyLength = value; } 
		}
		
		private System.String _ZSKKeyLength;
		public System.String ZSKKeyLength
		{
			get { return _ZSKKeyLength; } set { _ZSKKeyLength = value; } 
		}
		
		#region "Mapping"

		public override bool MapData(DataRow row)
		{
			return true;
		}

		#endregion
	}
}
