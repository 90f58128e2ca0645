using PICalcService.Core.Attributes;
namespace PICalcService.Core.Entities
{
    /// <summary>
    /// Carries endpoint settings and client credentials for one server, with a flag for production.
    /// </summary>
    [TableName("Endpoints")]
    public class Server
    {
        /// <summary>
        /// Gets or sets server name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets raw string endpoint
        /// </summary>
        public string RawStringEndpoint { get; set; }

        /// <summary>
        /// Gets or sets access token endpoint
        /// </summary>
        public string AccessTokenEndpoint { get; set; }

        /// <summary>
        /// Gets or sets production
        /// </summary>
        public bool Production { get; set; }

        /// <summary>
        /// Gets or sets clientId
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// Gets or sets clientSecret
        /// </summary>
        public string ClientSecret { get; set; }
    }
}
