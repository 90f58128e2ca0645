/*
 * Describes a wide fixed-layout record of 4-byte ints, 8-byte doubles and inline ANSI string
 * buffers of 33 and 17 bytes, marshaled in declaration order to match an unmanaged structure. The
 * buffer lengths are not multiples of four, so the marshaler inserts padding after several of
 * them. Any change to a field's size or position moves every offset that follows.
 */
using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    [StructLayout(LayoutKind.Sequential)]
    public struct SModuleL
    {
        [MarshalAs(UnmanagedType.I4)] public int    ModNo;
        [MarshalAs(UnmanagedType.I4)] public int    JurCD;
        /// <summary>
        /// A 33-byte inline buffer at offset 8 that holds up to 32 characters and a null. It ends
        /// at 41, so TaxType is padded to 44.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)] public string sIDNo;
        [MarshalAs(UnmanagedType.I4)] public int    TaxType;
        [MarshalAs(UnmanagedType.I4)] public int    TaxYear;
        [MarshalAs(UnmanagedType.I4)] public int    TaxMonth;
        [MarshalAs(UnmanagedType.I4)] public int    ModStatus;
        [MarshalAs(UnmanagedType.I4)] public int    ViewSel;
        [MarshalAs(UnmanagedType.I4)] public int    IntNo;
        [MarshalAs(UnmanagedType.I4)] public int    DataSrc;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)] public string ModDesc;
        [MarshalAs(UnmanagedType.I4)] public int    TCList;
        [MarshalAs(UnmanagedType.I4)] public int    TCConverted;
        [MarshalAs(UnmanagedType.I4)] public int    GattOn;
        [MarshalAs(UnmanagedType.I4)] public int    GattDT;
        /// <summary>
        /// The four ints after ModDesc end at 124, so this double is padded to 128.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)] public double GattAmount;
        [MarshalAs(UnmanagedType.I4)] public int    HotOn;
        [MarshalAs(UnmanagedType.I4)] public int    HotDT;
        [MarshalAs(UnmanagedType.R8)] public double HotAmount;
        [MarshalAs(UnmanagedType.I4)] public int    GattMeth;
        [MarshalAs(UnmanagedType.I4)] public int    HotMeth;
        [MarshalAs(UnmanagedType.I4)] public int    ResetHot;
        [MarshalAs(UnmanagedType.I4)] public int    Hot2DT;
        [MarshalAs(UnmanagedType.I4)] public int    NetOverDT;
        [MarshalAs(UnmanagedType.I4)] public int    NetUnderDT;
        [MarshalAs(UnmanagedType.I4)] public int    OtherDT;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)] public string TaxStatus;
        [MarshalAs(UnmanagedType.I4)] public int    ASED;
        [MarshalAs(UnmanagedType.I4)] public int    RDD;
        [MarshalAs(UnmanagedType.I4)] public int    AAReviewDT;
        [MarshalAs(UnmanagedType.I4)] public int    ArchiveStatus;
        [MarshalAs(UnmanagedType.R8)] public double NetPotUnder;
        [MarshalAs(UnmanagedType.R8)] public double NetPotOver;
        [MarshalAs(UnmanagedType.R8)] public double ComputedBal;
        [MarshalAs(UnmanagedType.I4)] public int    LastRunDT;
        [MarshalAs(UnmanagedType.I4)] public int    ClaimDT;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)] public string ClaimOf;
        [MarshalAs(UnmanagedType.I4)] public int    ClaimAllowedDT;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)] public string ClaimStatus;
        /// <summary>
        /// ClaimStatus ends at offset 305 and this 17-byte buffer follows directly, since character
        /// buffers need no alignment. TxnSOL is then padded to 324, which gives a 328-byte struct.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)] public string IRSTaxStatus;
        [MarshalAs(UnmanagedType.I4)] public int    TxnSOL;
    }
}
