using System.Runtime.InteropServices;
namespace DragonGUI
{
    /// <summary>
    /// Win32 semaphore functions from kernel32, with handles passed as uint.
    /// </summary>
    class Semaphore
    {
        /// <summary>
        /// Field order must match the native layout, since it is marshalled sequentially.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class SecurityAttributes
        {
            private uint nLength;
            private int lpSecurityDescriptor;
            /// <summary>
            /// VariantBool marshals as a 16-bit value where -1 is true and 0 is false.
            /// </summary>
            [MarshalAs(UnmanagedType.VariantBool)]
            private bool bInheritHandle;
        }

        /// <summary>
        /// Open a semaphore that has  been created by another process.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "OpenSemaphore", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern uint NT_OpenSemaphore(uint desiredAccess,
           [MarshalAs(UnmanagedType.VariantBool)]bool bInheritHandle, string name);

        /// <summary>
        /// Create an uniquely-named semaphore that can be used for process
        /// synchronization.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "CreateSemaphore", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern uint NT_CreateSemaphore(SecurityAttributes auth,
           int initialCount, int maximumCount, string name);


        /// <summary>
        /// Function to return the state of the semaphore to available
        /// This makes the semaphore ready for another process to access.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "ReleaseSemaphore", SetLastError = true, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        public static extern bool NT_ReleaseSemaphore(uint hHandle,
           int lReleaseCount, out int lpPreviousCount);


        /// <summary>
        /// This function checks the state of the semaphore.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "WaitForSingleObject", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern uint NT_WaitForSingleObject(uint hHandle,
           uint dwMilliseconds);

        /// <summary>
        /// This function closes the handle.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "CloseHandle", SetLastError = true, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        public static extern bool NT_CloseHandle(uint hHandle);
    }
}
