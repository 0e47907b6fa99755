using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.InteropServices;
using DeepL.ViewModels.Ocr;

namespace DeepL.Views.Ocr;

/// <summary>
/// Tracks one key system-wide with a low-level keyboard hook of Windows; the key still reaches the
/// other programs. The hook runs on the thread that creates the tracker, which needs a message loop
/// (the UI thread).
/// </summary>
internal sealed class SingleKeyTrackShortcut : ITrackShortcut
{
    private const int WhKeyboardLl = 13;
    private const int WmKeyDown = 0x0100;
    private const int WmSysKeyDown = 0x0104;

    private readonly int virtualKey;
    private readonly Subject<Unit> triggering = new();
    // Kept in a field, so the delegate Windows calls is not collected while the hook is set.
    private readonly LowLevelKeyboardProc hookProc;
    private readonly IntPtr hook;

    public SingleKeyTrackShortcut(int virtualKey)
    {
        this.virtualKey = virtualKey;
        hookProc = OnKeyboardEvent;
        hook = SetWindowsHookEx(WhKeyboardLl, hookProc, GetModuleHandle(null), 0);
    }

    public IObservable<Unit> ObserveShortcutTriggering => triggering.AsObservable();

    private IntPtr OnKeyboardEvent(int code, IntPtr message, IntPtr keyboardData)
    {
        // The first field of KBDLLHOOKSTRUCT is the virtual-key code.
        if (code >= 0 && (message == WmKeyDown || message == WmSysKeyDown) && Marshal.ReadInt32(keyboardData) == virtualKey)
            triggering.OnNext(Unit.Default);

        return CallNextHookEx(hook, code, message, keyboardData);
    }

    public void Dispose()
    {
        UnhookWindowsHookEx(hook);
        triggering.OnCompleted();
    }

    private delegate IntPtr LowLevelKeyboardProc(int code, IntPtr message, IntPtr keyboardData);

    [DllImport("user32.dll", SetLastError = true)]
    private static extern IntPtr SetWindowsHookEx(int hookId, LowLevelKeyboardProc proc, IntPtr module, uint threadId);

    [DllImport("user32.dll", SetLastError = true)]
    private static extern bool UnhookWindowsHookEx(IntPtr hook);

    [DllImport("user32.dll")]
    private static extern IntPtr CallNextHookEx(IntPtr hook, int code, IntPtr message, IntPtr keyboardData);

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
    private static extern IntPtr GetModuleHandle(string? moduleName);
}
