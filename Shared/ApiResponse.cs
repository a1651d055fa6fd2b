/*
 * Envelopes for server replies: a message, a success flag and a result, either untyped or typed as
 * T.
 */
namespace DordaTia.CodeAssistant.Shared
{
    public class ApiResponse
    {
        public string Message { get; set; }

        public bool Status { get; set; }

        public object Result { get; set; }
    }

    public class ApiResponse<T>
    {
        public string Message { get; set; }

        public bool Status { get; set; }

        public T Result { get; set; }
    }
}
