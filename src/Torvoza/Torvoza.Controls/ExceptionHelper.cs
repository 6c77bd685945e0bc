/*
 * Shows an error message box whose text is the message, a blank line, and then the detail.
 */
using System;
using System.Windows.Forms;

namespace Torvoza.Controls
{
    public static class ExceptionHelper
    {
        public static void ShowMessage(string message, string caption, string detail)
        {
            MessageBox.Show(message + Environment.NewLine + Environment.NewLine + detail, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
