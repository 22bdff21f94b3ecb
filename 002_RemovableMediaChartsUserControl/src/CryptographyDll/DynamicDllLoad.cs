/*
 * Declares kernel32 imports for loading a native library at run time, looking up an exported
 * function's address in it by name, and unloading it, all through one module handle.
 */
using System;
using System.Security.Cryptography;
using System.Runtime.InteropServices;

namespace CryptographyDll
{
    public static class DynamicDllLoad
    {
        [DllImport("kernel32.dll")]
        public static extern IntPtr LoadLibrary(string dllToLoad);

        [DllImport("kernel32.dll")]
        public static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);

        [DllImport("kernel32.dll")]
        public static extern bool FreeLibrary(IntPtr hModule);
    }
}
