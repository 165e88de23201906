/*
 * Row model for the API key grid; Authenticated marks rows whose key the viewer may generate or
 * delete.
 */
namespace qualelia.HD.Status
{
    public class ApiKeyAuth
    {
        public ApiKeyAuth(string userName, string apiKey, bool authenticated = false)
        {            
            User = userName;
            ApiKey = apiKey;
            Authenticated = authenticated;
        }

        public string User { get; set; }
        public string ApiKey { get; set; }
        public bool Authenticated { get; set; }
    }
}
