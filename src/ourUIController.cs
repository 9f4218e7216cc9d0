/*
 * Positions controls relative to a parent control: one helper centres a child horizontally inside
 * its parent, and the other places a form over the parent's centre on screen.
 */
using System.Windows.Forms;
using System.Drawing;

namespace PELRORIO
{
    public class ourUIController
    {
        public ourUIController()
        {
          
        }

        public static void getCenterPosition(Control parent, Control child)
        {
            child.Left = parent.Width / 2 - child.Width / 2;
        }

        public static void getCenterPositionForWindow(Control parent, Form child)
        {
            Point p = parent.PointToScreen(new Point(0, 0));
            // A manual start position stops the form from overriding Left and Top when it is
            // shown.
            child.StartPosition = FormStartPosition.Manual;
            child.Left = p.X + parent.Width / 2 - child.Width / 2;
            child.Top = p.Y + parent.Height / 2 - child.Height / 2;
        }
    }
}
