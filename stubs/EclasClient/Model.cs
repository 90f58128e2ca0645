// Stands in for the EclasClient library (the tax system gateway's client), which no registry here
// serves: the request, response and credential types that EclasClientHelper uses.
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EclasClient.Model
{
    /// <summary>HTTP headers sent along with a gateway request.</summary>
    public class HttpHeadersType : Dictionary<string, string>
    {
    }

    public class CredentialType
    {
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
    }

    public class AccessTokenResponseType
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }
    }
}

namespace EclasClient.Model.Clas
{
    using EclasClient.Model;

    public class ClasHeaderType
    {
        public string Seid { get; set; }
        public string CallingSystemId { get; set; }
        public string Tin { get; set; }
        public string CorrelationId { get; set; }
        public string RequestId { get; set; }
        public string ServiceCenter { get; set; }
    }

    public class ClasRequestType<T>
    {
        [JsonIgnore]
        public HttpHeadersType HttpHeaders { get; set; }
        public ClasHeaderType Header { get; set; }
        public T Payload { get; set; }
    }

    public class RawStringResponseRecordType
    {
        public string RawString { get; set; }
    }

    public class RecordMapType
    {
        public List<RawStringResponseRecordType> RawStringResponseRecord { get; set; }
    }

    public class ClasResponseType
    {
        public RecordMapType RecordMap { get; set; }

        public override string ToString() => JsonConvert.SerializeObject(this);
    }
}

namespace EclasClient.Model.Payload
{
    public class RawStringPayloadType
    {
        public string RawRequestString { get; set; }
    }
}
