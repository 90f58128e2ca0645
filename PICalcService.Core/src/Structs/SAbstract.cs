using System.Runtime.InteropServices;

namespace PICalcService.Core.Structs
{
    /// <summary>
    /// Native record; the field order, types and the 8-character string size must match the native
    /// layout exactly, or the fields after a change will be misread.
    /// </summary>
    public struct SAbstract      /* data stored in collection */
    {
        [MarshalAs(UnmanagedType.I4)] public int RecMod;     /* module record number (1) */
        [MarshalAs(UnmanagedType.I4)] public int RecTran;    /* tran record number (0) */
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)] public string AbstNum;    /* IRS abstract number */
        [MarshalAs(UnmanagedType.R8)] public double AbstAmt;    /* abstract amount */
        [MarshalAs(UnmanagedType.I4)] public int Counter;   /* counter */
    }
}
