/*
 * Two native dialog modes: a web view dialog (0) or a fast app switch share dialog (1).
 */
using UnityEngine;
using NativeDialogModes;

namespace NativeDialogModes
{
    public enum eModes
    {
        WEBVIEW_DIALOG_MODE = 0,
        FAST_APP_SWITCH_SHARE_DIALOG = 1
    }
}
