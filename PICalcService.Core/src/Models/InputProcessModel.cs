using System.Collections.Generic;

namespace PICalcService.Core.Models
{
    /// <summary>
    /// Contains input processing data values.
    /// </summary>
    public class InputProcessModel
    {
        /// <summary>
        /// Gets or sets the calculation information.
        /// </summary>
        public CalcInfoModel CalcInfo { get; set; }

        /// <summary>
        /// Gets or sets a list of penalties.
        /// </summary>
        public IList<PenMainModel> PenMains { get; set; }

        /// <summary>
        /// Gets or sets a list of failure to pay penalties.
        /// </summary>
        public IList<FTPCalcModel> FTPCalcs { get; set; }

        /// <summary>
        /// Gets or sets a list of notice of failure to pay penalties.
        /// </summary>
        public IList<FTPNoticeModel> FTPNotices { get; set; }

        /// <summary>
        /// Gets or sets a list of failure to pay agreements.
        /// </summary>
        public IList<FTPAgreementsModel> FTPAgreements { get; set; }

        /// <summary>
        /// Gets or sets a list of Accuracy penalties.
        /// </summary>
        public IList<AccCalcModel> AccCalcs { get; set; }

        /// <summary>
        /// Gets or sets the Estimated Tax penalty.
        /// </summary>
        public EstIndCalcModel EstInd { get; set; }
    }
}
