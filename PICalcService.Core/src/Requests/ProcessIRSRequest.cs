/*
 * Input for processing: TaxId and Tin strings, enum choices for IMF/BMF, tax type and server, a
 * SEID, and non-nullable DateFrom/DateTo that read DateTime.MinValue when unset.
 */
using PICalcService.Core.Entities;
using PICalcService.Core.Enums;

namespace PICalcService.Core.Requests
{
    public class ProcessIRSRequest
    {
        public string TaxId { get; set; }
        
        public string Tin { get; set; }
        
        public ImfBmfType ImfBmf { get; set; }
        
        public TaxType TaxType { get; set; }
        
        public System.DateTime DateFrom { get; set; }
        
        public System.DateTime DateTo { get; set; }
        
        public Server Server { get; set; }
        public string Seid { get; set; }
    }
}
