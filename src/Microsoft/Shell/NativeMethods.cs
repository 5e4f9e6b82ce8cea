/*
 * Splits a command line into arguments with the shell's CommandLineToArgvW, copying each result
 * into a managed string, and declares a delegate shape for window message handlers keyed by WM.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security;

namespace Microsoft.Shell
{
    [SuppressUnmanagedCodeSecurity]
    internal static class NativeMethods
    {
        [DllImport("shell32.dll", EntryPoint = "CommandLineToArgvW", CharSet = CharSet.Unicode)]
        private static extern IntPtr _CommandLineToArgvW(
            [MarshalAs(UnmanagedType.LPWStr)]
                string cmdLine,
            out int numArgs);
        [DllImport("kernel32.dll", EntryPoint = "LocalFree", SetLastError = true)]
        private static extern IntPtr _LocalFree(IntPtr hMem);
        public static string[] CommandLineToArgvW(string cmdLine)
        {
            IntPtr argv = IntPtr.Zero;
            try
            {
                int numArgs = 0;
                // The shell returns one native block holding the pointer array and its strings.
                // Each string is copied out before the finally frees that block with LocalFree.
                argv = _CommandLineToArgvW(cmdLine, out numArgs);
                if (argv == IntPtr.Zero)
                {
                    // A zero pointer means the split failed, and Win32Exception then carries the
                    // last Win32 error code.
                    throw new Win32Exception();
                }
                var result = new string[numArgs];
                for (int i = 0; i < numArgs; i++)
                {
                    IntPtr currArg =
                        Marshal.ReadIntPtr(argv, i * Marshal.SizeOf(typeof(IntPtr)));
                    result[i] = Marshal.PtrToStringUni(currArg);
                }

                return result;
            }
            finally
            {
                _LocalFree(argv);
            }
        }

        public delegate IntPtr MessageHandler(WM uMsg, IntPtr wParam, IntPtr lParam, out bool handled);
    }

    /// <summary>
    /// Window message ids, the type of MessageHandler's first parameter.
    /// </summary>
    internal enum WM
    {
    }
}
