/*
 * Fills balance and print flags on report rows, totals transaction-summary amounts into shared
 * instance fields, and formats masked TINs and factor text. Balance and BalanceInterest write
 * BalanceAmount onto the rows passed in. GetPart2GroupStartDateAndEndDate and
 * GetFinalTransactionsFromPart2 return new copies that carry only the fields they list.
 * UpdatePrintBalance sets PrintBalanceInd, which CalculateAmounts reads to pick the row that gets
 * the net refund, so the flags must already be set for that row to be found.
 */
using PICalcService.Application.Services.Interfaces;
using PICalcService.Core.Constants;
using PICalcService.Core.Entities;
using PICalcService.Core.Entities.Dll;
using PICalcService.Core.Helpers;
using PICalcService.Core.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace PICalcService.Application.Services
{
    public partial class ProcessActivitySummary : IProcessActivitySummary
    {
        /// <summary>
        /// For each end date, sums the closing amounts of the matching modNo transactions and
        /// writes the total into every transcript row ending on that date. A transaction that
        /// matches several report buckets or mod windows is yielded, and summed, once per match.
        /// </summary>
        private void Balance(IEnumerable<Report490DataModel> transcripts,
            IEnumerable<TranResDll> tranRes,
            IEnumerable<ModInfo> modInfos,
            int modNo,
            DateTime? firstDate,
            List<DateTime?> endDates)
        {
            // This query is deferred, so it runs again, repository call included, for every entry
            // of endDates in the loop below.
            var qData = tranRes.Where(tran => tran.RunSet == modNo)                    
                .SelectMany(tran => _reportBucketRepository.GetAll(), (tran, reportBucket) => new { tran, reportBucket })
                .Where(g => g.tran.AppBuck == g.reportBucket.Bucket)
                .SelectMany(g => modInfos, (c, modInfo) => new { c.tran, c.reportBucket, modInfo })
                .Where(c => c.tran.RunSet == c.modInfo.ModNo &&
                            DateTimeHelper.IsBetween(DateTimeHelper.ParseDate(c.tran.Date.ToString(), "yyyyMMdd"), c.modInfo.StartDate?.AddDays(-1), c.modInfo.EndDate?.AddDays(-1)) &&
                            c.reportBucket.Report06 == c.modInfo.FlagUO)
                 .Select(c => new
                 {
                     c.tran.RunSet,
                     c.tran.AppBuck,
                     c.tran.Date,
                     c.tran.StartDate,
                     c.tran.RevDate,
                     c.tran.OpenBalance,
                     c.tran.AppEvent,
                     c.tran.EqualAdj,
                     c.tran.AppBlk,
                     c.tran.IntBalance,
                     c.tran.IntFactor,
                     c.tran.FactorCode,
                     c.tran.NewInt,
                     c.tran.AppAmount,
                     c.tran.CloseBalance,
                     c.tran.CloseAppEvent,
                     c.tran.CloseAdjBalance,
                     c.tran.CloseAdjThrs,
                     c.tran.CPNEvent,
                     c.tran.CloseEqualAdj,
                     c.tran.CloseAppBlk,
                     c.tran.CloseAppBlk2,
                     c.tran.Balance,
                     c.tran.Apply,
                     c.modInfo.FlagComp
                 });            

            // amountTotal restarts at 0 for each date, so rows on a date with no matching
            // transaction get a balance of 0.
            foreach (var endDate in endDates)
            {
                double amountTotal = 0;

                foreach (var item in qData)
                {
                    int appBucket = item.AppBuck % 100;
                    DateTime? itemDate = DateTimeHelper.ParseDate(item.Date.ToString(), "yyyyMMdd");

                    // Only transactions dated exactly on this end date with a StartDate of 0
                    // count, and buckets 5000 and 5100 are left out.
                    if (itemDate == endDate && item.StartDate == 0 && item.AppBuck != 5000 && item.AppBuck != 5100 && item.RunSet == modNo)
                    {
                        // With FlagComp set, buckets whose last two digits fall in 50 through 57
                        // are skipped, so 1053 is dropped but 1058 is added.
                        if (!item.FlagComp || (appBucket < 50 || appBucket > 57))
                        {
                            // On firstDate the CloseAppEvent amount is summed instead of
                            // CloseBalance.
                            amountTotal += (itemDate == firstDate ? item.CloseAppEvent : item.CloseBalance);
                        }
                    }
                }

                foreach (var item in transcripts)
                {
                    if (item.EndDate == endDate)
                    {
                        item.BalanceAmount = amountTotal;
                    }
                }
            }
        }

        /// <summary>
        /// Flips SortCode in place on single-day section 2 rows (1 becomes 2, any other value
        /// becomes 1), then returns copies of the section 2 rows; fields the copy omits, such as
        /// ReferenceNumber, keep their defaults.
        /// </summary>
        private IEnumerable<Report490DataModel> GetPart2GroupStartDateAndEndDate(IEnumerable<Report490DataModel> transcripts)
        {
            foreach (var item in transcripts)
            {
                if (item.SectionCode == 2)
                {
                    if (item.StartDate == item.EndDate)
                    {
                        item.SortCode = (item.SortCode == 1 ? 2 : 1);
                    }
                }
            }

            // The flip runs before sorting, so on a shared end date single-day rows that had
            // SortCode 2 now sort ahead of those that had 1.
            return transcripts.Where(tran => tran.SectionCode == 2)
            .OrderBy(tran => tran.EndDate)
            .ThenBy(tran => tran.SortCode)
            .Select(tran => new Report490DataModel
            {
                StartDate = tran.StartDate,
                EndDate = tran.EndDate,
                TransactionDescription = tran.TransactionDescription,
                InterestComputedOnAmount = tran.InterestComputedOnAmount,
                InterestFactorAmount = tran.InterestFactorAmount,
                ComputedInterestAmount = tran.ComputedInterestAmount,
                BalanceAmount = tran.BalanceAmount,
                SectionCode = tran.SectionCode,
                SortCode = tran.SortCode,
                AppBuck = tran.AppBuck,
                RevDate = tran.RevDate,
                AddToBalance = tran.AddToBalance,
                TranType = tran.TranType,
                PrintBalanceInd = tran.PrintBalanceInd,
                FactorCode = tran.FactorCode,
                Report03 = tran.Report03
            }).ToList();
        }

        /// <summary>
        /// Adds interest amounts onto single-day section 2 rows with SortCode 1 or 2 on every end
        /// date other than firstDate that has a qualifying row: nonzero TranType or one of the two
        /// listed descriptions.
        /// </summary>
        private void BalanceInterest(IEnumerable<Report490DataModel> transcripts, DateTime? firstDate)
        {
            var endDateRows = transcripts
                .Where(tran =>
                   (tran.TranType != 0 || tran.TransactionDescription.Contains("Added Interest") || tran.TransactionDescription.Contains("Principal/Interest Balance Adjustment")) &&
                   tran.SectionCode == 2 && (tran.SortCode == 1 || tran.SortCode == 2) &&
                   tran.StartDate == tran.EndDate && tran.EndDate != firstDate)
                .GroupBy(tran => new { tran.InterestComputedOnAmount, tran.EndDate })
                .Select(grp => new { grp, Amnt = grp.Sum(grow => grow.InterestComputedOnAmount) })
                .Select(c => new { c.grp.Key.EndDate, Amount = c.Amnt });

            // Groups are keyed by amount and date and each sums its own rows, so two rows of 100
            // give one Amount of 200, while rows of 100 and 40 give two groups that are each
            // added, raising every matching row by 140.
            foreach (var ed in endDateRows)
            {
                // Rows updated need not have qualified themselves; any single-day section 2 row
                // with SortCode 1 or 2 on that date changes.
                foreach (var tran in transcripts.Where(tran =>
                    tran.EndDate == ed.EndDate &&
                    tran.SectionCode == 2 &&
                    (tran.SortCode == 1 || tran.SortCode == 2) &&
                    tran.StartDate == tran.EndDate))
                {
                    tran.BalanceAmount = tran.BalanceAmount + ed.Amount;
                }
            }
        }

        /// <summary>
        /// Only rows with both dates at maxDate move to runToDate; a row with just one of them at
        /// maxDate is unchanged.
        /// </summary>
        private void UpdateStartDateEndDateForRunToDate(IEnumerable<Report490DataModel> transcripts, DateTime runToDate)
        {
            var maxDate = new DateTime(2099, 12, 31);
            foreach (var tran in transcripts.Where(tran => tran.StartDate == maxDate && tran.EndDate == maxDate))
            {
                tran.StartDate = runToDate;
                tran.EndDate = runToDate;
            }
        }

        /// <summary>
        /// Walks backward and flags the last row of each run of adjacent rows sharing a StartDate,
        /// so StartDates A, A, B flag the second A and B. Only neighbours are compared, so the rows
        /// should already be ordered, and existing flags are never cleared.
        /// </summary>
        private void UpdatePrintBalance(IEnumerable<Report490DataModel> transcripts)
        {
            // A final row whose StartDate is MinValue therefore goes unflagged, while a null
            // StartDate differs and is flagged.
            DateTime? lastDate = DateTime.MinValue;
            int countData = transcripts.Count();
            var transData = transcripts.ToList();
            for (int index = countData; index > 0; index--)
            {
                if (lastDate != transData[index - 1].StartDate)
                {
                    transData[index - 1].PrintBalanceInd = true;
                    lastDate = transData[index - 1].StartDate;
                }
            }
        }

        /// <summary>
        /// Copies keep the description, balance, reference, dates, interest figures and section,
        /// sort and print flags, while other dates are nulled, suspension and principal amounts
        /// zeroed and comment texts blanked.
        /// </summary>
        private IEnumerable<Report490DataModel> GetFinalTransactionsFromPart2(IEnumerable<Report490DataModel> transcripts)
        {
            return transcripts.Select(tran => new Report490DataModel
            {
                TransactionDate = null,
                SuspensionDate = null,
                AdjustmentDate = null,
                TransactionDescription = tran.TransactionDescription,
                SuspensionAmount = 0,
                PrincipalAmount = 0,
                BalanceAmount = tran.BalanceAmount,
                ReferenceNumber = tran.ReferenceNumber,
                StartDate = tran.StartDate,
                EndDate = tran.EndDate,
                InterestComputedOnAmount = tran.InterestComputedOnAmount,
                InterestFactorAmount = tran.InterestFactorAmount,
                ComputedInterestAmount = tran.ComputedInterestAmount,
                AbbreviatedCommentText = "",
                CommentText = "",
                XRefInfoText = "",
                SectionCode = tran.SectionCode,
                SortCode = tran.SortCode,
                PrintBalanceInd = tran.PrintBalanceInd,
                InterestEffectiveDate = DateTime.MinValue
            }).ToList();
        }

        /// <summary>
        /// Reverts DateTime.MinValue placeholders to null in place, each date on its own, so a row
        /// with only StartDate at MinValue keeps its EndDate.
        /// </summary>
        private void SetDatesToNull(IEnumerable<Report490DataModel> transcripts)
        {
            foreach (var item in transcripts)
            {
                if (item.StartDate == DateTime.MinValue)
                    item.StartDate = null;
                if (item.EndDate == DateTime.MinValue)
                    item.EndDate = null;
            }
        }

        /// <summary>
        /// Sums T901, T902, R901 and R902 over the modNo entries, places the summed ResNet on the
        /// last print-flagged row, and stores the derived totals in the shared fields.
        /// </summary>
        private void CalculateAmounts(IEnumerable<Report490DataModel> transcripts,
            IEnumerable<TranSumDll> tranSums,
            int modNo)
        {
            double trnUnder = 0;
            double trnOver = 0;
            double revUnder = 0;
            double revOver = 0;
            foreach (var item in tranSums.Where(t => t.ModNo == modNo))
            {
                trnUnder += item.T901;
                trnOver += item.T902;
                revUnder += item.R901;
                revOver += item.R902;
            }

            // Each difference is the R total minus the T total, e.g. R901 totals 40 and T901
            // totals 10 give defInt 30.
            double defInt = revUnder - trnUnder;
            double ovrInt = revOver - trnOver;
            double refund = 0;

            var transData = transcripts.ToList();
            // Only the last row flagged to print a balance receives the net total. If no row is
            // flagged, refund stays 0.
            for (int index = transData.Count; index > 0; index--)
            {
                if (transData[index - 1].PrintBalanceInd)
                {
                    foreach (var item in tranSums.Where(t => t.ModNo == modNo))
                    {
                        refund += item.ResNet;
                    }

                    transData[index - 1].BalanceAmount = refund;
                    break;
                }
            }

            // With refund 500, ovrInt 50 and defInt 30, princ is 420; with no flagged row, refund
            // is 0 and princ is the negated sum of the two differences.
            double princ = refund - ovrInt - defInt;
            double revTot = revOver + revUnder;
            double trnTot = trnUnder + trnOver;

            // Assign the calculated values to the instance fields
            _revUnder = revUnder;
            _trnUnder = trnUnder;
            _defInt = defInt;
            _revOver = revOver;
            _trnOver = trnOver;
            _ovrInt = ovrInt;
            _princ = princ;
            _refund = refund;
            _revTot = revTot;
            _trnTot = trnTot;
        }

        /// <summary>
        /// Masks all but the last four characters of a TIN; an empty string is returned unchanged.
        /// </summary>
        private string MaskTin(string tin)
        {
            if (tin.Length > 0)
            {
                string ssnPattern = "^\\d{3}-\\d{2}-\\d{4}$";
                string einPattern = "\\d{2}-\\d{7}";
                Match ssnMatch = Regex.Match(tin, ssnPattern);
                Match einMatch = Regex.Match(tin, einPattern);

                // An exact 123-45-6789 form keeps the text from index 7, giving ***-**-6789.
                if (ssnMatch.Success)
                {
                    return "***-**-" + tin.Substring(7);
                }

                // The EIN pattern has no anchors, so it also matches inside longer text; for
                // 12-3456789 the text from index 6 is 6789, giving ***-**-6789.
                if (einMatch.Success)
                {
                    return "***-**-" + tin.Substring(6);
                }

                // Anything else is starred up to its last four characters, e.g. AB123456 becomes
                // ****3456.
                int startIdx = tin.Length - 4;
                return "".PadRight(startIdx, '*') + tin.Substring(startIdx);
            }
            return tin;
        }

        /// <summary>
        /// Looks up factorCode paired with whether report03 is 1 or 2, returning an empty string
        /// when FactorDictionary has no entry for that pair.
        /// </summary>
        private string SetFactorWithFactorCode(int factorCode, int report03)
        {
            bool isSpecial = (report03 == 1 || report03 == 2);

            if (FactorConstants.FactorDictionary.TryGetValue((factorCode, isSpecial), out var value))
            {
                return value;
            }
            return "";
        }
    }
}
