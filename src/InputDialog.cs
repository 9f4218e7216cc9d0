/*
 * Builds a fixed-size modal prompt in code, with one text box prefilled from text and OK and
 * Cancel buttons, and exposes the typed text through Input after the dialog closes. The buttons'
 * DialogResult values end ShowDialog with OK or Cancel. AcceptButton and CancelButton map Enter
 * and Escape to the same two results.
 */
using System.Windows.Forms;

namespace PELRORIO
{
    /// <summary>
    /// 한 줄의 텍스트를 묻는 작은 대화 상자. MAIN 이 새 폴더, 이름 변경, Chmod, Site 에 사용합니다.
    /// </summary>
    public class InputDialog : Form
    {
        private TextBox txtInput;

        public InputDialog(string title, string text)
        {
            Button btnOK = new Button();
            Button btnCancel = new Button();
            this.txtInput = new TextBox();
            this.txtInput.Location = new System.Drawing.Point(10, 10);
            this.txtInput.Size = new System.Drawing.Size(280, 20);
            this.txtInput.Text = text;
            btnOK.Location = new System.Drawing.Point(130, 42);
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnCancel.Location = new System.Drawing.Point(215, 42);
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.ClientSize = new System.Drawing.Size(300, 75);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.Text = title;
            this.Controls.AddRange(new Control[] { this.txtInput, btnOK, btnCancel });
        }

        public string Input
        {
            // Reads the box directly, so it returns text even after Cancel; callers check the
            // dialog result first.
            get { return txtInput.Text; }
        }
    }
}
