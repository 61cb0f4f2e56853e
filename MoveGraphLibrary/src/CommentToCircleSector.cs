/*
 * Positions a text label relative to one sector of a PieChart and keeps it there as the chart
 * changes or the user drags it. The label's place is stored as a sector index, an angle offset
 * from that sector's start angle and a radial coefficient. Every repositioning method rebuilds
 * base.Location from these three with Auxi_Geometry.CirclePointBySpecialCoefficient, while Move
 * works the other way and derives the offset and coefficient from a dragged location. The
 * displayed text is built by ChangeCombinedText from the pure text and the sector's value and
 * percentage, according to TextView. State can be saved and restored through a binary stream or a
 * registry multi-string value.
 */
namespace MoveGraphLibrary
{
    using Microsoft.Win32;
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public class CommentToCircleSector : TextMR
    {
        /// <summary>
        /// Radial coefficient passed to CirclePointBySpecialCoefficient. Inside the circle, Move
        /// sets it to a fraction of the radius. Outside, it is set to the distance beyond the rim,
        /// and never below 1 there.
        /// </summary>
        private double coef;
        private int iSector;
        private PieChart piechartParent;
        /// <summary>
        /// Offset in radians from the sector's start angle, so the location is recomputed relative
        /// to that sector whenever its start angle changes.
        /// </summary>
        private double angleToSectorStart;
        /// <summary>
        /// Text given by the user, kept apart from base.Text, which ChangeCombinedText may extend
        /// with the value and percentage.
        /// </summary>
        private string m_puretext;
        private RoundPlotTextView m_textView;
        /// <summary>
        /// Copies of the chart's radius and center, taken at construction; they change only through
        /// NewSectorParams, and until it is called, positions are computed from these stored
        /// copies.
        /// </summary>
        private int radiusParent;
        private Point ptCenterParent;
        /// <summary>
        /// Written first by IntoFile and IntoRegistry; FromFile and FromRegistry refuse data whose
        /// version is below 0x25d.
        /// </summary>
        private int version = 0x25e;

        /// <summary>
        /// The base location is computed before the body runs, from the clamped sector index and
        /// the limited sum of that sector's start angle and the offset. TextView starts as Text, so
        /// the label shows the checked pure text until TextView is set.
        /// </summary>
        public CommentToCircleSector(Form form, PieChart piechart, int iSeg, double angleToSeg, double coefToCenter, string txt, Font fnt, double angleDegree, Color clr) : base(form, Auxi_Geometry.CirclePointBySpecialCoefficient(piechart.Center, piechart.Radius, Auxi_Common.LimitedRadian(piechart.SectorStartAngle(CheckedSectorNum(iSeg, piechart)) + angleToSeg), coefToCenter), CheckedText(txt), fnt, angleDegree, clr)
        {
            // Links the label to its chart; FromFile keeps this value and discards the parent ID
            // stored in the stream.
            base.ParentID = piechart.ID;
            this.coef = Math.Abs(coefToCenter);
            this.iSector = Math.Abs(iSeg);
            this.piechartParent = piechart;
            this.angleToSectorStart = Auxi_Common.LimitedRadian(angleToSeg);
            this.m_puretext = CheckedText(txt);
            this.m_textView = RoundPlotTextView.Text;
            this.radiusParent = piechart.Radius;
            this.ptCenterParent = piechart.Center;
        }

        /// <summary>
        /// Null or empty text becomes "Undefined", so the pure text is never empty.
        /// </summary>
        private static string CheckedText(string txt) => 
            (string.IsNullOrEmpty(txt) ? "Undefined" : txt);

        /// <summary>
        /// Clamps the index to zero from below and to the number of values from above, for
        /// computing the initial location only.
        /// </summary>
        private static int CheckedSectorNum(int iNum, PieChart piech) => 
            Math.Min(Math.Max(0, iNum), piech.Values.Length);

        /// <summary>
        /// Mirrors the label about the sector start: an offset of 0.3 rad becomes -0.3 rad, and the
        /// location is rebuilt from the chart's current start angle.
        /// </summary>
        public void ChangeAngleStartSign()
        {
            this.angleToSectorStart *= -1.0;
            base.Location = Auxi_Geometry.CirclePointBySpecialCoefficient(this.ptCenterParent, this.radiusParent, this.piechartParent.SectorStartAngle(this.iSector) + this.angleToSectorStart, this.coef);
        }

        /// <summary>
        /// Percent is the sector value times 100 over the sum of all values: with values 10 and 30,
        /// sector 0 gives 25. Values use the chart's ValuesFormat and percents its PercentsFormat;
        /// any view not listed below, including Text, shows only the pure text.
        /// </summary>
        public void ChangeCombinedText()
        {
            string textValue = this.piechartParent.Values[this.iSector].ToString(this.piechartParent.ValuesFormat);
            double percent = (this.piechartParent.Values[this.iSector] * 100.0) / Auxi_Common.SumArray(this.piechartParent.Values, false);
            string textPercent = percent.ToString(this.piechartParent.PercentsFormat);
            switch (this.m_textView)
            {
                case RoundPlotTextView.Value:
                    base.Text = textValue;
                    break;

                case RoundPlotTextView.Percent:
                    base.Text = $"{textPercent}%";
                    break;

                case RoundPlotTextView.TextValue:
                    base.Text = $"{this.m_puretext} ({textValue})";
                    break;

                case RoundPlotTextView.TextPercent:
                    base.Text = $"{this.m_puretext} ({textPercent}%)";
                    break;

                case RoundPlotTextView.ValuePercent:
                    base.Text = $"{textValue} ({textPercent}%)";
                    break;

                case RoundPlotTextView.TextValuePercent:
                    base.Text = $"{this.m_puretext} - {textValue} ({textPercent}%)";
                    break;

                default:
                    base.Text = this.m_puretext;
                    break;
            }
        }

        /// <summary>
        /// Skips drawing entirely while the label is hidden; otherwise TextMR draws it.
        /// </summary>
        public void Draw(Graphics grfx)
        {
            if (base.Visible)
            {
                base.Draw(grfx);
            }
        }

        /// <summary>
        /// Reads fields in the order IntoFile writes them. A null form, a version below 0x25d, or
        /// any read or conversion exception yields null.
        /// </summary>
        public static CommentToCircleSector FromFile(Form form, PieChart pcParent, BinaryReader br)
        {
            try
            {
                int nVersion = br.ReadInt32();
                if ((form == null) || (nVersion < 0x25d))
                {
                    return null;
                }
                int iSector = br.ReadInt32();
                double angleToSectorStart = br.ReadDouble();
                double coef = br.ReadDouble();
                RoundPlotTextView textView = (RoundPlotTextView) br.ReadInt32();
                string text = br.ReadString();
                Font fnt = Auxi_IO.Read_Font(br);
                double angleDegree = br.ReadDouble();
                Color color = Auxi_IO.Read_Color(br);
                CommentToCircleSector item = new CommentToCircleSector(form, pcParent, iSector, angleToSectorStart, coef, text, fnt, angleDegree, color);
                if (item != null)
                {
                    // The view is applied only after construction, and its setter rebuilds the
                    // displayed text.
                    item.TextView = textView;
                    item.ID = br.ReadInt64();
                    // The stored parent ID is read only to advance the stream; the parent ID set
                    // by the constructor from pcParent is kept.
                    br.ReadInt64();
                    item.Visible = br.ReadBoolean();
                }
                return item;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Expects the 17-entry multi-string written by IntoRegistry; entry 15, the parent ID, is
        /// not read. A missing value, a short array, an older version or a parse error gives null.
        /// </summary>
        public static CommentToCircleSector FromRegistry(Form form, PieChart pcParent, RegistryKey regkey, string name)
        {
            try
            {
                string[] strArray = (string[]) regkey.GetValue(name);
                if ((form != null) && ((pcParent != null) && ((strArray != null) && ((strArray.Length >= 0x11) && (Convert.ToInt32(strArray[0]) >= 0x25d)))))
                {
                    CommentToCircleSector item = new CommentToCircleSector(form, pcParent, Convert.ToInt32(strArray[1]), Convert.ToDouble(strArray[2]), Convert.ToDouble(strArray[3]), strArray[5], Auxi_Convert.ToFont(strArray, 6), Convert.ToDouble(strArray[9]), Auxi_Convert.ToColor(strArray, 10));
                    if (item != null)
                    {
                        item.TextView = (RoundPlotTextView) Convert.ToInt32(strArray[4]);
                        item.ID = Convert.ToInt64(strArray[14]);
                        item.Visible = Convert.ToBoolean(strArray[0x10]);
                    }
                    return item;
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The write order here is the read order of FromFile, so changing one requires changing
        /// the other. Exceptions are caught and ignored.
        /// </summary>
        public void IntoFile(BinaryWriter bw)
        {
            try
            {
                bw.Write(this.version);
                bw.Write(this.iSector);
                bw.Write(this.angleToSectorStart);
                bw.Write(this.coef);
                bw.Write((int) this.m_textView);
                bw.Write(this.m_puretext);
                Auxi_IO.Write_Font(bw, base.Font);
                bw.Write(base.Angle_Degree);
                Auxi_IO.Write_Color(bw, base.Color);
                bw.Write(base.ID);
                bw.Write(base.ParentID);
                bw.Write(base.Visible);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Entries are: 0 version, 1 sector, 2 offset, 3 coefficient, 4 view, 5 pure text, 6-8 font
        /// name, size and style, 9 rotation, 10-13 color A, R, G and B, 14 ID, 15 parent ID, 16
        /// visibility. FromRegistry reads by these indices.
        /// </summary>
        public void IntoRegistry(RegistryKey regkey, string name)
        {
            try
            {
                string[] strArray = new string[] { 
                    this.version.ToString(), this.iSector.ToString(), this.angleToSectorStart.ToString(), this.coef.ToString(), ((int) this.m_textView).ToString(), this.m_puretext, base.Font.Name.ToString(), base.Font.SizeInPoints.ToString(), ((int) base.Font.Style).ToString(), base.Angle_Degree.ToString(), base.Color.A.ToString(), base.Color.R.ToString(), base.Color.G.ToString(), base.Color.B.ToString(), base.ID.ToString(), base.ParentID.ToString(), 
                    base.Visible.ToString()
                 };
                regkey.SetValue(name, strArray, RegistryValueKind.MultiString);
            }
            catch
            {
            }
        }

        /// <summary>
        /// After the base moves the label, the distance d from the stored center gives the
        /// coefficient: with radius 100, d = 50 gives 0.5, d = 130 gives 30, and d = 100.5 gives 1.
        /// </summary>
        public override void Move(int cx, int cy)
        {
            base.Move(cx, cy);
            double a = Auxi_Geometry.Distance(this.ptCenterParent, base.Location);
            this.coef = (a <= ((double) this.radiusParent)) ? (a / ((double) this.radiusParent)) : Math.Max(1.0, a - this.radiusParent);
            double angle = this.piechartParent.SectorStartAngle(this.iSector);
            // Atan2's result is negated because screen Y grows downward, which gives a
            // counterclockwise angle. The sector start angle is then subtracted to get the offset.
            this.angleToSectorStart = Auxi_Common.LimitedRadian(-Math.Atan2((double) (base.Location.Y - this.ptCenterParent.Y), (double) (base.Location.X - this.ptCenterParent.X)) - angle);
        }

        /// <summary>
        /// Uses the caller's start angle instead of asking the chart, and keeps the current
        /// coefficient.
        /// </summary>
        public void NewRoundPosition(double angleStart, double angleFromStart)
        {
            this.angleToSectorStart = angleFromStart;
            base.Location = Auxi_Geometry.CirclePointBySpecialCoefficient(this.ptCenterParent, this.radiusParent, angleStart + this.angleToSectorStart, this.coef);
        }

        /// <summary>
        /// Updates the stored center and radius, then relocates using the caller's start angle.
        /// </summary>
        public void NewSectorParams(Point ptC, int nR, double angleStart)
        {
            this.ptCenterParent = ptC;
            this.radiusParent = nR;
            base.Location = Auxi_Geometry.CirclePointBySpecialCoefficient(ptC, nR, angleStart + this.angleToSectorStart, this.coef);
        }

        /// <summary>
        /// Relocates using the chart's current start angle for this sector, with the stored center
        /// and radius.
        /// </summary>
        public void PiechartRotated()
        {
            base.Location = Auxi_Geometry.CirclePointBySpecialCoefficient(this.ptCenterParent, this.radiusParent, this.piechartParent.SectorStartAngle(this.iSector) + this.angleToSectorStart, this.coef);
        }

        /// <summary>
        /// Absolute angle of the label around the center; unlike the stored offset, it is not
        /// passed through LimitedRadian.
        /// </summary>
        public double AngleToCenter =>
            (this.piechartParent.SectorStartAngle(this.iSector) + this.angleToSectorStart);

        /// <summary>
        /// Negative values are ignored; an accepted value relocates the label at once.
        /// </summary>
        public double PositionCoefficient
        {
            get => 
                this.coef;
            set
            {
                if (value >= 0.0)
                {
                    this.coef = value;
                    base.Location = Auxi_Geometry.CirclePointBySpecialCoefficient(this.ptCenterParent, this.radiusParent, this.piechartParent.SectorStartAngle(this.iSector) + this.angleToSectorStart, this.coef);
                }
            }
        }

        /// <summary>
        /// Null or empty assignments are ignored; accepted text refreshes the combined display.
        /// </summary>
        public string PureText
        {
            get => 
                this.m_puretext;
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    this.m_puretext = value;
                    this.ChangeCombinedText();
                }
            }
        }

        /// <summary>
        /// Hides the base Text setter: assignments go to PureText, so the current view's value and
        /// percentage are still appended. The getter returns the combined text.
        /// </summary>
        public new string Text
        {
            get => 
                base.Text;
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    this.PureText = value;
                }
            }
        }

        /// <summary>
        /// Every assignment, even of the same view, rebuilds base.Text.
        /// </summary>
        public RoundPlotTextView TextView
        {
            get => 
                this.m_textView;
            set
            {
                this.m_textView = value;
                this.ChangeCombinedText();
            }
        }

        /// <summary>
        /// Fixed at false for these labels and sealed against further overriding.
        /// </summary>
        public sealed override bool ShowCover =>
            false;

        public int Sector =>
            this.iSector;
    }
}
