/*
 * Declares the answer enum and a managed view of the UI manager interface. The interface's Error
 * takes a text, MainWindowHandle reports a handle, and AskYesNo returns a tagANSWERTYPE. Failing
 * statuses throw, since nothing here uses PreserveSig.
 */
namespace CADDYUILib
{
    [System.Runtime.InteropServices.TypeIdentifier("da061171-5185-11d4-8b25-00105a49278b", "CADDYUILib.tagANSWERTYPE")]
    public enum tagANSWERTYPE
    {
        /// <summary>
        /// ANSWER_YES is 0, as is default(tagANSWERTYPE), so an unassigned answer variable reads as
        /// yes. The members run from 0 to 5 in order.
        /// </summary>
        ANSWER_YES,
        ANSWER_NO,
        ANSWER_CANCEL,
        ANSWER_BUT4,
        ANSWER_BUT5,
        ANSWER_BUT6
    }

    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("232A3BF3-50C3-11D4-ACC0-00105A4925FC")]
    [System.Runtime.InteropServices.TypeIdentifier]
    public interface ICADdyUIManager
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        void Error([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string pcText);
        /// <summary>
        /// The handle comes back as a 32-bit int, not an IntPtr, so code that needs an IntPtr must
        /// convert it, for example with new IntPtr(value).
        /// </summary>
        [System.Runtime.InteropServices.DispId(7)]
        int MainWindowHandle { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(7)] get; }
        /// <summary>
        /// The text goes in as a BSTR, and the answer's int value is read as tagANSWERTYPE. A value
        /// outside 0 to 5 would match no member.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(9)]
        tagANSWERTYPE AskYesNo([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string pcText);
    }
}
