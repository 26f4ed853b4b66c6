using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Obtanix.LicenseAuthorization;

internal class LicenseGuard
{
    #region data

    private static bool isNotAttach = false;
    private static bool isCloseProgram = false;
    private static bool isBreakFromAttach = false;
    private static bool isTheFollowingImportant = false;
    internal static Color OverlayColor;
    internal static DialogResult Response;
    internal static Separator.Directions Direction;
    internal static SizeF ScaleSizef;
    internal static Double ScaleDouble;
    internal static Rectangle WorkingArea;
    internal static IntPtr MDIClientPageHandle;
    internal static float ScaleFloat;
    #endregion

    #region Target DLL

    [DllImport("LicenseAuthorization_nat", EntryPoint = "Ad8uMxIEFBAO9pV3QOM", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    internal static extern bool RegisterModuleAlternate([MarshalAs(UnmanagedType.BStr)] string p0, Int32 p1);

    [DllImport("LicenseAuthorization_nat", EntryPoint = "CveWDB0EtBNZW8aH9kR", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    internal static extern bool RegisterModule([MarshalAs(UnmanagedType.BStr)] string p0, Int32 p1);

    [DllImport("LicenseAuthorization_nat", EntryPoint = "dqW3LXy3jnYRCdgb94p", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void SendNativeText([MarshalAs(UnmanagedType.BStr)] string p0);

    #endregion

    #region function Impl

    [MethodImpl(MethodImplOptions.NoInlining)]
    static LicenseGuard()
    {
        isNotAttach = false;
        isCloseProgram = false;
        isBreakFromAttach = false;
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ApplyFlag(bool t)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string DecryptString(string localText)
    {
        string temp = "";
        int i = 0;
        while (i < localText.Length)
        {
            temp += (char)(255 - (byte)localText[i]);
            i += 1;
        }
        return temp;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string DecodeBase64Text(string localMessage1)
    {
        Byte[] localBytes = Convert.FromBase64String(localMessage1);
        string localMessage = Encoding.Unicode.GetString(localBytes, 0, localBytes.Length);
        return localMessage;
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int ReturnZero()
    {
        int errorId = 0;
        return errorId;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ReturnNull()
    {
        Object objTarget = null;
        return objTarget;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void DoNothing()
    {
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void VerifyNativeLibrary()
    {
        if (isBreakFromAttach)
            return;
        isBreakFromAttach = true;

        var baseDllDir = typeof(LicenseGuard).Assembly.Location.ToString();
        var process = Process.GetCurrentProcess();
        int i = 0;
        while (i < process.Modules.Count)
        {
            try
            {
                if ((process.Modules[i]).FileName.ToString() == baseDllDir)
                {
                    IntPtr hModule = process.Modules[i].BaseAddress;
                    int hMod = hModule.ToInt32();
                    bool Value = false;
                    try
                    {
                        Value = RegisterModule(baseDllDir, hMod);
                    }
                    catch (DllNotFoundException)
                    {
                        try
                        {
                            Value = RegisterModuleAlternate(baseDllDir, hMod);
                        }
                        catch (DllNotFoundException)
                        {
                            try
                            {
                                MessageBox.Show("Can't find native library!  Please install the  native library to your local directory or to your system(32) directory.", "'LicenseAuthorization_nat.dll' not found!");
                                Application.Exit();
                                Application.DoEvents();
                            }
                            catch
                            {
                            }
                        }
                    }
                    return;
                }
            }
            catch (DllNotFoundException)
            {
            }
            i += 1;
        }
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static char GetCharAt(object text, int index)
    {
        return ((String)text)[index];
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ConcatObjects(object first, object second)
    {
        return String.Concat(first, second);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int GetStringLength(object text)
    {
        return ((String)text).Length;
    }

    internal static bool AlwaysTrue()
    {
        return true;
    }

    internal static bool AlwaysFalse()
    {
        return false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static byte[] FromBase64(object text)
    {
        return Convert.FromBase64String((String)text);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetUnicodeEncoding()
    {
        return Encoding.Unicode;
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetEncodedString(object encoding, Byte[] bytes, int index, int count)
    {
        return ((Encoding)encoding).GetString(bytes, index, count);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Type TypeFromHandle(RuntimeTypeHandle handle)
    {
        return Type.GetTypeFromHandle(handle);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetAssemblyLocation(object assembly)
    {
        return ((Assembly)assembly).Location;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ToStringValue(object text)
    {
        return ((String)text).ToString();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetCurrentProcessObject()
    {
        return Process.GetCurrentProcess();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetProcessModules(object process)
    {
        return ((Process)process).Modules;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetModuleAt(object modules, int index)
    {
        return ((ProcessModuleCollection)modules)[index];
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetModuleFileName(object module)
    {
        return ((ProcessModule)module).FileName;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool AreStringsEqual(object first, object second)
    {
        return (String)first == (String)second;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static IntPtr GetModuleBaseAddress(object module)
    {
        return ((ProcessModule)module).BaseAddress;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static DialogResult ShowErrorMessage(object text, object caption)
    {
        return MessageBox.Show((String)text, (String)caption);
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ExitApplication()
    {
        Application.Exit();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ProcessPendingMessages()
    {
        Application.DoEvents();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int GetCollectionCount(object collection)
    {
        return ((ReadOnlyCollectionBase)collection).Count;
    }
    #endregion


}
