/*
 * An envelope holding an HTTP status code, an error message and the calculation's DataResponse
 * payload.
 */
using System;
using System.Net;

namespace PICalcService.Core.Responses
{
    public class Response
    {
        public HttpStatusCode Code { get; set; }
        public String ErrorMessage { get; set; }
        public DataResponse Data { get; set; }
    }
}
