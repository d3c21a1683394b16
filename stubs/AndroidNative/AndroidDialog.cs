// Stand-in for the Android native yes/no dialog plug-in: own code. Create opens it; the host shows the
// open dialog and answers it.
using System;

public enum AndroidDialogResult { YES, NO }

public class AndroidDialog
{
    public static AndroidDialog Current { get; private set; }
    public string title, message;
    public event Action<AndroidDialogResult> OnComplete;

    public static AndroidDialog Create(string title, string message)
    {
        Current = new AndroidDialog { title = title, message = message };
        return Current;
    }

    /// <summary>Closes the dialog with the player's answer.</summary>
    public void Answer(AndroidDialogResult result)
    {
        if (Current == this) Current = null;
        OnComplete?.Invoke(result);
    }
}
