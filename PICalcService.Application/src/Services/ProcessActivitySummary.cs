/*
 * Builds the rows of report 490 for one module and the header that goes with it. LoadReportTable
 * turns transcript transactions into Part 1 rows with a running balance. It turns test, result and
 * compounding rows into Part 2 rows and puts them through a fixed sequence of balance and date
 * passes. It then appends them to Part 1, so every returned row sits in one flat list. Lookup data
 * comes from the injected repositories on every call. GetHeader reads totals kept in the
 * instance's fields.
 */
using PICalcService.Application.Services.Interfaces;
using PICalcService.Core.Entities;
using PICalcService.Core.Entities.Dll;
using PICalcService.Core.Helpers;
using PICalcService.Core.Interfaces;
using PICalcService.Core.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PICalcService.Application.Services
{
	public partial class ProcessActivitySummary : IProcessActivitySummary
	{
		/// <summary>
		/// Transaction types in this set are treated as suspensions in GetTransactions: their
		/// amount goes to SuspensionAmount instead of PrincipalAmount, and their balance is not
		/// printed.
		/// </summary>
		private readonly int[] _tranTypesSuspended = { 50, 60, 62, 64, 66, 70 };
		private readonly int[] _compTypeSuspended = { 30, 31, 32, 33 };
		private readonly int[] _factorCodeIncluded = { 1, 2, 3, 4, 5, 6, 8 };
		private readonly IRepository<TranCode> _tranCodeRepository;
		private readonly IRepository<TaxType> _taxTypeRepository;
		private readonly IRepository<ReportBucket> _reportBucketRepository;
		private readonly IRepository<ReportList> _reportListRepository;
		private readonly IRepository<JurisdictionDefinition> _jurisdictionDefinitionRepository;
		private readonly IRepository<ModStatus> _modStatusRepository;
		private readonly IRepository<DecRunMethod> _decRunMethodRepository;

		/// <summary>
		/// Totals that GetHeader copies into the header. They start at zero, and nothing shown here
		/// assigns them, so the header shows zero unless another member of this partial class has
		/// set them first on the same instance.
		/// </summary>
		private double _revUnder = 0,
						_trnUnder = 0,
						_defInt = 0,
						_revOver = 0,
						_trnOver = 0,
						_ovrInt = 0,
						_princ = 0,
						_refund = 0,
						_revTot = 0,
						_trnTot = 0;

		/// <summary>
		/// Only stores the repositories. Each lookup calls GetAll when a report is built, so
		/// nothing is cached between calls.
		/// </summary>
		public ProcessActivitySummary(
			IRepository<TranCode> tranCodeRepository,
			IRepository<TaxType> taxTypeRepository,
			IRepository<ReportBucket> reportBucketRepository,
			IRepository<ReportList> reportListRepository,
			IRepository<JurisdictionDefinition> jurisdictionDefinitionRepository,
			IRepository<ModStatus> modStatusRepository,
			IRepository<DecRunMethod> decRunMethodRepository)
		{
			_tranCodeRepository = tranCodeRepository;
			_taxTypeRepository = taxTypeRepository;
			_reportBucketRepository = reportBucketRepository;
			_reportListRepository = reportListRepository;
			_jurisdictionDefinitionRepository = jurisdictionDefinitionRepository;
			_modStatusRepository = modStatusRepository;
			_decRunMethodRepository = decRunMethodRepository;
		}

		public IEnumerable<Report490DataModel> LoadReportTable(
			IEnumerable<TranSumDll> tranSums,
			IEnumerable<Tran> trans,
			IEnumerable<ModInfoDll> modInfos,
			IEnumerable<TranTestDll> tranTests,
			IEnumerable<TranResDll> tranRes,
			int modNo,
			DateTime runToDate)
		{
			// The three parts start as empty lists so each step can append with Concat, whatever
			// branch runs.
			IEnumerable<Report490DataModel> part1Transactions = new List<Report490DataModel>();

			IEnumerable<Report490DataModel> part2Transactions = new List<Report490DataModel>();

			IEnumerable<Report490DataModel> part3Transactions = new List<Report490DataModel>();

			// Returns null rather than an empty sequence when there are no summaries or no
			// matching transactions, so callers must check for null.
			if (tranSums.Count() == 0)
				return null;

			var initialTransactions = GetTransactions(trans, modNo);

			if (!initialTransactions.Any())
				return null;

			// initialTransactions is already ordered by effective date and reference number, so
			// this is the earliest transaction with code 150. Its date decides whether Part 1 is
			// split.
			var effectiveInterestTran = initialTransactions.FirstOrDefault(t => t.TranCD == 150);
			var effectiveDate = effectiveInterestTran?.InterestEffectiveDate ?? DateTime.MinValue;

			if (effectiveDate == DateTime.MinValue)
			{
				// With no code 150 transaction, all rows pass through unfiltered and unsorted
				// again, and BalanceAmount keeps the 0 set in GetTransactions.
				part1Transactions = part1Transactions.Concat(
					GetFinalTransactions(initialTransactions, null));
			}
			else
			{
				// Rows before the effective date, plus rows on that date with codes below 150. The
				// later clauses take 150–649, 650, 651–659, 660 and the rest, so each row lands in
				// exactly one slice.
				Func<Report490DataModel, bool> whereClause = tran =>
					tran.InterestEffectiveDate < effectiveDate ||
					(tran.InterestEffectiveDate == effectiveDate && tran.TranCD < 150);

				part1Transactions = part1Transactions.Concat(
					GetFinalTransactions(initialTransactions, whereClause));

				whereClause = tran =>
					tran.InterestEffectiveDate == effectiveDate &&
					tran.TranCD >= 150 &&
					tran.TranCD <= 649;

				part1Transactions = part1Transactions.Concat(
					GetFinalTransactions(initialTransactions, whereClause));

				whereClause = tran =>
					tran.InterestEffectiveDate == effectiveDate &&
					tran.TranCD == 650;

				// Only the 650 and 660 slices are collapsed through GetFinalTransactionsGroup; the
				// other slices keep one row per transaction.
				part1Transactions = part1Transactions.Concat(
					GetFinalTransactionsGroup(GetFinalTransactions(initialTransactions, whereClause)));

				whereClause = tran =>
					tran.InterestEffectiveDate == effectiveDate &&
					tran.TranCD >= 651 &&
					tran.TranCD <= 659;

				part1Transactions = part1Transactions.Concat(
					GetFinalTransactions(initialTransactions, whereClause));

				whereClause = tran =>
					tran.InterestEffectiveDate == effectiveDate &&
					tran.TranCD == 660;

				part1Transactions = part1Transactions.Concat(
					GetFinalTransactionsGroup(GetFinalTransactions(initialTransactions, whereClause)));

				whereClause = tran =>
					tran.InterestEffectiveDate > effectiveDate ||
					(tran.InterestEffectiveDate == effectiveDate && tran.TranCD > 660);

				part1Transactions = part1Transactions.Concat(
					GetFinalTransactions(initialTransactions, whereClause));

				// The slices are merged back into date and reference order, then Aggregate
				// rebuilds each row with a running balance. For example, principals 100 then -30
				// give balances 100 and 70, since the first row finds an empty list and starts
				// from 0.
				part1Transactions = part1Transactions
									.OrderBy(tran => tran.InterestEffectiveDate)
									.ThenBy(tran => tran.ReferenceNumber)
									.Aggregate(new List<Report490DataModel>(), (acc, tran) =>
									{
										double lastBalance = acc.LastOrDefault()?.BalanceAmount ?? 0;
										lastBalance += tran.PrincipalAmount;

										acc.Add(new Report490DataModel
										{
											TransactionDate = tran.TransactionDate,
											MultipleTransaction = tran.MultipleTransaction,
											SuspensionDate = tran.SuspensionDate,
											AdjustmentDate = tran.AdjustmentDate,
											TransactionDescription = tran.TransactionDescription,
											SuspensionAmount = tran.SuspensionAmount,
											ReferenceNumber = tran.ReferenceNumber,
											StartDate = tran.StartDate,
											EndDate = tran.EndDate,
											InterestComputedOnAmount = tran.InterestComputedOnAmount,
											InterestFactorAmount = tran.InterestFactorAmount,
											ComputedInterestAmount = tran.ComputedInterestAmount,
											AbbreviatedCommentText = tran.AbbreviatedCommentText,
											CommentText = tran.CommentText,
											XRefInfoText = tran.XRefInfoText,
											SectionCode = tran.SectionCode,
											SortCode = tran.SortCode,
											PrintBalanceInd = tran.PrintBalanceInd,
											InterestEffectiveDate = tran.InterestEffectiveDate,
											PrincipalAmount = tran.PrincipalAmount,
											BalanceAmount = lastBalance
										});

										return acc;
									});
			}

			var modInfo = GetModInfos(modInfos, modNo);

			if (effectiveDate == DateTime.MinValue)
			{
				part2Transactions = part2Transactions.Concat(
					GetTransactionsPart2(tranTests, modInfo, modNo, null));
			}
			else
			{
				// First group: tranCode == 650 or tranCode == 660
				Func<TranTestDll, bool> whereClause = tranTest =>
						DateTimeHelper.ParseDate(tranTest.Date.ToString(), "yyyyMMdd") == effectiveDate &&
							(tranTest.TranCode == 650 || tranTest.TranCode == 660);

				part2Transactions = part2Transactions.Concat(
					GetTransactionsPart2Group(GetTransactionsPart2(tranTests, modInfo, modNo, whereClause)));

				// This is the exact negation of the first clause, so every test row is produced
				// once, either grouped or singly.
				whereClause = tranTest =>
					DateTimeHelper.ParseDate(tranTest.Date.ToString(), "yyyyMMdd") != effectiveDate ||
					(tranTest.TranCode != 650 && tranTest.TranCode != 660);

				part2Transactions = part2Transactions.Concat(
					GetTransactionsPart2(tranTests, modInfo, modNo, whereClause));
			}

			// Each of the five result kinds goes through its own builder and grouping step, and
			// the results are appended in kind order 1 to 5.
			part3Transactions = part3Transactions.Concat(
				GetTransactionsRes1Group(GetTransactions1Res(tranRes, modInfo, modNo, null)));
			part3Transactions = part3Transactions.Concat(
				GetTransactionsRes2Group(GetTransactions2Res(tranRes, modInfo, modNo, null)));
			part3Transactions = part3Transactions.Concat(
				GetTransactionsRes3Group(GetTransactions3Res(tranRes, modInfo, modNo, null)));
			part3Transactions = part3Transactions.Concat(
				GetTransactionsRes4Group(GetTransactions4Res(tranRes, modInfo, modNo, null)));
			part3Transactions = part3Transactions.Concat(
				GetTransactionsRes5Group(GetTransactions5Res(tranRes, modInfo, modNo, null)));

			// Part 3 rows join Part 2 before the compounding rows are added and before the sort,
			// so the balance passes see them too.
			part2Transactions = part2Transactions.Concat(
				GetTransactionsPart3(part3Transactions));

			// Adds its rows to Part 2 before the sort; the sorted sequence is what the balance
			// steps use.
			part2Transactions = CompoundingPeriods(modInfo, part2Transactions);

			part2Transactions = GetSortPart2(part2Transactions);

			// Distinct section 2 end dates in ascending order; the first is the earliest date, and
			// with none, DateTime.MinValue is passed.
			var part2EndDates = part2Transactions
												.Where(tran => tran.SectionCode == 2)
												.Select(tran => tran.EndDate)
												.Distinct()
												.OrderBy(date => date)
												.ToList();

			DateTime? firstPart2EndDate = part2EndDates.Count > 0
															? part2EndDates[0]
															: DateTime.MinValue;

			// Balance works on the sorted rows before they are grouped by start and end date.
			// BalanceInterest runs on the grouped result, and both get the same earliest end date.
			Balance(part2Transactions, tranRes, modInfo, modNo, firstPart2EndDate, part2EndDates);
			part2Transactions = GetPart2GroupStartDateAndEndDate(part2Transactions);
			BalanceInterest(part2Transactions, firstPart2EndDate);

			// Dates are adjusted to the run-to date, and print flags are set, only after the
			// balances are computed.
			UpdateStartDateEndDateForRunToDate(part2Transactions, runToDate);
			UpdatePrintBalance(part2Transactions);

			// Part 2 rows follow all Part 1 rows in the returned list.
			part1Transactions = part1Transactions.Concat(GetFinalTransactionsFromPart2(part2Transactions));

			SetDatesToNull(part1Transactions);

			CalculateAmounts(part1Transactions, tranSums, modNo);

			foreach (var tran in part1Transactions)
			{
				// Every row gets link number 1, the same value GetHeader puts in ReportLinkNum,
				// which pairs the rows with that header.
				tran.ReportLinkNumber = 1;
			}

			return part1Transactions;
		}

		/// <summary>
		/// Builds the three header lines and the header fields from lookups and module data. Every
		/// First call here throws InvalidOperationException if the code has no matching record.
		/// </summary>
		public ReportHeaderModel GetHeader(Module module, DateTime runToDate, CalcInfoModel calcInfo)
		{
			var tin = MaskTin(module.IdNo);

			var jurName = _jurisdictionDefinitionRepository.GetAll()
						.First(j => j.Code == module.JurCd).Abbreviation;

			var modNa = "XXXXXXX X XXXXXXXXXXX";

			var taxType = _taxTypeRepository.GetAll().First(tt => tt.Code == module.TaxType).Desc;
			// Record 490 is the same number set as ReportNum below, so the title is this report's
			// entry in the report list.
			var modName = _reportListRepository.GetAll().First(r => r.Rec == 490).Name;
			var header1 = modName + " - NEW_IRS";
			var header2 = jurName + "-" + tin + "-" + modNa;
			// The description is added only when it is not empty. Year and month are zero-padded,
			// so year 24 and month 3 give "0024/03".
			var header3 = taxType +
							(module.ModDesc.Length > 0 ? " - " + module.ModDesc : "") +
							" Tax Period: " + module.TaxYear.ToString().PadLeft(4, '0') + "/" + module.TaxMonth.ToString().PadLeft(2, '0');
			var nettingMethodText = "";
			var gattMethodText = "N/A";
			var LCUMethodText = "N/A";
			var LCU2Date = DateTime.MinValue.ToShortDateString();
			var moduleNettingStatusDescription = _modStatusRepository.GetAll().First(ms => ms.Code == module.ModStatus).Description;
			// With Gatt on, the amount is rounded to whole units with group separators, so
			// 1234567.8 becomes "$1,234,568".
			var gattDate = module.GattOn ? module.GattDate.ToShortDateString() + " Amount: " + module.GattAmount.ToString("$###,###,##0") : "Gatt is OFF";
			var lcuDate = "";
			var decSetting = "IRS Default";
			var printHeaderInd = true;
			var corporateClientInd = false;
			var consolidateErrorInd = false;
			var reportCopyrightText = "Copyright © 2002-2024 Sample Software Ltd. www.dmitax.example";
			var reportFooterTS = calcInfo.ReportDate.ToString();
			var nettingOverpayDate = new DateTime(1954,01,01); // zero date
			var nettingUnderpayDate = new DateTime(1954, 01, 01); // zero date
			var nettingSuspensionDate = DateTime.MinValue; // zero date
			var commentsInd = false;
			var revisedTotalAmount = _revTot;
			var transcriptTotalAmount = _trnTot;
			var revisedUnderpayAmount = _revUnder;
			var transcriptUnderpayAmount = _trnUnder;
			var deferredInterestAmount = _defInt;
			var revisedOverpayAmount = _revOver;
			var transcriptOverpayAmount = _trnOver;
			var overpayInterestAmount = _ovrInt;
			var principleInterestAmount = _princ;
			var refundAmount = _refund;
			var interest1Amount = 0.0d;
			var interest2Amount = 0.0d;
			var revisedInterestAmount = 0.0d;
			var abateInterestAmount = 0.0d;
			var nettingInd = false;
			var section1HeaderText = "";
			var section2HeaderText = "";
			var footer1Text = "";
			var footer2Text = "";
			var footer3Text = reportCopyrightText;
			var productVersionText = "QUAMERA InterestNet 7.2.10";

			return new ReportHeaderModel
			{
				ReportLinkNum = 1,
				ReportNum = 490,
				ReportTitleTxt = modName,
				ModuleNum = module.ModNo,
				Header1Text = header1,
				Header2Text = header2,
				Header3Text = header3,
				RunToDate = runToDate,
				ModuleNettingStatusText = moduleNettingStatusDescription,
				RunMethodText = decSetting,
				NettingMethodText = nettingMethodText,
				GattMethodText = gattMethodText,
				LCUMethodText = LCUMethodText,
				GattDate = gattDate,
				LCUDate = lcuDate,
				LCU2Date = LCU2Date,
				PrintHeaderInd = printHeaderInd,
				CorporateClientInd = corporateClientInd,
				ConsolidateErrorInd = consolidateErrorInd,
				ReportFooterTS = reportFooterTS,
				NettingOverpayDate = nettingOverpayDate,
				NettingUnderpayDate = nettingUnderpayDate,
				NettingSuspensionDate = nettingSuspensionDate,
				CommentsInd = commentsInd,
				RevisedTotalAmount = revisedTotalAmount,
				TranscriptTotalAmount = transcriptTotalAmount,
				RevisedUnderpayAmount = revisedUnderpayAmount,
				TranscriptUnderpayAmount = transcriptUnderpayAmount,
				DeferredInterestAmount = deferredInterestAmount,
				RevisedOverpayAmount = revisedOverpayAmount,
				TranscriptOverpayAmount = transcriptOverpayAmount,
				OverpayInterestAmount = overpayInterestAmount,
				PrincipleInterestAmount = principleInterestAmount,
				RefundAmount = refundAmount,
				Interest1Amount = interest1Amount,
				Interest2Amount = interest2Amount,
				RevisedInterestAmount = revisedInterestAmount,
				AbateInterestAmount = abateInterestAmount,
				NettingInd = nettingInd,
				Section1HeaderText = section1HeaderText,
				Section2HeaderText = section2HeaderText,
				Footer1Text = footer1Text,
				Footer2Text = footer2Text,
				Footer3Text = footer3Text,
				ProductVersionText = productVersionText,
			};
		}
		#region private methods
		/// <summary>
		/// The SelectMany with a code-equality filter acts as an inner join with the transaction
		/// codes. Only rows of this module whose Excluded flag is true are kept.
		/// </summary>
		private IEnumerable<Report490DataModel> GetTransactions(IEnumerable<Tran> trans, int modNo)
		{
			var tranCodes = _tranCodeRepository.GetAll();
			var taxTypes = _taxTypeRepository.GetAll();

			return trans.Where(tran => tran.ModNo == modNo)
								.SelectMany(tran => tranCodes, (tran, tranCode) => new { tran, tranCode })
								.Where(c => c.tran.Code == c.tranCode.Code && c.tran.Excluded)
								.Select(c => new Report490DataModel
								{
									TransactionDate = c.tran.Date,
									MultipleTransaction = false,
									SuspensionDate = c.tran.SuspDate,
									AdjustmentDate = c.tran.AdjDate,
									TranCD = c.tran.Code,
									TransactionDescription = c.tranCode.Desc,
									CommentText = c.tran.Comment,
									AbbreviatedCommentText = c.tran.AbbrComment,
									SuspensionAmount = _tranTypesSuspended.Contains(c.tran.TranType)
										? c.tran.Amount
										: (c.tran.SuspDate != DateTime.MinValue ? -c.tran.Amount : 0),
									PrincipalAmount = _tranTypesSuspended.Contains(c.tran.TranType) ? 0 : c.tran.Amount,
									BalanceAmount = 0, // Initialize BalanceAmount as 0
									ReferenceNumber = c.tran.RefNo,
									XRefInfoText = c.tran.XRefTaxId.Trim().Length == 0 &&
												   c.tran.XRefTaxType == 0 &&
												   c.tran.XRefYear == 0
										? ""
										: "XREF: " + MaskTin(c.tran.XRefTaxId) + " " +
										  taxTypes.FirstOrDefault(a => a.Code == c.tran.XRefTaxType)?.Desc + " " +
										  c.tran.XRefModDesc + " " +
										  (c.tran.XRefYear == 0
											  ? ""
											  : $"{c.tran.XRefYear}{c.tran.XRefMo.ToString().PadLeft(2, '0')}"),
									SectionCode = 1, // { each transaction has section = 1 initially }
									InterestEffectiveDate = c.tran.AdjDate == DateTime.MinValue ? c.tran.Date : c.tran.AdjDate,
									PrintBalanceInd = !_tranTypesSuspended.Contains(c.tran.TranType)
								})
								.OrderBy(x => x.InterestEffectiveDate)
								.ThenBy(x => x.ReferenceNumber);
		}

		/// <summary>
		/// A null clause keeps every row. Each call creates new, materialized rows, so later steps
		/// can change them without touching the source.
		/// </summary>
		private IEnumerable<Report490DataModel> GetFinalTransactions(IEnumerable<Report490DataModel> transcripts, Func<Report490DataModel, bool> whereClause)
		{
			return transcripts.Where(tran => whereClause == null || whereClause(tran)).OrderBy(tran => tran.InterestEffectiveDate).ThenBy(tran => tran.ReferenceNumber).Select(tran => new Report490DataModel
			{
				TransactionDate = tran.TransactionDate,
				MultipleTransaction = false,
				SuspensionDate = tran.SuspensionDate,
				AdjustmentDate = tran.AdjustmentDate,
				TransactionDescription = tran.TranCD.ToString().PadLeft(4, ' ') + " " + tran.TransactionDescription,
				SuspensionAmount = tran.SuspensionAmount,
				PrincipalAmount = tran.PrincipalAmount,
				BalanceAmount = tran.BalanceAmount,
				ReferenceNumber = tran.ReferenceNumber,
				StartDate = DateTime.MinValue,
				EndDate = DateTime.MinValue,
				InterestComputedOnAmount = 0,
				InterestFactorAmount = 0,
				ComputedInterestAmount = 0,
				AbbreviatedCommentText = tran.AbbreviatedCommentText,
				CommentText = tran.CommentText,
				XRefInfoText = tran.XRefInfoText,
				SectionCode = tran.SectionCode,
				SortCode = 1,
				PrintBalanceInd = tran.PrintBalanceInd,
				InterestEffectiveDate = tran.InterestEffectiveDate,
			}).ToList();
		}
		#endregion
	}
}
