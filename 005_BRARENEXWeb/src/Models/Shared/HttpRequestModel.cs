namespace BRARENEX.Web.Models.Shared
{
    /// <summary>An input posted inside a wrapper (InputModel).</summary>
    public class HttpRequestModel<T>
    {
        public T InputModel { get; set; }
    }
}
