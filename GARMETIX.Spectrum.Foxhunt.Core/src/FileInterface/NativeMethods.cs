/*
 * Binds kernel32 LoadLibrary through P/Invoke, returning the loaded DLL's module handle, or zero
 * on failure.
 */
using System;
using System.Runtime.InteropServices;

namespace GARMETIX.Spectrum.Foxhunt.Core.FileInterface
{
    internal static class NativeMethods
    {
        [DllImport("kernel32.dll")]
        public static extern IntPtr LoadLibrary(string dllToLoad);
    }
}
