/*
 * Converts between a marshalable value and its unmanaged byte layout, sized by Marshal.SizeOf.
 * Each direction stages the data in a temporary unmanaged block, which is freed in finally even
 * when marshaling throws.
 */
using System;
using System.Runtime.InteropServices;

namespace MelviRix.Utility
{
    public class StructBytesConvertor
    {
        #region interface functions

        public static byte[] StructToBytes<T>(T value)
        {
            int size = Marshal.SizeOf(typeof(T));
            byte[] buf = new byte[size];
            IntPtr ptr = Marshal.AllocHGlobal(size);
            try
            {
                // 詰め物の領域もゼロにしてから構造体を書き込む
                Marshal.Copy(buf, 0, ptr, size);
                // false, because the block was just allocated and holds no earlier structure whose
                // contents would need releasing.
                Marshal.StructureToPtr(value, ptr, false);
                Marshal.Copy(ptr, buf, 0, size);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
            return buf;
        }

        public static T BytesToStruct<T>(byte[] buf, int offset)
        {
            int size = Marshal.SizeOf(typeof(T));
            IntPtr ptr = Marshal.AllocHGlobal(size);
            try
            {
                // buf must hold at least offset plus size bytes, or Marshal.Copy throws before any
                // structure is read.
                Marshal.Copy(buf, offset, ptr, size);
                return (T)Marshal.PtrToStructure(ptr, typeof(T));
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        #endregion
    }
}
