/*
 * Receives a calculation request over Web API, prepares its input and passes it to the calculation
 * service, then maps the service's result to an HTTP answer. On success, PICalc copies the
 * identifying fields and any underpayment details from the request onto the result data. A
 * BadRequest from the service becomes a 400 with its message, and every other outcome, including
 * thrown exceptions and a null result, becomes a 500. The two hello actions answer with fixed text
 * and never touch the services.
 */
using PICalcService.Application.Services.Interfaces;
using PICalcService.Core.Responses;
using System;
using System.Web.Http;
using PICalcService.Core.Requests;
using PICalcService.Core.Filters;
using System.Net;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net.Http.Headers;

namespace PICalcService.API.Controllers
{    
    public class PICalcController : ApiController
    {
        private readonly IPICalcService _piCalcService;
        private readonly IPrepareInputProcess _prepareInputProcess;
        public PICalcController(IPICalcService piCalcService, IPrepareInputProcess prepareInputProcess)
        {
            _piCalcService = piCalcService;
            _prepareInputProcess = prepareInputProcess;
        }

        [HttpPost]
        [ValidateRequest]
        public async Task<IHttpActionResult> PICalc([FromBody] PICalcRequest payload)
        {
            try
            {
                // A return option of 3 is rewritten to 2 on the payload itself before the input is
                // built, so the prepared input is given 2 in that case.
                if (payload.CalcInfo.ReturnOption == 3)
                {
                    payload.CalcInfo.ReturnOption = 2;
                }

                var input = _prepareInputProcess.GetInputProcess(payload);                

                // A null result is turned into an exception here, so the catch below reports it as
                // a 500 like any other failure.
                var response = await _piCalcService.Process(input)
                    ?? throw new Exception("An unexpected error occurred.");               

                if (response.Code == HttpStatusCode.OK)
                {
                    // Null identifiers from the request are returned as empty strings.
                    response.Data.AgreedCd = payload.AgreedCd ?? string.Empty;
                    response.Data.SEID = payload.SEID ?? string.Empty;

                    if (payload.UnderPaymentInfo != null)
                    {
                        response.Data.UnderPaymentInfo = new UnderPaymentInfoResponse(payload.UnderPaymentInfo);
                    }

                    return Ok(response.Data);
                }
                else if (response.Code == HttpStatusCode.BadRequest)
                {
                    return BadRequest(response.ErrorMessage);
                }
                // Any status other than OK or BadRequest ends here and reaches the catch, giving a
                // 500 that carries the service's error message.
                throw new Exception(response.ErrorMessage);
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        [HttpPost]
        [Route("api/hello")]
        public IHttpActionResult PICalcApiHello([FromBody] PICalcRequest payload)
        {
            return Ok("Hello World!");
        }

        [HttpGet]
        [Route("hello")]
        public HttpResponseMessage PICalcHello()
        {
            var response = new HttpResponseMessage();
            response.Content = new StringContent("<h1>Hello World</h1>");
            response.Content.Headers.ContentType = new MediaTypeHeaderValue("text/html");
            return response;
        }        
    }
}
