namespace PICalcService.Core.Entities.Dll
{
    /// <summary>
    /// Summary results per module, with the same fields as TranSumDll.
    /// </summary>
    public class QSumDll
    {
        public int ModNo { get; set; }

        public double ResPrinc { get; set; }

        public double ResInter { get; set; }

        public double ResNet { get; set; }

        public double T901 { get; set; }

        public double T902 { get; set; }

        public double R901 { get; set; }

        public double R902 { get; set; }
    }

    /// <summary>
    /// Module summary totals; can be turned into a QSumDll with an explicit cast.
    /// </summary>
    public class TranSumDll
    {
        //
        // Summary:
        //     Gets or sets module no
        //
        // Value:
        //     10000001,10000002,10000003
        public int ModNo { get; set; }
        //
        // Summary:
        //     Gets or sets result principal
        //
        // Value:
        //     200
        public double ResPrinc { get; set; }
        //
        // Summary:
        //     Gets or sets result interest
        //
        // Value:
        //     15.5
        public double ResInter { get; set; }
        //
        // Summary:
        //     Gets or sets result net owed
        //
        // Value:
        //     215.5
        public double ResNet { get; set; }
        //
        // Summary:
        //     Gets or sets total penalty under
        //
        // Value:
        //     12
        public double T901 { get; set; }
        //
        // Summary:
        //     Gets or sets total penalty over
        //
        // Value:
        //     12
        public double T902 { get; set; }
        //
        // Summary:
        //     Gets or sets result penalty under
        //
        // Value:
        //     22
        public double R901 { get; set; }
        //
        // Summary:
        //     Gets or sets result penalty over
        //
        // Value:
        //     22
        public double R902 { get; set; }

        /// <summary>
        /// Copies each field one by one, so a field added to either class must also be added here
        /// or it is lost in the cast; a null obj throws NullReferenceException.
        /// </summary>
        public static explicit operator QSumDll(TranSumDll obj)
        {
            return new QSumDll
            {
                ModNo = obj.ModNo,
                ResPrinc = obj.ResPrinc,
                ResInter = obj.ResInter,
                ResNet = obj.ResNet,
                T901 = obj.T901,
                T902 = obj.T902,
                R901 = obj.R901,
                R902 = obj.R902
            };
        }
    }
}
