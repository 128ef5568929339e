using System;
using System.Runtime.InteropServices;

/// <summary>
/// Calls into a native library loaded at run time. A function is found by the name of its delegate
/// type without the leading '_' (the delegate _LoadNaviMesh calls LoadNaviMesh).
/// </summary>
public static class fcNativePlugin
{
    /// <summary>
    /// The library's handle, or IntPtr.Zero when it cannot be loaded.
    /// </summary>
    public static IntPtr LoadLibrary(string path)
    {
        IntPtr handle;
        NativeLibrary.TryLoad(path, out handle);
        return handle;
    }

    public static void FreeLibrary(IntPtr library)
    {
        NativeLibrary.Free(library);
    }

    public static TResult Invoke<TResult, TDelegate>(IntPtr library, params object[] args)
        where TDelegate : class
    {
        return (TResult)_GetFunction<TDelegate>(library).DynamicInvoke(args);
    }

    public static void Invoke<TDelegate>(IntPtr library, params object[] args)
        where TDelegate : class
    {
        _GetFunction<TDelegate>(library).DynamicInvoke(args);
    }

    static Delegate _GetFunction<TDelegate>(IntPtr library)
    {
        string name = typeof(TDelegate).Name.TrimStart('_');
        IntPtr function = NativeLibrary.GetExport(library, name);
        return Marshal.GetDelegateForFunctionPointer(function, typeof(TDelegate));
    }
}
