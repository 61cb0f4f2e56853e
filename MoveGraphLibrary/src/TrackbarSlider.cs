using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	/// <summary>
	/// A slider with a solid shape like a trackbar, which can be dragged along the rectangular region defined by its diagonal end points.
	/// </summary>
	public class TrackbarSlider: GraphicalObject
	{
		/// <summary>
		/// Direction the head points; N and S make the track horizontal (the spike moves along X),
		/// W and E make it vertical (the spike moves along Y).
		/// </summary>
		private Side sideHead;
		/// <summary>
		/// Track end with the smaller moving coordinate; the constructor and the SliderEndPoints
		/// setter keep pt_LT &lt;= pt_RB along the track and share the fixed coordinate.
		/// </summary>
		private Point pt_LT;
		private Point pt_RB;
		/// <summary>
		/// Fraction of the track where the spike sits, kept within 0..1 by the constructor and the
		/// property setters.
		/// </summary>
		private double coef;
		/// <summary>
		/// Tip of the slider on the track; every corner point is derived from it and from the
		/// moving area.
		/// </summary>
		private Point ptSpike;
		private SliderShape m_shape;
		private int m_head;
		private int m_body;
		private int m_tail;
		private int wHalf;
		private bool bShowEdge;
		private Pen m_pen;
		private SolidBrush m_brush;
		/// <summary>
		/// Written first by IntoRegistry and IntoFile; the readers reject anything stored with a
		/// value below 608.
		/// </summary>
		private int version = 608;

		/// <summary>
		/// Constructor of <see>TrackbarSlider</see> object.
		/// </summary>
		/// <param name="side_head">The direction the head of the slider is pointing towards.</param>
		/// <param name="ptLT">The end point of the slider's moving area which has a smaller X or Y coordinate.</param>
		/// <param name="ptRB">The end point of the slider's moving area which has a larger X or Y coordinate.</param>
		/// <param name="poscoef">The coefficient used to compute the starting point of main body of the slider.</param>
		/// <param name="shape">The shape of the slider.</param>
		/// <param name="h_headslope">The height of head in slope part.</param>
		/// <param name="h_straight">The height of body.</param>
		/// <param name="h_backslope">The height of tail in slope part.</param>
		/// <param name="w_half">The half width of main body of the slider.</param>
		public TrackbarSlider ( Side side_head, Point ptLT, Point ptRB, double poscoef, SliderShape shape, int h_headslope, int h_straight, int h_backslope, int w_half )
		{
			this.sideHead = side_head;
			// Clamped before use so the spike always starts on the track: -0.3 becomes 0 and 1.7
			// becomes 1.
			this.coef = Math.Min( Math.Max( 0, poscoef ), 1 );

			int a;
			if( this.sideHead == Side.N || this.sideHead == Side.S ) {
				// For a horizontal track only ptLT.Y is used; ptRB.Y is ignored, so both ends lie
				// on one line.
				a = ptLT.Y;
				this.pt_LT = new Point( Math.Min( ptLT.X, ptRB.X ), a );
				this.pt_RB = new Point( Math.Max( ptLT.X, ptRB.X ), a );
				// With pt_LT.X = 100, pt_RB.X = 300 and coef = 0.25 the spike is expected at X =
				// 150.
				this.ptSpike = new Point( Auxi_Geometry.CoorByCoefficient( pt_LT.X, pt_RB.X, coef ), a );
			}
			else {
				a = ptLT.X;
				this.pt_LT = new Point( a, Math.Min( ptLT.Y, ptRB.Y ) );
				this.pt_RB = new Point( a, Math.Max( ptLT.Y, ptRB.Y ) );
				this.ptSpike = new Point( a, Auxi_Geometry.CoorByCoefficient( pt_LT.Y, pt_RB.Y, coef ) );
			}

			this.m_shape = shape;
			// Negative lengths are made positive, so -8 and 8 give the same head.
			this.m_head = Math.Abs( h_headslope );
			this.m_body = Math.Abs( h_straight );
			this.m_tail = Math.Abs( h_backslope );
			// Each part a shape actually draws is kept at least 1 long; parts the shape ignores
			// may stay 0 (a Rectangle has no head, a Triangle no body, only a Sexangle has a
			// tail).
			if( m_shape != SliderShape.Rectangle )
				this.m_head = Math.Max( 1, this.m_head );
			if( m_shape != SliderShape.Triangle )
				this.m_body = Math.Max( 1, this.m_body );
			if( m_shape == SliderShape.Sexangle )
				this.m_tail = Math.Max( 1, this.m_tail );

			this.wHalf = Math.Max( 1, Math.Abs( w_half ) );
			this.bShowEdge = true;
			this.m_pen = new Pen( Color.DarkGray );
			this.m_brush = new SolidBrush( Color.DarkGray );
		}

		/// <summary>
		/// Constructor of <see>TrackbarSlider</see> object.
		/// </summary>
		/// <param name="side_head">The direction the head of the slider is pointing towards.</param>
		/// <param name="ptLT">The end point of the slider's moving area which has a smaller X or Y coordinate.</param>
		/// <param name="ptRB">The end point of the slider's moving area which has a larger X or Y coordinate.</param>
		/// <param name="poscoef">The coefficient used to compute the starting point of main body of the slider.</param>
		public TrackbarSlider( Side side_head, Point ptLT, Point ptRB, double poscoef ): this( side_head, ptLT, ptRB, poscoef, SliderShape.Pentagon, 8, 12, 0, 4 )
		{
		}

		/// <summary>
		/// The direction the head of the slider is pointing towards.
		/// </summary>
		public Side HeadSide
		{
			get
			{
				return this.sideHead;
			}
		}

		/// <summary>
		/// The instant end points of the slider's moving area.
		/// </summary>
		public Point[] SliderEndPoints
		{
			get
			{
				// A new array is built on each read, so changing its elements does not move the
				// slider; assign the property to change the track.
				Point[] pts = new Point[2];
				pts[0] = this.pt_LT;
				pts[1] = this.pt_RB;
				return pts;
			}
			// Expects at least two points; the fixed coordinate is taken from value[0] only. The
			// current coef is kept, so the spike moves proportionally with the new track, and the
			// cover is rebuilt.
			set
			{
				int a;
				if( this.sideHead == Side.N || this.sideHead == Side.S ) {
					a = value[0].Y;
					this.pt_LT = new Point( Math.Min( value[0].X, value[1].X ), a );
					this.pt_RB = new Point( Math.Max( value[0].X, value[1].X ), a );
					this.ptSpike = new Point( Auxi_Geometry.CoorByCoefficient( pt_LT.X, pt_RB.X, coef ), a );
				}
				else {
					a = value[0].X;
					this.pt_LT = new Point( a, Math.Min( value[0].Y, value[1].Y ) );
					this.pt_RB = new Point( a, Math.Max( value[0].Y, value[1].Y ) );
					this.ptSpike = new Point( a, Auxi_Geometry.CoorByCoefficient( pt_LT.Y, pt_RB.Y, coef ) );
				}

				this.DefineCover();
			}
		}

		/// <summary>
		/// The instant position coefficient (0.000 ~ 1.000) of main body of the slider.
		/// </summary>
		public double PositionCoefficient
		{
			get
			{
				return this.coef;
			}
			set
			{
				// Out-of-range values are clamped, not rejected; the cover must be rebuilt after
				// the spike moves or hit testing would use the old outline.
				this.coef = Math.Min( Math.Max( 0, value ), 1 );
				if( this.sideHead == Side.N || this.sideHead == Side.S ) {
					this.ptSpike = new Point( Auxi_Geometry.CoorByCoefficient( pt_LT.X, pt_RB.X, coef ), pt_LT.Y );
				}
				else {
					this.ptSpike = new Point( pt_LT.X, Auxi_Geometry.CoorByCoefficient( pt_LT.Y, pt_RB.Y, coef ) );
				}
				this.DefineCover();
			}
		}

		/// <summary>
		/// The shape of the slider. 
		/// </summary>
		public SliderShape Shape
		{
			get
			{
				return this.m_shape;
			}
			set
			{
				// Keeps the current total length and spreads it over the parts the new shape uses.
				// Parts the new shape ignores keep their old values.
				int totalLength = this.TotalLength;

				switch( value ) {
					case SliderShape.Triangle:
						{
							this.m_head = totalLength;
						}
						break;
					case SliderShape.Rectangle:
						{
							this.m_body = totalLength;
						}
						break;
					case SliderShape.Pentagon:
						{
							// Pentagon gets two fifths as head: total 20 gives head 8 and body 12
							// (integer division, remainder goes to the body).
							this.m_head = 2 * totalLength / 5;
							this.m_body = totalLength - m_head;
						}
						break;
					case SliderShape.Sexangle:
						{
							// Sexangle gets a third each for head and tail: total 20 gives 6, 6
							// and body 8.
							this.m_head = this.m_tail = totalLength / 3;
							this.m_body = totalLength - ( m_head + m_tail );
						}
						break;
				}

				this.m_shape = value;
				this.DefineCover();
			}
		}

		/// <summary>
		/// The instant axis coordinate of slider. This is X coordiate if <see>HeadSide</see> is <see>Side.N</see> or <see>Side.S</see>, otherwise this is Y coordinate.
		/// </summary>
		public int AxisCoordinate
		{
			get
			{
				if( this.sideHead == Side.N || this.sideHead == Side.S )
					return this.ptSpike.X;
				else
					return this.ptSpike.Y;
			}
			set
			{
				if( this.sideHead == Side.N || this.sideHead == Side.S ) {
					// Values outside the track are clamped to its ends before coef is recomputed,
					// so the spike never leaves the track here.
					this.ptSpike.X = Math.Min( Math.Max( pt_LT.X, value ), pt_RB.X );
					this.coef = Auxi_Geometry.CoefficientByCoor( pt_LT.X, pt_RB.X, this.ptSpike.X );
				}
				else {
					this.ptSpike.Y = Math.Min( Math.Max( pt_LT.Y, value ), pt_RB.Y );
					this.coef = Auxi_Geometry.CoefficientByCoor( pt_LT.Y, pt_RB.Y, this.ptSpike.Y );
				}
				this.DefineCover();
			}
		}

		/// <summary>
		/// The total length of the slider.
		/// </summary>
		public int TotalLength
		{
			get
			{
				// Only the parts the current shape draws are summed; unknown shape values count as
				// Pentagon.
				switch( this.m_shape ) {
					case SliderShape.Triangle:
						return this.m_head;
					case SliderShape.Rectangle:
						return this.m_body;
					default:
					case SliderShape.Pentagon:
						return this.m_head + this.m_body;
					case SliderShape.Sexangle:
						return this.m_head + this.m_body + this.m_tail;
				}
			}
		}

		/// <summary>
		/// The instant length of head part of the slider.
		/// </summary>
		public int HeadLength
		{
			get
			{
				return this.m_head;
			}
			set
			{
				// Stored even for shapes that do not draw a head, so it takes effect after a later
				// shape change.
				this.m_head = Math.Abs( value );
				if( m_shape != SliderShape.Rectangle )
					this.m_head = Math.Max( 1, this.m_head );
				this.DefineCover();
			}
		}

		/// <summary>
		/// The instant length of main body of the slider.
		/// </summary>
		public int BodyLength
		{
			get
			{
				return this.m_body;
			}
			set
			{
				this.m_body = Math.Abs( value );
				if( m_shape != SliderShape.Triangle )
					this.m_body = Math.Max( 1, this.m_body );
				this.DefineCover();
			}
		}

		/// <summary>
		/// The instant length of tail part of the slider.
		/// </summary>
		public int TailLength
		{
			get
			{
				return this.m_tail;
			}
			set
			{
				this.m_tail = Math.Abs( value );
				if( m_shape == SliderShape.Sexangle )
					this.m_tail = Math.Max( 1, this.m_tail );
				this.DefineCover();
			}
		}

		/// <summary>
		/// The instant half width of main body of the slider.
		/// </summary>
		public int HalfWidth
		{
			get
			{
				return this.wHalf;
			}
			set
			{
				this.wHalf = Math.Max( 1, Math.Abs( value ) );
				this.DefineCover();
			}
		}

		/// <summary>
		/// The area where the slider can move in (read only).
		/// </summary>
		public Rectangle AxisMovingArea
		{
			// Rectangle swept by the slider: the track plus the slider's length on the side away
			// from the head. With head N the body lies below the track, so the area grows downward
			// by TotalLength.
			get
			{
				Rectangle area;
				switch( this.sideHead ) {
					default:
					case Side.N:
						area = Rectangle.FromLTRB( pt_LT.X, pt_LT.Y, pt_RB.X, pt_LT.Y + TotalLength );
						break;
					case Side.S:
						area = Rectangle.FromLTRB( pt_LT.X, pt_LT.Y - TotalLength, pt_RB.X, pt_LT.Y );
						break;
					case Side.W:
						area = Rectangle.FromLTRB( pt_LT.X, pt_LT.Y, pt_LT.X + TotalLength, pt_RB.Y );
						break;
					case Side.E:
						area = Rectangle.FromLTRB( pt_LT.X - TotalLength, pt_LT.Y, pt_LT.X, pt_RB.Y );
						break;
				}
				return area;
			}
		}

		/// <summary>
		/// Whether the edge is visible.
		/// </summary>
		public bool ShowEdge
		{
			get
			{
				return this.bShowEdge;
			}
			set
			{
				this.bShowEdge = value;
			}
		}

		/// <summary>
		/// Pen.
		/// </summary>
		public Pen Pen
		{
			get
			{
				return this.m_pen;
			}
			set
			{
				// The given Pen is stored as is; EdgeColor then changes that same object.
				this.m_pen = value;
			}
		}

		/// <summary>
		/// The color of edge.
		/// </summary>
		public Color EdgeColor
		{
			get
			{
				return this.m_pen.Color;
			}
			set
			{
				this.m_pen.Color = value;
			}
		}

		/// <summary>
		/// Brush.
		/// </summary>
		public SolidBrush Brush
		{
			get
			{
				return this.m_brush;
			}
			set
			{
				this.m_brush = value;
			}
		}

		/// <summary>
		/// The color of inner region.
		/// </summary>
		public Color InnerColor
		{
			get
			{
				return this.m_brush.Color;
			}
			set
			{
				this.m_brush.Color = value;
			}
		}

		/// <summary>
		/// Outline points for the current direction and shape, listed in order around the outline
		/// starting at the spike (or a corner at the head end for Rectangle). Draw and DefineCover
		/// both use this order.
		/// </summary>
		private Point[] Corners
		{
			get
			{
				Point[] pts;
				int axis = this.AxisCoordinate;
				Rectangle area = this.AxisMovingArea;

				switch( this.sideHead ) {
					default:
					case Side.N:
						{
							switch( this.m_shape ) {
								case SliderShape.Triangle:
									{
										pts = new Point[3];
										pts[0] = this.ptSpike;
										pts[1] = new Point( axis + this.wHalf, area.Bottom );
										pts[2] = new Point( axis - this.wHalf, area.Bottom );
									}
									break;
								case SliderShape.Rectangle:
									{
										pts = new Point[4];
										pts[0] = new Point( axis + this.wHalf, area.Top );
										pts[1] = new Point( axis + this.wHalf, area.Bottom );
										pts[2] = new Point( axis - this.wHalf, area.Bottom );
										pts[3] = new Point( axis - this.wHalf, area.Top );
									}
									break;
								default:
								case SliderShape.Pentagon:
									{
										pts = new Point[5];
										pts[0] = this.ptSpike;
										pts[1] = new Point( axis + this.wHalf, area.Top + this.m_head );
										pts[2] = new Point( axis + this.wHalf, area.Bottom );
										pts[3] = new Point( axis - this.wHalf, area.Bottom );
										pts[4] = new Point( axis - this.wHalf, area.Top + this.m_head );
									}
									break;
								case SliderShape.Sexangle:
									{
										pts = new Point[6];
										pts[0] = this.ptSpike;
										pts[1] = new Point( axis + this.wHalf, area.Top + this.m_head );
										pts[2] = new Point( axis + this.wHalf, area.Top + this.m_head + this.m_body );
										// For Sexangle the tail narrows back to a point on the
										// axis at the far end of the moving area.
										pts[3] = new Point( axis, area.Bottom );
										pts[4] = new Point( axis - this.wHalf, area.Top + this.m_head + this.m_body );
										pts[5] = new Point( axis - this.wHalf, area.Top + this.m_head );
									}
									break;
							}
						}
						break;
					case Side.S:
						{
							switch( this.m_shape ) {
								case SliderShape.Triangle:
									{
										pts = new Point[3];
										pts[0] = this.ptSpike;
										pts[1] = new Point( axis + this.wHalf, area.Top );
										pts[2] = new Point( axis - this.wHalf, area.Top );
									}
									break;
								case SliderShape.Rectangle:
									{
										pts = new Point[4];
										pts[0] = new Point( axis + this.wHalf, area.Bottom );
										pts[1] = new Point( axis + this.wHalf, area.Top );
										pts[2] = new Point( axis - this.wHalf, area.Top );
										pts[3] = new Point( axis - this.wHalf, area.Bottom );
									}
									break;
								default:
								case SliderShape.Pentagon:
									{
										pts = new Point[5];
										pts[0] = this.ptSpike;
										pts[1] = new Point( axis + this.wHalf, area.Bottom - this.m_head );
										pts[2] = new Point( axis + this.wHalf, area.Top );
										pts[3] = new Point( axis - this.wHalf, area.Top );
										pts[4] = new Point( axis - this.wHalf, area.Bottom - this.m_head );
									}
									break;
								case SliderShape.Sexangle:
									{
										pts = new Point[6];
										pts[0] = this.ptSpike;
										pts[1] = new Point( axis + this.wHalf, area.Bottom - this.m_head );
										pts[2] = new Point( axis + this.wHalf, area.Bottom - this.m_head - this.m_body );
										pts[3] = new Point( axis, area.Top );
										pts[4] = new Point( axis - this.wHalf, area.Bottom - this.m_head - this.m_body );
										pts[5] = new Point( axis - this.wHalf, area.Bottom - this.m_head );
									}
									break;
							}
						}
						break;
					case Side.W:
						{
							switch( this.m_shape ) {
								case SliderShape.Triangle:
									{
										pts = new Point[3];
										pts[0] = this.ptSpike;
										pts[1] = new Point( area.Right, axis - this.wHalf );
										pts[2] = new Point( area.Right, axis + this.wHalf );
									}
									break;
								case SliderShape.Rectangle:
									{
										pts = new Point[4];
										pts[0] = new Point( area.Left, axis - this.wHalf );
										pts[1] = new Point( area.Right, axis - this.wHalf );
										pts[2] = new Point( area.Right, axis + this.wHalf );
										pts[3] = new Point( area.Left, axis + this.wHalf );
									}
									break;
								default:
								case SliderShape.Pentagon:
									{
										pts = new Point[5];
										pts[0] = this.ptSpike;
										pts[1] = new Point( area.Left + this.m_head, axis - this.wHalf );
										pts[2] = new Point( area.Right, axis - this.wHalf );
										pts[3] = new Point( area.Right, axis + this.wHalf );
										pts[4] = new Point( area.Left + this.m_head, axis + this.wHalf );
									}
									break;
								case SliderShape.Sexangle:
									{
										pts = new Point[6];
										pts[0] = this.ptSpike;
										pts[1] = new Point( area.Left + this.m_head, axis - this.wHalf );
										pts[2] = new Point( area.Left + this.m_head + this.m_body, axis - this.wHalf );
										pts[3] = new Point( area.Right, axis );
										pts[4] = new Point( area.Left + this.m_head + this.m_body, axis + this.wHalf );
										pts[5] = new Point( area.Left + this.m_head, axis + this.wHalf );
									}
									break;
							}
						}
						break;
					case Side.E:
						{
							switch( this.m_shape ) {
								case SliderShape.Triangle:
									{
										pts = new Point[3];
										pts[0] = this.ptSpike;
										pts[1] = new Point( area.Left, axis - this.wHalf );
										pts[2] = new Point( area.Left, axis + this.wHalf );
									}
									break;
								case SliderShape.Rectangle:
									{
										pts = new Point[4];
										pts[0] = new Point( area.Right, axis - this.wHalf );
										pts[1] = new Point( area.Left, axis - this.wHalf );
										pts[2] = new Point( area.Left, axis + this.wHalf );
										pts[3] = new Point( area.Right, axis + this.wHalf );
									}
									break;
								default:
								case SliderShape.Pentagon:
									{
										pts = new Point[5];
										pts[0] = this.ptSpike;
										// For head E the Pentagon body ends at Right - head -
										// body, which equals area.Left because TotalLength is head
										// + body.
										pts[1] = new Point( area.Right - this.m_head, axis - this.wHalf );
										pts[2] = new Point( area.Right - this.m_head - this.m_body, axis - this.wHalf );
										pts[3] = new Point( area.Right - this.m_head - this.m_body, axis + this.wHalf );
										pts[4] = new Point( area.Right - this.m_head, axis + this.wHalf );
									}
									break;
								case SliderShape.Sexangle:
									{
										pts = new Point[6];
										pts[0] = this.ptSpike;
										pts[1] = new Point( area.Right - this.m_head, axis - this.wHalf );
										pts[2] = new Point( area.Right - this.m_head - this.m_body, axis - this.wHalf );
										pts[3] = new Point( area.Left, axis );
										pts[4] = new Point( area.Right - this.m_head - this.m_body, axis + this.wHalf );
										pts[5] = new Point( area.Right - this.m_head, axis + this.wHalf );
									}
									break;
							}
						}
						break;
				}
				return pts;
			}
		}

		/// <summary>
		/// Draw the slider on given grafx.
		/// </summary>
		/// <param name="grfx">Graphics object to draw.</param>
		public void Draw( Graphics grfx )
		{
			Point[] pts = this.Corners;
			// Corners is built a second time here; both calls give the same points, because the
			// state does not change between them.
			grfx.FillPolygon( this.m_brush, this.Corners );
			if( this.bShowEdge )
				grfx.DrawPolygon( this.m_pen, pts );
		}

		/// <summary>
		/// Define the new cover for the graph.
		/// </summary>
		public override void DefineCover()
		{
			CoverNode[] nodes = new CoverNode[1];
			// A vertical track (equal X at both ends) gets a north-south resize cursor, a
			// horizontal one a west-east cursor.
			nodes[0] = new CoverNode( 0, this.Corners, ( pt_LT.X == pt_RB.X ) ? Cursors.SizeNS : Cursors.SizeWE );
			this.cover = new Cover( nodes );
		}

		/// <summary>
		/// Move to new place.
		/// </summary>
		/// <param name="dx">Moving distance on X axis.</param>
		/// <param name="dy">Moving distance om Y axis.</param>
		public override void Move( int dx, int dy )
		{
			if( this.sideHead == Side.N || this.sideHead == Side.S ) {
				this.ptSpike.X += dx;
				this.coef = Auxi_Geometry.CoefficientByCoor( pt_LT.X, pt_RB.X, ptSpike.X );
			}
			else {
				this.ptSpike.Y += dy;
				this.coef = Auxi_Geometry.CoefficientByCoor( pt_LT.Y, pt_RB.Y, ptSpike.Y );
			}
		}

		/// <summary>
		/// Move one node(which means one point) to new place.
		/// </summary>
		/// <param name="i">Index of node.</param>
		/// <param name="dx">Moving distance on X axis.</param>
		/// <param name="dy">Moving distance on Y axis.</param>
		/// <param name="ptM">The current mouse location.</param>
		/// <param name="catcher">Mouse button which initiated the moving task.</param>
		public override bool MoveNode( int i, int dx, int dy, Point ptM, MouseButtons catcher )
		{
			bool bOK = false;
			// Only a left-button drag moves the slider. A step that would carry the spike past
			// either end is refused as a whole, so the slider stops just short of an end instead
			// of snapping onto it.
			if( catcher == MouseButtons.Left ) {
				int n;
				if( this.sideHead == Side.N || this.sideHead == Side.S ) {
					n = ptSpike.X + dx;
					if( pt_LT.X <= n && n <= pt_RB.X ) {
						this.Move( dx, 0 );
						bOK = true;
					}
				}
				else {
					n = ptSpike.Y + dy;
					if( pt_LT.Y <= n && n <= pt_RB.Y ) {
						this.Move( 0, dy );
						bOK = true;
					}
				}
			}
			return bOK;
		}

		/// <summary>
		/// Save the trackbar slider into a registry.
		/// </summary>
		/// <param name="regkey">Root registry.</param>
		/// <param name="name">The name of value.</param>
		public void IntoRegistry( RegistryKey regkey, string name )
		{
			try {
				// The element order is the format FromRegistry reads: 25 strings, pen fields start
				// at index 15 and the inner colour at 21. Changing the order breaks reading of
				// saved values.
				regkey.SetValue( name, new string[] {version.ToString(),
															ID.ToString(),
															ParentID.ToString(),
															((int)sideHead).ToString(),
															pt_LT.X.ToString(),
															pt_LT.Y.ToString(),
															pt_RB.X.ToString(),
															pt_RB.Y.ToString(),
															coef.ToString(),
															((int)m_shape).ToString(),
															m_head.ToString(),
															m_body.ToString(),
															m_tail.ToString(),
															wHalf.ToString(),
															bShowEdge.ToString(),
															m_pen.Color.A.ToString(),
															m_pen.Color.R.ToString(),
															m_pen.Color.G.ToString(),
															m_pen.Color.B.ToString(),
															m_pen.Width.ToString(),
															((int)m_pen.DashStyle).ToString(),
															InnerColor.A.ToString(),
															InnerColor.R.ToString(),
															InnerColor.G.ToString(),
															InnerColor.B.ToString()
														}, RegistryValueKind.MultiString );
			}
			catch {
			}
		}

		/// <summary>
		/// Create a new object by reading from a registry.
		/// </summary>
		/// <param name="regkey">Root registry.</param>
		/// <param name="name">The name of value.</param>
		/// <returns>Reference of the new object.</returns>
		public static TrackbarSlider FromRegistry( RegistryKey regkey, string name )
		{
			// Any parse error, wrong value kind or short array makes this return null instead of
			// throwing.
			try {
				string[] strs = (string[])regkey.GetValue( name );
				if( strs == null || strs.Length < 25 || Convert.ToInt32( strs[0] ) < 608 )
					return null;

				// Goes through the main constructor, so stored values are clamped and normalised
				// again exactly as for new objects.
				TrackbarSlider ts = new TrackbarSlider( (Side)Convert.ToInt32( strs[3] ), Auxi_Convert.ToPoint( strs, 4 ), Auxi_Convert.ToPoint( strs, 6 ), Convert.ToDouble( strs[8] ), (SliderShape)Convert.ToInt32( strs[9] ), Convert.ToInt32( strs[10] ), Convert.ToInt32( strs[11] ), Convert.ToInt32( strs[12] ), Convert.ToInt32( strs[13] ) );
				if( ts != null ) {
					ts.ID = Convert.ToInt64( strs[1] );
					ts.ParentID = Convert.ToInt64( strs[2] );
					ts.ShowEdge = Convert.ToBoolean( strs[14] );
					ts.Pen = Auxi_Convert.ToPen( strs, 15 );
					ts.Brush = new SolidBrush( Auxi_Convert.ToColor( strs, 21 ) );
				}
				return ts;
			}
			catch {
				return null;
			}
		}

		/// <summary>
		/// Save this trackbar slider into a binary stream.
		/// </summary>
		/// <param name="bw">Stream.</param>
		public void IntoFile( BinaryWriter bw )
		{
			try {
				// Field order must match FromFile exactly; the binary format carries no field
				// markers.
				bw.Write( version );

				bw.Write( ID );
				bw.Write( ParentID );
				bw.Write( (int)sideHead );
				Auxi_IO.Write_Point( bw, pt_LT );
				Auxi_IO.Write_Point( bw, pt_RB );
				bw.Write( coef );
				bw.Write( (int)m_shape );
				bw.Write( m_head );
				bw.Write( m_body );
				bw.Write( m_tail );
				bw.Write( wHalf );
				bw.Write( bShowEdge );
				Auxi_IO.Write_Pen( bw, m_pen );
				Auxi_IO.Write_Color( bw, InnerColor );
			}
			catch {
			}
		}

		/// <summary>
		/// Create a new trackbar slider by reading from a binary stream.
		/// </summary>
		/// <param name="br">Stream.</param>
		/// <returns>Reference of the new object.</returns>
		public static TrackbarSlider FromFile( BinaryReader br )
		{
			try {
				int vers = br.ReadInt32();
				if( vers < 608 )
					return null;

				long id = br.ReadInt64();
				long pid = br.ReadInt64();
				// Arguments are evaluated left to right, so the reads follow the write order:
				// side, two points, coef, shape, head, body, tail, half width.
				TrackbarSlider ts = new TrackbarSlider( (Side)br.ReadInt32(), Auxi_IO.Read_Point( br ), Auxi_IO.Read_Point( br ), br.ReadDouble(), (SliderShape)br.ReadInt32(), br.ReadInt32(), br.ReadInt32(), br.ReadInt32(), br.ReadInt32() );
				if( ts != null ) {
					ts.ID = id;
					ts.ParentID = pid;
					// These reads must stay in the order IntoFile writes after the half width:
					// edge flag, pen, then inner colour.
					ts.ShowEdge = br.ReadBoolean();
					ts.Pen = Auxi_IO.Read_Pen( br );
					ts.Brush = new SolidBrush( Auxi_IO.Read_Color( br ) );
				}
				return ts;
			}
			catch {
				return null;
			}
		}
	}
}
