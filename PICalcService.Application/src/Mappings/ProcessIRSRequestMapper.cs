/*
 * Turns a CalcInfoModel into a ProcessIRSRequest. The tax type is resolved first because the
 * IMF/BMF choice depends on its code; the tax ID shape is then validated, and a server is picked
 * by name with a production fallback.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using PICalcService.Core.Entities;
using PICalcService.Core.Enums;
using PICalcService.Core.Exceptions;
using PICalcService.Core.Helpers;
using PICalcService.Core.Interfaces;
using PICalcService.Core.Models;
using PICalcService.Core.Requests;
using PICalcService.Core.Constants;

namespace PICalcService.Application.Mappings
{
	public static class ProcessIRSRequestMapper
	{
		public static ProcessIRSRequest ConvertToProcessIRSRequest(
			CalcInfoModel model,
			IRepository<TaxType> repositoryTaxType,
			IRepository<Server> repositoryServer)
		{
			// Running this before the initializer means an unknown tax type is reported before any
			// tax ID check.
			var taxType = GetTaxTypeByCode(repositoryTaxType, model);
			// Tin strips only dashes, so a suffix stays: "123-45-6789V" becomes "123456789V".
			return new ProcessIRSRequest
			{
				DateFrom = DateTimeHelper.ParseDate(model.DateFrom),
				DateTo = DateTimeHelper.ParseDate(model.DateTo),
				TaxType = taxType,
				ImfBmf = DetermineTaxIdFormat(model, taxType),
				TaxId = model.TaxId,
				Tin = model.TaxId.Replace("-", ""),
				Server = GetServer(model, repositoryServer),
				Seid = model.Seid
			};
		}

		private static TaxType GetTaxTypeByDesc(IRepository<TaxType> taxTypeRepository, CalcInfoModel model)
		{
			return taxTypeRepository.GetAll().FirstOrDefault(tt => tt.Desc.Equals(model.TaxType, StringComparison.OrdinalIgnoreCase)) ??
				throw new PICalcRequestValidationException("Invalid TaxType.");

		}
		private static TaxType GetTaxTypeByCode(IRepository<TaxType> taxTypeRepository, CalcInfoModel model)
		{
			// model.TaxType must be numeric: text such as a description makes Convert.ToInt32
			// throw FormatException, while an unmatched number raises the validation exception.
			return taxTypeRepository.GetAll().FirstOrDefault(tt => tt.Code.Equals(Convert.ToInt32(model.TaxType))) ??
				throw new PICalcRequestValidationException("Invalid TaxType.");

		}

		private static ImfBmfType DetermineTaxIdFormat(CalcInfoModel model, TaxType taxType)
		{
			ImfBmfType finalImfBmfType;
			string input = model.TaxId;
			string imfPattern = @"^\d{3}-\d{2}-\d{4}$";
			string imfPatternWithV = @"^\d{3}-\d{2}-\d{4}V$";
			string imfPatternWithW = @"^\d{3}-\d{2}-\d{4}W$";
			string bmfPattern = @"^\d{2}-\d{7}$";

			Match matchIMF = Regex.Match(input, imfPattern);
			Match matchIMFWithV = Regex.Match(input.ToUpper(), imfPatternWithV);
			Match matchIMFWithW = Regex.Match(input.ToUpper(), imfPatternWithW);
			Match matchBMF = Regex.Match(input, bmfPattern);

			// V and W suffixes are matched in either case through ToUpper, while the other shapes
			// need exact digits and dashes; "12-3456789" is BMF and "12-345-6789" is rejected.
			if (matchIMF.Success || matchIMFWithV.Success || matchIMFWithW.Success)
			{
				finalImfBmfType = ImfBmfType.IMF;
			}
			else if (matchBMF.Success && input.Length == 10)
			{
				finalImfBmfType = ImfBmfType.BMF;
			}
			else
			{
				throw new PICalcRequestValidationException("Invalid TaxId format.");
			}

			return GetIMFBMFbyTaxType(taxType, finalImfBmfType);
		}

		private static ImfBmfType GetIMFBMFbyTaxType(TaxType taxType, ImfBmfType imfBmfType)
		{
			// Tax types listed in BMF_TAX_TYPES_CODE force BMF even for an SSN-shaped ID.
			return TaxTypeConstants.BMF_TAX_TYPES_CODE.Contains(taxType.Code) ? ImfBmfType.BMF : imfBmfType;
		}

		private static Server GetServer(CalcInfoModel model, IRepository<Server> repositoryServer)
		{
			var servers = repositoryServer.GetAll();
			
			// A blank or unmatched name falls back to the first production server, or to null if
			// no server is marked production.
			if (string.IsNullOrWhiteSpace(model.Server))
				return servers.FirstOrDefault(s => s.Production);

			if (servers.FirstOrDefault(s => s.Name.Equals(model.Server, StringComparison.OrdinalIgnoreCase)) is Server server)
			{
				return server;
			}
			else
			{
				return servers.FirstOrDefault(s => s.Production);
			}
		}

	}
}
