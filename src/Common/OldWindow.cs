/*
 * Wraps a raw window handle as an IWin32Window so it can serve as the owner of Windows Forms
 * dialogs.
 */
using System;
using System.Windows.Forms;

namespace DordaTia.CodeAssistant.Common
{
    public class OldWindow : IWin32Window
    {
        private IntPtr _handle;

        public OldWindow(IntPtr handle)
        {
            this._handle = handle;
        }

        #region IWin32Window 成员

        IntPtr IWin32Window.Handle
        {
            get { return this._handle; }
        }

        #endregion
    }
}
