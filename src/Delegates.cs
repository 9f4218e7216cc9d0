/*
 * Declares two callback signatures: one takes a bool, the other returns a bool for a path string.
 */
namespace PELRORIO
{
    public delegate void OnNoopHandler(bool IsRunning);

    public delegate bool ShowNewButtonHandler(string selectedPath);
}
