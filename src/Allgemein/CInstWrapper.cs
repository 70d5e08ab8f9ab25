/*
 * Fetches directory paths from the native library cinst.dll through ANSI, stdcall platform calls.
 * Each public getter hands a fresh 256-character StringBuilder to one native path function, lets
 * it write the text, and returns what was written. The integer each native function returns is not
 * passed on by the getters. SetProcessID is the only native entry exposed directly, and it returns
 * the native result unchanged. The getters share no state, so they can be called in any order.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Allgemein
{
    public class CInstWrapper
    {

        [DllImport(dllName, SetLastError = true, CallingConvention = CallingConvention.StdCall, ExactSpelling = true, CharSet = CharSet.Ansi)]
        public static extern int SetProcessID
            (
            int callerID
            );

        [DllImport(dllName, SetLastError = true, CallingConvention = CallingConvention.StdCall, ExactSpelling = true, CharSet = CharSet.Ansi)]
        private static extern int UserPath(
            [MarshalAs(UnmanagedType.LPStr)]
                StringBuilder path
            );

        [DllImport(dllName, SetLastError = true, CallingConvention = CallingConvention.StdCall, ExactSpelling = true, CharSet = CharSet.Ansi)]
        private static extern int IsbcadConfigPath(
            [MarshalAs(UnmanagedType.LPStr)]
                StringBuilder path
            );


        [DllImport(dllName, SetLastError = true, CallingConvention = CallingConvention.StdCall, ExactSpelling = true, CharSet = CharSet.Ansi)]
        private static extern int DataPath(
            [MarshalAs(UnmanagedType.LPStr)]
                StringBuilder path
            );

        /// <summary>
        /// DllImport loads this library by name on the first call, so a missing library surfaces
        /// then as a DllNotFoundException rather than at startup.
        /// </summary>
        private const string dllName = "cinst.dll";

        public static string getUserPath()
        {
            // Capacity 256 sets the buffer size handed to the native side, so a longer path cannot
            // be written in full.
            StringBuilder buf = new StringBuilder(256);
            UserPath(buf);
            return buf.ToString();
        }

        public static string getIsbcadConfigPath()
        {
            StringBuilder buf = new StringBuilder(256);
            IsbcadConfigPath(buf);
            return buf.ToString();
        }

        public static string getDataPath()
        {
            StringBuilder buf = new StringBuilder(256);
            DataPath(buf);
            return buf.ToString();
        }

    }
}
