/*
 * Writes and reads points, sizes, rectangles, colours, fonts and pens as fixed sequences of binary
 * fields. Each Read_ method takes its fields in the order its Write_ partner wrote them, so a
 * stream must be read back in the order it was written; rectangles reuse the point and size pairs.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Writing and reading of the drawing types in binary files
    /// </summary>
    public static class Auxi_IO
    {
        public static void Write_Point(BinaryWriter bw, Point pt)
        {
            bw.Write(pt.X);
            bw.Write(pt.Y);
        }

        public static Point Read_Point(BinaryReader br)
        {
            int x = br.ReadInt32();
            return new Point(x, br.ReadInt32());
        }

        public static void Write_Size(BinaryWriter bw, Size sz)
        {
            bw.Write(sz.Width);
            bw.Write(sz.Height);
        }

        public static Size Read_Size(BinaryReader br)
        {
            int w = br.ReadInt32();
            return new Size(w, br.ReadInt32());
        }

        public static void Write_Rectangle(BinaryWriter bw, Rectangle rc)
        {
            Write_Point(bw, rc.Location);
            Write_Size(bw, rc.Size);
        }

        public static Rectangle Read_Rectangle(BinaryReader br)
        {
            Point pt = Read_Point(br);
            return new Rectangle(pt, Read_Size(br));
        }

        public static void Write_Color(BinaryWriter bw, Color clr)
        {
            // ToArgb packs alpha, red, green and blue into one int, so a named colour comes back
            // as an unnamed colour with the same components.
            bw.Write(clr.ToArgb());
        }

        public static Color Read_Color(BinaryReader br)
        {
            return Color.FromArgb(br.ReadInt32());
        }

        public static void Write_Font(BinaryWriter bw, Font fnt)
        {
            bw.Write(fnt.Name);
            // The size is stored in points, which the three-argument Font constructor in Read_Font
            // takes as its unit.
            bw.Write(fnt.SizeInPoints);
            bw.Write((int)fnt.Style);
        }

        public static Font Read_Font(BinaryReader br)
        {
            string name = br.ReadString();
            float size = br.ReadSingle();
            // The int is cast back to FontStyle flags, so combined styles such as bold and italic
            // come back together.
            return new Font(name, size, (FontStyle)br.ReadInt32());
        }

        public static void Write_Pen(BinaryWriter bw, Pen pen)
        {
            Write_Color(bw, pen.Color);
            bw.Write(pen.Width);
            // Only colour, width and dash style are stored; any other pen settings come back at
            // their defaults.
            bw.Write((int)pen.DashStyle);
        }

        public static Pen Read_Pen(BinaryReader br)
        {
            Color clr = Read_Color(br);
            Pen pen = new Pen(clr, br.ReadSingle());
            pen.DashStyle = (DashStyle)br.ReadInt32();
            return pen;
        }
    }
}
