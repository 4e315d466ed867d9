/*
 * Tests whether a double is NaN by reading its IEEE 754 bits through an overlapping struct: all
 * eleven exponent bits set, either sign, with a nonzero mantissa.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.InteropServices;
namespace LantaDex.ReportComponent.MouseControler
{
    public class DoubleUtil
    {
        [StructLayout(LayoutKind.Explicit)] private struct NanUnion { [FieldOffset(0)] internal double DoubleValue; [FieldOffset(0)] internal ulong UintValue; }        
        /// <summary>
        /// Infinity has a zero mantissa, so it fails the man != 0 test and returns false.
        /// </summary>
        public static bool IsNaN(double value) { NanUnion t = new NanUnion(); t.DoubleValue = value; ulong exp = t.UintValue & 0xfff0000000000000; ulong man = t.UintValue & 0x000fffffffffffff; return (exp == 0x7ff0000000000000 || exp == 0xfff0000000000000) && (man != 0); }
    }
}
