namespace IWshRuntimeLibrary
{
    // 要約:
    //     WshShell: the Windows Script Host shell object (IWshShell3), created through its
    //     coclass WshShellClass. Only CreateShortcut is declared; calls go through IDispatch by
    //     DispId, so no other member is needed.
    [System.Runtime.InteropServices.Guid("41904400-BE18-11D3-A28B-00104BD35090")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.CoClass(typeof(WshShellClass))]
    [System.Runtime.InteropServices.ComImport]
    public interface WshShell
    {
        // 要約:
        //     Creates a new shortcut, or opens an existing shortcut.
        // 戻り値:
        //     Returns the WshShortcut object (IWshShortcut) of the .lnk file PathLink.
        [System.Runtime.InteropServices.DispId(1002)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object CreateShortcut([System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string PathLink);
    }

    // 要約:
    //     The WshShell coclass (CLSID of WScript.Shell); new WshShell() creates it.
    [System.Runtime.InteropServices.Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8")]
    [System.Runtime.InteropServices.ComImport]
    public class WshShellClass
    {
    }
}
