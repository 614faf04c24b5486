/*
 * Bit values of the Active Directory userAccountControl attribute, each a single bit, so several
 * are combined with bitwise OR and tested with AND. The enum has no Flags attribute, so ToString
 * on a combined value gives a number.
 */
namespace BRARENEX.Web.Common.Enums
{
    public enum AdUserAccountControl
    {
        Script = 0x0001,
        AccountDisable = 0x0002,        
        HomeDirRequired = 0x0008,        
        Lockout = 0x0010,       
        PasswdNotReqd = 0x0020,     
        EncryptedTextPwdAllowed = 0x0080,       
        TempDuplicateAccount = 0x0100,  
        /// <summary>
        /// For example, NormalAccount | AccountDisable is 0x0202, which is 514: a normal account
        /// that is disabled.
        /// </summary>
        NormalAccount = 0x0200,     
        InterdomainTrustAccount = 0x0800,       
        WorkstationTrustAccount = 0x1000,       
        ServerTrustAccount = 0x2000,        
        DontExpirePassword = 0x10000,       
        MnsLogonAccount = 0x20000,      
        SmartCardRequired = 0x40000,     
        TrustedForDelegation = 0x80000,     
        NotDelegated = 0x100000,        
        UseDesKeyOnly = 0x200000,       
        DontReqPreauth = 0x400000,    
        PasswordExpired = 0x800000, 
        TrustedToAuthForDelegation = 0x1000000,   
        PartialSecretsAccount = 0x04000000
    }
}
