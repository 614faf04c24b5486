namespace BRARENEX.Common.Hooks.v1
{
    /// <summary>The answer of a service call: whether it succeeded and what it returned.</summary>
    public class ServiceResponse
    {
        public bool IsSuccessful { get; set; }

        public object Model { get; set; }

        /// <summary>The model as a T, or null when it is not one.</summary>
        public T ModelAs<T>() where T : class
        {
            return Model as T;
        }
    }
}
