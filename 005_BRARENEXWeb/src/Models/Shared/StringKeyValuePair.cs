/*
 * A mutable string key and value, each settable on its own.
 */
namespace BRARENEX.Web.Models.Shared
{
    public class StringKeyValuePair
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
