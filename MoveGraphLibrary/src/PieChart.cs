/*
 * Models a pie chart on a Windows Forms surface that can be moved, resized and rotated with the
 * mouse, and can be saved and restored. Values become signed sweep angles in radians, negative
 * when drawing clockwise. The start angle plus the running sum of those sweeps fixes where each
 * sector lies, and so where the comment attached to that sector sits. Changes of center, radius,
 * values, direction or start angle are pushed out to the sector comments and the free circle
 * comments so they follow the circle. Persistence goes through the registry or a binary stream;
 * each reader rebuilds the chart with the constructor and then replays the stored settings through
 * the public setters.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using System.IO;

namespace MoveGraphLibrary
{
	public class PieChart : GraphicalObject
	{
		/// <summary>
		/// Prefixes of the three registry value names; each is joined with the strPC argument to
		/// form the full name.
		/// </summary>
		const string namePieGeneral = "PieGen_";
		const string namePieValues = "PieValues_";
		const string namePieClrs = "PieClrs_";
		/// <summary>
		/// Written first by IntoRegistry and IntoFile; FromRegistry and FromFile return null for
		/// any stored number below 605.
		/// </summary>
		const int version = 605;

		Form formParent;
		/// <summary>
		/// Radius in pixels of each small cover node on the border. The central node gets nRadius -
		/// nrSmall + 1, so it stops just inside the ring of border nodes.
		/// </summary>
		const int nrSmall = 5;

		Immutable m_immutableParams;
		Point ptCenter;
		int nRadius;
		/// <summary>
		/// The setters keep m_minAllowedRadius &lt;= m_minRadius &lt;= nRadius &lt;= m_maxRadius;
		/// the constructor starts with 15 and 6000.
		/// </summary>
		int m_minRadius, m_maxRadius;
		/// <summary>
		/// Spacing in pixels between neighbouring border cover nodes; DefineCover divides the
		/// circumference by it to get the node count.
		/// </summary>
		const int distanceNeighbours = 8;

		double[] vals;
		List<Color> clrs = new List<Color>();

		/// <summary>
		/// Sets the sign of the sweeps: Clockwise makes every entry of sweepRadian negative.
		/// </summary>
		Rotation dirDrawing;
		/// <summary>
		/// Start of sector 0 in radians, positive counterclockwise as on a y-up plane; DrawSectors
		/// negates it for GDI+.
		/// </summary>
		double angleStart;
		/// <summary>
		/// One signed sweep per value; their magnitudes add up to 2π.
		/// </summary>
		double[] sweepRadian;
		/// <summary>
		/// When true, sector text angles are passed through Auxi_Common.EasyToReadRadian after a
		/// rotation or a change of direction.
		/// </summary>
		bool bEasyToReadOnRotation;
		/// <summary>
		/// When true, sector texts keep their own angles while the chart rotates or flips
		/// direction; when false they turn with it.
		/// </summary>
		bool bFixedSectorTextsAngles;

		/// <summary>
		/// One comment per sector; index i belongs to sector i, and its position is recomputed from
		/// that sector's start and sweep.
		/// </summary>
		List<CommentToCircleSector> m_sectorcomments = new List<CommentToCircleSector>();

		bool bShowBorders;
		Color clrBorder;

		/// <summary>
		/// Formats used in sector texts; the setters accept only entries of
		/// Auxi_Convert.valueformats and Auxi_Convert.percentformats.
		/// </summary>
		string formatValues, formatPercents;
		/// <summary>
		/// Free comments around the circle; index 0 supplies Title and is drawn last, on top of the
		/// others.
		/// </summary>
		List<CommentToCircle> circlecomments = new List<CommentToCircle>();

		/// <summary>
		/// Tuning form; while it is set, most setters that change comments call its RefreshView.
		/// </summary>
		Form_PieChartParams formParams;
		/// <summary>
		/// Set by StartRotation to the gap between the mouse angle and angleStart. A right-button
		/// drag subtracts it, so the chart does not jump to the cursor's angle.
		/// </summary>
		double compensation;

        /// <summary>
        /// Lower bound for every radius. The constructor clamps to it, and MinRadius and
        /// SetRadiusRange refuse anything smaller.
        /// </summary>
        static int m_minAllowedRadius   = 15;
        public static int MinAllowedRadius => m_minAllowedRadius;

        /// <summary>
        /// The absolute radius is clamped into [15, 6000], so rad -10 gives 15 and rad 8000 gives
        /// 6000. Values are checked before colors and sweeps are built, because both are sized from
        /// vals.Length. Each sector then gets a comment placed at half its sweep from the sector
        /// start, at coefficient 0.80, with no text and with the parent form's font and fore color.
        /// </summary>
        public PieChart ( Form form , Point pt , int rad , double[] fVals )
        {
            formParent = form;
            ptCenter = pt;
            m_minRadius = m_minAllowedRadius;
            m_maxRadius = 6000;
            nRadius = Math.Min( Math.Max( m_minAllowedRadius , Math.Abs( rad ) ) , m_maxRadius );
            vals = CheckedValues( fVals );
            DefaultColors();
            dirDrawing = Rotation.Clockwise;
            angleStart = 0;
            sweepRadian = new double[vals.Length];
            SweepAngles();
            for ( int i = 0 ; i < vals.Length ; i++ ) {
                CommentToCircleSector cmnt_i = new CommentToCircleSector( formParent , this , i , sweepRadian[i] / 2 , 0.80 , null , formParent.Font , 0 , formParent.ForeColor );
                m_sectorcomments.Add( cmnt_i );
            }
            bEasyToReadOnRotation = true;
            bFixedSectorTextsAngles = true;

            bShowBorders = true;
            clrBorder = Color.Black;

            formatValues = "F0";
            formatPercents = "F0";

            formParams = null;
        }

        /// <summary>
        /// Falls back to {1, 2, 3, 4} when the input is null, has fewer than two entries, or
        /// Auxi_Common.SumArray(fVals, true) is not positive. Otherwise it returns a new array of
        /// absolute values, so {-2, 3} that passes the check becomes {2, 3}, and the caller's array
        /// is not kept.
        /// </summary>
        double[] CheckedValues ( double[] fVals )
        {
            if ( fVals == null || fVals.Length < 2 || Auxi_Common.SumArray( fVals , true ) <= 0 ) {
                return new double[] { 1 , 2 , 3 , 4 };
            }
            double[] result = new double[fVals.Length];
            for ( int i = 0 ; i < result.Length ; i++ ) {
                result[i] = Math.Abs( fVals[i] );
            }
            return result;
        }

        /// <summary>
        /// Rebuilds the list with one Auxi_Colours.ColorPredefined(i) per sector, which drops any
        /// extra entries a longer list held.
        /// </summary>
        public void DefaultColors ()
        {
            clrs.Clear();
            for ( int i = 0 ; i < vals.Length ; i++ ) {
                clrs.Add( Auxi_Colours.ColorPredefined( i ) );
            }
        }

        public sealed override bool ShowCover => false;

        /// <summary>
        /// Each sweep is 2π·v/sum. For {1, 2, 3, 4} (sum 10) that gives 0.2π, 0.4π, 0.6π and 0.8π,
        /// all negated when drawing clockwise. sweepRadian must already hold vals.Length entries.
        /// </summary>
        void SweepAngles ()
        {
            double sum = Auxi_Common.SumArray( vals , false );
            for ( int i = 0 ; i < vals.Length ; i++ ) {
                sweepRadian[i] = 2 * Math.PI * vals[i] / sum;
            }
            if ( dirDrawing == Rotation.Clockwise ) {
                for ( int i = 0 ; i < vals.Length ; i++ ) {
                    sweepRadian[i] *= -1;
                }
            }
        }

        public Immutable ImmutableParams { get => m_immutableParams; set => m_immutableParams = value; }

        /// <summary>
        /// Builds an independent chart at pt. Values go into a fresh array, settings are replayed
        /// through the setters, circle comments are copied onto the new center and radius, and
        /// sector comments are rebuilt for the new parent. Colors are copied one by one with
        /// ChangeColor, so the new chart keeps its own color list.
        /// </summary>
        public static PieChart Copy ( Form form , Point pt , PieChart src )
        {
            double[] vs = new double[src.Values.Length];
            for ( int i = 0 ; i < vs.Length ; i++ ) {
                vs[i] = src.Values[i];
            }
            PieChart newpie = new PieChart( form , pt , src.Radius , vs );
            newpie.ImmutableParams = src.ImmutableParams;
            newpie.ValuesFormat = src.ValuesFormat;
            newpie.PercentsFormat = src.PercentsFormat;
            for ( int i = 0 ; i < vs.Length ; i++ ) {
                newpie.ChangeColor( i , src.Colors[i] );
            }
            newpie.DrawingDirection = src.DrawingDirection;
            newpie.StartingAngle = src.StartingAngle;
            newpie.FixedSectorTextsAngles = src.FixedSectorTextsAngles;
            newpie.ShowBorders = src.ShowBorders;
            newpie.BorderColor = src.BorderColor;

            newpie.CopyComments( form , src );
            List<CommentToCircleSector> srcsectcmnts = src.SectorComments;
            List<CommentToCircleSector> newsectcmnts = new List<CommentToCircleSector>();
            for ( int i = 0 ; i < vs.Length ; i++ ) {
                // Here the angle is passed as an offset from the sector start, as the main
                // constructor does with sweepRadian[i] / 2. Subtracting src.SectorStartAngle(i)
                // turns the absolute AngleToCenter into that offset; a start of 0.3 and an
                // AngleToCenter of 0.1 give -0.2.
                CommentToCircleSector newcmnt_i = new CommentToCircleSector( form , newpie , i , srcsectcmnts[i].AngleToCenter - src.SectorStartAngle( i ) , srcsectcmnts[i].PositionCoefficient , srcsectcmnts[i].Text , srcsectcmnts[i].Font , srcsectcmnts[i].Angle_Degree , srcsectcmnts[i].Color );
                if ( newcmnt_i != null ) {
                    newsectcmnts.Add( newcmnt_i );
                }
            }
            newpie.SectorComments = newsectcmnts;
            newpie.EasyToReadOnRotation = src.EasyToReadOnRotation;
            newpie.MinRadius = src.MinRadius;
            newpie.MaxRadius = src.MaxRadius;
            return newpie;
        }

        /// <summary>
        /// Replaces this chart's circle comments with copies tied to this chart's center and
        /// radius. AddComment stamps each copy with this chart's ID, and the cover is rebuilt
        /// afterwards.
        /// </summary>
        public void CopyComments ( Form form , PieChart src )
        {
            circlecomments.Clear();
            for ( int i = 0 ; i < src.Comments.Count ; i++ ) {
                CommentToCircle newcmnt = CommentToCircle.Copy( form , Center , Radius , src.Comments[i] );
                AddComment( newcmnt );
            }
            DefineCover();
        }

        /// <summary>
        /// Hides the base ID so that assigning an ID also updates ParentID of every circle comment.
        /// Sector comments are not re-parented here.
        /// </summary>
        public new long ID {
            get => base.ID;
            set {
                base.ID = value;
                foreach ( CommentToCircle cmnttocirc in circlecomments ) {
                    cmnttocirc.ParentID = value;
                }
            }
        }

        /// <summary>
        /// Gives the chart idNew, which the ID setter passes on to circle comments, and gives each
        /// sector comment a fresh Auxi_Common.UniqueID.
        /// </summary>
        public void ChangeIDs ( long idNew )
        {
            ID = idNew;
            foreach ( CommentToCircleSector cmnt in m_sectorcomments ) {
                cmnt.ID = Auxi_Common.UniqueID;
            }
        }

        public Form ParentForm => formParent;

        public Point Center => ptCenter;

        public int Radius {
            get => nRadius;
            // An out-of-range value is ignored without notice. An accepted radius repositions all
            // comments and rebuilds the cover, whose border nodes depend on the radius.
            set {
                int rad = Math.Abs( value );
                if ( m_minRadius <= rad && rad <= m_maxRadius ) {
                    nRadius = rad;
                    InformRelatedElements();
                    DefineCover();
                }
            }
        }

        /// <summary>
        /// Accepted only between m_minAllowedRadius and the current radius, so the current radius
        /// never falls below the minimum; with radius 100, a value of 120 is ignored.
        /// </summary>
        public int MinRadius {
            get => m_minRadius;
            set { 
                int r = Math.Abs( value );
                if ( m_minAllowedRadius <= r && r <= nRadius ) {
                    m_minRadius = r;
                }
            }
        }

        /// <summary>
        /// Accepted only when it is not below the current radius; nothing else caps it.
        /// </summary>
        public int MaxRadius {
            get => m_maxRadius;
            set {
                int r = Math.Abs( value );
                if ( nRadius <= r ) {
                    m_maxRadius = r;
                }               
            }
        }

        /// <summary>
        /// Sets both bounds at once and reports whether they were accepted. Unlike the single
        /// setters it takes no absolute values, so a negative minR fails the first test.
        /// </summary>
        public bool SetRadiusRange ( int minR , int maxR )
        {
            if ( m_minAllowedRadius <= minR && minR <= nRadius && nRadius <= maxR ) {
                m_minRadius = minR;
                m_maxRadius = maxR;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses a closed circle: a point exactly at distance nRadius counts as inside.
        /// </summary>
        public bool Inside ( Point pt )
        {
            return ( Auxi_Geometry.Distance( pt , ptCenter ) <= nRadius );
        }

        public double[] Values {
            get => vals;
            set { 
                if ( value != null ) {
                    // Only an array of the same length with no negative entries and a positive
                    // sum is accepted; otherwise the old values stay unchanged.
                    if ( value.Length == vals.Length && Auxi_Common.SumArray( value , true ) > 0 ) {
                        foreach ( double ds in value ) {
                            if ( ds < 0 ) {
                                return;
                            }
                        }
                        // The passed array itself becomes vals, not a copy; sweeps are recomputed
                        // only at this point.
                        vals = value;
                        SweepAngles();
                        // Each sector comment moves to the middle of its sector, given that
                        // sector's new start angle.
                        for ( int i = 0 ; i < m_sectorcomments.Count ; i++ ) {
                            m_sectorcomments[i].NewRoundPosition( SectorStartAngle( i ) , sweepRadian[i] / 2 );
                        }
                        if ( ParamsForm != null ) {
                            ParamsForm.RefreshView();
                        }                        
                    }
                }
            }
        }

        /// <summary>
        /// Computed on every read as 100·v/sum, so {1, 2, 3, 4} gives {10, 20, 30, 40}.
        /// </summary>
        public double[] Percents {
            get { 
                double sum = Auxi_Common.SumArray( vals , false );
                double[] pers = new double[Sectors];
                for ( int i = 0 ; i < Sectors ; i++ ) {
                    pers[i] = vals[i] * 100 / sum;
                }
                return pers;
            }
        }

        public int Sectors => vals.Length;

        public List<Color> Colors {
            get => clrs;
            // Accepts a list at least as long as the sector count and keeps that list object
            // itself. Drawing reads only the first vals.Length entries.
            set {
                if ( value != null ) {
                    if ( vals.Length <= value.Count ) {
                        clrs = value;
                    }
                }
            }
        }

        public void ChangeColor ( int i , Color clr )
        {
            if ( 0 <= i && i < clrs.Count ) {
                clrs[i] = clr;
            }
        }

        /// <summary>
        /// Removes the color and reinserts it at iTo, shifting the colors in between; A B C D with
        /// (0, 2) gives B C A D. Returns false for out-of-range or equal indices.
        /// </summary>
        public bool MoveColor ( int iFrom , int iTo )
        {
            if ( 0 <= iFrom && iFrom < clrs.Count && 0 <= iTo && iTo < clrs.Count && iFrom != iTo ) {
                Color clr = clrs[iFrom];
                clrs.RemoveAt( iFrom );
                clrs.Insert( iTo , clr );
                return true;
            }
            return false;
        }

        /// <summary>
        /// Applies the same shift to fill colors and to sector comment colors, so both move
        /// together. With (0, 2), comment colors c0 c1 c2 become c1 c2 c0.
        /// </summary>
        public bool MoveSectorColors ( int iFrom , int iTo )
        {
            if ( 0 <= iFrom && iFrom < clrs.Count && 0 <= iTo && iTo < clrs.Count && iFrom != iTo ) {
                MoveColor( iFrom , iTo );
                Color clr = m_sectorcomments[iFrom].Color;
                // The loop pulls each neighbour's color one step toward iFrom; then the saved
                // color lands at iTo.
                int dI = ( iFrom < iTo ? 1 : -1 );
                for ( int i = iFrom ; i != iTo ; i += dI ) {
                    m_sectorcomments[i].Color = m_sectorcomments[i + dI].Color;
                }
                m_sectorcomments[iTo].Color = clr;
                return true;
            }
            return false;
        }

        public Rotation DrawingDirection {
            get => dirDrawing;
            set {
                // Assigning the current direction does nothing; any other value toggles it.
                if ( dirDrawing != value ) {
                    ChangeDrawingDirection();
                }
            }
        }

        /// <summary>
        /// Toggling flips the sign of every sweep, so the sectors mirror about the start angle, and
        /// each sector comment flips its stored angle. When texts are not fixed, each text angle is
        /// mirrored about angleStart as 2·angleStart − angle; a start of 0.5 and a text angle of
        /// 0.8 give 0.2. The result then goes through the easy-to-read pass if that option is on.
        /// </summary>
        public void ChangeDrawingDirection ()
        {
            dirDrawing = ( dirDrawing == Rotation.Clockwise ? Rotation.Counterclockwise : Rotation.Clockwise );
            SweepAngles();
            for ( int i = 0 ; i < m_sectorcomments.Count ; i++ ) {
                m_sectorcomments[i].ChangeAngleStartSign();
            }
            if ( !bFixedSectorTextsAngles ) {
                foreach ( CommentToCircleSector cmnt in m_sectorcomments ) {
                    cmnt.Angle = Auxi_Common.ChangedRadianAngle( 0 , 2 * angleStart - cmnt.Angle );
                }
                EasyToReadAngles();
            }
        }

        /// <summary>
        /// Reading returns each sector comment's PureText.
        /// </summary>
        public string[] SectorTexts {
            get { 
                string[] result = new string[Sectors];
                for ( int i = 0 ; i < Sectors ; i++ ) {
                    result[i] = m_sectorcomments[i].PureText;
                }
                return result;
            }
            // A shorter array is reused cyclically: four sectors and {"a", "b"} give a, b, a, b.
            // Null or empty entries leave that sector's text unchanged.
            set {
                if ( value != null ) {
                    for ( int i = 0 ; i < m_sectorcomments.Count ; i++ ) {
                        int j = i % value.Length;
                        if ( !string.IsNullOrEmpty( value[j] ) ) {
                            m_sectorcomments[i].Text = string.Copy( value[j] );
                        }
                    }
                }
            }
        }

        public List<CommentToCircleSector> SectorComments {
            get => m_sectorcomments;
            // Requires at least one comment per sector, keeps the list object itself, and
            // re-parents every comment to this chart's ID; a shorter list is ignored.
            set {
                if ( value != null && vals.Length <= value.Count ) {
                    m_sectorcomments = value;
                    foreach ( CommentToCircleSector cmnt in m_sectorcomments ) {
                        cmnt.ParentID = ID;
                    }
                }
            }
        }

        /// <summary>
        /// Sets Visible on every sector comment, then refreshes the tuning form.
        /// </summary>
        public bool SectorCommentsVisibility {
            set { 
                foreach ( CommentToCircleSector cmnt in m_sectorcomments ) {
                    cmnt.Visible = value;
                }
                RefreshParamsForm();
            }
        }

        /// <summary>
        /// False when no comment is visible, including when the list is empty.
        /// </summary>
        public bool ExistVisibleSectorComments {
            get { 
                foreach ( CommentToCircleSector cmnt in m_sectorcomments ) {
                    if ( cmnt.Visible ) {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// False when every comment is visible or the list is empty.
        /// </summary>
        public bool ExistHiddenSectorComments {
            get { 
                foreach ( CommentToCircleSector cmnt in m_sectorcomments ) {
                    if ( !cmnt.Visible) {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Call when a right-button rotation starts, before MoveNode. The angle is negated because
        /// screen y grows downward, which makes angles grow counterclockwise on screen. With the
        /// mouse at 1.0 rad and a start of 0.3, compensation is 0.7.
        /// </summary>
        public void StartRotation ( Point ptMouse )
        {
            double ang = -Math.Atan2( ptMouse.Y - ptCenter.Y , ptMouse.X - ptCenter.X );
            compensation = Auxi_Common.LimitedRadian( ang - angleStart );
        }

        /// <summary>
        /// Center (200, 150) with radius 50 gives the rectangle (150, 100, 100, 100).
        /// </summary>
        Rectangle RectAroundCircle => new Rectangle( ptCenter.X - nRadius , ptCenter.Y - nRadius , 2 * nRadius , 2 * nRadius );

        /// <summary>
        /// Grows the circle's square to take in every visible sector comment and circle comment;
        /// hidden comments do not count.
        /// </summary>
        public Rectangle RectAround {
            get { 
                Rectangle rect = RectAroundCircle;
                foreach ( CommentToCircleSector cmntSect in m_sectorcomments ) {
                    if ( cmntSect.Visible ) {
                        rect = Rectangle.Union( rect , cmntSect.RectAround );
                    }
                }
                foreach ( CommentToCircle cmnt in circlecomments ) {
                    if ( cmnt.Visible ) {
                        rect = Rectangle.Union( rect , cmnt.RectAround );
                    }
                }
                return rect;
            }
        }

        /// <summary>
        /// Node 0 is a central circle of radius nRadius − 4 with a SizeAll cursor, followed by qty
        /// small border nodes. qty is the circumference divided by 8, rounded; radius 100 gives
        /// 628.3 / 8 ≈ 78.5, so 79 border nodes and 80 in all. MoveNode reads these indices: 0
        /// drags the chart and any other node resizes it.
        /// </summary>
        public override void DefineCover ()
        {
            int qty = Convert.ToInt32( 2 * Math.PI * nRadius / distanceNeighbours );
            CoverNode[] cn = new CoverNode[qty + 1];
            cn[0] = new CoverNode( 0 , ptCenter , nRadius - nrSmall + 1 , Cursors.SizeAll );
            cn[0].Clearance = false;
            for ( int i = 1 ; i <= qty ; i++ ) {
                // Border node i sits at angle 2π(i − 1)/qty and distance nRadius from the center,
                // so the nodes are equally spaced around the circle.
                cn[i] = new CoverNode( i , Auxi_Geometry.PointToPoint( ptCenter , 2 * Math.PI * ( i - 1 ) / qty , nRadius ) , nrSmall );
                cn[i].Clearance = false;
            }
            cover = new Cover( cn );
        }

        public override void Move ( int dx , int dy )
        {
            // Center shifted, then every comment is repositioned.
            ptCenter += new Size( dx , dy );
            InformRelatedElements();
        }

        /// <summary>
        /// Walks the sectors, adding up start angles from angleStart, and gives each sector comment
        /// the center, the radius and its sector's start. Circle comments get the new center and
        /// radius. Move and both resize paths call it.
        /// </summary>
        void InformRelatedElements ()
        {
            double phi = angleStart;
            for ( int i = 0 ; i < vals.Length ; i++ ) {
                m_sectorcomments[i].NewSectorParams( ptCenter , nRadius , phi );
                phi += sweepRadian[i];
            }
            foreach ( CommentToCircle ctp in circlecomments ) {
                ctp.NewParentSizes( ptCenter , nRadius );
            }
        }

        /// <summary>
        /// Returns true only when a left-button resize changes the radius; moves, rotations and
        /// other buttons return false. A resize takes the rounded mouse distance from the center
        /// and is accepted only within [m_minRadius, m_maxRadius].
        /// </summary>
        public override bool MoveNode ( int i , int dx , int dy , Point ptM , MouseButtons catcher )
        {
            bool bDefined = false;
            if ( catcher == MouseButtons.Left ) {
                if ( i == 0 ) {
                    Move( dx , dy );
                }
                else {
                    int r = Convert.ToInt32( Auxi_Geometry.Distance( ptCenter , ptM ) );
                    if ( r != nRadius && m_minRadius <= r && r <= m_maxRadius ) {
                        nRadius = r;
                        InformRelatedElements();
                        bDefined = true;
                    }
                }
            }
            else if ( catcher == MouseButtons.Right ) {
                double angleOld = angleStart;
                double ang = -Math.Atan2( ptM.Y - ptCenter.Y , ptM.X - ptCenter.X );
                // The new start angle is the mouse angle minus the compensation from
                // StartRotation; a compensation of 0.7 with the mouse at 1.5 gives 0.8.
                angleStart = Auxi_Common.LimitedRadian( ang - compensation );
                SynchronousSegCommentsRotation();
                if ( !bFixedSectorTextsAngles ) {
                    // Unfixed texts turn by the same step the chart just turned.
                    double dAng = angleStart - angleOld;
                    for ( int j = 0 ; j < Sectors ; j++ ) {
                        m_sectorcomments[j].Angle = Auxi_Common.LimitedRadian( m_sectorcomments[j].Angle + dAng );
                    }
                    EasyToReadAngles();
                }
                bDefined = false;
            }
            return bDefined;
        }

        /// <summary>
        /// Layer order: sectors first, then sector texts, then circle comments on top.
        /// </summary>
        public void Draw ( Graphics grfx )
        {
            DrawSectors( grfx );
            DrawSectorComments( grfx );
            DrawGeneralComments( grfx );
        }

        public void DrawSectors ( Graphics grfx )
        {
            Rectangle rectCircle = RectAroundCircle;
            Pen pen = new Pen( clrBorder );
            // Stored angles are counterclockwise-positive radians, while GDI+ measures degrees
            // clockwise on screen, so start and sweep are both negated. A clockwise chart has
            // negative sweeps, which become positive, clockwise GDI+ sweeps.
            float start = -(float)Auxi_Convert.RadianToDegree( angleStart );
            for ( int iSect = 0 ; iSect < vals.Length ; iSect++ ) {
                float sweep = -(float)Auxi_Convert.RadianToDegree( sweepRadian[iSect] );
                grfx.FillPie( new SolidBrush( clrs[iSect] ) , rectCircle , start , sweep );
                // Each border is drawn right after its own sector's fill.
                if ( ShowBorders ) {
                    grfx.DrawPie( pen , rectCircle , start , sweep );
                }
                start += sweep;
            }
        }

        public void DrawSectorComments ( Graphics grfx )
        {
            for ( int i = 0 ; i < m_sectorcomments.Count ; i++ ) {
                m_sectorcomments[i].Draw( grfx );
            }
        }

        public void DrawGeneralComments ( Graphics grfx )
        {
            // Walks backward so that Comments[0] is drawn last.
            for ( int i = Comments.Count - 1 ; i >= 0 ; i-- ) {
                Comments[i].Draw( grfx );
            }
        }

        public bool FixedSectorTextsAngles { 
            get => bFixedSectorTextsAngles; 
            set => bFixedSectorTextsAngles = value; 
        }

        public bool EasyToReadOnRotation { 
            get => bEasyToReadOnRotation; 
            // Turning the option on straightens the current text angles at once.
            set {
                bEasyToReadOnRotation = value;
                EasyToReadAngles();
            } 
        }
        void EasyToReadAngles ()
        {
            // Does nothing while the option is off.
            if ( bEasyToReadOnRotation ) {
                foreach ( CommentToCircleSector cmnt in m_sectorcomments ) {
                    cmnt.Angle = Auxi_Common.EasyToReadRadian( cmnt.Angle );
                }
            }
        }

        public bool ShowBorders { 
            get => bShowBorders; 
            set => bShowBorders = value; 
        }

        public double StartingAngle { 
            get => angleStart;
            set {
                // The angle is normalized by LimitedRadian, the sector comments are told that the
                // chart rotated, and the cover is rebuilt.
                angleStart = Auxi_Common.LimitedRadian( value );
                SynchronousSegCommentsRotation();
                DefineCover();
            }
        }

        public Color BorderColor { 
            get => clrBorder;
            set => clrBorder = value;
        }

        void SynchronousSegCommentsRotation()
        {
            foreach ( CommentToCircleSector cmnt in m_sectorcomments ) {
                cmnt.PiechartRotated();
            }
        }

        /// <summary>
        /// angleStart plus the sweeps of all earlier sectors. With a start of 0 and a clockwise {1,
        /// 2, 3, 4}, sector 2 starts at −0.6π. An out-of-range index returns angleStart.
        /// </summary>
        public double SectorStartAngle ( int iSector )
        {
            double res = angleStart;
            if ( 0 <= iSector && iSector < vals.Length ) {
                for ( int i = 0 ; i < iSector ; i++ ) {
                    res += sweepRadian[i];
                }
            }
            return res;
        }

        public string ValuesFormat {
            get => formatValues;
            set {
                // A string not found in the list is ignored. An accepted one makes every sector
                // comment rebuild its combined text.
                foreach ( string form in Auxi_Convert.valueformats ) {
                    if ( form == value ) {
                        formatValues = string.Copy( value );
                        foreach ( CommentToCircleSector cmnt in m_sectorcomments ) {
                            cmnt.ChangeCombinedText();
                        }
                        break;
                    }
                }
            }
        }

        public string PercentsFormat {
            get => formatPercents;
            set {
                // Same rule as ValuesFormat, checked against Auxi_Convert.percentformats.
                foreach ( string form  in Auxi_Convert.percentformats ) {
                    if ( form == value ) {
                        formatPercents = value;
                        foreach ( CommentToCircleSector cmnt in m_sectorcomments ) {
                            cmnt.ChangeCombinedText();
                        }
                        break;
                    }
                }
            }
        }

        public List<CommentToCircle> Comments => circlecomments;

        public bool CommentsVisibility {
            set {
                foreach ( CommentToCircle cmnt in circlecomments ) {
                    cmnt.Visible = value;
                }
                RefreshParamsForm();
            }
        }

        public bool ExistVisibleComments {
            get {
                foreach ( CommentToCircle cmnt in circlecomments ) {
                    if ( cmnt.Visible ) {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool ExistHiddenComments {
            get {
                foreach ( CommentToCircle cmnt in circlecomments ) {
                    if ( !cmnt.Visible ) {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool RemoveComment ( int iCmnt )
        {
            // Returns false for an out-of-range index and leaves the list unchanged.
            if ( 0 <= iCmnt && iCmnt < circlecomments.Count ) {
                circlecomments.RemoveAt( iCmnt );
                RefreshParamsForm();
                return true;
            }
            return false;
        }

        public bool HideComment ( int iCmnt )
        {
            // Hides the comment but keeps it, so ExistHiddenComments turns true.
            if ( 0 <= iCmnt && iCmnt < circlecomments.Count ) {
                circlecomments[iCmnt].Visible = false;
                RefreshParamsForm();
                return true;
            }
            return false;
        }

        /// <returns>If nothing was found, -1 will be returned.</returns>
        int CommentOrderByID ( long idComment )
        {
            // Searches from the end, so with duplicate IDs the highest index wins; when nothing
            // matches, the loop leaves i at −1.
            int i = circlecomments.Count - 1;
            for ( ; i >= 0 ; i-- ) {
                if ( circlecomments[i].ID == idComment ) {
                    break;
                }
            }
            return i;
        }

        public void AddComment ( CommentToCircle comment )
        {
            // A null comment is ignored; any other is re-parented to this chart and appended.
            if ( comment != null ) {
                comment.ParentID = ID;
                circlecomments.Add( comment );
                RefreshParamsForm();
            }
        }
        public void AddComment ( double angleToC_Degree , double coefToCenter , string txt , Font fnt , double angleDegree , Color clr )
        {
            // The new comment is built around the chart's current center and radius.
            CommentToCircle cmntNew = new CommentToCircle( formParent , ptCenter , nRadius , angleToC_Degree , coefToCenter , txt , fnt , angleDegree , clr );
            cmntNew.ParentID = ID;
            circlecomments.Add( cmntNew );
            RefreshParamsForm();
        }

        public void InsertComment ( int iPos , CommentToCircle comment )
        {
            // Clamps the position into [0, Count], so −3 gives 0, and 10 with four comments gives
            // 4, which appends. comment is dereferenced, so it must not be null.
            iPos = Math.Min( Math.Max( 0 , iPos ) , circlecomments.Count );
            comment.ParentID = ID;
            circlecomments.Insert( iPos , comment );
            RefreshParamsForm();
        }

        public string Title {
            get { 
                if ( circlecomments.Count > 0 ) {
                    // The first comment's text, with CRLF pairs turned into spaces and trimmed;
                    // null when there are no comments.
                    string str = circlecomments[0].Text.Replace( "\r\n" , " " );
                    return str.Trim();
                }
                return null;
            }
        }

        void RefreshParamsForm ()
        {
            if ( ParamsForm != null ) {
                ParamsForm.RefreshView();
            }
        }

        public Form_PieChartParams ParamsForm { 
            get => formParams;
            set => formParams = value;
        }

        public void ParametersDialog ( Form formOwner , Delegate_NoParams moverRenew , EventHandler onChanged , Point ptScreen )
        {
            // Uses the default title and no close handler.
            ParametersDialog( formOwner , moverRenew , onChanged , null , null , ptScreen );
        }

        public void ParametersDialog ( Form formOwner , Delegate_NoParams moverRenew , EventHandler onChanged , EventHandler onClosed , string strTitle , Point ptScreen )
        {
            // Opens a tuning form only when none is registered in ParamsForm. An empty or null
            // title becomes "PieChart area", and the form is shown without blocking.
            if ( ParamsForm == null ) {
                if ( string.IsNullOrEmpty( strTitle ) ) {
                    strTitle = "PieChart area";
                }
                Form_PieChartParams form = new Form_PieChartParams( this , strTitle , moverRenew , ptScreen );
                form.Owner = formOwner;
                if ( onChanged != null ) {
                    form.Changed += new EventHandler( onChanged );
                }
                if ( onClosed != null ) {
                    form.Closed += new EventHandler( onClosed );
                }
                form.Show();
            }
        }

        public void IntoMover ( Mover mover , int iPos )
        {
            // Does nothing for a position outside [0, mover.Count].
            if ( iPos < 0 || mover.Count < iPos ) {
                return;
            }
            // Every insert goes at iPos and pushes earlier ones back. From iPos, the order ends up
            // as visible circle comments last to first, then qualifying sector comments last to
            // first, then the chart itself.
            mover.Insert( iPos , this );
            for ( int i = 0 ; i < m_sectorcomments.Count ; i++ ) {
                // Only visible sector comments with text are added; PositionsInMover must use the
                // same filter.
                if ( m_sectorcomments[i].Visible && !string.IsNullOrEmpty( m_sectorcomments[i].Text ) ) {
                    mover.Insert( iPos , m_sectorcomments[i] );
                }
            }
            foreach ( CommentToCircle cmnt in Comments ) {
                if ( cmnt.Visible ) {
                    mover.Insert( iPos , cmnt );
                }
            }
        }

        public int PositionsInMover {
            get {
                // 1 for the chart itself, plus each comment's own count under the same filter
                // IntoMover uses.
                int res = 1;
                for ( int i = 0 ; i < m_sectorcomments.Count ; i++ ) {
                    if ( m_sectorcomments[i].Visible && !string.IsNullOrEmpty( m_sectorcomments[i].Text ) ) {
                        res += m_sectorcomments[i].PositionsInMover;
                    }
                }
                foreach ( CommentToCircle cmnt in Comments ) {
                    if ( cmnt.Visible ) {
                        res += cmnt.PositionsInMover;
                    }
                }
                return res;
            }            
        }

        public void CloseTuningForm ()
        {
            if ( formParams != null ) {
                formParams.Close();
            }
        }

        public void IntoClipboard ( CopyPart copy , Color clrPaper )
        {
            // FullClientRect is not handled here and returns at once.
            if ( copy == CopyPart.FullClientRect ) {
                return;
            }
            // Both rectangles are taken before moving, so the move back below restores the exact
            // position.
            Rectangle rCircle = RectAroundCircle;
            Rectangle rAroundAll = RectAround;
            if ( copy == CopyPart.OnlyPieChartCircle ) {
                // Moves the chosen rectangle's corner to (0, 0); rectangle (150, 100, 100, 100)
                // moves the center (200, 150) to (50, 50).
                Move( -rCircle.X , -rCircle.Y );
            }
            else {
                Move( -rAroundAll.X , -rAroundAll.Y );
            }
            Rectangle rAll = RectAround;
            Bitmap bitmap = new Bitmap( rAll.Width , rAll.Height );
            Graphics gr = Graphics.FromImage( bitmap );
            gr.Clear( clrPaper );
            Rectangle rect = new Rectangle();
            if ( copy == CopyPart.OnlyPieChartCircle ) {
                DrawSectors( gr );
                rect = RectAroundCircle;
            }
            else if ( copy == CopyPart.FullPlotArea ) {
                Draw( gr );
                rect = RectAround;
            }
            Bitmap bmap = new Bitmap( rect.Width , rect.Height );
            Graphics grm = Graphics.FromImage( bmap );
            grm.Clear( Color.White );
            // Only rect is copied from the first bitmap, and after the move that rectangle starts
            // at the origin, so this crops the picture to what was drawn.
            grm.DrawImage( bitmap , 0 , 0 , rect , GraphicsUnit.Pixel );
            grm.Dispose();
            gr.Dispose();
            Clipboard.Clear();
            // The second argument asks the clipboard to keep the bitmap after the application
            // exits.
            Clipboard.SetDataObject( bmap , true );
            if ( copy == CopyPart.OnlyPieChartCircle ) {
                Move( rCircle.X , rCircle.Y );
            }
            else {
                Move( rAroundAll.X , rAroundAll.Y );
            }
        }

        public void IntoRegistry ( RegistryKey regkey , string strPC )
        {
            // Writes three MultiString values, then each comment under strPC + "CircleCmnt_i" or
            // strPC + "SecCmnt_i". Layout of the general array: 0 version, 1 ID, 2 Immutable, 3–4
            // center, 5 radius, 6 direction, 7 start angle, 8 fixed texts, 9 borders, 10–13 border
            // ARGB, 14 circle comment count, 15–16 formats, 17 easy to read, 18–19 min and max
            // radius. Exceptions are swallowed, and values written before a failure stay.
            try {
                regkey.SetValue( namePieGeneral + strPC , new string[] { version.ToString() , ID.ToString() ,
                        ((int)ImmutableParams).ToString() , ptCenter.X.ToString() , ptCenter.Y.ToString() , nRadius.ToString() , ((int)DrawingDirection).ToString() , angleStart.ToString() ,
                        bFixedSectorTextsAngles.ToString() , bShowBorders.ToString() , BorderColor.A.ToString() , BorderColor.R.ToString() , BorderColor.G.ToString() , BorderColor.B.ToString() ,
                        circlecomments.Count.ToString() , ValuesFormat , PercentsFormat , bEasyToReadOnRotation.ToString() , m_minRadius.ToString() , m_maxRadius.ToString()  } , RegistryValueKind.MultiString );
                string[] values = new string[vals.Length];
                for ( int i = 0 ; i < vals.Length ; i++ ) {
                    values[i] = vals[i].ToString();
                }
                regkey.SetValue( namePieValues + strPC , values , RegistryValueKind.MultiString );
                // Four strings per color, in A, R, G, B order; FromRegistry uses them only when
                // their count / 4 equals the sector count.
                string[] clrs_str = new string[clrs.Count * 4];
                for ( int i = 0 ; i < clrs.Count ; i++ ) {
                    clrs_str[i * 4] = clrs[i].A.ToString();
                    clrs_str[i * 4 + 1] = clrs[i].R.ToString();
                    clrs_str[i * 4 + 2] = clrs[i].G.ToString();
                    clrs_str[i * 4 + 3] = clrs[i].B.ToString();
                }
                regkey.SetValue( namePieClrs + strPC , clrs_str , RegistryValueKind.MultiString );
                for ( int i = 0 ; i < circlecomments.Count ; i++ ) {
                    circlecomments[i].IntoRegistry( regkey , strPC + "CircleCmnt_" + i.ToString() );
                }
                for ( int i = 0 ; i < m_sectorcomments.Count ; i++ ) {
                    m_sectorcomments[i].IntoRegistry( regkey , strPC + "SecCmnt_" + i.ToString() );
                }
            }
            catch {
            }
        }

        public static PieChart FromRegistry ( Form form , RegistryKey regkey , string strPC )
        {
            // Returns null for a null form, a missing general array or one shorter than 20
            // entries, a version below 605, missing values, or any exception. The constructor may
            // still clamp the radius or replace invalid values.
            try {
                string[] general = (string[])regkey.GetValue( namePieGeneral + strPC );
                string[] valstr = (string[])regkey.GetValue( namePieValues + strPC );
                if ( form == null || general == null || general.Length < 20 || Convert.ToInt32( general[0] ) < 605 || valstr == null ) {
                    return null;
                }
                double[] vs = new double[valstr.Length];
                for ( int i = 0 ; i < valstr.Length ; i++ ) {
                    vs[i] = Convert.ToDouble( valstr[i] );
                }
                PieChart newpie = new PieChart( form , Auxi_Convert.ToPoint( general , 3 ) , Convert.ToInt32( general[5] ) , vs );
                if ( newpie == null ) {
                    return null;
                }
                newpie.ID = Convert.ToInt64( general[1] );
                newpie.ImmutableParams = (Immutable)Convert.ToInt32( general[2] );
                newpie.ValuesFormat = general[15];
                newpie.PercentsFormat = general[16];
                string[] clrs = (string[])regkey.GetValue( namePieClrs + strPC );
                if ( vs.Length == clrs.Length / 4 ) {
                    for ( int i = 0 ; i < vs.Length ; i++ ) {
                        newpie.ChangeColor( i , Auxi_Convert.ToColor( clrs , i * 4 ) );
                    }
                }
                // The direction is set before the start angle and before the sector comments are
                // replaced, as in Copy.
                newpie.DrawingDirection = (Rotation)Convert.ToInt32( general[6] );
                newpie.StartingAngle = Convert.ToDouble( general[7] );
                newpie.FixedSectorTextsAngles = Convert.ToBoolean( general[8] );
                newpie.ShowBorders = Convert.ToBoolean( general[9] );
                newpie.BorderColor = Auxi_Convert.ToColor( general , 10 );
                int circComntsQty = Convert.ToInt32( general[14] );
                for ( int i = 0 ; i < circComntsQty ; i++ ) {
                    // Circle comments are read against the chart's center and radius after any
                    // clamping.
                    CommentToCircle cmtcrc = CommentToCircle.FromRegistry( form , newpie.Center , newpie.Radius , regkey , strPC + "CircleCmnt_" + i.ToString() );
                    newpie.AddComment( cmtcrc );
                }
                // Comments that fail to load are skipped. If fewer than the sector count remain,
                // the SectorComments setter rejects the list and the constructor's comments stay.
                List<CommentToCircleSector> m_sectorcomments = new List<CommentToCircleSector>();
                for ( int i = 0 ; i < vs.Length ; i++ ) {
                    CommentToCircleSector cmtsct = CommentToCircleSector.FromRegistry( form , newpie , regkey , strPC + "SecCmnt_" + i.ToString() );
                    if ( cmtsct != null ) {
                        m_sectorcomments.Add( cmtsct );
                    }
                }
                newpie.SectorComments = m_sectorcomments;
                newpie.EasyToReadOnRotation = Convert.ToBoolean( general[17] );
                // MinRadius must fit under the restored radius and MaxRadius must not be below it;
                // a value outside those rules is ignored.
                newpie.MinRadius = Convert.ToInt32( general[18] );
                newpie.MaxRadius = Convert.ToInt32( general[19] );
                return newpie;
            }
            catch {
                return null;
            }
        }

        public void IntoFile ( BinaryWriter bw )
        {
            // Binary layout, which FromFile must read in exactly this order: the header fields,
            // the value count and the values, one color per value, each sector comment, then the
            // circle comments. Exceptions are swallowed.
            try {
                bw.Write( version );
                bw.Write( ID );
                bw.Write( (int)ImmutableParams );
                Auxi_IO.Write_Point( bw , ptCenter );
                bw.Write( nRadius );
                bw.Write( (int)DrawingDirection );
                bw.Write( angleStart );
                bw.Write( bFixedSectorTextsAngles );
                bw.Write( bShowBorders );
                Auxi_IO.Write_Color( bw , BorderColor );
                bw.Write( circlecomments.Count );
                bw.Write( formatValues );
                bw.Write( formatPercents );
                bw.Write( bEasyToReadOnRotation );
                bw.Write( m_minRadius );
                bw.Write( m_maxRadius );
                // The count is written just before the values so the reader can size its array.
                bw.Write( vals.Length );
                for ( int i = 0 ; i < vals.Length ; i++ ) {
                    bw.Write( vals[i] );
                }
                for ( int i = 0 ; i < vals.Length ; i++ ) {
                    Auxi_IO.Write_Color( bw , clrs[i] );
                }
                for ( int i = 0 ; i < m_sectorcomments.Count ; i++ ) {
                    m_sectorcomments[i].IntoFile( bw );
                }
                for ( int i = 0 ; i < circlecomments.Count ; i++ ) {
                    circlecomments[i].IntoFile( bw );
                }
            }
            catch {
            }
        }

        public static PieChart FromFile ( Form form , BinaryReader br )
        {
            try {
                // Fields are read into locals first, because the constructor needs the values,
                // which come after all header fields.
                int formatversion = br.ReadInt32();
                if ( form == null || formatversion < 605 ) {
                    return null;
                }
                long id = br.ReadInt64();
                Immutable immParams = (Immutable)br.ReadInt32();
                Point ptCenter = Auxi_IO.Read_Point( br );
                int rad = br.ReadInt32();
                Rotation dirDraw = (Rotation)br.ReadInt32();
                double angStart = br.ReadDouble();
                bool fixSectorTextsAngles = br.ReadBoolean();
                bool bShowBorders = br.ReadBoolean();
                Color BorderColor = Auxi_IO.Read_Color( br );
                int circCmntsQty = br.ReadInt32();
                string valForm = br.ReadString();
                string perctForm = br.ReadString();
                bool easyToReadOnRotation = br.ReadBoolean();
                int minR = br.ReadInt32();
                int maxR = br.ReadInt32();
                int sectorsQty = br.ReadInt32();
                double[] vs = new double[sectorsQty];
                for ( int i = 0 ; i < sectorsQty ; i++ ) {
                    vs[i] = br.ReadDouble();
                }
                PieChart newpie = new PieChart( form , ptCenter , rad , vs );
                if ( newpie == null ) {
                    return null;
                }
                newpie.ID = id;
                newpie.ImmutableParams = immParams;
                newpie.ValuesFormat = valForm;
                newpie.PercentsFormat = perctForm;
                newpie.DrawingDirection = dirDraw;
                newpie.StartingAngle = angStart;
                newpie.FixedSectorTextsAngles = fixSectorTextsAngles;
                newpie.ShowBorders = bShowBorders;
                newpie.BorderColor = BorderColor;
                newpie.EasyToReadOnRotation = easyToReadOnRotation;
                newpie.MinRadius = minR;
                newpie.MaxRadius = maxR;
                // One color per value, matching IntoFile; the Colors setter keeps this list
                // object.
                List<Color> clrs = new List<Color>();
                for ( int i = 0 ; i < sectorsQty ; i++ ) {
                    clrs.Add( Auxi_IO.Read_Color( br ) );
                }
                newpie.Colors = clrs;
                List<CommentToCircleSector> m_sectorcomments = new List<CommentToCircleSector>();
                // One sector comment is read per value. A null result is dropped, and then the
                // shorter list fails the SectorComments check.
                for ( int i = 0 ; i < sectorsQty ; i++ ) {
                    CommentToCircleSector cmtsct = CommentToCircleSector.FromFile( form , newpie , br );
                    if ( cmtsct != null ) {
                        m_sectorcomments.Add( cmtsct );
                    }
                }
                newpie.SectorComments = m_sectorcomments;
                // Circle comments come last in the stream, after the sector comments, even though
                // their count was read earlier.
                for ( int i = 0 ; i < circCmntsQty ; i++ ) {
                    CommentToCircle cmtcrc = CommentToCircle.FromFile( form , newpie.Center , newpie.Radius , br );
                    newpie.AddComment( cmtcrc );
                }
                return newpie;
            }
            catch {
                return null;
            }
        }
    }
}
