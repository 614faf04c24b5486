using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using MongoDB.Bson.Serialization;
using MongoDB.Driver;


namespace BRARENEX.DAL.Extensions
{
    /// <summary>
    /// Repository extension for CustomerSetting operations.
    /// </summary>
    public static class CustomerSettingRepositoryExtension
    {
    }
}
