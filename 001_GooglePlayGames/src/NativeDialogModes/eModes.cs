#pragma warning disable 0439
namespace NativeDialogModes
{
    /// <summary>
    /// Modes.
    /// </summary>
    public enum eModes
    {
        /// <summary>
        /// Webview mode dialog. 
        /// </summary>
        WEBVIEW_DIALOG_MODE ,
        /// <summary>
        /// Fast app switch share dialog mode.
        /// </summary>
        FAST_APP_SWITCH_SHARE_DIALOG,
    }

}
#pragma warning restore 0439
