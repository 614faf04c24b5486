namespace BRARENEX.Web.Common.Communication
{
    /// <summary>The JSON answer of an ajax action: whether it succeeded, its data and its message.</summary>
    public class JsonResponseModelGeneric<T>
    {
        public bool Success { get; set; }
        public T Data { get; set; }
        public string Message { get; set; }

        /// <summary>The answer; data that is null or not a T leaves Data at its default.</summary>
        public static JsonResponseModelGeneric<T> GetResponse(bool success, object data, string message)
        {
            return new JsonResponseModelGeneric<T> { Success = success, Data = data is T value ? value : default(T), Message = message };
        }
    }
}
