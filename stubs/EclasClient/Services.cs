// Stands in for the EclasClient library (the tax system gateway's client), which no registry here
// serves: the token and raw string calls that EclasClientHelper makes, over HTTP with JSON.
using EclasClient.Model;
using EclasClient.Model.Clas;
using EclasClient.Model.Payload;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace EclasClient.Services
{
    /// <summary>Gets a token with the client credentials grant.</summary>
    public class AccessTokenService
    {
        private readonly HttpClient _httpClient;

        public AccessTokenService(HttpClient httpClient) { _httpClient = httpClient; }

        public string BaseUrl { get; set; }
        public CredentialType Credential { get; set; }
        public string Scope { get; set; }

        public async Task<AccessTokenResponseType> GetAccessTokenAsync()
        {
            var form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["grant_type"] = "client_credentials",
                ["client_id"] = Credential.ClientId,
                ["client_secret"] = Credential.ClientSecret,
                ["scope"] = Scope
            });
            var response = await _httpClient.PostAsync(BaseUrl, form).ConfigureAwait(false);
            response.EnsureSuccessStatusCode();
            var json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            return JsonConvert.DeserializeObject<AccessTokenResponseType>(json);
        }
    }

    /// <summary>Sends a raw request string to the gateway and reads back its records.</summary>
    public class RawStringService
    {
        private readonly HttpClient _httpClient;

        public RawStringService(HttpClient httpClient) { _httpClient = httpClient; }

        public string BaseUrl { get; set; }
        public string Scope { get; set; } = "clas.rawstring";
        public string BearerToken { get; set; }

        public async Task<ClasResponseType> SendAsync(ClasRequestType<RawStringPayloadType> request)
        {
            var message = new HttpRequestMessage(HttpMethod.Post, BaseUrl)
            {
                Content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json")
            };
            message.Headers.Authorization = new AuthenticationHeaderValue("Bearer", BearerToken);
            foreach (var header in request.HttpHeaders ?? new HttpHeadersType())
                message.Headers.Add(header.Key, header.Value);
            var response = await _httpClient.SendAsync(message).ConfigureAwait(false);
            response.EnsureSuccessStatusCode();
            var json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            return JsonConvert.DeserializeObject<ClasResponseType>(json);
        }
    }
}
