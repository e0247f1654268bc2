/*
 * An 8-pixel square button on a parent control that the user drags with the left mouse button.
 * Pressing it clips the cursor to a region of the parent's client area and records where the
 * button was grabbed. Each mouse move then places the button so the grab point stays under the
 * cursor, until releasing the button frees the cursor.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Lorvolia
{
  public class DragButton : Button
  {
    private bool _bDragging;
    private readonly Control _cParent;
    public int NMouseX, NMouseY, NodeId;
    //  Custom constructor.
    public DragButton(int nStartx, int nStarty, Color cl, Control cParent)
    {
      Location = new Point(nStartx, nStarty);
      BackColor = cl;
      _bDragging = false;
      _cParent = cParent;
      Parent = cParent;
      Size = new Size(8, 8);

      //  Add mouse event handlers for this instance.
      MouseDown += DragButton_MouseDown;
      MouseUp += DragButton_MouseUp;
      MouseMove += DragButton_MouseMove;
    }
    //  Mouse event handlers for the button instance.
    //  Drag operations for the control.
    void DragButton_MouseDown(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Left)
      {
        _bDragging = true;
        // Negated grab offset, so adding it to the cursor position gives the new top-left corner:
        // grabbed at (3,5) with the cursor at (100,60) in the parent, the button moves to (97,55).
        NMouseX = (-e.X);
        NMouseY = (-e.Y);
        //Keep button within parent
        int left = _cParent.PointToClient(Cursor.Position).X - Location.X;
        int top = _cParent.PointToClient(Cursor.Position).Y - Location.Y;
        int width = _cParent.ClientSize.Width - (Width - left);
        int height = _cParent.ClientSize.Height - (Height - top);
        Cursor.Clip = _cParent.RectangleToScreen(new Rectangle(left, top, width, height));
        Invalidate();
      }
    }

    void DragButton_MouseUp(object sender, MouseEventArgs e)
    {
      if (!_bDragging) return;
      _bDragging = false;
      // An empty rectangle removes the cursor clip.
      Cursor.Clip = new Rectangle();
      Invalidate();
    }

    void DragButton_MouseMove(object sender, MouseEventArgs e)
    {
      Point mouseOff;
      if (_bDragging)
      {
        mouseOff = new Point();
        mouseOff = _cParent.PointToClient(Cursor.Position);
        mouseOff.Offset(NMouseX, NMouseY);
        Location = mouseOff;
        // The parent is repainted because the button has moved over it.
        _cParent.Invalidate();
      }
    }
  }
}
