/*
 * Builds the reference tables that QUAMERAGetData runs on. GetStructsGetDataQUAMERA calls one
 * Prepare method per repository; each reads all rows, sorts them by code and copies them into an
 * array one element longer than the row count. The transaction, tax type, cancellation and cycle
 * arrays are then cloned into two separate inputs, one for penalty thresholds and one for
 * deadlines. The validated codes are returned beside them.
 */
using PICalcService.Application.Services.Interfaces;
using PICalcService.Core.Interfaces;
using PICalcService.Core.Entities;
using PICalcService.Core.Structs;
using PICalcService.QUAMERAGetData;
using System.Linq;

namespace PICalcService.Application.Services
{
    /// <summary>
    /// Loads the lookup tables from their repositories into the fixed arrays that QUAMERAGetData takes
    /// as input.
    /// </summary>
    public class PrepareInputStructures : IPrepareInputStructures
    {
        /// <summary>
        /// Each repository supplies one table, and GetAll is called on it every time the structures
        /// are prepared.
        /// </summary>
        private readonly IRepository<TranProc> _repositoryTranProc;
        private readonly IRepository<TranCode> _repositoryTranCode;
        private readonly IRepository<TaxType> _repositoryTaxType;
        private readonly IRepository<TranCanc> _repositoryTranCanc;
        private readonly IRepository<Cycle> _repositoryCycle;
        private readonly IRepository<ValCode> _repositoryValCode;

        public PrepareInputStructures(IRepository<TranProc> repositoryTranProc,
                                      IRepository<TranCode> repositoryTranCode, 
                                      IRepository<TaxType> repositoryTaxType,
                                      IRepository<TranCanc> repositoryTranCanc,
                                      IRepository<Cycle> repositoryCycle,
                                      IRepository<ValCode> repositoryValCode)
        {
            _repositoryTranProc = repositoryTranProc;
            _repositoryTranCode = repositoryTranCode;
            _repositoryTaxType = repositoryTaxType;
            _repositoryTranCanc = repositoryTranCanc;
            _repositoryCycle = repositoryCycle;
            _repositoryValCode = repositoryValCode;
        }

        /// <summary>
        /// This class keeps no copy of the tables between calls, so each call reads every
        /// repository again; the tuple comes back as threshold input, deadline input, validated
        /// codes.
        /// </summary>
        public (InputQUAMERAGetData inputQUAMERAGetDataPenThresholds,
                InputQUAMERAGetData inputQUAMERAGetDataDeadlines,
                SValCode[] valCodes) GetStructsGetDataQUAMERA()
        {
            InputQUAMERAGetData inputQUAMERAGetDataPenThresholds = new();
            InputQUAMERAGetData inputQUAMERAGetDataDeadlines = new();

            STranProc[] tranProcs = PrepareTranProc();
            STranCode[] tranCodes = PrepareTranCode();
            STaxType[] taxTypes = PrepareTaxType();
            STranCanc[] tranCancs = PrepareTranCanc();
            SCycle[] cycles = PrepareCycle();
            SValCode[] valCodes = PrepareValCodes();

            // Each input gets its own copy of the same arrays
            inputQUAMERAGetDataPenThresholds.TranProc = (STranProc[])tranProcs.Clone();
            inputQUAMERAGetDataPenThresholds.TranCode = (STranCode[])tranCodes.Clone();
            inputQUAMERAGetDataPenThresholds.TaxType = (STaxType[])taxTypes.Clone();
            inputQUAMERAGetDataPenThresholds.TranCanc = (STranCanc[])tranCancs.Clone();
            inputQUAMERAGetDataPenThresholds.Cycle = (SCycle[])cycles.Clone();

            // Cloning gives the deadline input its own arrays, so replacing an element in one
            // input's array leaves the other input's array unchanged.
            inputQUAMERAGetDataDeadlines.TranProc = (STranProc[])tranProcs.Clone();
            inputQUAMERAGetDataDeadlines.TranCode = (STranCode[])tranCodes.Clone();
            inputQUAMERAGetDataDeadlines.TaxType = (STaxType[])taxTypes.Clone();
            inputQUAMERAGetDataDeadlines.TranCanc = (STranCanc[])tranCancs.Clone();
            inputQUAMERAGetDataDeadlines.Cycle = (SCycle[])cycles.Clone();

            // The valCodes array is returned as built, not cloned, unlike the other tables.
            return (inputQUAMERAGetDataPenThresholds, inputQUAMERAGetDataDeadlines, valCodes);
        }

        private STranProc[] PrepareTranProc()
        {
            // The array is sized one past the row count, so the last slot is never filled and
            // keeps its default value: with 3 rows the length is 4 and index 3 stays default.
            // GetAll is enumerated twice, once to count and once to fill.
            STranProc[] tranProcs = new STranProc[_repositoryTranProc.GetAll().Count() + 1];
            int index = 0;

            // Get all the possible TranProcs rows from table PICALCSDB_SQL.TRANC_PROC_TABLE
            foreach (var tranProc in _repositoryTranProc.GetAll().OrderBy(tp => tp.Code))
            {
                // Only Code, EffDate and Interest come from the row; every other field is set to
                // 0.
                tranProcs[index] = new STranProc
                {
                    Code = tranProc.Code,
                    EffDate = tranProc.EffectiveDate,
                    Interest = tranProc.Interest,
                    OverBase = 0,
                    OverStat = 0,
                    IrsABase = 0,
                    IrsAsses = 0,
                    IrsRBase = 0,
                    IrsRef = 0,
                    UndBase = 0,
                    UndStat = 0,
                };
                index++;
            }

            return tranProcs;
        }

        private STranCode[] PrepareTranCode()
        {
            // Same layout as PrepareTranProc: rows sorted by Code ascending, with one default slot
            // left at the end.
            STranCode[] tranCodes = new STranCode[_repositoryTranCode.GetAll().Count() + 1];
            int index = 0;

            // Get all the possible TranCodes rows from table PICALCSDB_SQL.TRANC_CODE_TABLE
            foreach (var tranCode in _repositoryTranCode.GetAll().OrderBy(tc => tc.Code))
            {
                // ProgCode is always 0; the other fields are copied from the row, with DbCrSign
                // stored as DbcrSign.
                tranCodes[index] = new STranCode
                {
                    Code = tranCode.Code,
                    DbcrSign = tranCode.DbCrSign,
                    TranType = tranCode.TranType,
                    SuspCode = tranCode.SuspCode,
                    ProgCode = 0,
                    GattWd = tranCode.GattWd
                };
                index++;
            }

            return tranCodes;
        }

        private STaxType[] PrepareTaxType()
        {
            STaxType[] taxTypes = new STaxType[_repositoryTaxType.GetAll().Count() + 1];
            int index = 0;

            // Get all the possible TaxTypes rows from table PICALCSDB_SQL.TAX_TYPE_TABLE
            foreach (var taxType in _repositoryTaxType.GetAll().OrderBy(tt => tt.Code))
            {
                // The row's Code is written to the TaxType field together with its due day and due
                // month.
                taxTypes[index] = new STaxType
                {
                    TaxType = taxType.Code,
                    DueDay = taxType.DueDay,
                    DueMonth = taxType.DueMonth
                };
                index++;
            }

            return taxTypes;
        }

        private STranCanc[] PrepareTranCanc()
        {
            STranCanc[] tranCancs = new STranCanc[_repositoryTranCanc.GetAll().Count() + 1];
            int index = 0;

            // Get all the possible TranCanc rows from table PICALCSDB_SQL.TRANC_CANC_TABLE
            foreach (var tranCanc in _repositoryTranCanc.GetAll().OrderBy(tc => tc.Code))
            {
                // Each cancellation row copies only its code and the RevCode it maps to.
                tranCancs[index] = new STranCanc
                {
                    Code = tranCanc.Code,
                    RevCode = tranCanc.RevCode,
                };
                index++;
            }

            return tranCancs;
        }

        private SCycle[] PrepareCycle()
        {
            // Cycles sort by CycleNo rather than by a Code column, and CycleNo is stored as
            // CycleCd.
            SCycle[] cycles = new SCycle[_repositoryCycle.GetAll().Count() + 1];
            int index = 0;

            // Get all the possible Cycle rows from table PICALCSDB_SQL.CYCLE_DATES_TABLE
            foreach (var cycle in _repositoryCycle.GetAll().OrderBy(c => c.CycleNo))
            {
                cycles[index] = new SCycle
                {
                    CycleCd = cycle.CycleNo,
                    StartDate = cycle.StartDate,
                    EndDate = cycle.EndDate,
                };
                index++;
            }

            return cycles;
        }

        private SValCode[] PrepareValCodes()
        {
            // Validated codes use the same count-plus-one array.
            SValCode[] valCodes = new SValCode[_repositoryValCode.GetAll().Count() + 1];
            int index = 0;

            // Get all the possible ValCode rows from table PICALCSDB_SQL.VALIDATED_CODES
            foreach (var valCode in _repositoryValCode.GetAll().OrderBy(vc => vc.ValCd))
            {
                // Sorted by ValCd. These codes go back on their own and are not copied into either
                // QUAMERAGetData input.
                valCodes[index] = new SValCode
                {
                    ValCD = valCode.ValCd,
                    ValDesc = valCode.ValDesc
                };
                index++;
            }

            return valCodes;
        }
    }
}
