/*
 * Wraps one native IME call so callers can switch text entry to alphanumeric mode with a single
 * method call.
 */
using System;
using System.Runtime.InteropServices;

namespace SyncFTP
{
    class Dll
    {
        /// <summary>
        /// IMEを英数入力モードに変更
        /// </summary>
        [DllImport("coredll.dll")]
        private static extern bool ImmSetConversionStatus(IntPtr hIMC, int fdwConversion, int fdwSentence);
        public void ChangeIME()
        {
            // A missing coredll.dll or entry point throws here and is swallowed.
            try
            {
                //IMEを英数入力モードに切り換える
                ImmSetConversionStatus(IntPtr.Zero, 0, 0);
            }
            catch
            {
                
            }
        }
    }
}
