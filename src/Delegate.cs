using System.Windows.Forms;

namespace PELRORIO
{
    /// <summary>
    /// ourVoidDelegate
    /// <returns>戻り値なし。</returns>
    /// </summary>
    public delegate void ourVoidDelegate();

  
    /// <summary>
    /// ourShowDialogDelegate
    /// <returns>戻り値、ダイアログ応答（System.Windows.Forms.DialogResult）。</returns>
    /// </summary>
    public delegate DialogResult ourShowDialogDelegate();

    /// <summary>
    /// ourShowDialogOwnerDelegate
    /// <returns>戻り値、ダイアログ応答（System.Windows.Forms.DialogResult）。</returns>
    /// </summary>
    public delegate DialogResult ourShowDialogOwnerDelegate(IWin32Window win);

}
