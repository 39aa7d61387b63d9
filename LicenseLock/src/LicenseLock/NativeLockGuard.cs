/*
 * Links the running assembly to a native library through P/Invoke and provides two small string
 * helpers. VerifyNativeModule finds the module whose path matches the assembly's location and
 * passes that path and the module's base address to the native block entry point. If that call
 * cannot load the library, it tries the create-object entry point instead, and if that also fails
 * it shows a message and asks the application to exit. InitializeNative passes the assembly path
 * to the native lock routine. ShowLockMessage, VerifyNativeModule and InitializeNative each run
 * their body at most once per process, guarded by their own static flag, which is set before the
 * work so that a failed first call is not retried.
 */
using System;
using System.Text;

namespace LicenseLock
{
    internal class NativeLockGuard
    {
        private static bool messageShown = false;
        internal static void ShowLockMessage()
        {
            // The flag is set before the box is shown, so the message appears at most once even if
            // showing it throws.
            if (!messageShown)
            {
                messageShown = true;
                // Any exception from showing the box is swallowed, so callers never see it.
                try
                {
                    System.Windows.Forms.MessageBox.Show("", "Lock System");
                }
                catch
                {
                }
            }
        }

        internal static void VerifyNativeModule()
        {
            if (!verified)
            {
                // Marked as verified before the scan starts, so an exception partway through is
                // not retried on a later call.
                verified = true;
                string name = typeof(NativeLockGuard).Assembly.Location.ToString();
                int nativeAddress = 0;
                System.Diagnostics.Process localProcess = System.Diagnostics.Process.GetCurrentProcess();
                // Compares the full file path of every loaded module in the process with the
                // assembly location, and the first match ends the loop.
                for (int i = 0; i < localProcess.Modules.Count; i++)
                {
                    try
                    {
                        if (localProcess.Modules[i].FileName.ToString() == name.ToString())
                        {
                            // The base address is narrowed to 32 bits to fit the native entry
                            // points' int parameter.
                            nativeAddress = (int)(localProcess.Modules[i].BaseAddress.ToInt32());
                            bool ret;
                            try
                            {
                                // The boolean results of both native calls are stored but never
                                // checked; only a DllNotFoundException changes the flow, by
                                // switching to CreateNativeObject.
                                ret = BlockNative(name, nativeAddress);
                            }
                            catch (DllNotFoundException)
                            {
                                try
                                {
                                    ret = CreateNativeObject(name, nativeAddress);
                                }
                                catch (DllNotFoundException)
                                {
                                    try
                                    {
                                        // Reached only when neither native entry point could be
                                        // loaded. Exit asks Windows Forms to close, and DoEvents
                                        // then pumps pending messages.
                                        System.Windows.Forms.MessageBox.Show("Can't find native library!  Please install the  native library to your local directory or to your system(32) directory.", "'WebService_nat.dll' not found!");
                                        System.Windows.Forms.Application.Exit();
                                        System.Windows.Forms.Application.DoEvents();
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            break;
                        }
                    }
                    catch (DllNotFoundException)
                    {
                    }

                }
            }
        }
        private static bool verified = false;
        /// <summary>
        /// Both entry points use cdecl and take the assembly path and its 32-bit module base
        /// address.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("WebService_nat.dll", EntryPoint = "ZFW_NAT_CreateObject", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern bool CreateNativeObject(string fn, int na);
        [System.Runtime.InteropServices.DllImport("WebService_nat.dll", EntryPoint = "ZFW_NAT_Block", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern bool BlockNative(string fn, int na);
        /// <summary>
        /// No EntryPoint is given, so the export is looked up under the method name LockAssembly.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("WebService_nat.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern void LockAssembly(string f);
        internal static void InitializeNative()
        {
            if (!initialized)
            {
                initialized = true;
                // Because the flag is already set, a DllNotFoundException from this call reaches
                // the caller once and is not retried.
                LockAssembly(typeof(NativeLockGuard).Assembly.Location);
            }
        }
        private static bool initialized = false;
        internal static void SetLockState(bool f)
        {
        }
        /// <summary>
        /// Maps each character to 255 minus its low byte, so 'A' (65) becomes 190. For characters
        /// up to 255, applying it twice gives back the input, and the output is always the same
        /// length as the input.
        /// </summary>
        internal static string InvertCharacters(string f)
        {
            string x = "";
            for (int i = 0; i < f.Length; i++)
            {
                x += (char)(255 - (byte)f[i]);
            }
            return x;
        }
        /// <summary>
        /// Decodes the Base64 text and reads the bytes as UTF-16 little-endian; input that is not
        /// valid Base64 throws a FormatException.
        /// </summary>
        internal static string DecodeBase64Unicode(string f)
        {
            byte[] k = System.Convert.FromBase64String(f);
            string l = System.Text.Encoding.Unicode.GetString(k, 0, k.Length);
            return l;
        }
    }
}
