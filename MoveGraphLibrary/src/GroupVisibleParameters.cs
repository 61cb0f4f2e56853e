using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// How a group's frame is shown: title font and colour, background, frame line and the spaces
    /// (left, top, right, bottom) between the elements and the frame. A group reads them on Update
    /// and Draw, so a change shows after the group's next Update.
    /// </summary>
    public class GroupVisibleParameters
    {
        Form formParent;
        Font fontTitle;
        Color clrTitle;
        bool bBackground;
        Color clrBack;
        bool bFrame;
        Pen penFrame = new Pen(Color.DarkGray);
        int[] spaces = ElasticGroup.DefaultFrameSpaces();

        /// <summary>
        /// bFillBackground: the area inside the frame is filled with the form's back colour;
        /// bShowFrame: the frame line is drawn
        /// </summary>
        public GroupVisibleParameters(Form form, bool bFillBackground, bool bShowFrame)
        {
            formParent = form;
            fontTitle = form.Font;
            clrTitle = form.ForeColor;
            bBackground = bFillBackground;
            clrBack = form.BackColor;
            bFrame = bShowFrame;
        }

        public Font TitleFont
        {
            get { return fontTitle; }
            set { fontTitle = value; }
        }

        public Color TitleColor
        {
            get { return clrTitle; }
            set { clrTitle = value; }
        }

        public bool FillBackground
        {
            get { return bBackground; }
            set { bBackground = value; }
        }

        public Color BackColor
        {
            get { return clrBack; }
            set { clrBack = value; }
        }

        public bool ShowFrame
        {
            get { return bFrame; }
            set { bFrame = value; }
        }

        /// <summary>
        /// Spaces between the elements and the frame: left, top, right, bottom
        /// </summary>
        public int[] FrameSpaces
        {
            get { return (int[])spaces.Clone(); }
            set { for (int i = 0; i < 4; i++) spaces[i] = Math.Abs(value[i]); }
        }

        public Size TitleSize(string title)
        {
            return string.IsNullOrEmpty(title) ? Size.Empty : Auxi_Geometry.RoundMeasureString(formParent, title, fontTitle);
        }

        /// <summary>
        /// Frame around the elements: the title takes the top of rcFrame and the frame line goes
        /// through the middle of the title
        /// </summary>
        public Rectangle FrameAround(Rectangle rcElems, string title)
        {
            Size szTitle = TitleSize(title);
            Rectangle rc = Rectangle.FromLTRB(rcElems.Left - spaces[0], rcElems.Top - spaces[1] - szTitle.Height,
                                              rcElems.Right + spaces[2], rcElems.Bottom + spaces[3]);
            rc.Width = Math.Max(rc.Width, szTitle.Width + 20);
            return rc;
        }

        public void Draw(Graphics grfx, Rectangle rcFrame, string title)
        {
            Size szTitle = TitleSize(title);
            Rectangle rcLine = Rectangle.FromLTRB(rcFrame.Left, rcFrame.Top + szTitle.Height / 2, rcFrame.Right, rcFrame.Bottom);
            using (SolidBrush brushBack = new SolidBrush(bBackground ? clrBack : formParent.BackColor))
            using (SolidBrush brushText = new SolidBrush(clrTitle))
            {
                if (bBackground)
                {
                    grfx.FillRectangle(brushBack, rcLine);
                }
                if (bFrame)
                {
                    Auxi_Drawing.CurvedFrame(grfx, rcLine, penFrame);
                }
                if (!szTitle.IsEmpty)
                {
                    Rectangle rcTitle = new Rectangle(new Point(rcFrame.Left + 10, rcFrame.Top), szTitle);
                    grfx.FillRectangle(brushBack, rcTitle);
                    grfx.DrawString(title, fontTitle, brushText, rcTitle.Location);
                }
            }
        }
    }
}
