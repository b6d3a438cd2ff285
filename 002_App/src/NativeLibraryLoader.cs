/*
 * Loads a native library named by StringTable and binds seven of its exports to the protected
 * delegate fields for subclasses to call. EnsureLoaded is the entry point: it loads the module,
 * binds each export through getFinSQLApiAddress, and calls the initialize export. Release frees
 * the module and resets the handle, so the next EnsureLoaded loads it again.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using App.Text;

namespace App
{
    public class NativeLibraryLoader
    {
        /// <summary>
        /// Release does not clear these fields, so callers must call EnsureLoaded again before
        /// using them after a release.
        /// </summary>
        protected InitializeDelegate initializeFunction;
        protected IsReadyDelegate isReadyFunction;
        protected GetVersionDelegate getVersionFunction;
        protected ReleaseDelegate releaseFunction;
        protected SetStringDelegate setOptionFunction;
        protected SetStringDelegate setPathFunction;
        protected GetErrorDelegate getErrorFunction;

        /// <summary>
        /// The wide-character LoadLibrary is used so the file name is passed as UTF-16.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "LoadLibraryW", CharSet = CharSet.Unicode)]
        private static extern IntPtr LoadLibrary([MarshalAs(UnmanagedType.LPWStr)] string lpFileName);

        /// <summary>
        /// Export names are plain ANSI strings, so this parameter is bound as one.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, ExactSpelling = true)]
        private static extern IntPtr GetProcAddress(IntPtr hModule, [MarshalAs(UnmanagedType.LPStr)] string procName);

        [DllImport("kernel32.dll")]
        private static extern bool FreeLibrary(IntPtr hModule);

        /// <summary>
        /// Every delegate uses StdCall, which must match the calling convention of the native
        /// exports.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        protected delegate int InitializeDelegate();

        /// <summary>
        /// The marshaler converts the returned wide-character pointer into a managed string.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.LPWStr)]
        protected delegate string GetVersionDelegate();

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        protected delegate void SetStringDelegate([MarshalAs(UnmanagedType.LPWStr)] string filterList);

        /// <summary>
        /// I1 reads the return value as a one-byte bool rather than the four-byte default.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.I1)]
        protected delegate bool IsReadyDelegate();

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        protected delegate void ReleaseDelegate(int disable);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.LPWStr)]
        protected delegate string GetErrorDelegate();
        /// <summary>
        /// Zero means the library is not loaded; EnsureLoaded and getFinSQLApiAddress both test it.
        /// </summary>
        private IntPtr moduleHandle = IntPtr.Zero;

        private void loadModule()
        {
            // If loading fails, a message box shows the error and the same text is then thrown.
            moduleHandle = LoadLibrary(StringTable.GetText619());
            if (moduleHandle == IntPtr.Zero)
            {
                MessageBox.Show(StringTable.GetText620());
                throw new Exception(StringTable.GetText620());
            }
        }

        public void Release()
        {
            // Calling Release again is harmless, since the handle is reset to zero after the first
            // call.
            if (moduleHandle != IntPtr.Zero)
            {
                FreeLibrary(moduleHandle);
                moduleHandle = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Returns the address of the named export; it throws if the module is not loaded or the
        /// name is not found.
        /// </summary>
        private IntPtr getFinSQLApiAddress(string function)
        {
            if (moduleHandle == IntPtr.Zero)
            {
                throw new Exception(StringTable.GetText621());
            }

            IntPtr procAddress = GetProcAddress(moduleHandle, function);
            if (procAddress == IntPtr.Zero)
            {
                throw new Exception(StringTable.GetText622());
            }

            return procAddress;
        }

        /// <summary>
        /// Binding stops at the first missing export, and EnsureLoaded then frees the module, so a
        /// partly bound set is never left loaded.
        /// </summary>
        private void initInterface()
        {
            IntPtr procAddress = getFinSQLApiAddress(StringTable.GetText623());
            initializeFunction = (InitializeDelegate)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(InitializeDelegate));

            procAddress = getFinSQLApiAddress(StringTable.GetText624());
            isReadyFunction = (IsReadyDelegate)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(IsReadyDelegate));

            procAddress = getFinSQLApiAddress(StringTable.GetText6());
            getVersionFunction = (GetVersionDelegate)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(GetVersionDelegate));

            procAddress = getFinSQLApiAddress(StringTable.GetText4());
            releaseFunction = (ReleaseDelegate)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(ReleaseDelegate));

            procAddress = getFinSQLApiAddress(StringTable.GetText625());
            setOptionFunction = (SetStringDelegate)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(SetStringDelegate));

            procAddress = getFinSQLApiAddress(StringTable.GetText626());
            setPathFunction = (SetStringDelegate)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(SetStringDelegate));

            procAddress = getFinSQLApiAddress(StringTable.GetText627());
            getErrorFunction = (GetErrorDelegate)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(GetErrorDelegate));
        }

        /// <summary>
        /// Loads only once; the native initialize call must return exactly 1 or this throws. A
        /// failed binding or initialize frees the library again, so the next call starts anew.
        /// </summary>
        public void EnsureLoaded()
        {
            if (moduleHandle == IntPtr.Zero)
            {
                loadModule();
                try
                {
                    initInterface();
                    if (initializeFunction() != 1)
                    {
                        throw new Exception(StringTable.GetText628());
                    }
                }
                catch
                {
                    Release();
                    throw;
                }
            }
        }
    }
}
