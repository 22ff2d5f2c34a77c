/*
 * Shows an error dialog whose text is the given message, a blank line, then the exception's own
 * message.
 */
using System;
using System.Windows.Forms;

namespace Africa_CosMosSEED
{
    public class acscMsgBox
    {
        public void Error(string message, string caption, Exception ex)
        {
            MessageBox.Show(message + "\r\n\r\n" + ex.Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
