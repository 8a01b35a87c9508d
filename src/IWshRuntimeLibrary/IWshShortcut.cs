namespace IWshRuntimeLibrary
{
    // 要約:
    //     IWshShortcut method override interface.
    [System.Runtime.InteropServices.Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
    [System.Runtime.InteropServices.TypeIdentifier]
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Reflection.DefaultMember("FullName")]
    public interface IWshShortcut
    {
        // 要約:
        //     Gets a fully qualified name of the shortcut.
        // 戻り値:
        //     Returns QualifiedName object.
        [System.Runtime.InteropServices.DispId(0)]
        string FullName
        {
            // Declared IDispatch-based, so a call goes through the COM object by its DispId, not by
            // the order of the declared members; the getter has no managed body.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(0)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        // 要約:
        //     Gets or sets the path to the shortcut target document.
        // 戻り値:
        //     Returns path string.
        [System.Runtime.InteropServices.DispId(1005)]
        string TargetPath
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1005)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1005)]
            [param: System.Runtime.InteropServices.In]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
    }
}
