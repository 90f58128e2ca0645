/*
 * Gathers one array per record type from the core structs so that a whole set of
 * penalty-calculation tables travels as a single object. Every array is settable, and the
 * constructor gives each one a length of one, so none starts out null.
 */
using PICalcService.Core.Structs;


namespace PICalcService.INPenalty
{
    public class InputINPenalty
    {
        /// <summary>
        /// Element types come from PICalcService.Core.Structs; the setters accept any array, so a
        /// caller may swap in a longer one, or null, after construction.
        /// </summary>
        public SRateUnder[] RateUnders { get; set; }

        public SFTPNotice[] FTPNotices { get; set; }

        public SFTPCalc[] FTPCalcs { get; set; }

        public SFTPAssPayExist[] FTPAssPayExists { get; set; }
        
        public SFTPAgreements[] FTPAgreements { get; set; }

        public SFTDRoft[] FTDRofts { get; set; }

        public SFTDNotice[] FTDNotices { get; set; }
        
        public SFTDMakeUpdates[] FTDMakeUpdates { get; set; }

        public SFTDDesg[] FTDDesgs { get; set; }

        public SFTDCredits[] FTDCredits { get; set; }

        public SFTDAdditional[] FTDAdditionals { get; set; }

        public SEstIndOther[] EstIndOthers { get; set; }

        public SEstIndCalc[] EstIndCalcs { get; set; }
        
        public SPEstCorpOther[] EstCorpOthers { get; set; }

        public SPEstCorpCalc[] EstCorpCalcs { get; set; }

        public SRunPen[] RunPens { get; set; }

        public SPenTranscript[] PenTranscripts { get; set; }

        public SPenMain[] PenMains { get; set; }

        public SAccCalc[] AccCalcs { get; set; }

        public SAccAdjTAxItc[] AccAdjTaxItcs { get; set; }
        public SModuleL[] Modules { get; set; }
        public SRunMethod[] RunMethods { get; set; }
        public SInterestTable[] InterestTables { get; set; }
        public SRunSet[] RunSets { get; set; }
        public SPDecRate[] DecRates { get; set; }
        public STranCodeINCalc[] TranCodes { get; set; }

        /// <summary>
        /// Each array gets exactly one slot holding its element type's default value; a caller with
        /// more records must assign a new array, since arrays cannot grow.
        /// </summary>
        public InputINPenalty()
        {
            // Assignments run in alphabetical order rather than declaration order; all 26
            // properties are covered, so a new property needs its own allocation here or it starts
            // null.
            AccAdjTaxItcs = new SAccAdjTAxItc[1];
            AccCalcs = new SAccCalc[1];
            DecRates = new SPDecRate[1];
            EstCorpCalcs = new SPEstCorpCalc[1];
            EstCorpOthers = new SPEstCorpOther[1];
            EstIndCalcs = new SEstIndCalc[1];
            EstIndOthers = new SEstIndOther[1];
            FTDAdditionals = new SFTDAdditional[1];
            FTDCredits = new SFTDCredits[1];
            FTDDesgs = new SFTDDesg[1];
            FTDMakeUpdates = new SFTDMakeUpdates[1];
            FTDNotices = new SFTDNotice[1];
            FTDRofts = new SFTDRoft[1];
            FTPAgreements = new SFTPAgreements[1];
            FTPAssPayExists = new SFTPAssPayExist[1];
            FTPCalcs = new SFTPCalc[1];
            FTPNotices = new SFTPNotice[1];
            InterestTables = new SInterestTable[1];
            Modules = new SModuleL[1];
            PenMains = new SPenMain[1];
            PenTranscripts = new SPenTranscript[1];
            RateUnders = new SRateUnder[1];
            RunMethods = new SRunMethod[1];
            RunPens = new SRunPen[1];
            RunSets = new SRunSet[1];
            TranCodes = new STranCodeINCalc[1];
        }
    }
}
