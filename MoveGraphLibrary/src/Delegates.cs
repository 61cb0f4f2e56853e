/*
 * Delegate types for callbacks: no parameters, drawing, bounds, moves by offset, insertion into a
 * Mover at a position, rectangles, and functions of a double.
 */
using System.Drawing;

namespace MoveGraphLibrary
{
    public delegate void Delegate_NoParams();
    public delegate void Delegate_Draw(Graphics grfx);
    public delegate Rectangle Delegate_Bounds();
    public delegate void Delegate_Move(int dx, int dy);
    public delegate void Delegate_IntoMover(Mover mover, int iPos);
    public delegate void Delegate_Rect(Rectangle rc);
    public delegate double Delegate_DblOfDbl(double x);
    public delegate double Delegate_DblOfArray(double x, double[] fParam);
}
