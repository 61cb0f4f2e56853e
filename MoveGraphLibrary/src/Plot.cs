using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Collections.Generic;
using Microsoft.Win32;

//
// Plot
//
// A plot is sum of 'underlayer'() and scales that change the underlayer's appearance
// and characteristics. Plot behaviour doesn't depend on underlayer position, it relies
// only on one size.
//
// A plot is placed in form with one scale in each direction at the least, but as a rule
// there are one horizontal scale (for CX) and one vertical (for CY).
//

namespace MoveGraphLibrary
{
	/// <summary>
	/// Class for plots
	/// </summary>
	public class Plot : GraphicalObject
	{
		private int version=608;
		/// <summary>
		/// Parameters of horizontal scales
		/// </summary>
		private List<Scale> scalesHor=new List<Scale>();
		/// <summary>
		/// Parameters of vertical scales
		/// </summary>
		private List<Scale> scalesVer=new List<Scale>();
		/// <summary>
		/// Comments
		/// </summary>
		private List<CommentToRect> m_comments=new List<CommentToRect>();
		/// <summary>
		/// Underlayer
		/// </summary>
		private Underlayer m_underlayer;
		/// <summary>
		/// Corners for visual resizing of plot
		/// </summary>
		private RectCorners m_rectcorners;
		/// <summary>
		/// Serial number of horizontal axes selected for drawing of vertical grid
		/// </summary>
		private int iSelHorScale;
		/// <summary>
		/// Serial number of vertical axes selected for drawing of horizontal grid
		/// </summary>
		private int iSelVerScale;
		/// <summary>
		/// Minimum number of curves
		/// </summary>
		private const int m_minLines=8;
		/// <summary>
		/// Line settings
		/// </summary>
		private List<MarkedLine> m_lines=new List<MarkedLine>();
		/// <summary>
		/// Form for setting of scale-specific parameters in run-time
		/// </summary>
		private Form_PlotParams formParams;
		/// <summary>
		/// Form that owns tuning to the scale
		/// </summary>
		private Form formParent;
		/// <summary>
		/// A name that user sees in title of copybox class Form_Immutables
		/// </summary>
		private Immutable m_immutableParams;
		/// <summary>
		/// Minimal value for color map
		/// </summary>
		private double fMin_ColorMap;
		/// <summary>
		/// Maximal value for color map
		/// </summary>
		private double fMax_ColorMap;
		/// <summary>
		/// Color that corresponds to minimal value of color map
		/// </summary>
		private Color clrmin_ColorMap;
		/// <summary>
		/// Color that corresponds to maximal value of color map
		/// </summary>
		private Color clrmax_ColorMap;
		/// <summary>
		/// Name for registry part that keeps plotting parameters
		/// </summary>
		private const string namePlotAuxi="Plot_Auxi_";
		/// <summary>
		/// Name for registry part that keeps lines (curve) settings
		/// </summary>
		private const string nameLines="Plot_Lines";
		/// <summary>
		/// Name for registry part that keeps color map settings
		/// </summary>
		private const string nameColorMap="Plot_ColorMap";
		/// <summary>
		/// Constructor, graphic object
		/// </summary>
		/// <param name="form">Form-parent, provides access to graphic context</param>
		/// <param name="rc">Initial setting of rectangle</param>
		/// <param name="sideHsc">Side of rectangle for one horizontal axis</param>
		/// <param name="fL">Initial value for left side of one horizontal scale</param>
		/// <param name="fR">Initial value for right side of one horizontal scale</param>
		/// <param name="originVerGrid">Grid origin method for horizontal scale controlling vertical grid</param>
		/// <param name="paramVerGrid">Grid parameter for horizontal scale controlling vertical grid</param>
		/// <param name="sideVsc">Side of rectangle for one vertical axis</param>
		/// <param name="fT">Initial value for top side of one vertical scale</param>
		/// <param name="fB">Initial value for bottom side of one vertical scale</param>
		/// <param name="originHorGrid">Grid origin method for vertical scale controlling horizontal grid</param>
		/// <param name="paramHorGrid">Grid parameter for vertical scale controlling horizontal grid</param>
		public Plot(Form form, Rectangle rc, Side sideHsc, double fL, double fR, GridOrigin originVerGrid, double paramVerGrid, Side sideVsc, double fT, double fB, GridOrigin originHorGrid, double paramHorGrid)
		{
			// The parent form has to be set before anything that creates comments or scales,
			// because those use formParent.
			formParent=form;

			//underlayer
			m_underlayer=new Underlayer(rc);

			//one of two horizontal scales
			TextBasis basis;
			// Any side other than S is changed to N. The text basis is chosen so that labels face
			// away from the plotting area.
			CheckHorScaleSide(ref sideHsc, out basis);
			// The scale's relative position across the plot height: 0.0 puts it on the top border,
			// 1.0 on the bottom border. It follows the side CheckHorScaleSide has already forced
			// to N or S.
			double dist=(sideHsc==Side.N) ? 0.0 : 1.0;
			// The scale is built on m_underlayer.Area, so AddHorScale's check that the rectangles
			// are equal passes.
			Scale scale=new Scale(form, fL, fR, originVerGrid, paramVerGrid, false, false, m_underlayer.Area, LineDir.Hor, dist, Auxi_Common.OppositeSide(sideHsc),
				new Lining(basis, 0, 0, 0));
			AddHorScale(scale);

			//one of two vertical scales
			CheckVerScaleSide(ref sideVsc, out basis);
			// The same rule for vertical scales: 0.0 is the left border and 1.0 is the right
			// border.
			dist=(sideVsc==Side.W) ? 0.0 : 1.0;
			scale=new Scale(form, fT, fB, originHorGrid, paramHorGrid, false, false, m_underlayer.Area, LineDir.Ver, dist, Auxi_Common.OppositeSide(sideVsc),
				new Lining(basis, 0, 0, 0));
			AddVerScale(scale);

			//new parameters to be set by user in run-time
			NewGeneralParams();

			//rectangles for visual resizing
			m_rectcorners=new RectCorners(m_underlayer.Area, new Delegate_Rect(CornersRelocated));
			// Corner handles carry the plot ID so that mover clicks on them can be traced back to
			// this plot.
			m_rectcorners.ParentID=ID;
		}
		/// <summary>
		/// Constructor, graphic object; changes default values automatically
		/// </summary>
		/// <param name="form">Form-parent, provides access to graphic context</param>
		/// <param name="rc">Initial setting of rectangle</param>
		public Plot(Form form, Rectangle rc)
			: this(form, rc, Side.S, 0.0, 100.0, GridOrigin.ByMinLines, 6.0, Side.W, 10.0, -10.0, GridOrigin.ByMinLines, 4.0)
		{}
		/// <summary>
		/// Constructor, object for tuning; changes default values automatically
		/// </summary>
		/// <param name="form">Form-parent, provides access to graphic context</param>
		/// <param name="horScale">Horizontal axis</param>
		/// <param name="verScale">Vertical axis</param>
		public Plot(Form form, Scale horScale, Scale verScale)
		{
			// If the scales do not match in direction and rectangle, nothing is initialised. The
			// underlayer, scale lists and corners stay at their defaults, and later calls that
			// read m_underlayer or the controllers will fail.
			if (horScale.LineDirection==LineDir.Hor && verScale.LineDirection==LineDir.Ver &&
				horScale.RelatedRect==verScale.RelatedRect)
			{
				formParent=form;

				//underlayer
				m_underlayer=new Underlayer(horScale.RelatedRect);

				//mandatory members of plot
				AddHorScale(horScale);
				// Both scales share the rectangle that the underlayer was just built from, so both
				// Add calls succeed and index 0 of each list is filled.
				AddVerScale(verScale);

				//new parameters to be set by user in run-time
				NewGeneralParams();

				//rectangles for visual resizing
				m_rectcorners=new RectCorners(m_underlayer.Area, new Delegate_Rect(CornersRelocated));
				m_rectcorners.ParentID=ID;
			}
		}
		/// <summary>
		/// New plot's parameters
		/// </summary>
		private void NewGeneralParams()
		{
			//serial number of scale
			iSelHorScale=0;
			// Index 0 always exists here, because each constructor adds one scale per direction
			// before it calls this method.
			iSelVerScale=0;

			//comments
			m_comments=new List<CommentToRect>();

			//color map
			Color[] colors={ Color.Blue, Color.Red, Color.DarkGreen, Color.BlueViolet,
				Color.Lime, Color.Firebrick, Color.DarkOrange, Color.Black };

			//curves
			m_lines=new List<MarkedLine>();
			for (int i=0; i < m_minLines; i++)
			{
                // The modulo lets the palette be shorter than m_minLines. With 8 colours and 8
                // lines each line gets its own colour.
                Color clr = colors[i % colors.Length];
				m_lines.Add(new MarkedLine(MarkedLineType.PureLine, new Pen(clr), new Marker(MarkerType.Circle, clr, 2 * Marker.MinHalfSize)));
			}
			// Only lines 6 and 7 are changed to line plus markers. They get marker types 0 and 1
			// by casting k, so this depends on the order of the MarkerType enum.
			int j=6;
			int k=0;
			while (j < m_minLines)
			{
				m_lines[j].Type=MarkedLineType.LinePlusMarkers;
				m_lines[j].MarkerType=(MarkerType)k;
				j++;
				k++;
			}

			//minimal and maximal values for color maps
			fMin_ColorMap=0.0;
			// The default colour map covers 0..1 and runs from blue to red. CopyView, FromRegistry
			// and FromFile overwrite these values.
			fMax_ColorMap=1.0;
			clrmin_ColorMap=Color.Blue;
			clrmax_ColorMap=Color.Red;
		}
		/// <summary>
		/// Prevents horizontal scale to escape outside rectange
		/// </summary>
		/// <param name="sideHor">Scale side</param>
		/// <param name="basis">Basis for text drawing</param>
		private void CheckHorScaleSide(ref Side sideHor, out TextBasis basis)
		{
			// Any side other than S is forced to N, so a horizontal scale never ends up on the W
			// or E side.
			if (sideHor==Side.S)
			{
				basis=TextBasis.N;
			}
			else
			{
				sideHor=Side.N;
				basis=TextBasis.S;
			}
		}
		/// <summary>
		/// Prevents vertical scale to escape outside rectange
		/// </summary>
		/// <param name="sideVer">Scale side</param>
		/// <param name="basis">Basis for text drawing</param>
		private void CheckVerScaleSide(ref Side sideVer, out TextBasis basis)
		{
			// Any side other than E is forced to W.
			if (sideVer==Side.E)
			{
				basis=TextBasis.W;
			}
			else
			{
				sideVer=Side.W;
				basis=TextBasis.E;
			}
		}
		/// <summary>
		/// Never shown here
		/// </summary>
		public sealed override bool ShowCover
		{
			// This always returns false. Visibility of the plot is controlled only through Visible
			// and VisibleAsMember.
			get
			{
				// The plot's cover can't be displayed here for visual demonstration of visibility or activity
				// though customer can define it via direct changing of fields 'Visible' or 'VisibleAsMember'
				return false;
			}
		}
		/// <summary>
		/// Minimum of lines
		/// </summary>
		public static int MinLines
		{
			get
			{
				return m_minLines;
			}
		}
		/// <summary>
		/// Underlayer
		/// </summary>
		public Underlayer Underlayer
		{
			get
			{
				return m_underlayer;
			}
		}
		/// <summary>
		/// Repositioning rects that surround underlayer, visible part of plot
		/// </summary>
		public RectCorners RectCorners
		{
            get
            {
                return m_rectcorners;
            }
        }
		/// <summary>
		/// Window that keeps the plot
		/// </summary>
		public Form ParentForm
		{
			get
			{
				return formParent;
			}
            set
            {
                formParent = value;
            }
        }
		/// <summary>
		/// Set means hidden state; get means value of outer condition, true plus true for visibility
		/// </summary>
		public bool Visible
		{
			get
			{
				return base.Visible;
			}
			set
			{
				// The base flag is stored first, so CloseTuningForms and the members see the new
				// state.
				base.Visible=value;
				if (!value)
				{
					CloseTuningForms();
				}

				//switch for members
				foreach (Scale scale in scalesHor)
				{
					// Members receive only this value, not value combined with VisibleAsMember as
					// that setter uses. Showing the plot therefore makes the members visible even
					// if the plot is hidden as a member.
					scale.VisibleAsMember=value;
				}
				foreach (Scale scale in scalesVer)
				{
					scale.VisibleAsMember=value;
				}
				foreach (CommentToRect comment in m_comments)
				{
					comment.VisibleAsMember=value;
				}
			}
		}
		/// <summary>
		/// Membership control, plot visibility determines scale's accesibility
		/// </summary>
		public bool VisibleAsMember
		{
			get
			{
				return base.VisibleAsMember;
			}
			set
			{
				base.VisibleAsMember=value;
				// Members are visible only when the plot is visible both on its own and as a
				// member.
				bool vis=Visible && VisibleAsMember;

				//switch for members
				foreach (Scale scale in scalesHor)
				{
					scale.VisibleAsMember=vis;
				}
				foreach (Scale scale in scalesVer)
				{
					scale.VisibleAsMember=vis;
				}
				foreach (CommentToRect comment in m_comments)
				{
					comment.VisibleAsMember=vis;
				}
				if (!value)
				{
					CloseTuningForms();
				}
			}
		}
		/// <summary>
		/// All scales for horizontal direction
		/// </summary>
		public List<Scale> HorScales
		{
			get
			{
				return scalesHor;
			}
		}
		/// <summary>
		/// All scales for vertical direction
		/// </summary>
		public List<Scale> VerScales
		{
			get
			{
				return scalesVer;
			}
		}
		/// <summary>
		/// Scales for defined line direction
		/// </summary>
		/// <param name="dir">Line direction</param>
		public List<Scale> ScalesByDirection(LineDir dir)
		{
			// Any direction other than Hor returns the vertical list.
			return (dir==LineDir.Hor) ? scalesHor : scalesVer;
		}
		/// <summary>
		/// Number of horizontal scales
		/// </summary>
		public int HorScalesCount
		{
			get
			{
				return scalesHor.Count;
			}
		}
		/// <summary>
		/// Number of vertical scales
		/// </summary>
		public int VerScalesCount
		{
			get
			{
				return scalesVer.Count;
			}
		}
		/// <summary>
		/// Number of visible horizontal scales
		/// </summary>
		public int HorScalesVisible
		{
			get
			{
				int count=0;
				foreach (Scale scale in scalesHor)
				{
					// A scale is counted only when its own flag and its membership flag are both
					// true.
					if (scale.Visible && scale.VisibleAsMember)
					{
						count++;
					}
				}
				return count;
			}
		}
		/// <summary>
		/// Number of visible vertical scales
		/// </summary>
		public int VerScalesVisible
		{
			get
			{
				int count=0;
				foreach (Scale scale in scalesVer)
				{
					if (scale.Visible && scale.VisibleAsMember)
					{
						count++;
					}
				}
				return count;
			}
		}
		/// <summary>
		/// Serial number of horizontal axes selected for drawing of vertical grid
		/// </summary>
		public int HorScaleSelected
		{
			get
			{
				return iSelHorScale;
			}
			set
			{
				// Out-of-range values are ignored silently and the previous selection is kept.
				// This keeps VerGridController indexable.
				if (0<=value && value<scalesHor.Count)
				{
					iSelHorScale=value;
				}
			}
		}
		/// <summary>
		/// Serial number of vertical axes selected for drawing of horizontal grid
		/// </summary>
		public int VerScaleSelected
		{
			get
			{
				return iSelVerScale;
			}
			set
			{
				// Out-of-range values are ignored, which keeps HorGridController indexable.
				if (0<=value && value<scalesVer.Count)
				{
					iSelVerScale=value;
				}
			}
		}
		/// <summary>
		/// Selected horizontal scale
		/// </summary>
		public Scale VerGridController
		{
			get
			{
				// A horizontal scale controls the vertical grid lines, because its ticks give x
				// positions.
				return scalesHor[iSelHorScale];
			}
		}
		/// <summary>
		/// Selected vertical scale
		/// </summary>
		public Scale HorGridController
		{
			get
			{
				// A vertical scale controls the horizontal grid lines, because its ticks give y
				// positions.
				return scalesVer[iSelVerScale];
			}
		}
		/// <summary>
		/// Order number of a horizontal scale for selection
		/// </summary>
		/// <param name="iHorSel">Expecting order number</param>
		/// <returns>Order after setting - normal finish in case equality, error otherwise. Expected to be out of bounds is error.</returns>
		public int SetVerGridController(int iHorSel)
		{
			if (0<=iHorSel && iHorSel<scalesHor.Count)
			{
				iSelHorScale=iHorSel;
				// On success the method returns the new index, so callers can test for -1 or
				// compare the result with what they asked for.
				return iSelHorScale;
			}
			return -1;
		}
		/// <summary>
		/// Order number of a vertical scale for selection
		/// </summary>
		/// <param name="iVerSel">Expecting order number</param>
		/// <returns>Order after setting - normal finish in case equality, error otherwise. Expected to be out of bounds is error.</returns>
		public int SetHorGridController(int iVerSel)
		{
			if (0<=iVerSel && iVerSel<scalesVer.Count)
			{
				iSelVerScale=iVerSel;
				return iSelVerScale;
			}
			return -1;
		}
		/// <summary>
		/// Values for all borders bound to controllers
		/// </summary>
		public ValuesOnBorders ControllersValuesOnBorders
		{
			get
			{
				// The horizontal controller gives the first pair (left and right), and the
				// vertical controller gives the second pair (top and bottom).
				return new ValuesOnBorders(VerGridController.ValueLT, VerGridController.ValueRB,
					HorGridController.ValueLT, HorGridController.ValueRB);
			}
		}
		/// <summary>
		/// Horizontal scale by order number
		/// </summary>
		/// <param name="i">Serial number</param>
		/// <param name="bFound">Observing floating control for success or failure</param>
		/// <returns>Horizontal scale</returns>
		/// Returns VerGridController in error case
		public Scale HorScale(int i, out bool bFound)
		{
			if (0<=i && i<scalesHor.Count)
			{
				bFound=true;
				return scalesHor[i];
			}
			bFound=false;
			// An out-of-range index still returns a usable scale, the current controller. Callers
			// must check bFound.
			return VerGridController;
		}
		/// <summary>
		/// Vertical scale by order number
		/// </summary>
		/// <param name="i">Serial number</param>
		/// <param name="bFound">Observing floating control for success or failure</param>
		/// <returns>Vertical scale</returns>
		/// Returns HorGridController in error case
		public Scale VerScale(int i, out bool bFound)
		{
			if (0<=i && i<scalesVer.Count)
			{
				bFound=true;
				return scalesVer[i];
			}
			bFound=false;
			// An out-of-range index returns the current vertical controller, with bFound set to
			// false.
			return HorGridController;
		}
		/// <summary>
		/// Order number of horizontal scale in range 0..HorScalesCount-1 by ID
		/// </summary>
		/// <param name="id">ID of scale</param>
		/// <returns>Negative value in case of error, order number otherwise</returns>
		public int HorScaleOrder(long id)
		{
			// The search runs backwards from the end. If no ID matches, the loop ends at -1, which
			// is the error value.
			int order=scalesHor.Count-1;
			for (; order>=0; order--)
			{
				if (id==scalesHor[order].ID)
				{
					break;
				}
			}
			return order;
		}
		/// <summary>
		/// Order number of vertical scale in range 0..VerScalesCount-1 by ID
		/// </summary>
		/// <param name="id">ID of scale</param>
		/// <returns>Negative value in case of error, order number otherwise</returns>
		public int VerScaleOrder(long id)
		{
			// If no ID matches, the loop ends at -1.
			int order=scalesVer.Count-1;
			for (; order>=0; order--)
			{
				if (id==scalesVer[order].ID)
				{
					break;
				}
			}
			return order;
		}
		/// <summary>
		/// Adds new scale to the plot
		/// </summary>
		/// <param name="formSrc">Form - parent for scale</param>
		/// <param name="sideOfRect">Side of the plot</param>
		/// <param name="nDist">Distance from side into the scale frame</param>
		/// <param name="fLT">Value at left or top side of scale frame</param>
		/// <param name="fRB">Value at right or bottom side of scale frame</param>
		/// <param name="originGrid">Grid method on this scale</param>
		/// <param name="paramGrid">Grid parameter on this scale</param>
		public void AddScale(Form formSrc, Side sideOfRect, int nDist, double fLT, double fRB,
			GridOrigin originGrid, double paramGrid)
		{
			// Calculation for tickmark side and position into (0, 1)
			double coefDist=CoefPosBySideAndDistance(sideOfRect, nDist);
			Side sideh=Auxi_Common.OppositeSide(sideOfRect);

			//direction and lining placement
			LineDir dir;
			TextBasis basis;
			// The direction is taken from the side: N and S give horizontal scales, W and E give
			// vertical ones. The text basis points away from the underlayer.
			switch (sideOfRect)
			{
			case(Side.N):
				dir=LineDir.Hor;
				basis=TextBasis.S;
				break;
			case(Side.S):
				dir=LineDir.Hor;
				basis=TextBasis.N;
				break;
			case(Side.W):
				dir=LineDir.Ver;
				basis=TextBasis.E;
				break;
			default:
				dir=LineDir.Ver;
				basis=TextBasis.W;
				break;
			}

			// Defining scale
			Scale scale=new Scale(formSrc, fLT, fRB, originGrid, paramGrid, false, false, m_underlayer.Area,
				dir, coefDist, sideh, new Lining(basis, 0, 0, 0));
			// The parent ID is set by hand here because this path adds to the list directly and
			// does not go through AddHorScale or AddVerScale.
			scale.ParentID=ID;

			// Defining scale to collect
			switch (sideOfRect)
			{
			// The list is chosen by side, so it always agrees with the direction picked above.
			case(Side.N):
			case(Side.S):
				scalesHor.Add(scale);
				break;
			default:
				scalesVer.Add(scale);
				break;
			}
			// Adding a scale changes the plot frame, so the cover is rebuilt.
			DefineCover();
		}
		/// <summary>
		/// Adds horizontal scale
		/// </summary>
		/// <param name="scale">Added scale, it have to fit rectangle of plot</param>
		/// <returns>Addition result, true or false</returns>
		public bool AddHorScale(Scale scale)
		{
			// The scale is accepted only if it sits on exactly the current underlayer rectangle
			// and is horizontal. Otherwise the list is unchanged and the method returns false.
			if ((scale.RelatedRect)==m_underlayer.Area && scale.LineDirection==LineDir.Hor)
			{
				scale.ParentID=ID;
				scalesHor.Add(scale);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Adds vertical scale
		/// </summary>
		/// <param name="scale">Added scale, it have to fit rectangle of plot</param>
		/// <returns>Addition result, true or false</returns>
		public bool AddVerScale(Scale scale)
		{
			// The scale is accepted only if it sits on exactly the current underlayer rectangle
			// and is vertical.
			if (scale.RelatedRect==m_underlayer.Area && scale.LineDirection==LineDir.Ver)
			{
				scale.ParentID=ID;
				scalesVer.Add(scale);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Determination of coefficient by scale side and distance to it
		/// </summary>
		/// <param name="side">Scale side</param>
		/// <param name="step">Distance into the scale spreading from the side to inside of the scale</param>
		/// <returns>0 in bad case, value of coefficient otherwise </returns>
		double CoefPosBySideAndDistance(Side side, int step)
		{
			// A side outside the four cases leaves the result at 0.0, the top or left edge.
			double coefpos=0.0;
			Rectangle rcMain=m_underlayer.Area;

			switch (side)
			{
			case Side.W:
				// A step at or before the W border is returned as the raw pixel offset (0 or
				// negative), not as a fraction.
				if (step <= 0)
				{
					coefpos=step;
				}
				else if (step > rcMain.Width)
				{
					// A step beyond the opposite border returns the overshoot in pixels. Example:
					// Width 200, step 230 gives 30.
					coefpos=step - rcMain.Width;
				}
				else
				{
					// A step inside the rectangle gives a fraction of the width. Example: 50/200
					// gives 0.25.
					coefpos=(double)step / rcMain.Width;
				}
				break;
			case Side.E:
				// For side E, positive steps lie outside the border and are returned raw. Only
				// steps from -Width to 0 become fractions.
				if (step > 0)
				{
					coefpos=step;
				}
				else if (step < -rcMain.Width)
				{
					coefpos=step + rcMain.Width;
				}
				else
				{
					// Counted from the right border. Example: Width 200, step -40 gives 160/200 =
					// 0.8.
					coefpos=(double)(rcMain.Width + step) / rcMain.Width;
				}
				break;
			case Side.N:
				// For the N side the rule is the same as for W, measured against Height.
				if (step <= 0)
				{
					coefpos=step;
				}
				else if (step > rcMain.Height)
				{
					coefpos=step - rcMain.Height;
				}
				else
				{
					coefpos=(double)step / rcMain.Height;
				}
				break;
			case Side.S:
				// For the S side the rule is the same as for E, measured against Height.
				if (step > 0)
				{
					coefpos=step;
				}
				else if (step < -rcMain.Height)
				{
					coefpos=step + rcMain.Height;
				}
				else
				{
					coefpos=(double)(rcMain.Height + step) / rcMain.Height;
				}
				break;
			}
			return coefpos;
		}
		/// <summary>
		/// Removes horizontal scale on the order number
		/// </summary>
		/// <param name="iRemove">Order number</param>
		/// <returns>Removing result, true or false</returns>
		public bool RemoveHorScale(int iRemove)
		{
			// The last scale in a direction can never be removed, because the controller and the
			// copy and save code index element 0.
			if(1<scalesHor.Count && 0<=iRemove && iRemove<scalesHor.Count)
			{
				//remove order
				scalesHor.RemoveAt(iRemove);
				DefineCover();

				//controller's corrections. Grids are supposed defined for different sides,
				//otherwise right side can be changed in other dial.
				if (iRemove<iSelHorScale)
				{
					// Removing a scale before the selected one shifts the selection down, so the
					// same scale stays selected. Example: selection 2, remove 0, selection becomes
					// 1.
					iSelHorScale--;
				}
				else if (iRemove==iSelHorScale)
				{
					// If the selected scale itself is removed, the selection stays on the same
					// index unless that index is now past the end. In that case it moves to the
					// last scale.
					iSelHorScale=Math.Min(iSelHorScale, scalesHor.Count-1);
				}
				return true;
			}
			return false;
		}
		/// <summary>
		/// Removes vertical scale on the order number
		/// </summary>
		/// <param name="iRemove">Order number</param>
		/// <returns>Removing result, true or false</returns>
		public bool RemoveVerScale(int iRemove)
		{
			if(1<scalesVer.Count && 0<=iRemove && iRemove<scalesVer.Count)
			{
				//remove order
				scalesVer.RemoveAt(iRemove);
				DefineCover();

				//controller's corrections. Grids are supposed defined for different sides,
				//otherwise right side can be changed in other dial.
				if (iRemove<iSelVerScale)
				{
					// The same index correction as for horizontal scales.
					iSelVerScale--;
				}
				else if (iRemove==iSelVerScale)
				{
					// The selection is clamped to the new last index.
					iSelVerScale=Math.Min(iSelVerScale, scalesVer.Count-1);
				}
				return true;
			}
			return false;
		}
		/// <summary>
		/// Value on left border of changeable part
		/// </summary>
		public double ValueLeft
		{
			set
			{
				// The setter works only when there is exactly one horizontal scale. A value equal
				// to the opposite end is rejected, which avoids a zero-length range.
				if (HorScales.Count==1 && value!=HorScales[0].ValueRB)
				{
					HorScales[0].ValueLT=value;
				}
			}
			get
			{
				// The getter reads the selected scale, while the setter writes scale 0. They refer
				// to the same scale only when there is one scale.
				return HorScales[HorScaleSelected].ValueLT;
			}
		}
		/// <summary>
		/// Value on right border of changeable part
		/// </summary>
		public double ValueRight
		{
			set
			{
				// This setter is ignored when there is more than one scale or when the value
				// equals the left end.
				if (HorScales.Count==1 && value!=HorScales[0].ValueLT)
				{
					HorScales[0].ValueRB=value;
				}
			}
			get
			{
				return HorScales[HorScaleSelected].ValueRB;
			}
		}
		/// <summary>
		/// Value on top border of changeable part
		/// </summary>
		public double ValueTop
		{
			set
			{
				// The vertical top value is set only for a single vertical scale and only if it
				// differs from the bottom value.
				if (VerScales.Count==1 && value!=VerScales[0].ValueRB)
				{
					VerScales[0].ValueLT=value;
				}
			}
			get
			{
				return VerScales[VerScaleSelected].ValueLT;
			}
		}
		/// <summary>
		/// Value on bottom border of changeable part
		/// </summary>
		public double ValueBottom
		{
			set
			{
				// The bottom value is set only for a single vertical scale and only if it differs
				// from the top value.
				if (VerScales.Count==1 && value!=VerScales[0].ValueLT)
				{
					VerScales[0].ValueRB=value;
				}
			}
			get
			{
				return VerScales[VerScaleSelected].ValueRB;
			}
		}
		/// <summary>
		/// Corrects grid parameters in case of single scale for line direction
		/// </summary>
		/// <param name="linedir">Line direction of grid to be corrected</param>
		/// <param name="fLT">Left value</param>
		/// <param name="fRB">Right value</param>
		/// <param name="grorigin">Grid origin</param>
		/// <param name="griddef">Grid control setting</param>
		public void SetGrid(LineDir linedir, double fLT, double fRB, GridOrigin grorigin, double griddef)
		{
			// Horizontal grid lines belong to a vertical scale. The call is ignored unless there
			// is exactly one scale in that direction.
			if (linedir==LineDir.Hor)
			{
				if (VerScales.Count==1)
				{
					VerScales[0].Grid(fLT, fRB, grorigin, griddef);
				}
			}
			else
			{
				if (HorScales.Count==1)
				{
					HorScales[0].Grid(fLT, fRB, grorigin, griddef);
				}
			}
		}
		/// <summary>
		/// Reports about point location inside main field
		/// </summary>
		/// <param name="pt">Point tested</param>
		/// <returns>true for inside, false otherwise</returns>
		public bool InsideMainArea(Point pt)
		{
			return (m_underlayer.Area.Contains(pt));
		}
		/// <summary>
		/// Reports about point location inside any of horizontal scales
		/// </summary>
		/// <param name="pt">Point tested</param>
		/// <returns>true for inside, false otherwise</returns>
		public bool InsideAnyHorScale(Point pt)
		{
			return InsideTypeOfScales(pt, scalesHor);
		}
		/// <summary>
		/// Reports about point location inside any of vertical scales
		/// </summary>
		/// <param name="pt">Point tested</param>
		/// <returns>true for inside, false otherwise</returns>
		public bool InsideAnyVerScale(Point pt)
		{
			return InsideTypeOfScales(pt, scalesVer);
		}
		/// <summary>
		/// Inside of any visible areas for click sensitivity
		/// </summary>
		/// <param name="pt">Point tested</param>
		/// <returns>true for inside, false otherwise</returns>
		public bool InsideSensitive(Point pt)
		{
			return InsideMainArea(pt) || InsideAnyHorScale(pt) || InsideAnyVerScale(pt);
		}
		/// <summary>
		/// Reports about point location inside of horizontal scale
		/// </summary>
		/// <param name="pt">Point tested</param>
		/// <param name="iInside">Order number of horizontal scale which keeps the point tested</param>
		/// <returns>true for inside, false otherwise</returns>
		public bool InsideAnyHorScale(Point pt, out int iInside)
		{
			return InsideTypeOfScales(pt, scalesHor, out iInside);
		}
		/// <summary>
		/// Reports about point location inside of vertical scale
		/// </summary>
		/// <param name="pt">Point tested</param>
		/// <param name="iInside">Order number of vertical scale which keeps the point tested</param>
		/// <returns>true for inside, false otherwise</returns>
		public bool InsideAnyVerScale(Point pt, out int iInside)
		{
			return InsideTypeOfScales(pt, scalesVer, out iInside);
		}
		/// <summary>
		/// Reports about point location inside any of scales
		/// </summary>
		/// <param name="pt">Point tested</param>
		/// <param name="scales">List of scales to be tested for containment of tested point</param>
		/// <returns>true for inside, false otherwise</returns>
		private bool InsideTypeOfScales(Point pt, List<Scale> scales)
		{
			foreach (Scale scale in scales)
			{
				// Hidden scales are not sensitive to clicks even when the point lies in their
				// frame.
				if (scale.Frame.Contains(pt) && scale.Visible)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Reports about point location inside any of scales
		/// </summary>
		/// <param name="pt">Point tested</param>
		/// <param name="scales">List of scales to be tested for containment of tested point</param>
		/// <param name="iInside">Order number of this scale which keeps the point tested</param>
		/// <returns>true for inside, false otherwise</returns>
		private bool InsideTypeOfScales(Point pt, List<Scale> scales, out int iInside)
		{
			for (int i=0; i<scales.Count; i++)
			{
				// When frames overlap, the first scale in list order wins. -1 means no scale was
				// hit.
				if (scales[i].Frame.Contains(pt) && scales[i].Visible)
				{
					iInside=i;
					return true;
				}
			}
			iInside=-1;
			return false;
		}
		/// <summary>
		/// Reports about point location inside the scale determined by the order number
		/// </summary>
		/// <param name="pt">Point tested</param>
		/// <param name="iHor">Scale order number</param>
		/// <returns>true/false for success/failure</returns>
		/// Failure may happen because of invalid site number or horizontal scale doesn't contain the point being tested 
		public bool InsideHorScale(Point pt, int iHor)
		{
			// The index is checked before the list is read, so an invalid iHor returns false
			// instead of throwing.
			return (0<=iHor && iHor<scalesHor.Count && scalesHor[iHor].Visible && scalesHor[iHor].Inside(pt));
		}
		/// <summary>
		/// Reports about point location inside the scale determined by the order number
		/// </summary>
		/// <param name="pt">Point tested</param>
		/// <param name="iVer">Scale order number</param>
		/// <returns>true/false for success/failure</returns>
		/// Failure may happen because of invalid site number or vertical scale doesn't contain the point being tested 
		public bool InsideVerScale(Point pt, int iVer)
		{
			return (0<=iVer && iVer<scalesVer.Count && scalesVer[iVer].Visible && scalesVer[iVer].Inside(pt));
		}
		/// <summary>
		/// Flips one scale by order number
		/// </summary>
		/// <param name="iHorScale">Serial number of scale</param>
		/// <returns>true/false for success/failure</returns>
		/// Failure may happen because of invalid serial number
		public bool FlipHorScale(int iHorScale)
		{
			if (0<=iHorScale && iHorScale<scalesHor.Count)
			{
				scalesHor[iHorScale].Flip();
				// Flipping moves the scale to the other side of its line, so the cover is rebuilt.
				DefineCover();

				//update tuning form in case of visibility
				if (scalesHor[iHorScale].HorParamsForm!=null)
				{
					scalesHor[iHorScale].HorParamsForm.RedrawSketch();
				}
				return true;
			}
			return false;
		}
		/// <summary>
		/// Flips one scale by order number
		/// </summary>
		/// <param name="iVerScale">Serial number of scale</param>
		/// <returns>true/false for success/failure</returns>
		public bool FlipVerScale(int iVerScale)
		{
			if (0<=iVerScale && iVerScale<scalesVer.Count)
			{
				scalesVer[iVerScale].Flip();
				DefineCover();

				//update tuning form in case of visibility
				if (scalesVer[iVerScale].VerParamsForm!=null)
				{
					scalesVer[iVerScale].VerParamsForm.RedrawSketch();
				}
				return true;
			}
			return false;
		}
		/// <summary>
		/// Underlayer rectangle
		/// </summary>
		public Rectangle PlottingArea
		{
			get
			{
				return m_underlayer.Area;
			}
		}
		/// <summary>
		/// A rectangle of the plot with scales in highest level
		/// </summary>
		public Rectangle Frame
		{
			get
			{
				Rectangle rc=m_underlayer.Area;
				// Only visible scales widen the frame. Example: an underlayer 100x100 at (50,50)
				// with a bottom scale 30 px tall gives height 130.
				foreach (Scale scale in scalesHor)
				{
					if (scale.Visible)
					{
						rc=Rectangle.Union(rc, scale.Frame);
					}
				}
				foreach (Scale scale in scalesVer)
				{
					if (scale.Visible)
					{
						rc=Rectangle.Union(rc, scale.Frame);
					}
				}
				return rc;
			}
		}
		/// <summary>
		/// Box around  visible elements of plot in highest level
		/// </summary>
		public Rectangle RectAround
		{
			get
			{
				// This starts from Frame, which already holds the visible scale frames. The union
				// below adds comments and the larger RectAround of each scale.
				Rectangle rcAround=Frame;

				//comments
				foreach (CommentToRect ctr in m_comments)
				{
					if (ctr.Visible)
					{
						rcAround=Rectangle.Union(rcAround, ctr.RectAround);
					}
				}

				//auxiliary objects - scales
				foreach (Scale scale in HorScales)
				{
					if (scale.Visible)
					{
						rcAround=Rectangle.Union(rcAround, scale.RectAround);
					}
				}
				foreach (Scale scale in VerScales)
				{
					if (scale.Visible)
					{
						rcAround=Rectangle.Union(rcAround, scale.RectAround);
					}
				}
				return rcAround;
			}
		}
		/// <summary>
		/// A plot's name that user sees in title of copybox class Form_Immutables
		/// </summary>
		public Immutable ImmutableParams
		{
			get
			{
				return m_immutableParams;
			}
			set
			{
				m_immutableParams=value;
			}
		}
		/// <summary>
		/// Copy of the plot
		/// </summary>
		/// <param name="form">Owner of new plot</param>
		/// <returns>New plot - new type constructors are applied for components with no parameters copy</returns>
		public Plot Copy(Form form)
		{
			// Scale 0 of each direction is passed to the constructor, so the remaining scales are
			// added from index 1.
			Scale scaleHor=HorScales[0].Copy(form);
			Scale scaleVer=VerScales[0].Copy(form);
			Plot plot=new Plot(form, scaleHor, scaleVer);

			// Elements of plot are created on the ground of existing scales, not copied
			for (int i=1; i<HorScales.Count; i++)
			{
				// AddHorScale may reject a copy whose rectangle no longer matches. Such scales are
				// dropped silently.
				plot.AddHorScale(HorScales[i].Copy(form));
			}
			for (int i=1; i<VerScales.Count; i++)
			{
				plot.AddVerScale(VerScales[i].Copy(form));
			}

			//comments
			plot.CopyComments(this);

			//view features
			plot.CopyView(this);

			//cover and visibility
			plot.DefineCover();
			// Visibility is set last, so the members added above get the same visibility flags.
			plot.Visible=Visible;

			return plot;
		}
		/// <summary>
		/// Copy of the plot, new rectangle is expected
		/// </summary>
		/// <param name="form">Owner of new plot</param>
		/// <param name="rc">New size - new parameters are established to place copy into this rectangle</param>
		/// <param name="src">Source plot</param>
		/// <returns>New plot</returns>
		public static Plot Copy(Form form, Rectangle rc, Plot src)
		{
			Scale scaleHor=Scale.Copy(form, rc, src.HorScales[0]);
			// The copied scale may adjust the rectangle. Every later scale is copied into the
			// adjusted rectangle so that AddHorScale and AddVerScale accept them.
			rc=scaleHor.RelatedRect;
			Scale scaleVer=Scale.Copy(form, rc, src.VerScales[0]);
			Plot plot=new Plot(form, scaleHor, scaleVer);

			// Elements of plot are created on the ground of existing scales, not copied
			for (int i=1; i<src.HorScales.Count; i++)
			{
				plot.AddHorScale(Scale.Copy(form, rc, src.HorScales[i]));
			}
			for (int i=1; i<src.VerScales.Count; i++)
			{
				plot.AddVerScale(Scale.Copy(form, rc, src.VerScales[i]));
			}

			//comments
			plot.CopyComments(src);

			//view features
			plot.CopyView(src);

			//cover and visibility
			plot.DefineCover();
			plot.Visible=src.Visible;

			return plot;
		}
		/// <summary>
		/// Copies features of something differed from physical and tuning items
		/// </summary>
		/// <param name="src">Source of view featurtes</param>
		/// Overall and individual visibility features of comments aren't changed
		public void CopyView(Plot src)
		{
			// Underlayer view copy
			m_underlayer.CopyView(src.Underlayer);

			// Underlayer size copy
			m_underlayer.CopySize(src.Underlayer);
			// The size copy has to be passed on to the scales, comments and corners before their
			// views are copied, or they would keep the old rectangle.
			InformRelatedElements();

			// Comments feature(!), order of creation (!)
			CopyCommentsView(src);

			// Copy of scale parameters like colors, scales, grids
			int iMin=Math.Min(scalesHor.Count, src.HorScales.Count);
			// Scales are paired by index, only as far as both plots have them. Extra scales in
			// either plot keep their own view.
			for (int i=0; i<iMin; i++)
			{
				scalesHor[i].CopyView(src.HorScales[i]);
			}
			iMin=Math.Min(scalesVer.Count, src.VerScales.Count);
			for (int i=0; i<iMin; i++)
			{
				scalesVer[i].CopyView(src.VerScales[i]);
			}

			//curves
			m_lines.Clear();
			// Every line is copied, so the two plots do not share MarkedLine objects.
			for (int i=0; i<src.Lines.Count; i++)
			{
				m_lines.Add(src.LineCopy(i));
			}

			//minimum and maximum for color map
			ColorMapMinValue=src.ColorMapMinValue;
			ColorMapMaxValue=src.ColorMapMaxValue;
			ColorMapMinColor=src.ColorMapMinColor;
			ColorMapMaxColor=src.ColorMapMaxColor;

			//cover
			DefineCover();
		}
		/// <summary>
		/// Copies features of comments.
		/// </summary>
		/// <param name="src">Source of comments</param>
		/// Overall and individual visibility features of are changed. Links to owner are directed to current rectangle,
		/// it should be changed separately ig plot should be removed
		public void CopyComments(Plot src)
		{
			// Existing comments are dropped. New ones are created on this plot's underlayer, using
			// the same relative coefficients and a copied string.
			m_comments.Clear();
			CommentToRect comment;
			foreach (CommentToRect ctr in src.Comments)
			{
				comment=new CommentToRect(formParent, Underlayer.Area,
					ctr.XCoefficient, ctr.YCoefficient, String.Copy(ctr.Text),
					ctr.Font, ctr.Angle_Degree, ctr.Color);
				this.AddComment(comment);
			}
			DefineCover();
		}
		/// <summary>
		/// Copies view features of comments, as many as both plots have.
		/// </summary>
		/// <param name="src">Source of comments</param>
		/// Overall and individual visibility features of comments aren't changed
		public void CopyCommentsView(Plot src)
		{
			// Comments are paired by index, only as far as both lists have them.
			int nmin=Math.Min(m_comments.Count, src.Comments.Count);
			for (int i=0; i<nmin; i++)
			{
				m_comments[i].CopyView(src.Comments[i]);
			}
			DefineCover();
		}
		/// <summary>
		/// Values on borders (top/bottom or left/right) determined by controllers
		/// </summary>
		public ValuesOnBorders ValuesOnBorders
		{
			get
			{
				// The horizontal controller's values are given first here, the same order as
				// ControllersValuesOnBorders.
				return new ValuesOnBorders(VerGridController.ValueLT, VerGridController.ValueRB,
					HorGridController.ValueLT, HorGridController.ValueRB);
			}
		}
		/// <summary>
		/// Coordinate by physical value using linear interpolation
		/// </summary>
		/// <param name="arg">Argument in horizontal direction</param>
		/// <returns>Coordinate of x</returns>
		/// It's supposed that value corresponds underlayer
		public int ArgToCoor(double arg)
		{
			// Horizontal pixels map linearly onto the selected horizontal scale. Example: Left 0,
			// Right 200, values 0..100, arg 25 gives x 50.
			return Auxi_Geometry.ValToCoor_Linear(Underlayer.Area.Left, Underlayer.Area.Right,
				VerGridController.ValueLT, VerGridController.ValueRB, arg);
		}
		/// <summary>
		/// Physical value by coordinate using linear interpolation
		/// </summary>
		/// <param name="cx">Coordinate in horizontal direction</param>
		/// <returns>Physical value</returns>
		/// It's supposed that value corresponds underlayer
		public double CoorToArg(int cx)
		{
			return Auxi_Geometry.CoorToVal_Linear(Underlayer.Area.Left, Underlayer.Area.Right,
				VerGridController.ValueLT, VerGridController.ValueRB, cx);
		}
		/// <summary>
		/// Coordinate by physical value using linear interpolation
		/// </summary>
		/// <param name="val">Argument in vertical direction</param>
		/// <returns>Coordinate of y</returns>
		/// It's supposed that value corresponds underlayer
		/// This function is derived from vertical direction
		public int ValToCoor(double val)
		{
			// The vertical mapping uses the selected vertical scale, with Top matching ValueLT.
			// With the default 10..-10 range, a value of 10 gives the top pixel.
			return Auxi_Geometry.ValToCoor_Linear(Underlayer.Area.Top, Underlayer.Area.Bottom,
				HorGridController.ValueLT, HorGridController.ValueRB, val);
		}
		/// <summary>
		/// Physical value by coordinate using linear interpolation
		/// </summary>
		/// <param name="cy">Coordinate in vertical direction</param>
		/// <returns>Physical value</returns>
		/// It's supposed that value corresponds underlayer
		/// This function is derived from vertical direction
		public double CoorToVal(int cy)
		{
			return Auxi_Geometry.CoorToVal_Linear(Underlayer.Area.Top, Underlayer.Area.Bottom,
				HorGridController.ValueLT, HorGridController.ValueRB, cy);
		}
		/// <summary>
		/// Screen coordinates under physical meaures using linear interpolation
		/// </summary>
		/// <param name="arg">Horizontal physical meaure</param>
		/// <param name="val">Vertical physical meaure</param>
		/// <returns>Screen point</returns>
		/// It's supposed that value corresponds underlayer
		public Point PhysToPoint(double arg, double val)
		{
			return new Point(ArgToCoor(arg), ValToCoor(val));
		}
		/// <summary>
		///  Physical values by coordinate using linear interpolation
		/// </summary>
		/// <param name="pt">Screen point</param>
		/// <param name="arg">Horizontal physical meaure</param>
		/// <param name="val">Vertical physical meaure</param>
		/// It's supposed that value corresponds underlayer
		public void PointToPhys(Point pt, out double arg, out double val)
		{
			arg=CoorToArg(pt.X);
			val=CoorToVal(pt.Y);
		}
		/// <summary>
		/// Lines settings, get/set meaning essentially differs: 'get' gives converse value, 'set' checks out lines
		/// </summary>
		public List<MarkedLine> Lines
		{
			get
			{
				return m_lines;
			}
			set
			{
				// null is ignored. A shorter list is padded in place up to m_minLines with plain
				// lines in predefined colours, so the caller's list object is changed.
				if (value!=null)
				{
					m_lines=value;
                    for (int i = m_lines.Count; i < m_minLines; i++)
					{
                        Color clr = Auxi_Colours.ColorPredefined(i);
						m_lines.Add(new MarkedLine(MarkedLineType.PureLine, new Pen(clr), new Marker(MarkerType.Circle, clr, 2 * Marker.MinHalfSize)));
					}
				}
			}
		}
		/// <summary>
		/// Erases all lines
		/// </summary>
		private void ClearLines()
		{
			m_lines.Clear();
		}
		/// <summary>
		/// Line number <paramref name="iLine"/> copy
		/// </summary>
		/// <param name="iLine">Line number within the list</param>
		/// <returns>Line copy, even in case of <paramref name="iLine"/> out of range</returns>
		public MarkedLine LineCopy(int iLine)
		{
			// The index wraps around the line count. Example: with 8 lines, index 10 gives line 2.
			iLine%=m_lines.Count;
			return MarkedLine.Copy(m_lines[iLine]);
		}
		/// <summary>
		/// Add line into end of list
		/// </summary>
		/// <param name="line">Line preset</param>
		public void AddLine(MarkedLine line)
		{
			m_lines.Add(line);
		}
		/// <summary>
		/// Removes line by index
		/// </summary>
		/// <param name="iLine">Index</param>
		/// <returns>true/false for success/failure</returns>
		/// Failure if index <paramref name="iLine"/> out of range
		public bool RemoveLine(int iLine)
		{
			if (0<=iLine && iLine<m_lines.Count)
			{
				m_lines.RemoveAt(iLine);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Inserts line
		/// </summary>
		/// <param name="iPos">Index of new line</param>
		/// <param name="line">Line preset</param>
		/// <returns>true/false for success/failure</returns>
		/// Line inserts at end in case <paramref name="iPos"/> equels <see cref="Lines"/>.Count
		/// Insert is failed in case <paramref name="iPos"/> out of range
		public bool InsertLine(int iPos, MarkedLine line)
		{
			// The condition uses <=, so inserting at Count appends the line.
			if (0<=iPos && iPos<=m_lines.Count)
			{
				m_lines.Insert(iPos, line);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Changes line by index
		/// </summary>
		/// <param name="iPos">Index</param>
		/// <param name="line">Line preset</param>
		/// <returns>true/false for success/failure</returns>
		/// Failure if index <paramref name="iPos"/> out of range
		public bool ChangeLine(int iPos, MarkedLine line)
		{
			if (0<=iPos && iPos<m_lines.Count)
			{
				m_lines[iPos]=line;
				return true;
			}
			return false;
		}
		/// <summary>
		/// Moves line
		/// </summary>
		/// <param name="iFrom">Initial index of line</param>
		/// <param name="iTo">Target index of line</param>
		/// <returns>true/false for success/failure</returns>
		/// Failure in case when one of index is out of range or both are equal
		public bool MoveLine(int iFrom, int iTo)
		{
			// The line is removed and then inserted at iTo, an index in the shortened list. So the
			// line ends up exactly at iTo.
			if (0<=iFrom && iFrom<m_lines.Count && 0<=iTo && iTo<m_lines.Count && iFrom!=iTo)
			{
				MarkedLine line=m_lines[iFrom];
				m_lines.RemoveAt(iFrom);
				m_lines.Insert(iTo, line);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Minimal value for color map
		/// </summary>
		public double ColorMapMinValue
		{
			get
			{
				return fMin_ColorMap;
			}
			set
			{
				fMin_ColorMap=value;
			}
		}
		/// <summary>
		/// Maximal value for color map
		/// </summary>
		public double ColorMapMaxValue
		{
			get
			{
				return fMax_ColorMap;
			}
			set
			{
				fMax_ColorMap=value;
			}
		}
		/// <summary>
		/// Color that corresponds to minimal value of color map
		/// </summary>
		public Color ColorMapMinColor
		{
			get
			{
				return clrmin_ColorMap;
			}
			set
			{
				clrmin_ColorMap=value;
			}
		}
		/// <summary>
		/// Color that corresponds to maximal value of color map
		/// </summary>
		public Color ColorMapMaxColor
		{
			get
			{
				return clrmax_ColorMap;
			}
			set
			{
				clrmax_ColorMap=value;
			}
		}
		/// <summary>
		/// Comments are permitted for all plots
		/// </summary>
		public List<CommentToRect> Comments
		{
			get
			{
				return m_comments;
			}
		}
		/// <summary>
		/// Permission for display of all comments
		/// </summary>
		public bool CommentsVisibility
		{
			set
			{
				foreach (CommentToRect ctr in m_comments)
				{
					ctr.Visible=value;
				}
				// The tuning form lists comment states, so it is refreshed after each change.
				RefreshParamsForm();
			}
		}
		/// <summary>
		/// Reports about visible comment existence
		/// </summary>
		public bool ExistVisibleComments
		{
			get
			{
				foreach (CommentToRect ctr in m_comments)
				{
					// A comment counts as visible only when both its own flag and its membership
					// flag are set.
					if (ctr.Visible && ctr.VisibleAsMember)
					{
						return true;
					}
				}
				return false;
			}
		}
		/// <summary>
		/// Reports about hidden comment existence
		/// </summary>
		public bool ExistHiddenComments
		{
			get
			{
				foreach (CommentToRect ctr in m_comments)
				{
					if (!ctr.Visible || !ctr.VisibleAsMember)
					{
						return true;
					}
				}
				return false;
			}
		}
		/// <summary>
		/// Remove comment
		/// </summary>
		/// <param name="iCmnt">Order number</param>
		/// <returns>Operation result, true upon successful deletion and false upon deletion error</returns>
		public bool RemoveComment(int iCmnt)
		{
			if (0<=iCmnt && iCmnt<m_comments.Count)
			{
				m_comments.RemoveAt(iCmnt);
				RefreshParamsForm();
				return true;
			}
			return false;
		}
		/// <summary>
		/// Deletes all comments
		/// </summary>
		public void RemoveAllComments()
		{
			// The loop runs backwards so that removing an item does not shift the indices still to
			// be visited.
			for (int i=m_comments.Count-1; i>=0; i--)
			{
				RemoveComment(i);
			}
		}
		/// <summary>
		/// Hide comment
		/// </summary>
		/// <param name="iCmnt">Order number</param>
		/// <returns>Operation result, true upon successful Hide and false upon hiding error</returns>
		public bool HideComment(int iCmnt)
		{
			if (0<=iCmnt && iCmnt<m_comments.Count)
			{
				m_comments[iCmnt].Visible=false;
				RefreshParamsForm();
				return true;
			}
			return false;
		}
		/// <summary>
		/// Hides all comments
		/// </summary>
		public void HideAllComments()
		{
			for (int i=m_comments.Count-1; i>=0; i--)
			{
				HideComment(i);
			}
		}
		/// <summary>
		/// Order number of comment by its ID
		/// </summary>
		/// <param name="idComment">Comment ID</param>
		/// <returns>Order number, negative in case of error</returns>
		public int CommentOrderByID(long idComment)
		{
			int order=m_comments.Count-1;
			for (; order>=0; order--)
			{
				if (m_comments[order].ID==idComment)
				{
					break;
				}
			}
			return order;
		}
		/// <summary>
		/// Adds existing comment
		/// </summary>
		/// <param name="comment">Comment added</param>
		public void AddComment(CommentToRect comment)
		{
			// Comment bound
			comment.ParentRect=Underlayer.Area;
			// The comment is attached to this plot's rectangle and ID. This replaces any previous
			// owner.
			comment.ParentID=ID;

			//adding
			m_comments.Add(comment);
			if (ParamsForm!=null)
			{
				ParamsForm.RefreshView();
			}
		}
		/// <summary>
		/// Adds comment
		/// </summary>
		/// <param name="xcoef">X-coefficient into rectangle for description</param>
		/// <param name="ycoef">Y-coefficient into rectangle for description</param>
		/// <param name="txt">Text intended to display</param>
		/// <param name="fnt">Text font</param>
		/// <param name="ang_Deg">Angle in degrees</param>
		/// <param name="clr">Text color</param>
		public void AddComment(double xcoef, double ycoef, string txt, Font fnt, double ang_Deg, Color clr)
		{
			//comment creation
			CommentToRect ctr=new CommentToRect(formParent, Underlayer.Area, xcoef, ycoef,
				txt, fnt, ang_Deg, clr);
			ctr.ParentID=ID;

			//adding
			m_comments.Add(ctr);
			if (ParamsForm!=null)
			{
				ParamsForm.RefreshView();
			}
		}
		/// <summary>
		/// Adds comment
		/// </summary>
		/// <param name="pt">Point in text to be aligned with visual placement determined by textbasis</param>
		/// <param name="textbasis">Placement of text relative to location</param>
		/// <param name="txt">Text intended to display</param>
		/// <param name="fnt">Text font</param>
		/// <param name="ang_Deg">Angle in degrees</param>
		/// <param name="clr">Text color</param>
		public void AddComment(Point pt, TextBasis textbasis, string txt, Font fnt, double ang_Deg, Color clr)
		{
			Point[] pts;
			// The text is drawn once on the form's graphics only to get its corner points. pts[4]
			// is the reference point that is converted into coefficients relative to the
			// underlayer.
			Graphics grfx=formParent.CreateGraphics();
			Auxi_Drawing.DrawText(grfx, txt, fnt, Auxi_Convert.DegreeToRadian(ang_Deg), clr, pt, textbasis, out pts);
			grfx.Dispose();
			double xcoef, ycoef;
			Auxi_Geometry.CoefficientsByLocation(Underlayer.Area, pts[4], out xcoef, out ycoef);

			//comment creation
			AddComment(xcoef, ycoef, txt, fnt, ang_Deg, clr);
		}
		/// <summary>
		/// Inserts comment into list
		/// </summary>
		/// <param name="iPos">Position</param>
		/// <param name="comment">Comment that is being inserted</param>
		/// Position is normalized within the list:
		/// negative values are changed to 0, any value more than <see cref="Comments"/>.Count is changed to <see cref="Comments"/>.Count
		public void InsertComment(int iPos, CommentToRect comment)
		{
			// The position is clamped to 0..Count, so any int is accepted.
			iPos=Math.Min(Math.Max(0, iPos), m_comments.Count);

			//comment bound
			comment.ParentRect=Underlayer.Area;
			comment.ParentID=ID;

			//adding
			m_comments.Insert(iPos, comment);
			if (ParamsForm!=null)
			{
				ParamsForm.RefreshView();
			}
		}
		/// <summary>
		/// Text of the first comment in one line, null if there are no comments
		/// </summary>
		public string Title
		{
			get
			{
				if (m_comments.Count>0)
				{
					// Line breaks become spaces and the ends are trimmed, so a multi-line first
					// comment becomes a one-line title.
					string txt=m_comments[0].Text.Replace("\r\n", " ");
					return txt.Trim();
				}
				return null;
			}
		}
		/// <summary>
		/// Updates information on comments
		/// </summary>
		private void RefreshParamsForm()
		{
			if (ParamsForm!=null)
			{
				ParamsForm.RefreshView();
			}
		}
		/// <summary>
		/// Events generating after changing rectangle for plottin area and inform elements, bound to it
		/// </summary>
		/// <param name="rc">New rectangle</param>
		private void CornersRelocated(Rectangle rc)
		{
			// The corners call this after the user resizes. The area is set first, because both
			// the cover and the members read it.
			m_underlayer.Area=rc;
			DefineCover();
			InformRelatedElements();
		}
		/// <summary>
		/// Freeses the object, opposite to Defreese()
		/// </summary>
		public void Freese()
		{
			for (int i=0; i<m_comments.Count; i++)
			{
				m_comments[i].Movable=false;
			}
			for (int i=0; i<scalesHor.Count; i++)
			{
				scalesHor[i].Freese();
			}
			for (int i=0; i<scalesVer.Count; i++)
			{
				scalesVer[i].Freese();
			}
			// The plot flag is set last, and DefineCover later reads it for the frozen cursor and
			// for the corners.
			Movable=false;
		}
		/// <summary>
		/// Defreeses the object, opposite to Freese()
		/// </summary>
		public void Defreese()
		{
			for (int i=0; i<m_comments.Count; i++)
			{
				m_comments[i].Movable=true;
			}
			for (int i=0; i<scalesHor.Count; i++)
			{
				scalesHor[i].Defreese();
			}
			for (int i=0; i<scalesVer.Count; i++)
			{
				scalesVer[i].Defreese();
			}
			Movable=true;
		}
		/// <summary>
		/// Covering of plot smooth part for definition of point on active part of surface
		/// </summary>
		public override void DefineCover()
		{
			int xl, xr, xt, xb, w, h;

			// Related rectangle
			Rectangle rc=Underlayer.Area;
			xl=rc.Left; xr=rc.Right; xt=rc.Top; xb=rc.Bottom;
			w=rc.Width;
			h=rc.Height;

			// Borders and the whole area
			// Each border node is a band 2*dh = 6 px wide centred on the edge. Node indices 0 to 3
			// must match the cases in MoveNode.
			int dh=3;
			cover=new Cover(new CoverNode[] {
					new CoverNode(0,
					new RectangleF(xl-dh, xt, 2*dh, h), Cursors.SizeWE),
					new CoverNode(1, new RectangleF(
					xr-dh, xt, 2*dh, h), Cursors.SizeWE),
					new CoverNode(2, new RectangleF(xl, xt-dh,
					w, 2*dh), Cursors.SizeNS),
					new CoverNode(3, new RectangleF(xl, xb-dh,
					w, 2*dh), Cursors.SizeNS),
					new CoverNode(4, (RectangleF)rc) });

			//frozen mode
			if (!Movable)
			{
				// A frozen plot shows a hand cursor in place of the resize cursors.
				cover.SetBehaviourCursor(Behaviour.Frozen, Cursors.Hand);
			}
			// The corner handles follow the plot's Movable state every time the cover is rebuilt.
			m_rectcorners.Movable=Movable;
		}
		/// <summary>
		/// Moves plot
		/// </summary>
		/// <param name="dx">dx</param>
		/// <param name="dy">dy</param>
		public override void Move(int dx, int dy)
		{
			m_underlayer.Move(dx, dy);
			// Moving only shifts the underlayer. Scales, comments and corners follow through
			// InformRelatedElements.
			InformRelatedElements();
		}
		/// <summary>
		/// Informs elements of plot about new parameters of underlayer
		/// </summary>
		private void InformRelatedElements()
		{
			Rectangle rcDraw=this.Underlayer.Area;
			foreach (CommentToRect ctr in m_comments)
			{
				ctr.ParentRect=rcDraw;
			}
			foreach (Scale scale in scalesHor)
			{
				scale.RelatedRect=rcDraw;
			}
			foreach (Scale scale in scalesVer)
			{
				scale.RelatedRect=rcDraw;
			}
			// The corner handles are updated last so they surround the final rectangle.
			m_rectcorners.Rectangle=rcDraw;
		}
		/// <summary>
		/// Moves one node - inherited from GraphicalObject
		/// </summary>
		/// <param name="i">Index</param>
		/// <param name="dx">dx</param>
		/// <param name="dy">dy</param>
		/// <param name="ptM">Mouse position</param>
		/// <param name="mb">Mouse button</param>
		/// <returns></returns>
		public override bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons mb)
		{
			bool result=false;
			if (mb==MouseButtons.Left)
			{
				// Local to keep valid parameters
				Rectangle rc=m_underlayer.Area;
				int min=Underlayer.MinSize;

				switch (i)
				{
				case 0:
					// A drag is refused if it would leave the width below Underlayer.MinSize.
					// Example: MinSize 20, Width 25, dx 10 would give 15, so the border does not
					// move.
					if (rc.Width-dx < min)
					{
						break;
					}
					MoveBorder_Left(dx);
					result=true;
					break;
				case 1:
					if (rc.Width+dx < min)
					{
						break;
					}
					MoveBorder_Right(dx);
					result=true;
					break;
				case 2:
					if (rc.Height-dy < min)
					{
						break;
					}
					MoveBorder_Top(dy);
					result=true;
					break;
				case 3:
					if (rc.Height+dy < min)
					{
						break;
					}
					MoveBorder_Bottom(dy);
					result=true;
					break;
				case 4:
					// Moving the whole body returns false, unlike a border resize. Callers may use
					// the result to tell a resize from a move.
					Move(dx, dy);
					break;
				}
			}
			return result;
		}
		/// <summary>
		/// Modify view rectangle - top
		/// </summary>
		/// <param name="cy"></param>
		private void MoveBorder_Top(int cy)
		{
			// Local to reject creation of invalid rectangle
			Rectangle rc=m_underlayer.Area;
			// Moving the top edge shifts Y and shrinks the height by the same amount, so the
			// bottom stays fixed. Example: Y 50, H 100, cy 10 gives Y 60, H 90.
			rc.Y+=cy;
			rc.Height-=cy;
			m_underlayer.Area=rc;
			InformRelatedElements();
		}
		/// <summary>
		/// Modify view rectangle - bottom
		/// </summary>
		/// <param name="cy"></param>
		private void MoveBorder_Bottom(int cy)
		{
			// Local to reject creation of invalid rectangle
			Rectangle rc=m_underlayer.Area;
			rc.Height+=cy;
			m_underlayer.Area=rc;
			InformRelatedElements();
		}
		/// <summary>
		/// Modify view rectangle - left
		/// </summary>
		/// <param name="cx"></param>
		private void MoveBorder_Left(int cx)
		{
			// Local to reject creation of invalid rectangle
			Rectangle rc=m_underlayer.Area;
			// The left edge moves while the right edge stays fixed.
			rc.X+=cx;
			rc.Width-=cx;
			m_underlayer.Area=rc;
			InformRelatedElements();
		}
		/// <summary>
		/// Modify view rectangle - right
		/// </summary>
		/// <param name="cx"></param>
		private void MoveBorder_Right(int cx)
		{
			// Local to reject creation of invalid rectangle
			Rectangle rc=m_underlayer.Area;
			rc.Width+=cx;
			m_underlayer.Area=rc;
			InformRelatedElements();
		}
		/// <summary>
		/// ID number
		/// </summary>
		public new long ID
		{
			get
			{
				return base.ID;
			}
			set
			{
				base.ID=value;
				// The new ID is passed on to the corners, scales and comments so that their
				// ParentID checks keep matching. FromRegistry and FromFile depend on this.
				m_rectcorners.ParentID=value;
				foreach (Scale scale in scalesHor)
				{
					scale.ParentID=value;
				}
				foreach (Scale scale in scalesVer)
				{
					scale.ParentID=value;
				}
				foreach (CommentToRect ctr in this.Comments)
				{
					ctr.ParentID=value;
				}
			}
		}
		/// <summary>
		/// Replacing new ID for target objects
		/// </summary>
		public void ChangeIDs(long idNew)
		{
			ID=idNew;

			foreach (Scale scale in scalesHor)
			{
				// Children receive fresh unique IDs, while their ParentID follows the plot through
				// the ID setter above.
				scale.ChangeIDs(Auxi_Common.UniqueID);
			}
			foreach (Scale scale in scalesVer)
			{
				scale.ChangeIDs(Auxi_Common.UniqueID);
			}
			foreach (CommentToRect ctr in Comments)
			{
				ctr.ID=Auxi_Common.UniqueID;
			}
		}
		/// <summary>
		/// Draws objects
		/// </summary>
		/// <param name="grfx">Graphics object</param>
		public void Draw(Graphics grfx)
		{
			if (Visible)
			{
				// Tick coordinates come from the selected controllers, so the grid follows
				// HorScaleSelected and VerScaleSelected.
				int[] cx=VerGridController.TickCoordinates;
				int[] cy=HorGridController.TickCoordinates;

				//underlayer
				m_underlayer.Draw(grfx, cx, cy);

				//comments
				DrawComments(grfx);
				// Scales are drawn after the underlayer and comments so they appear on top.
				foreach (Scale scale in scalesHor)
				{
					scale.Draw(grfx);
				}
				foreach (Scale scale in scalesVer)
				{
					scale.Draw(grfx);
				}
			}
		}
		/// <summary>
		/// Insert object into mover at defined position
		/// </summary>
		/// <param name="mover">Mover for insertion to be held</param>
		/// <param name="iPos">Insert position</param>
		public void IntoMover(Mover mover, int iPos)
		{
			//check position
			if (iPos<0 || mover.Count<iPos)
			{
				return;
			}
			mover.Insert(iPos, this);

			// Insert comments before drawing and controlling of underlayer
			foreach (CommentToRect ctr in this.Comments)
			{
				if (ctr.Visible)
				{
					// Every insert goes at the same iPos, so each later insert lands in front of
					// earlier ones. The corners, inserted last, end up first and the plot itself
					// last.
					mover.Insert(iPos, ctr);
				}
			}

			// Scales are placed before the underlayer
			foreach (Scale scale in this.HorScales)
			{
				if (scale.Visible)
				{
					scale.IntoMover(mover, iPos);
				}
			}
			foreach (Scale scale in this.VerScales)
			{
				if (scale.Visible)
				{
					scale.IntoMover(mover, iPos);
				}
			}
			// Corners are inserted at iPos last, so they take priority over the scales, comments
			// and plot body.
			mover.Insert(iPos, m_rectcorners);
		}
		/// <summary>
		/// Positions in mover for plot
		/// </summary>
		public int PositionsInMover
		{
			get
			{
				// Plot itself
				int into=1;

				// Comments
				foreach (CommentToRect ctr in this.Comments)
				{
					if (ctr.Visible)
					{
						into+=ctr.PositionsInMover;
					}
				}

				// Scales
				foreach (Scale scale in this.HorScales)
				{
					if (scale.Visible)
					{
						into+=scale.PositionsInMover;
					}
				}
				foreach (Scale scale in this.VerScales)
				{
					if (scale.Visible)
					{
						into+=scale.PositionsInMover;
					}
				}

				// Corners for resizing
				into++;

				return into;
			}
		}
		/// <summary>
		/// Draws horizontal grid for controller scale
		/// </summary>
		/// <param name="grfx">Graphics object</param>
		public void DrawHorGrid(Graphics grfx)
		{
			m_underlayer.DrawHorGrid(grfx, HorGridController.TickCoordinates);
		}
		/// <summary>
		/// Draws vertical grid for controller scale
		/// </summary>
		/// <param name="grfx">Graphics object</param>
		public void DrawVerGrid(Graphics grfx)
		{
			m_underlayer.DrawVerGrid(grfx, VerGridController.TickCoordinates);
		}
		/// <summary>
		/// Draws both grids for both controller scale
		/// </summary>
		/// <param name="grfx">Graphics object</param>
		public void DrawGrids(Graphics grfx)
		{
			m_underlayer.DrawGrids(grfx, VerGridController.TickCoordinates, HorGridController.TickCoordinates);
		}
		/// <summary>
		/// Draws comments
		/// </summary>
		/// <param name="grfx">Graphics object</param>
		public void DrawComments(Graphics grfx)
		{
			// Drawn from the last to the first
			for (int i=m_comments.Count-1; i>=0; i--)
			{
				m_comments[i].Draw(grfx);
			}
		}
		/// <summary>
		/// Dependent array
		/// </summary>
		/// <param name="grfx">Graphics object</param>
		/// <param name="auxi">Drawing features</param>
		/// <param name="fx">Argument</param>
		/// <param name="fy">Value</param>
		/// <param name="nDot">Count of drawing dots</param>
		public void DrawYofX(Graphics grfx, PlotAuxi auxi, double[] fx, double[] fy, int nDot)
		{
			// Auxis
			MarkedLine line=LineByAuxiDraw(auxi);
			Scale scaleHor=HorScaleByAuxiDraw(auxi);
			Scale scaleVer=VerScaleByAuxiDraw(auxi);

			// Drawing
			Auxi_Drawing.XYcurve(grfx, m_underlayer.Area, line, scaleHor.ValueLT,
				scaleHor.ValueRB, scaleVer.ValueLT, scaleVer.ValueRB,
				fx, fy, nDot, auxi.SegmentLocation);
		}
		/// <summary>
		/// Dependent List
		/// </summary>
		/// <param name="grfx">Graphics object</param>
		/// <param name="auxi">Drawing features</param>
		/// <param name="fx">Argument</param>
		/// <param name="fy">Value</param>
		/// <param name="nDot">Count of drawing dots</param>
		public void DrawYofX(Graphics grfx, PlotAuxi auxi, List<double> fx, List<double> fy, int nDot)
		{
			// Auxis
			MarkedLine line=LineByAuxiDraw(auxi);
			Scale scaleHor=HorScaleByAuxiDraw(auxi);
			Scale scaleVer=VerScaleByAuxiDraw(auxi);

			// Drawing
			Auxi_Drawing.XYcurve(grfx, m_underlayer.Area, line, scaleHor.ValueLT,
				scaleHor.ValueRB, scaleVer.ValueLT, scaleVer.ValueRB,
				fx, fy, nDot, auxi.SegmentLocation);
		}
		/// <summary>
		/// Dependence y(x)
		/// </summary>
		/// <param name="grfx">Graphics object</param>
		/// <param name="auxi">Drawing features</param>
		/// <param name="func">Function y(x)</param>
		public void DrawYofX(Graphics grfx, PlotAuxi auxi, Delegate_DblOfDbl func)
		{
			// Auxis
			MarkedLine line=LineByAuxiDraw(auxi);
			Scale scaleHor=HorScaleByAuxiDraw(auxi);
			Scale scaleVer=VerScaleByAuxiDraw(auxi);
			double fArgLeft=scaleHor.ValueLT;
			double fArgRight=scaleHor.ValueRB;
			Rectangle rc=m_underlayer.Area;

			// Plain columns
			int cx=rc.Width;
			int cxleft=rc.Left;
			// One sample per pixel column from Left to Right-1. Example: Width 200 gives 200 calls
			// of func.
			int[] cxs=new int[cx];
			double dx;
			double[] fy=new double[cx];
			for (int i=0; i<cx; i++)
			{
				cxs[i]=cxleft+i;
				// Each column's x is converted back to a value on the chosen horizontal scale
				// before the function is evaluated.
				dx=Auxi_Geometry.CoorToVal_Linear(rc.Left, rc.Right, fArgLeft,
					fArgRight, cxleft+i);
				fy[i]=func(dx);
			}

			// Drawing
			XYcurveOnCoordinates(grfx, rc, line, fArgLeft, fArgRight, scaleVer.ValueLT,
				scaleVer.ValueRB, cxs, fy, cx,  auxi.SegmentLocation);
		}
		/// <summary>
		/// Dependence y(x)
		/// </summary>
		/// <param name="grfx">Graphics object</param>
		/// <param name="auxi">Drawing features</param>
		/// <param name="func">Function y(x)</param>
		/// <param name="fParam">Parameters of function</param>
		public void DrawYofX(Graphics grfx, PlotAuxi auxi, Delegate_DblOfArray func, double[] fParam)
		{
			// Auxis
			MarkedLine line=LineByAuxiDraw(auxi);
			Scale scaleHor=HorScaleByAuxiDraw(auxi);
			Scale scaleVer=VerScaleByAuxiDraw(auxi);
			double fArgLeft=scaleHor.ValueLT;
			double fArgRight=scaleHor.ValueRB;
			Rectangle rc=m_underlayer.Area;

			// Plain columns
			int cx=rc.Width;
			int cxleft=rc.Left;
			int[] cxs=new int[cx];
			double dx;
			double[] fy=new double[cx];
			for (int i=0; i<cx; i++)
			{
				cxs[i]=cxleft+i;
				dx=Auxi_Geometry.CoorToVal_Linear(rc.Left, rc.Right, fArgLeft,
					fArgRight, cxleft+i);
				fy[i]=func(dx, fParam);
			}

			// Drawing
			XYcurveOnCoordinates(grfx, rc, line, fArgLeft, fArgRight, scaleVer.ValueLT,
				scaleVer.ValueRB, cxs, fy, cx,  auxi.SegmentLocation);
		}
		/// <summary>
		/// Dependence y(x)
		/// </summary>
		/// <param name="grfx">Graphics object</param>
		/// <param name="auxi">Drawing features</param>
		/// <param name="polishY">List with Polish notation for y(x)</param>
		public void DrawYofX(Graphics grfx, PlotAuxi auxi, List<Elem> polishY)
		{
			// Auxis
			MarkedLine line=LineByAuxiDraw(auxi);
			Scale scaleHor=HorScaleByAuxiDraw(auxi);
			Scale scaleVer=VerScaleByAuxiDraw(auxi);
			double fArgLeft=scaleHor.ValueLT;
			double fArgRight=scaleHor.ValueRB;
			Rectangle rc=m_underlayer.Area;

			// Plain columns
			int cx=rc.Width;
			int cxleft=rc.Left;
			int[] cxs=new int[cx];
			double dx;
			double[] fy=new double[cx];
			for (int i=0; i<cx; i++)
			{
				cxs[i]=cxleft+i;
				dx=Auxi_Geometry.CoorToVal_Linear(rc.Left, rc.Right, fArgLeft,
					fArgRight, cxleft+i);
				// The result goes into fy[i] through ref. If the interpreter does not assign it,
				// the entry keeps its initial 0.
				FunctionInterpreter.Calculate(polishY, dx, ref fy[i]);
			}

			// Drawing
			XYcurveOnCoordinates(grfx, rc, line, fArgLeft, fArgRight, scaleVer.ValueLT,
				scaleVer.ValueRB, cxs, fy, cx,  auxi.SegmentLocation);
		}
		/// <summary>
		/// MarkedLine selection accrding to drawing features
		/// </summary>
		/// <param name="auxi">Plotting features</param>
		/// <returns>Selected dot preset</returns>
		private MarkedLine LineByAuxiDraw(PlotAuxi auxi)
		{
			// PenOrder wraps around the line count, as in Line().
			return m_lines[auxi.PenOrder%m_lines.Count];
		}
		/// <summary>
		/// Line by index in range of lines count
		/// </summary>
		/// <param name="iLine">Line index</param>
		/// <returns>Line settings - <see cref="MarkedLine"/></returns>
		public MarkedLine Line(int iLine)
		{
			return m_lines[iLine%m_lines.Count];
		}
		/// <summary>
		/// Horizontal scale selection accrding to parameters settings
		/// </summary>
		/// <param name="auxi">Plotting features</param>
		/// <returns>Selected horizontal scale</returns>
		private Scale HorScaleByAuxiDraw(PlotAuxi auxi)
		{
			switch (auxi.HorScaleDeclaration)
			{
			default:
				// Any declaration other than Order uses the current controller of the vertical
				// grid.
				return VerGridController;
			case ScaleDeclaration.Order:
				// Order indices wrap around the number of scales.
				return scalesHor[auxi.HorScaleOrder % scalesHor.Count];
			}
		}
		/// <summary>
		/// Vertical scale selection accrding to parameters settings
		/// </summary>
		/// <param name="auxi">Plotting features</param>
		/// <returns>Selected vertical scale</returns>
		private Scale VerScaleByAuxiDraw(PlotAuxi auxi)
		{
			switch (auxi.VerScaleDeclaration)
			{
			default:
				return HorGridController;
			case ScaleDeclaration.Order:
				return scalesVer[auxi.VerScaleOrder % scalesVer.Count];
			}
		}
		/// <summary>
		/// Dependent pair of double arrays serves for declaration of y(x) function
		/// with Coordinates-to-value conversion made separately
		/// </summary>
		/// <param name="grfx">Graphics object</param>
		/// <param name="rc">Painting area</param>
		/// <param name="line">Line feature</param>
		/// <param name="argLeft">Argument on left border</param>
		/// <param name="argRight">Argument on right border</param>
		/// <param name="valTop">Value on top border</param>
		/// <param name="valBottom">Value on bottom border</param>
		/// <param name="cx">Argument</param>
		/// <param name="fy">Value</param>
		/// <param name="nDot">Count of drawing dots</param>
		/// <param name="segments">Behaviour for part of segment</param>
		private void XYcurveOnCoordinates(Graphics grfx, Rectangle rc, MarkedLine line,
			double argLeft, double argRight, double valTop, double valBottom, int[] cx,
			double[] fy, int nDot, SegmentLocation segments)
		{
			// Minimal count of values
			if (nDot<2)
			{
				// An nDot below 2 means "use all points". In every case the count is limited by
				// the shorter array.
				nDot=Math.Min(cx.Length, fy.Length);
			}
			else
			{
				nDot=Math.Min(Math.Min(nDot, cx.Length), fy.Length);
			}

			// At least two values are expected for drawing
			if (nDot < 2)
			{
				return;
			}

			//underlayer extremums
			int yTop=rc.Top, yBottom=rc.Bottom;

			// Loading of absolute value at graphic context
			Point[] pts=new Point[nDot];

			// Check out filter for NaN and infinite values
			bool[] bNaN=new bool[nDot];
			for (int i=0; i<nDot; i++)
			{
				// Despite its name, bNaN[i] is true for finite values. NaN and infinite points are
				// skipped and split the curve.
				if (Double.IsNaN(fy[i]) || Double.IsInfinity(fy[i]))
				{
					bNaN[i]=false;
				}
				else
				{
					bNaN[i]=true;

					// Transferring abstract values into GDI
					// CX in primitive form
					pts[i]=new Point(cx[i], Auxi_Geometry.ValToCoor_Linear(yTop,
						yBottom, valTop, valBottom, fy[i]));

					// Limiting point overhanging over visibility limits
					pts[i].Y=Math.Min(Math.Max(-9000, pts[i].Y), 10000);
				}
			}

			// Filter array - true values for segments to be drawn
			int cntSeg=nDot-1;
			bool[] bCurveByPts=new bool[cntSeg];

			// Pass-through filter modification for ease of drawing
			for (int i=0; i<cntSeg; i++)
			{
				// A segment is drawn only if both of its ends are finite.
				bCurveByPts[i]=bNaN[i] && bNaN[i+1];
				if (bCurveByPts[i])
				{
					switch (segments)
					{
					case(SegmentLocation.Anywhere):
						break;
					case(SegmentLocation.Fully_Inside):
						// Fully_Inside keeps a segment only if both ends lie in the rectangle.
						// Partly_Inside needs only one end inside.
						if (rc.Contains(pts[i]) && rc.Contains(pts[i+1]))
						{
							break;
						}
						bCurveByPts[i]=false;
						break;
					case(SegmentLocation.Partly_Inside):
						if (rc.Contains(pts[i]) || rc.Contains(pts[i+1]))
						{
							break;
						}
						bCurveByPts[i]=false;
						break;
					}
				}
			}

			// Clipping by underlayer
			GraphicsPath groundPath=new GraphicsPath();
			groundPath.AddRectangle(rc);
			// The clip keeps lines that run out of range from drawing over the scales.
			grfx.SetClip(groundPath);

			// Drawing cycle for line exclusively
			if (MarkedLineType.Markers != line.Type)
			{
				Pen myPen=line.Pen;
				for (int i=0; i<cntSeg; i++)
				{
					if (bCurveByPts[i])
					{
						grfx.DrawLine(myPen, pts[i], pts[i+1]);
					}
				}
			}

			// Drawing cycle for markers exclusively
			if (MarkedLineType.PureLine != line.Type)
			{
				for (int i=0; i<nDot; i++)
				{
					if (bNaN[i])
					{
						line.Marker.Draw(grfx, pts[i]);
					}
				}
			}

			// View clearing
			grfx.ResetClip();
		}
		/// <summary>
		/// Dependent pair function as x=Fx(t), y=Fy(t) with direct drawing, calculations depend on delegates
		/// </summary>
		/// <param name="grfx">Graphics object</param>
		/// <param name="auxi">Drawing features</param>
		/// <param name="funcX">Function for x(t)</param>
		/// <param name="fXParam">Parameter of function for x(t)</param>
		/// <param name="funcY">Function for y(t)</param>
		/// <param name="fYParam">Parameter of function for y(t)</param>
		public void DrawParamFunc(Graphics grfx, PlotAuxi auxi,
			Delegate_DblOfArray funcX, double[] fXParam,
			Delegate_DblOfArray funcY, double[] fYParam)
		{
			//Auxis
			MarkedLine line=LineByAuxiDraw(auxi);
			Scale scaleHor=HorScaleByAuxiDraw(auxi);
			Scale scaleVer=VerScaleByAuxiDraw(auxi);

			//dependence
			int count=(int)((auxi.To-auxi.From)/auxi.Step)+1;
			if (count<=0)
			{
				return;
			}

			//data
			double[] cxs=new double[count];
			double[] fy=new double[count];

			//half-prepared data
			{
				double t;
				for (int i=0; i<count; i++)
				{
					// t is computed from i each time rather than added up step by step, so
					// rounding errors do not accumulate.
					t=auxi.From+i*auxi.Step;
					cxs[i]=funcX(t, fXParam);
					fy[i]=funcY(t, fYParam);
				}
			}

			//drawing
			Auxi_Drawing.XYcurve(grfx, m_underlayer.Area, line, scaleHor.ValueLT,
				scaleHor.ValueRB, scaleVer.ValueLT, scaleVer.ValueRB, cxs, fy,
				count, auxi.SegmentLocation);
		}
		/// <summary>
		/// Dependent pair function as x=Fx(t), y=Fy(t) with direct drawing, calculations depend on delegates
		/// </summary>
		/// <param name="grfx">Graphics object</param>
		/// <param name="auxi">Drawing features</param>
		/// <param name="calcX">Function for x(t)</param>
		/// <param name="calcY">Function for y(t)</param>
		public void DrawParamFunc(Graphics grfx, PlotAuxi auxi,
			Delegate_DblOfDbl calcX, Delegate_DblOfDbl calcY)
		{
			//Auxis
			MarkedLine line=LineByAuxiDraw(auxi);
			Scale scaleHor=HorScaleByAuxiDraw(auxi);
			Scale scaleVer=VerScaleByAuxiDraw(auxi);

			//dependence
			int count=(int)((auxi.To-auxi.From)/auxi.Step)+1;
			if (count<=0)
			{
				return;
			}

			//data
			double[] cxs=new double[count];
			double[] fy=new double[count];

			//half-prepared data
			{
				double t;
				for (int i=0; i<count; i++)
				{
					t=auxi.From+i*auxi.Step;
					cxs[i]=calcX(t);
					fy[i]=calcY(t);
				}
			}

			//drawing
			Auxi_Drawing.XYcurve(grfx, m_underlayer.Area, line, scaleHor.ValueLT,
				scaleHor.ValueRB, scaleVer.ValueLT, scaleVer.ValueRB, cxs, fy,
				count, auxi.SegmentLocation);
		}
		/// <summary>
		/// Dependent pair function as x=Fx(t), y=Fy(t) with direct drawing, calculations depend on Polish lists
		/// </summary>
		/// <param name="grfx">Graphics object</param>
		/// <param name="auxi">Drawing features</param>
		/// <param name="PolishX">List with Polish notation for x(t)</param>
		/// <param name="PolishY">List with Polish notation for y(t)</param>
		public void DrawParamFunc(Graphics grfx, PlotAuxi auxi,
			List<Elem> PolishX, List<Elem> PolishY)
		{
			//Auxis
			MarkedLine line=LineByAuxiDraw(auxi);
			Scale scaleHor=HorScaleByAuxiDraw(auxi);
			Scale scaleVer=VerScaleByAuxiDraw(auxi);

			//dependence
			int count=(int)((auxi.To-auxi.From)/auxi.Step)+1;
			if (count<=0)
			{
				return;
			}

			//data
			double[] cxs=new double[count];
			double[] fy=new double[count];

			//half-prepared data
			{
				double t;
				for (int i=0; i<count; i++)
				{
					t=auxi.From+i*auxi.Step;
					FunctionInterpreter.Calculate(PolishX, t, ref cxs[i]);
					FunctionInterpreter.Calculate(PolishY, t, ref fy[i]);
				}
			}

			//drawing
			Auxi_Drawing.XYcurve(grfx, m_underlayer.Area, line, scaleHor.ValueLT,
				scaleHor.ValueRB, scaleVer.ValueLT, scaleVer.ValueRB, cxs, fy,
				count, auxi.SegmentLocation);
		}
		/// <summary>
		/// Draws color map by original brushset
		/// </summary>
		/// <param name="grfx">Graphics object</param>
		/// <param name="brushes">Rectangle colors</param>
		public void DrawColorMap(Graphics grfx, SolidBrush[,] brushes)
		{
			// Validity
			if (brushes==null ||  brushes.GetLength(0)<1 ||  brushes.GetLength(1)<1)
			{
				return;
			}

			//painting area
			Rectangle rc=m_underlayer.Area;

			//quantity of boxes
			int ncy=brushes.GetLength(0);
			int ncx=brushes.GetLength(1);

			//horisontal x-points
			int[] cx=new int[ncx+1];
			cx[0]=rc.Left;
			for (int j=1; j<ncx; j++)
			{
				// The edges are rounded proportions, so the cells fill the width exactly. Example:
				// Width 100, ncx 3 gives edges 0, 33, 67, 100.
				cx[j]=rc.Left+Convert.ToInt32((double)(rc.Width)*(double)j/(double)ncx);
			}
			cx[ncx]=rc.Right;

			//vertical y-points
			int[] cy=new int[ncy+1];
			cy[0]=rc.Top;
			for (int i=1; i<ncy; i++)
			{
				cy[i]=rc.Top+Convert.ToInt32((double)(rc.Height)*(double)i/(double)ncy);
			}
			cy[ncy]=rc.Bottom;

			//brush fill
			grfx.SetClip(rc);
			for (int y=0; y<ncy; y++)
			{
				int top=cy[y];
				int height=cy[y+1]-top;
				for (int x=0; x<ncx; x++)
				{
					grfx.FillRectangle(brushes[y, x], cx[x], top, cx[x+1]-cx[x], height);
				}
			}
			grfx.ResetClip();
		}
		/// <summary>
		/// Draws color map by size preset
		/// </summary>
		/// <param name="grfx">Graphics object</param>
		/// <param name="dw">Width</param>
		/// <param name="dh">Height</param>
		/// <param name="brushes">Rectangle colors</param>
		/// Part of map at bottom and right maybe invisible if size preset out of divisible conditions
		public void DrawColorMap(Graphics grfx, int dw, int dh, SolidBrush[,] brushes)
		{
			// Validity
			if (brushes==null ||  brushes.GetLength(0)<1 ||  brushes.GetLength(1)<1)
			{
				return;
			}

			// Painting area
			Rectangle rc=m_underlayer.Area;

			// Valid data for width and height
			dw=Math.Max(1, Math.Abs(dw));
			dh=Math.Max(1, Math.Abs(dh));

			// Boxes to be shown
			int ncx=Math.Min(brushes.GetLength(1), rc.Width/dw+1);
			int ncy=Math.Min(brushes.GetLength(0), rc.Height/dh+1);

			//brush fill
			grfx.SetClip(rc);
			for (int y=0; y<ncy; y++)
			{
				int top=rc.Top+y*dh;
				for (int x=0; x<ncx; x++)
				{
					grfx.FillRectangle(brushes[y, x], rc.Left+x*dw, top, dw, dh);
				}
			}
			grfx.ResetClip();
		}
		/// <summary>
		/// Draws color map by size preset plus visibility information
		/// </summary>
		/// <param name="grfx">Graphics object</param>
		/// <param name="dw">Width</param>
		/// <param name="dh">Height</param>
		/// <param name="brushes">Rectangle colors</param>
		/// <param name="show">Visibility information</param>
		/// Part of map at bottom and right maybe invisible if size preset out of divisible conditions
		public void DrawColorMap(Graphics grfx, int dw, int dh, SolidBrush[,] brushes,
			bool[,] show)
		{
			// Validity
			if (brushes==null ||  brushes.GetLength(0)<1 ||  brushes.GetLength(1)<1
				||  show.GetLength(0)<1 || show.GetLength(1)<1)
			{
				return;
			}

			// Painting area
			Rectangle rc=m_underlayer.Area;

			// Valid data for width and height
			dw=Math.Max(1, Math.Abs(dw));
			dh=Math.Max(1, Math.Abs(dh));

			// Boxes to be shown
			int ncx=Math.Min(show.GetLength(1),
				Math.Min(brushes.GetLength(1), rc.Width/dw+1));
			int ncy=Math.Min(show.GetLength(0),
				Math.Min(brushes.GetLength(0), rc.Height/dh+1));

			//brush fill
			if (ncx<=show.GetLength(1) && ncy<=show.GetLength(0))
			{
				grfx.SetClip(rc);
				for (int y=0; y<ncy; y++)
				{
					int top=rc.Top+y*dh;
					for (int x=0; x<ncx; x++)
					{
						if (show[y, x])
						{
							grfx.FillRectangle(brushes[y, x], rc.Left+x*dw, top, dw, dh);
						}
					}
				}
				grfx.ResetClip();
			}
		}
		/// <summary>
		/// Draws color map regarding data brushes arrangement
		/// </summary>
		/// <param name="grfx">Graphics object</param>
		/// <param name="fX">Arguments on x for proper sorting data brushes in picture</param>
		/// <param name="fY">Arguments on y for proper sorting data brushes in picture</param>
		/// <param name="brushes">Image brushes array</param>
		/// <param name="valueplace">Allocation of data as brushes in picture</param>
		public void DrawColorMap(Graphics grfx, double[] fX, double[] fY,
			SolidBrush[,] brushes, RectValuePlace valueplace)
		{
			// Validity
			if (fX==null || fY==null || fX.Length < 2 || fY.Length < 2
				|| brushes==null || brushes.GetLength(0) < 1
				|| brushes.GetLength(1) < 1)
			{
				return;
			}

			// Drawing area
			Rectangle rcDraw=m_underlayer.Area;

			// Brush spreading
			int[] cx, cy;
			CoordinateNet(fX, fY, valueplace, out cx, out cy);

			// Validity, more than empty (!)
			if (cx==null || cy==null || cx.Length<2 || cy.Length<2)
			{
				return;
			}

			// Related sizes
			int cntX=Math.Min(brushes.GetLength(0), cy.Length-1);
			int cntY=Math.Min(brushes.GetLength(1), cx.Length-1);

			// Starting at x edges
			int[] y0s=new int[cntY];
			int[] dys=new int[cntY];
			int i;
			for (i=0; i<cntY; i++)
			{
				// Min and Abs allow for edges that run in either direction, for example a scale
				// that decreases to the right.
				y0s[i]=Math.Min(cx[i], cx[i+1]);
				dys[i]=Math.Abs(cx[i+1]-cx[i]);
			}

			// Starting at y edges
			int[] x0s=new int[cntX];
			int[] dxs=new int[cntX];
			for (int j=0; j<cntX; j++)
			{
				x0s[j]=Math.Min(cy[j], cy[j+1]);
				dxs[j]=Math.Abs(cy[j+1]-cy[j]);
			}

			// Drawing color map
			grfx.SetClip(rcDraw);
			for (int x=0; x<cntX; x++)
			{
				for (int y=0; y<cntY; y++)
				{
					// brushes[x,y] is indexed with row first. Here x counts rows along y edges and
					// y counts columns along x edges.
					grfx.FillRectangle(brushes[x, y], y0s[y], x0s[x], dys[y], dxs[x]);
				}
			}
			grfx.ResetClip();
		}
		/// <summary>
		/// Draws color map regarding data brushes arrangement and visibility map
		/// </summary>
		/// <param name="grfx">Graphics object</param>
		/// <param name="fX">Arguments on x for proper sorting data brushes in picture</param>
		/// <param name="fY">Arguments on y for proper sorting data brushes in picture</param>
		/// <param name="brushes">Image brushes array</param>
		/// <param name="show">Visibility array </param>
		/// <param name="valueplace">Allocation of data as brushes in picture</param>
		public void DrawColorMap(Graphics grfx, double[] fX, double[] fY,
			SolidBrush[,] brushes, bool[,] show, RectValuePlace valueplace)
		{
			// Validity
			if (fX==null || fY==null || fX.Length < 2 || fY.Length < 2
				|| brushes==null || brushes.GetLength(0) < 1
				|| brushes.GetLength(1) < 1 || show==null
				|| show.GetLength(0) < 1 || show.GetLength(1) < 1)
			{
				return;
			}

			// Drawing area
			Rectangle rcDraw=m_underlayer.Area;

			// Brush spreading
			int[] cx, cy;
			CoordinateNet(fX, fY, valueplace, out cx, out cy);

			// Validity, more than empty (!)
			if (cx==null || cy==null || cx.Length < 2 || cy.Length < 2)
			{
				return;
			}

			// Related sizes
			int cntX=Math.Min(show.GetLength(0),
				Math.Min(brushes.GetLength(0), cy.Length-1));
			int cntY=Math.Min(show.GetLength(1),
				Math.Min(brushes.GetLength(1), cx.Length-1));

			// Starting at x edges
			int[] y0s=new int[cntY];
			int[] dys=new int[cntY];
			int i;
			for (i=0; i<cntY; i++)
			{
				y0s[i]=Math.Min(cx[i], cx[i+1]);
				dys[i]=Math.Abs(cx[i+1]-cx[i]);
			}

			// Starting at y edges
			int[] x0s=new int[cntX];
			int[] dxs=new int[cntX];
			for (int j=0; j<cntX; j++)
			{
				x0s[j]=Math.Min(cy[j], cy[j+1]);
				dxs[j]=Math.Abs(cy[j+1]-cy[j]);
			}

			// Drawing color map taking account visibility flag
			grfx.SetClip(rcDraw);
			for (int x=0; x<cntX; x++)
			{
				for (int y=0; y<cntY; y++)
				{
					// Hidden cells are skipped, so whatever was drawn earlier shows through.
					if (show[x, y])
					{
						grfx.FillRectangle(brushes[x, y], y0s[y], x0s[x], dys[y], dxs[x]);
					}
				}
			}
			grfx.ResetClip();
		}
		/// <summary>
		/// Diving of values array onto screen preset
		/// </summary>
		/// <param name="fX">Value of arguments x</param>
		/// <param name="fY">Value of arguments y</param>
		/// <param name="valueplace">Location of values in picture</param>
		/// <param name="cx">Horizontal screen presets for argmuments</param>
		/// <param name="cy">Vertical screen presets for argmuments</param>
		/// Arrays are ready for rectangle drawing
		private void CoordinateNet(double[] fX, double[] fY, RectValuePlace valueplace,
			out int[] cx, out int[] cy)
		{
			switch (valueplace)
			{
			case(RectValuePlace.InCorner):
			default:
				// CC for special case "n*n-array for n+1*n+1 coloured rectangles"
				cx=new int[fX.Length];
				cy=new int[fY.Length];
				int i;
				for (i=0; i<fY.Length; i++)
				{
					cy[i]=ValToCoor(fY[i]);
				}
				int j;
				for (j=0; j<fX.Length; j++)
				{
					cx[j]=ArgToCoor(fX[j]);
				}
				break;

			case(RectValuePlace.InMiddle):
				// CC for special case "n*n-array for n*n coloured rectangles"
				cx=new int[fX.Length+1];
				cy=new int[fY.Length+1];

				//middle mesh
				for (i=1; i<cy.Length-1; i++)
				{
					cy[i]=ValToCoor((fY[i-1]+fY[i])/2.0);
				}

				//first and last
				if (cy[1]<cy[cy.Length-2])
				{
					cy[0]=Underlayer.Area.Top;
					cy[cy.Length-1]=Underlayer.Area.Bottom;
				}
				else
				{
					cy[0]=Underlayer.Area.Bottom;
					cy[cy.Length-1]=Underlayer.Area.Top;
				}

				//middle mesh
				for (j=1; j<cx.Length-1; j++)
				{
					cx[j]=ArgToCoor((fX[j-1]+fX[j])/2.0);
				}
				if (cx[1]<cx[cx.Length-2])
				{
					cx[0]=Underlayer.Area.Left;
					cx[cx.Length-1]=Underlayer.Area.Right;
				}
				else
				{
					cx[0]=Underlayer.Area.Right;
					cx[cx.Length-1]=Underlayer.Area.Left;
				}
				break;
			}
		}
		/// <summary>
		/// Draws color map into image box by values array with brushes className = Brush[] being scale
		/// </summary>
		/// <param name="grfx">Graphics object</param>
		/// <param name="fX">Values of arguments x</param>
		/// <param name="fY">Values of arguments y</param>
		/// <param name="fVal">Values itselves as the array n*n</param>
		/// <param name="fLevels">Levels of function describing intermediate boxes</param>
		/// <param name="brushScale">Brushes for colored rectangles, n+1</param>
		public void DrawColorMap(Graphics grfx, double[] fX, double[] fY, double[,] fVal,
			double[] fLevels, SolidBrush[] brushScale)
		{
			// Validity
			if (fX==null || fY==null || fX.Length < 2 || fY.Length < 2
				|| fVal==null || fVal.GetLength(0) < 1 || fVal.GetLength(1) < 1
				|| fLevels==null || fLevels.Length<1
				|| brushScale==null || brushScale.Length<=fLevels.Length)
			{
				return;
			}

			// Maximal level
			double fMaxLevel=fLevels[fLevels.Length-1];

			// Brushes according to values
			SolidBrush[,] brushes=new SolidBrush[fVal.GetLength(0), fVal.GetLength(1)];
			for (int i=0; i<fVal.GetLength(0); i++)
			{
				for (int j=0; j<fVal.GetLength(1); j++)
				{
					// Values above the highest level take the extra brush, which is why brushScale
					// needs more entries than fLevels.
					if (fVal[i, j] > fMaxLevel)
					{
						//above "every function level"
						brushes[i,j]=brushScale[brushScale.Length-1];
					}
					else
					{
						for (int k=0; k<fLevels.Length; k++)
						{
							// Example: levels 2, 4, 6 with value 3 selects brushScale[1], and
							// value 7 selects brushScale[3].
							if (fVal[i, j] <= fLevels[k])
							{
								//function level among function range
								brushes[i,j]=brushScale[k];
								break;
							}
						}
					}
				}
			}

			//color map
			DrawColorMap(grfx, fX, fY,  brushes,  RectValuePlace.InMiddle);
		}
		/// <summary>
		/// Draws color map into image box by values array with brushes className = Brush[] being scale
		/// </summary>
		/// <param name="grfx">Graphics object</param>
		/// <param name="fX">Values of arguments x</param>
		/// <param name="fY">Values of arguments y</param>
		/// <param name="fVal">Values itselves as the array n*n</param>
		/// <param name="show">Visibility flags as n*n</param>
		/// <param name="fLevels">Levels of function describing intermediate boxes</param>
		/// <param name="brushScale">Brushes for colored rectangles, n+1</param>
		public void DrawColorMap(Graphics grfx, double[] fX, double[] fY, double[,] fVal,
			bool[,] show, double[] fLevels, SolidBrush[] brushScale)
		{
			// Validity
			if (fX==null || fY==null || fX.Length < 2 || fY.Length < 2
				|| fVal==null || fVal.GetLength(0) < 1
				|| fVal.GetLength(1) < 1 || show==null || show.GetLength(0) < 1
				|| show.GetLength(1) < 1 || fLevels==null || fLevels.Length<1
				|| brushScale==null || brushScale.Length<=fLevels.Length)
			{
				return;
			}

			// Maximal level
			double fMaxLevel=fLevels[fLevels.Length-1];

			// Brushes according to values
			SolidBrush[,] brushes=new SolidBrush[fVal.GetLength(0), fVal.GetLength(1)];
			for (int i=0; i<fVal.GetLength(0); i++)
			{
				for (int j=0; j<fVal.GetLength(1); j++)
				{
					if (show[i, j])
					{
						if (fVal[i, j] > fMaxLevel)
						{
							//above "every function level"
							brushes[i,j]=brushScale[brushScale.Length-1];
						}
						else
						{
							for (int k=0; k<fLevels.Length; k++)
							{
								if (fVal[i, j] <= fLevels[k])
								{
									//function level among function range
									brushes[i,j]=brushScale[k];
									break;
								}
							}
						}
					}
				}
			}

			//color map
			DrawColorMap(grfx, fX, fY,  brushes, show,  RectValuePlace.InMiddle);
		}
		/// <summary>
		/// Draws color map into image box by values array and brush spreading
		/// </summary>
		/// <param name="grfx">Graphics object</param>
		/// <param name="fX">Values of arguments x</param>
		/// <param name="fY">Values of arguments y</param>
		/// <param name="fVal">Values itselves as the array n*n</param>
		/// <param name="brushScale">Brushes for colored rectangles, n</param>
		/// Minimum of fVal became min of brush, max of fVal became max of brush
		public void DrawColorMap(Graphics grfx, double[] fX, double[] fY, double[,] fVal,
			SolidBrush[] brushScale)
		{
			// Validity
			if (fX==null || fY==null || fX.Length < 2 || fY.Length < 2
				|| fVal==null || fVal.GetLength(0) < 1 || fVal.GetLength(1) < 1
				|| brushScale==null || brushScale.Length<2)
			{
				return;
			}

			//minimum and maximum in array fVal
			double fMin, fMax;
			Auxi_Common.Range(fVal, true, out fMin,  out fMax);

			//spreading within the range
			double[] fLevels=new double[brushScale.Length-1];
			// The range is divided into as many bands as there are brushes, with levels at the
			// band tops except the last. Example: min 0, max 8, 4 brushes gives delta 2 and levels
			// 2, 4, 6.
			double fDelta=(fMax-fMin)/brushScale.Length;
			for (int i=0; i<fLevels.Length; i++)
			{
				fLevels[i]=fMin+(i+1)*fDelta;
			}

			//color map
			DrawColorMap(grfx, fX, fY,  fVal, fLevels,  brushScale);
		}
		/// <summary>
		/// Draws color map into image box by values array and brush spreading
		/// </summary>
		/// <param name="grfx">Graphics object</param>
		/// <param name="fX">Values of arguments x</param>
		/// <param name="fY">Values of arguments y</param>
		/// <param name="fVal">Values itselves as the array n*n</param>
		/// <param name="show">Visibility flags as n*n</param>
		/// <param name="brushScale">Brushes for colored rectangles, n</param>
		/// Minimum of fVal became min of brush, max of fVal became max of brush
		public void DrawColorMap(Graphics grfx, double[] fX, double[] fY,
			double[,] fVal, bool[,] show, SolidBrush[] brushScale)
		{
			// Validity
			if (fX==null || fY==null || fX.Length < 2 || fY.Length < 2
				|| fVal==null || fVal.GetLength(0) < 1 || fVal.GetLength(1) < 1
				|| show==null || show.GetLength(0) < 1 || show.GetLength(1) < 1
				|| brushScale==null || brushScale.Length<2)
			{
				return;
			}

			//minimum and maximum in array fVal
			double fMin, fMax;
			Auxi_Common.Range(fVal, true, out fMin,  out fMax);

			//spreading within the range
			double[] fLevels=new double[brushScale.Length-1];
			double fDelta=(fMax-fMin)/brushScale.Length;
			for (int i=0; i<fLevels.Length; i++)
			{
				fLevels[i]=fMin+(i+1)*fDelta;
			}

			//color map
			DrawColorMap(grfx, fX, fY,  fVal, show, fLevels,  brushScale);
		}
		/// <summary>
		/// Draws color map into image box by values array and brush spreading
		/// </summary>
		/// <param name="grfx">Graphics object</param>
		/// <param name="fX">Values of arguments x</param>
		/// <param name="fY">Values of arguments y</param>
		/// <param name="fVal">Values itselves as the array n*n</param>
		/// <param name="nClrs">Color number</param>
		/// <param name="clrForMin">Color for minimum</param>
		/// <param name="clrForMax">Color for maximum</param>
		/// Minimum of fVal corresponds clrForMin, max of fVal - clrForMax
		public void DrawColorMap(Graphics grfx, double[] fX, double[] fY,
			double[,] fVal, int nClrs, Color clrForMin, Color clrForMax)
		{
			// Validity
			if (fX==null || fY==null || fX.Length < 2 || fY.Length < 2
				|| fVal==null || fVal.GetLength(0) < 1 || fVal.GetLength(1) < 1
				|| nClrs<2)
			{
				return;
			}

			//smooth colorrange
			Color[] colors=Auxi_Colours.SmoothChangedColors(nClrs, clrForMin, clrForMax);

			//brushes
			SolidBrush[] brushes=new SolidBrush[colors.Length];
			for (int i=0; i<colors.Length; i++)
			{
				brushes[i]=new SolidBrush(colors[i]);
			}

			//color map
			DrawColorMap(grfx, fX, fY,  fVal,  brushes);
		}
		/// <summary>
		/// Draws color map into image box by values array and brush spreading
		/// </summary>
		/// <param name="grfx">Graphics object</param>
		/// <param name="fX">Values of arguments x</param>
		/// <param name="fY">Values of arguments y</param>
		/// <param name="fVal">Values itselves as the array n*n</param>
		/// <param name="show">Visibility flags as n*n</param>
		/// <param name="nClrs">Color number</param>
		/// <param name="clrForMin">Color for minimum</param>
		/// <param name="clrForMax">Color for maximum</param>
		/// Minimum of fVal corresponds clrForMin, max of fVal - clrForMax
		public void DrawColorMap(Graphics grfx, double[] fX, double[] fY,
			double[,] fVal, bool[,] show, int nClrs, Color clrForMin, Color clrForMax)
		{
			// Validity
			if (fX==null || fY==null || fX.Length < 2 || fY.Length < 2
				|| fVal==null || fVal.GetLength(0) < 1 || fVal.GetLength(1) < 1
				|| show==null || show.GetLength(0) < 1 || show.GetLength(1) < 1
				|| nClrs<2)
			{
				return;
			}

			//smooth colorrange
			Color[] colors=Auxi_Colours.SmoothChangedColors(nClrs, clrForMin, clrForMax);

			//brushes
			SolidBrush[] brushes=new SolidBrush[colors.Length];
			for (int i=0; i<colors.Length; i++)
			{
				brushes[i]=new SolidBrush(colors[i]);
			}

			//color map
			DrawColorMap(grfx, fX, fY,  fVal,  show, brushes);
		}
		/// <summary>
		/// Draws color map into image box by values array with brushes made by plain cause of current settings in plot
		/// </summary>
		/// <param name="grfx">Graphics object</param>
		/// <param name="fX">Values of arguments x</param>
		/// <param name="fY">Values of arguments y</param>
		/// <param name="fVal">Values itselves as the array n*n</param>
		/// Values up to ColorMapMinValue get ColorMapMinColor, values from ColorMapMaxValue get ColorMapMaxColor
		public void DrawColorMap(Graphics grfx, double[] fX, double[] fY, double[,] fVal)
		{
			// Validity
			if (fX==null || fY==null || fX.Length < 2 || fY.Length < 2
				|| fVal==null || fVal.GetLength(0) < 1 || fVal.GetLength(1) < 1)
			{
				return;
			}

			// Colors for critical min and max
			SolidBrush brushMin=new SolidBrush(clrmin_ColorMap);
			SolidBrush brushMax=new SolidBrush(clrmax_ColorMap);

			// For union
			double fDenominatorDef=fMax_ColorMap-fMin_ColorMap;

			// Brushes for all colors
			SolidBrush[,] brushes=new SolidBrush[fVal.GetLength(0), fVal.GetLength(1)];
			for (int i=0; i<fVal.GetLength(0); i++)
			{
				for (int j=0; j<fVal.GetLength(1); j++)
				{
					// The end values take the ready-made brushes, so the division below happens
					// only strictly inside the range.
					if (fVal[i, j] <= fMin_ColorMap)
					{
						brushes[i,j]=brushMin;
					}
					else if (fVal[i, j] >= fMax_ColorMap)
					{
						brushes[i,j]=brushMax;
					}
					else
					{
						brushes[i,j]=new SolidBrush(Auxi_Colours.IntermediateClr(
							(fVal[i, j] - fMin_ColorMap)/fDenominatorDef,
							clrmin_ColorMap, clrmax_ColorMap));
					}
				}
			}

			// Drawing
			DrawColorMap(grfx, fX, fY,  brushes,  RectValuePlace.InMiddle);
		}
		/// <summary>
		/// Draws color map into image box by values array and brushes made by plain cause of current settings in plot
		/// </summary>
		/// <param name="grfx">Graphics object</param>
		/// <param name="fX">Values of arguments x</param>
		/// <param name="fY">Values of arguments y</param>
		/// <param name="fVal">Values itselves as the array n*n</param>
		/// <param name="show">Visibility flags as n*n</param>
		/// Values up to ColorMapMinValue get ColorMapMinColor, values from ColorMapMaxValue get ColorMapMaxColor
		public void DrawColorMap(Graphics grfx, double[] fX, double[] fY,
			double[,] fVal, bool[,] show)
		{
			// Validity
			if (fX==null || fY==null || fX.Length < 2 || fY.Length < 2
				|| fVal==null || fVal.GetLength(0) < 1 || fVal.GetLength(1) < 1
				|| show==null || show.GetLength(0) < 1 || show.GetLength(1) < 1
				|| fVal.GetLength(0)!=show.GetLength(0) || fVal.GetLength(1)!=show.GetLength(1))
			{
				return;
			}

			// Colors for critical min and max
			SolidBrush brushMin=new SolidBrush(clrmin_ColorMap);
			SolidBrush brushMax=new SolidBrush(clrmax_ColorMap);

			// For union
			double fDenominatorDef=fMax_ColorMap-fMin_ColorMap;

			// Brushes for all colors
			SolidBrush[,] brushes=new SolidBrush[fVal.GetLength(0), fVal.GetLength(1)];
			for (int i=0; i<fVal.GetLength(0); i++)
			{
				for (int j=0; j<fVal.GetLength(1); j++)
				{
					// Cells whose flag is false get no brush, and the later draw skips them by the
					// same flag.
					if (show[i, j])
					{
						if (fVal[i, j] <= fMin_ColorMap)
						{
							brushes[i,j]=brushMin;
						}
						else if (fVal[i, j] >= fMax_ColorMap)
						{
							brushes[i,j]=brushMax;
						}
						else
						{
							brushes[i,j]=new SolidBrush(Auxi_Colours.IntermediateClr(
								(fVal[i, j] - fMin_ColorMap)/fDenominatorDef,
								clrmin_ColorMap, clrmax_ColorMap));
						}
					}
				}
			}

			// Drawing
			DrawColorMap(grfx, fX, fY,  brushes,  show,  RectValuePlace.InMiddle);
		}
		/// <summary>
		/// Pixel color map determined by values in corners, no matter count of data
		/// </summary>
		/// <param name="grfx">Graphics object</param>
		/// <param name="fX">Values of arguments x</param>
		/// <param name="fY">Values of arguments y</param>
		/// <param name="fVal">Values itselves as the array n*n</param>
		/// Visibility is limited by the boundaries of arrays,
		/// there is no way to get intrapolated values for some region outside array.
		public void DrawPixelColorMap(Graphics grfx, double[] fX, double[] fY,
			double[,] fVal)
		{
			// Validity
			if (fX==null || fY==null || fX.Length < 2 || fY.Length < 2
				|| fVal==null || fVal.GetLength(0) < 1 || fVal.GetLength(1) < 1)
			{
				return;
			}

			// Main rectangle
			Rectangle rectMain=m_underlayer.Area;

			// Minimum and max of map feature
			double denominatorDef=fMax_ColorMap-fMin_ColorMap;
			SolidBrush brushMinCrit=new SolidBrush(clrmin_ColorMap);
			SolidBrush brushMaxCrit=new SolidBrush(clrmax_ColorMap);

			// Array boundaries in physcal coordinates
			double fX1, fX2;
			Auxi_Common.Range(fX, true, out fX1, out fX2);
			double fY1, fY2;
			Auxi_Common.Range(fY, true, out fY1, out fY2);

			// Plotting - cycle throug pixels
			double fxpixel, fypixel;
			int ifbxleft, ifbxright, ifbyup, ifbydown;
			SolidBrush brushCanvas;
			// Every pixel column including Right is tested. Pixels whose value falls outside the
			// fX range are left unpainted.
			for (int x=rectMain.Left; x<=rectMain.Right; x++)
			{
				// Only pixels inside the range of arguments are painted
				fxpixel=CoorToArg(x);
				if (fX1 <= fxpixel && fxpixel <= fX2)
				{
					LimitingValues(fxpixel, fX, out ifbxleft, out ifbxright);
					int ilb, irb;
					// LimitingValues returns indices by value. They are swapped so that ilb always
					// matches the left pixel side of the scale.
					if (ValuesOnBorders.Left < ValuesOnBorders.Right)
					{
						ilb=ifbxleft;
						irb=ifbxright;
					}
					else
					{
						ilb=ifbxright;
						irb=ifbxleft;
					}
					double fxleft=fX[ilb];
					double fxright=fX[irb];

					// Cycle across upon another
					for (int y=rectMain.Top; y<=rectMain.Bottom; y++)
					{
						fypixel=CoorToVal(y);
						if (fY1 <= fypixel && fypixel <= fY2)
						{
							// Current item between controller points
							LimitingValues(fypixel, fY, out ifbyup, out ifbydown);
							int ibup, ibbottom;
							// If the vertical scale decreases downwards, the lower and upper
							// indices are swapped so that ibup is the row toward the top.
							if (ValuesOnBorders.Top > ValuesOnBorders.Bottom)
							{
								ibup=ifbydown;
								ibbottom=ifbyup;
							}
							else
							{
								ibup=ifbyup;
								ibbottom=ifbydown;
							}
							double fupleft=fVal[ibup, ilb];
							double fupright=fVal[ibup, irb];
							double fbottomleft=fVal[ibbottom, ilb];
							double fbottomright=fVal[ibbottom, irb];

							//intrapolation by x
							double fupint=fupleft +
								(fupright-fupleft)*(fxpixel-fxleft)/(fxright-fxleft);
							double fbottomint=fbottomleft +
								(fbottomright-fbottomleft)*(fxpixel-fxleft)/(fxright-fxleft);

							//intrapolation by y
							double fxyint=fupint+(fbottomint-fupint)*(fypixel-fY[ibup])/
								(fY[ibbottom]-fY[ibup]);

							//brush
							if (fxyint <= fMin_ColorMap)
							{
								brushCanvas=brushMinCrit;
							}
							else if (fxyint >= fMax_ColorMap)
							{
								brushCanvas=brushMaxCrit;
							}
							else
							{
								brushCanvas=new SolidBrush(Auxi_Colours.IntermediateClr(
									(fxyint - fMin_ColorMap)/denominatorDef,
									clrmin_ColorMap, clrmax_ColorMap));
							}
							// One 1x1 fill per pixel. For an area of W x H this is about W*H
							// calls.
							grfx.FillRectangle(brushCanvas, x, y, 1, 1);
						}
					}
				}
			}
		}
		/// <summary>
		/// Value of pixel color map at the point, determined by values in corners
		/// </summary>
		/// <param name="fX">Values of arguments x</param>
		/// <param name="fY">Values of arguments y</param>
		/// <param name="fVal">Values itselves as the array n*n</param>
		/// <param name="show">Visibility flags as n*n</param>
		/// <param name="fx">Argument x of the point</param>
		/// <param name="fy">Argument y of the point</param>
		/// <param name="val">Value by coordinate</param>
		/// <returns>Success or failure</returns>
		public bool PixelColorMapValue(double[] fX, double[] fY, double[,] fVal,
			bool[,] show, double fx, double fy, out double val)
		{
			val=0.0;
			if (fX==null || fY==null || fX.Length < 2 || fY.Length < 2
				|| fVal==null || fVal.GetLength(0) < 1 || fVal.GetLength(1) < 1
				|| show==null || show.GetLength(0) < 1 || show.GetLength(1) < 1
				|| fVal.GetLength(0)!=show.GetLength(0) || fVal.GetLength(1)!=show.GetLength(1))
			{
				return false;
			}

			// Array boundaries in physcal coordinates
			double fX1, fX2;
			Auxi_Common.Range(fX, true, out fX1, out fX2);
			double fY1, fY2;
			Auxi_Common.Range(fY, true, out fY1, out fY2);

			if (fX1 <= fx && fx <= fX2
				&& fY1 <= fy && fy <= fY2)
			{
				int iv1, iv2;
				LimitingValues(fx, fX, out iv1, out iv2);
				int ilb, irb;
				if (ValuesOnBorders.Left < ValuesOnBorders.Right)
				{
					ilb=iv1;
					irb=iv2;
				}
				else
				{
					ilb=iv2;
					irb=iv1;
				}

				double fxleft=fX[ilb];
				double fxright=fX[irb];

				LimitingValues(fy, fY, out iv1, out iv2);
				int ibup, ibbottom;
				if (ValuesOnBorders.Top > ValuesOnBorders.Bottom)
				{
					ibup=iv2;
					ibbottom=iv1;
				}
				else
				{
					ibup=iv1;
					ibbottom=iv2;
				}

				// A value is produced only when all four surrounding corners are flagged visible.
				// Otherwise the method returns false and val stays 0.
				if (show[ibup, ilb] && show[ibup, irb]
					&& show[ibbottom, ilb] && show[ibbottom, irb])
				{
					double fupleft=fVal[ibup, ilb];
					double fupright=fVal[ibup, irb];
					double fbottomleft=fVal[ibbottom, ilb];
					double fbottomright=fVal[ibbottom, irb];

					//intrapolation by x
					double fupint=fupleft +
						(fupright-fupleft)*(fx-fxleft)/(fxright-fxleft);
					double fbottomint=fbottomleft +
						(fbottomright-fbottomleft)*(fx-fxleft)/(fxright-fxleft);

					//intrapolation by y
					val=fupint+(fbottomint-fupint)*(fy-fY[ibup])/(fY[ibbottom]-fY[ibup]);
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}

			return true;
		}
		/// <summary>
		/// Linear scale brush
		/// </summary>
		/// <param name="val">Value in region of color intrapolation</param>
		/// <param name="brushMin">Brush for minimal value</param>
		/// <param name="brushMax">Brush for maximal value</param>
		/// <returns>Brush for closest color</returns>
		private SolidBrush LinearScaleBrush(double val, SolidBrush brushMin, SolidBrush brushMax)
		{
			if (val <= fMin_ColorMap)
			{
				return brushMin;
			}
			else if (val >= fMax_ColorMap)
			{
				return brushMax;
			}
			// The same blending as the colour-map loops. Values at or beyond the ends take the end
			// brushes.
			return new SolidBrush(Auxi_Colours.IntermediateClr((val - fMin_ColorMap) /
				(fMax_ColorMap - fMin_ColorMap), clrmin_ColorMap, clrmax_ColorMap));
		}
		/// <summary>
		/// Limiting values, expects minimum of two values in array
		/// </summary>
		/// <param name="val">Value controlled within the range of values</param>
		/// <param name="fValues">Values for sorting, at least 2 values</param>
		/// <param name="iLesser">Array index of left border - lesser value</param>
		/// <param name="iBigger">Array index of right border - bigger value</param>
		/// Values iLesser=0, iBigger=1 are returned if nothing is found
		private void LimitingValues(double val, double[] fValues, out int iLesser, out int iBigger)
		{
			// Defaults - feasibility for at least 2 values
			iLesser=0;
			// If nothing matches, the first pair is kept, so the result always indexes a valid
			// cell when the array has 2 or more values.
			iBigger=1;

			// Direct way from first to last termes
			if (fValues[0] < fValues[fValues.Length-1])
			{
				for (int i=1; i<=fValues.Length-1 ; i++)
				{
					if (val <= fValues[i])
					{
						iLesser=i-1;
						iBigger=i;
						break;
					}
				}
			}

				// Inverse way from last to first termes
			else
			{
				// Descending arrays are searched from the second-to-last element toward the front.
				// Example: [2,1,0] with 1.5 gives iBigger 0 and iLesser 1.
				for (int i=fValues.Length-2; i>=0 ; i--)
				{
					if (val <= fValues[i])
					{
						iBigger=i;
						iLesser=i+1;
						break;
					}
				}
			}
		}
		/// <summary>
		/// Interpolated value inside the grid of values
		/// </summary>
		/// <param name="fX">Values by x</param>
		/// <param name="fY">Values by y</param>
		/// <param name="fVal">Values itself</param>
		/// <param name="fx">Value by x</param>
		/// <param name="fy">Value by y</param>
		/// <param name="val">Value inside grid by controlled values if <paramref name="fx"/> and
		/// <paramref name="fy"/> are inside grid, 0 value otherwise</param>
		/// <returns>true if the point is inside the grid, false otherwise</returns>
		private bool ValueInsideGrid(double[] fX, double[] fY, double[,] fVal,
			double fx, double fy, out double val)
		{
			// Grid's boundaries
			int ifbxleft, ifbxright, ifbyup, ifbydown;
			double fupleft, fupright, fbottomleft, fbottomright, fupint, fbottomint;
			double fX1, fX2, fY1, fY2;

			// Array boundaries in physcal coordinates
			Auxi_Common.Range(fX, true, out fX1, out fX2);
			Auxi_Common.Range(fY, true, out fY1, out fY2);

			// Checkout
			if (fX1 <= fx && fx<=fX2
				&& fY1 <= fy && fy<=fY2)
			{
				//Limiting columns
				LimitingValues(fx, fX, out ifbxleft, out ifbxright);
				int ilb, irb;
				if (ValuesOnBorders.Left < ValuesOnBorders.Right)
				{
					ilb=ifbxleft;
					irb=ifbxright;
				}
				else
				{
					ilb=ifbxright;
					irb=ifbxleft;
				}

				LimitingValues(fy, fY, out ifbyup, out ifbydown);
				int ibup, ibbottom;
				if (ValuesOnBorders.Top > ValuesOnBorders.Bottom)
				{
					ibup=ifbydown;
					ibbottom=ifbyup;
				}
				else
				{
					ibup=ifbyup;
					ibbottom=ifbydown;
				}
				fupleft=fVal[ibup, ilb];
				fupright=fVal[ibup, irb];
				fbottomleft=fVal[ibbottom, ilb];
				fbottomright=fVal[ibbottom, irb];

				//Interpolating by x
				fupint=fupleft+(fupright-fupleft)*(fx-fX[ilb])/(fX[irb]-fX[ilb]);
				fbottomint=fbottomleft+(fbottomright-fbottomleft)*(fx-fX[ilb])/(fX[irb]-fX[ilb]);

				//Interpolating by y
				val=fupint+(fbottomint-fupint)*(fy-fY[ibup])/(fY[ibbottom]- fY[ibup]);

				return true;
			}
			val=0.0;
			return false;
		}
		/// <summary>
		/// Drawing of one iso-bar for pixel image
		/// Plotter - linear approximation by values in grid of function
		/// </summary>
		/// <param name="grfx">Graphics object</param>
		/// <param name="auxi">Drawing features</param>
		/// <param name="fIso">Iso-bar value</param>
		/// <param name="fX">Values by x</param>
		/// <param name="fY">Values by y</param>
		/// <param name="fVal">Values itself</param>
		public void DrawPixelIsoline(Graphics grfx, PlotAuxi auxi, double fIso,
			double[] fX, double[] fY, double[,] fVal)
		{
			// Main rectangle
			Rectangle rectMain=m_underlayer.Area;

			// Axis feed for pixel plotting and backward conversion
			int iBigX=rectMain.Width;
			int iBigY=rectMain.Height;
			double[] fXpixels=new double[iBigX+1];
			double[] fYpixels=new double[iBigY+1];
			// Per-pixel step in value units. Example: Left 0, Right 100, Width 200 gives 0.5.
			double fStepX=(ValuesOnBorders.Right-ValuesOnBorders.Left)/iBigX;
			double fStepY=(ValuesOnBorders.Bottom-ValuesOnBorders.Top)/iBigY;

			// Available values on axes
			for (int j=0; j<=iBigY; j++)
			{
				fYpixels[j]=ValuesOnBorders.Top+j*fStepY;
			}
			for (int i=0; i<=iBigX; i++)
			{
				fXpixels[i]=ValuesOnBorders.Left+i*fStepX;
			}

			// Minimum ad maximum checkout
			double fX1, fX2, fY1, fY2;
			Auxi_Common.Range(fX, true, out fX1, out fX2);
			Auxi_Common.Range(fY, true, out fY1, out fY2);

			// Limiting bounds
			int ixleft;
			for (ixleft=0; ixleft<fXpixels.Length; ixleft++)
			{
				// We need value inside grid
				if (Auxi_Common.ValueInRange(fXpixels[ixleft], ValuesOnBorders.Left,
					ValuesOnBorders.Right, ValueInRangeMask.INCLUDE_BOTH))
				{
					break;
				}
			}
			int ixright;
			for (ixright=fXpixels.Length-1; ixright>=0; ixright--)
			{
				if (Auxi_Common.ValueInRange(fXpixels[ixright], ValuesOnBorders.Left,
					ValuesOnBorders.Right, ValueInRangeMask.INCLUDE_BOTH))
				{
					break;
				}
			}
			int niyup;
			for (niyup=0; niyup<fYpixels.Length; niyup++)
			{
				if (Auxi_Common.ValueInRange(fYpixels[niyup], ValuesOnBorders.Top,
					ValuesOnBorders.Bottom, ValueInRangeMask.INCLUDE_BOTH))
				{
					break;
				}
			}
			int niybottom;
			for (niybottom=fYpixels.Length-1; niybottom>=0; niybottom--)
			{
				if (Auxi_Common.ValueInRange(fYpixels[niybottom], ValuesOnBorders.Top,
					ValuesOnBorders.Bottom, ValueInRangeMask.INCLUDE_BOTH))
				{
					break;
				}
			}

			// Checkout for appropriate value and limits
			if (ixleft>=ixright || niyup>=niybottom )
			{
				return;
			}

			// Basic line and calculations
			MarkedLine line=LineByAuxiDraw(auxi);
			SolidBrush myBrush=new SolidBrush(line.Color);

			// Drawing outer cycle
			double fleftup;
			double frightup;
			double fleftbottom;
			double frightbottom;
			for (int j=niyup; j<niybottom-1; j++)
			{
				ValueInsideGrid(fX, fY, fVal, fXpixels[ixleft],
					fYpixels[j], out fleftup);
				ValueInsideGrid(fX, fY, fVal, fXpixels[ixleft+1],
					fYpixels[j], out frightup);
				ValueInsideGrid(fX, fY, fVal, fXpixels[ixleft],
					fYpixels[j+1], out fleftbottom);
				ValueInsideGrid(fX, fY, fVal, fXpixels[ixleft+1],
					fYpixels[j+1], out frightbottom);
				// Each pixel where the iso value falls between the current sample and its
				// neighbour below or to the right is filled. Samples are shifted right so each
				// step reads only two new values.
				for (int i=ixleft; i<ixright-1; i++)
				{
					// Checking out for crossing of horicontal and vertical lines
					if (Auxi_Common.ValueInRange(fIso, fleftup, frightup,
						ValueInRangeMask.EXCLUDE_SECOND)
						|| Auxi_Common.ValueInRange(fIso, fleftup, fleftbottom,
						ValueInRangeMask.EXCLUDE_SECOND))
					{
						grfx.FillRectangle(myBrush, rectMain.Left+i, rectMain.Top+j, 1, 1);
					}

					// Shifting to right
					fleftup=frightup;
					fleftbottom=frightbottom;
					ValueInsideGrid(fX, fY, fVal, fXpixels[i+2], fYpixels[j], out frightup);
					ValueInsideGrid(fX, fY, fVal, fXpixels[i+2], fYpixels[j+1], out frightbottom);
				}
			}
		}
		/// <summary>
		/// Drawing of one iso-bar, value may be <paramref name="fIso"/> out of grid
		/// Plotter - linear approximation by values in grid of function
		/// </summary>
		/// <param name="grfx">Graphics object</param>
		/// <param name="auxi">Drawing features</param>
		/// <param name="fIso">Iso-bar value</param>
		/// <param name="fX">Values by x</param>
		/// <param name="fY">Values by y</param>
		/// <param name="fVal">Values itself</param>
		/// Ready for drawing of coarse-grained function
		public void DrawIsoline(Graphics grfx, PlotAuxi auxi, double fIso,
			double[] fX, double[] fY, double[,] fVal)
		{
			// Validity
			if (fX==null || fY==null || fX.Length<2 || fY.Length<2
				||fVal==null || fVal.GetLength(0)<1
				||fVal.GetLength(1)<1)
			{
				return;
			}

			// Clipping by underlayer
			GraphicsPath groundPath=new GraphicsPath();
			groundPath.AddRectangle(m_underlayer.Area);
            grfx.SetClip(groundPath);

			// Base line
			MarkedLine myLine=LineByAuxiDraw(auxi);

			// Going through rows
			double[] fposs=new double[5];
			Point[] pts=new Point[5];
			bool[] outint=new bool[4];
			Point[] ptint=new Point[4];
			int nCrosses;
			for (int j=0; j<fY.Length-1; j++)
			{
				for (int i=0; i<fX.Length-1; i++)
				{
					// Cell to be declared by values and physical positions
					fposs[0]=fVal[j, i];
					fposs[1]=fVal[j, i+1];
					fposs[2]=fVal[j+1, i+1];
					fposs[3]=fVal[j+1, i];
					fposs[4]=fposs[0];
					// Corner order 0 to 3 goes round the cell, and entry 4 repeats entry 0 so that
					// edge k is simply k to k+1.
					pts[0]=PhysToPoint(fX[i], fY[j]);				 //fVal[j, i]
					pts[1]=PhysToPoint(fX[i+1], fY[j]);				 //fVal[j, i+1]
					pts[2]=PhysToPoint(fX[i+1], fY[j+1]);			 //fVal[j+1, i+1]
					pts[3]=PhysToPoint(fX[i], fY[j+1]);				 //fVal[j+1, i]
					pts[4]=pts[0];

					// Validity for intersections count and pass for total miss
					nCrosses=0;
					for (int k=0; k<4; k++)
					{
						// INCLUDE_BOTH counts a vertex equal to fIso on both edges that share it.
						// This is why 3 crossings is accepted as well as 2.
						if (Auxi_Common.ValueInRange(fIso, fposs[k], fposs[k+1],
							ValueInRangeMask.INCLUDE_BOTH))
						{
							outint[k]=true;
							nCrosses++;
							ptint[k]=Auxi_Geometry.Line_ValueToPoint(pts[k], pts[k+1],
								fposs[k], fposs[k+1], fIso);
						}
						else
						{
							outint[k]=false;
						}
					}

					// Miss/validity checkout
					if (nCrosses==2 || nCrosses==3)
					{
						// Lines between all pairs of crossings
						for (int k=0; k<3; k++)
						{
							if (outint[k])
							{
								for (int l=k+1; l<4; l++)
								{
									// Intersections are valid here
									if (outint[l])

									{
										grfx.DrawLine(myLine.Pen, ptint[k], ptint[l]);
									}
								}
							}
						}
					}
				}
			}
			grfx.ResetClip();
		}
		/// <summary>
		/// Drawing of one iso-bar, value may be <paramref name="fIso"/> out of grid
		/// Plotter - linear approximation by values in grid of function
		/// </summary>
		/// <param name="grfx">Graphics object</param>
		/// <param name="auxi">Drawing features</param>
		/// <param name="fIso">Iso-bar value</param>
		/// <param name="fX">Values by x</param>
		/// <param name="fY">Values by y</param>
		/// <param name="fVal">Values itself</param>
		/// <param name="show">Visibility information</param>
		/// Ready for drawing of coarse-grained function
		public void DrawIsoline(Graphics grfx, PlotAuxi auxi, double fIso, double[] fX,
			double[] fY, double[,] fVal, bool[,] show)
		{
			// Validity
			if (fX==null || fY==null || fX.Length<2 || fY.Length<2
				||fVal==null || fVal.GetLength(0)<1
				||fVal.GetLength(1)<1)
			{
				return;
			}

			// Clipping by underlayer
			GraphicsPath groundPath=new GraphicsPath();
			groundPath.AddRectangle(m_underlayer.Area);
            grfx.SetClip(groundPath);

			// Base line
			MarkedLine myLine=LineByAuxiDraw(auxi);

			// Going through rows
			double[] fposs=new double[5];
			Point[] pts=new Point[5];
			bool[] outint=new bool[4];
			Point[] ptint=new Point[4];
			int nCrosses;
			for (int j=0; j<fY.Length-1; j++)
			{
				for (int i=0; i<fX.Length-1; i++)
				{
					// Only cells with all corners visible
					if (show[j, i] && show[j, i+1] && show[j+1, i+1] && show[j+1, i])
					{
						// Cell to be declared by values and physical positions
						fposs[0]=fVal[j, i];
						fposs[1]=fVal[j, i+1];
						fposs[2]=fVal[j+1, i+1];
						fposs[3]=fVal[j+1, i];
						fposs[4]=fposs[0];
						pts[0]=PhysToPoint(fX[i], fY[j]);				 //fVal[j, i]
						pts[1]=PhysToPoint(fX[i+1], fY[j]);				 //fVal[j, i+1]
						pts[2]=PhysToPoint(fX[i+1], fY[j+1]);			 //fVal[j+1, i+1]
						pts[3]=PhysToPoint(fX[i], fY[j+1]);				 //fVal[j+1, i]
						pts[4]=pts[0];

						// Validity for intersections count and pass for total miss
						nCrosses=0;
						for (int k=0; k<4; k++)
						{
							if (Auxi_Common.ValueInRange(fIso, fposs[k], fposs[k+1],
								ValueInRangeMask.INCLUDE_BOTH))
							{
								outint[k]=true;
								nCrosses++;
								ptint[k]=Auxi_Geometry.Line_ValueToPoint(pts[k], pts[k+1],
									fposs[k], fposs[k+1], fIso);
							}
							else
							{
								outint[k]=false;
							}
						}

						// Miss/validity checkout
						if (nCrosses==2 || nCrosses==3)
						{
							// Lines between all pairs of crossings
							for (int k=0; k<3; k++)
							{
								if (outint[k])
								{
									for (int l=k+1; l<4; l++)
									{
										// Intersections are valid here
										if (outint[l])

										{
											grfx.DrawLine(myLine.Pen, ptint[k], ptint[l]);
										}
									}
								}
							}
						}
					}
				}
			}
			grfx.ResetClip();
		}
		/// <summary>
		/// Parameter setting dialog box
		/// </summary>
		/// <param name="formOwner">Owner form</param>
		/// <param name="moverRenew">New order of grafic objects after tunig</param>
		/// <param name="onChanged">Reaction on changes in dialog</param>
		/// <param name="ptScreen">Location of point on screen used for dislocation of dialog</param>
		public void ParametersDialog(Form formOwner, Delegate_NoParams moverRenew,
			EventHandler onChanged, Point ptScreen)
		{
			ParametersDialog(formOwner, moverRenew, onChanged, null, null, ptScreen);
		}
		/// <summary>
		/// Parameter setting dialog box
		/// </summary>
		/// <param name="formOwner">Owner form</param>
		/// <param name="moverRenew">New order of grafic objects after tunig</param>
		/// <param name="onChanged">Reaction on changes in dialog</param>
		/// <param name="onClosed">Reaction on closing of dialog</param>
		/// <param name="strTitle">Dialog title</param>
		/// <param name="ptScreen">Location of point on screen used for dislocation of dialog</param>
		public void ParametersDialog(Form formOwner, Delegate_NoParams moverRenew, 
			EventHandler onChanged, EventHandler onClosed, string strTitle, 
			Point ptScreen)
		{
			//only one dialog at a time
			if (ParamsForm==null)
			{
				// Name
				if (String.IsNullOrEmpty(strTitle))
				{
					// An empty or null title falls back to a fixed caption.
					strTitle="Plot area";
				}

				// Dialog
				Form_PlotParams formParams=new Form_PlotParams(this, strTitle, moverRenew, ptScreen);
				formParams.Owner=formOwner;
				if (onChanged !=null)
				{
					formParams.Changed+=new EventHandler(onChanged);
				}
				if (onClosed !=null)
				{
					formParams.Closed+=new EventHandler(onClosed);
				}
				formParams.Show();
			}
		}
		/// <summary>
		/// Parameter setting dialog box
		/// </summary>
		public Form_PlotParams ParamsForm
		{
			get
			{
				return formParams;
			}
			set
			{
				formParams=value;
			}
		}
		/// <summary>
		/// Update for informaion window
		/// </summary>
		public void UpdateTuningForm()
		{
			if (formParams!=null)
			{
				formParams.RefreshView();
			}
		}
		/// <summary>
		/// Close tuning forms for this plot and cascadingly for all scales
		/// </summary>
		public void CloseTuningForms()
		{
			if (formParams!=null)
			{
				//closing
				formParams.Close();
			}

			//scales
			foreach (Scale scale in scalesHor)
			{
				scale.CloseTuningForm();
			}
			foreach (Scale scale in scalesVer)
			{
				scale.CloseTuningForm();
			}
		}
		/// <summary>
		/// Copies picture of the plot into clipboard
		/// </summary>
		/// <param name="plotDraw">external drawing</param>
		/// <param name="copy">Part to be copied</param>
		/// <param name="clrPlotBack">Background color for full plot area</param>
		/// <param name="clrPaper">Background color for other fields</param>
		public void IntoClipboard(Delegate_Draw plotDraw, CopyPart copy, Color clrPlotBack, Color clrPaper)
		{
			// A copy of the full client rectangle is not done here, so the method returns at once.
			if (copy==CopyPart.FullClientRect)
			{
				return;
			}

			//underlayer feature
			Rectangle rcUnder=m_underlayer.Area;

			//around-rectangle feature
			Rectangle rcAround=RectAround;

			//pretreatment - shift of the plot so that left top
			//point of the copied area will be at (0,0)
			if (copy==CopyPart.VisiblePlotArea)
			{
				// The plot is moved so the copied area starts at (0,0) in the bitmap. It is moved
				// back at the end, after the clipboard is set.
				Move(-rcUnder.X, -rcUnder.Y);
			}
			else
			{
				Move(-rcAround.X, -rcAround.Y);
			}

			//rectangle around all visible elements of the plot
			Rectangle rcBrush=RectAround;

			//temporary image box with painting by current colors
			Bitmap tmpBitmap=new Bitmap(rcBrush.Width, rcBrush.Height);
			Graphics tmpGraph=Graphics.FromImage(tmpBitmap);

			//initial painting
			tmpGraph.Clear(clrPaper);

			//by-part visualization
			Rectangle rc=Rectangle.Empty;

			// Underlayer only
			if (copy==CopyPart.VisiblePlotArea)
			{
				// Drawing as is
				plotDraw(tmpGraph);

				//destination image box using underlayer field only
				rc=m_underlayer.Area;
			}

			//plot with all its visible elements
			else if (copy==CopyPart.FullPlotArea)
			{
				//temporary change of underlayer color
				Color clrBack=m_underlayer.BackColor;
				// The background colour is swapped only for this drawing and restored straight
				// after, so the live plot keeps its colour.
				m_underlayer.BackColor=clrPlotBack;

				// Drawing with the temporary color
				plotDraw(tmpGraph);

				//restoring of underlayer color
				m_underlayer.BackColor=clrBack;

				//destination image box using rectangle containing visible objects of plot only
				rc=RectAround;
			}

			//visualization for requested fields
			Bitmap dstBitmap=new Bitmap(rc.Width,  rc.Height);
			Graphics dstGraph=Graphics.FromImage(dstBitmap);
			dstGraph.Clear(Color.White);
			// The source rectangle rc is in the shifted coordinates, so only the requested part is
			// copied to the destination.
			dstGraph.DrawImage(tmpBitmap, 0, 0, rc, GraphicsUnit.Pixel);
			dstGraph.Dispose();
			tmpGraph.Dispose();

			//copying view
			Clipboard.Clear();
			// The argument true keeps the bitmap on the clipboard after the application exits.
			Clipboard.SetDataObject(dstBitmap, true);

			//restoring original posistion of the plot
			if (copy==CopyPart.VisiblePlotArea)
			{
				// This reverses the earlier move exactly, so the plot returns to its original
				// pixel position.
				Move(rcUnder.X, rcUnder.Y);
			}
			else
			{
				Move(rcAround.X, rcAround.Y);
			}
		}
		/// <summary>
		/// Writes plot parameters into registry for the following 'FromRegistry'.
		/// </summary>
		/// <param name="regkey">Open registry key</param>
		/// <param name="strP">Root string of writing</param>
		public void IntoRegistry(RegistryKey regkey, string strP)
		{
			try
			{
				// Main parameters
				string[] strs=new string[9];
				// The version string must equal the value FromRegistry checks, or loading returns
				// null.
				strs[0]=version.ToString();
				strs[1]=ID.ToString();
				strs[2]=((int)ImmutableParams).ToString();
				strs[3]=scalesHor.Count.ToString();
				strs[4]=scalesVer.Count.ToString();
				strs[5]=iSelHorScale.ToString();
				strs[6]=iSelVerScale.ToString();
				strs[7]=m_comments.Count.ToString();
				strs[8]=Visible.ToString();
				// Layout: version, ID, immutable flags, horizontal count, vertical count, both
				// selections, comment count, visibility. FromRegistry reads these by index.
				regkey.SetValue(namePlotAuxi+strP, strs, RegistryValueKind.MultiString);

				// Underlayer and scales
				m_underlayer.IntoRegistry(regkey, "Underlayer_"+strP);
				for (int i=0; i<scalesHor.Count; i++)
				{
					// Value names add the scale index, and FromRegistry rebuilds the same names
					// from the saved counts.
					scalesHor[i].IntoRegistry(regkey, strP+"Plot_Hsc_"+i.ToString());
				}
				for (int i=0; i<scalesVer.Count; i++)
				{
					scalesVer[i].IntoRegistry(regkey, strP+"Plot_Vsc_"+i.ToString());
				}

				// Comments
				for (int i=0; i<m_comments.Count; i++)
				{
					m_comments[i].IntoRegistry(regkey, strP+"Plot_Cm_"+i.ToString());
				}

				// Lines
				int count=m_lines.Count;
				// Thirteen strings per line: type, pen ARGB, width, dash, marker type, marker
				// ARGB, half size. The reader uses the same offsets.
				int step=13;
				string[] pens=new string[count*step];
				for (int i=0; i<count; i++)
				{
					// MarkedLineType
					pens[i*step]=((int)m_lines[i].Type).ToString();

					//Pen
					Color clr=m_lines[i].Color;
					pens[i*step+1]=clr.A.ToString();
					pens[i*step+2]=clr.R.ToString();
					pens[i*step+3]=clr.G.ToString();
					pens[i*step+4]=clr.B.ToString();
					pens[i*step+5]=m_lines[i].Width.ToString();
					pens[i*step+6]=((int)m_lines[i].DashStyle).ToString();

					//Marker
					pens[i*step+7]=((int)m_lines[i].MarkerType).ToString();
					clr=m_lines[i].MarkerColor;
					pens[i*step+8]=clr.A.ToString();
					pens[i*step+9]=clr.R.ToString();
					pens[i*step+10]=clr.G.ToString();
					pens[i*step+11]=clr.B.ToString();
					pens[i*step+12]=m_lines[i].MarkerHalfSize.ToString();
				}
				regkey.SetValue(nameLines+strP, pens, RegistryValueKind.MultiString);

				//color map parameters
				string[] configMapParams=new string[2+4+4];
				configMapParams[0]=fMin_ColorMap.ToString();
				configMapParams[1]=fMax_ColorMap.ToString();
				configMapParams[2]=clrmin_ColorMap.A.ToString();
				configMapParams[3]=clrmin_ColorMap.R.ToString();
				configMapParams[4]=clrmin_ColorMap.G.ToString();
				configMapParams[5]=clrmin_ColorMap.B.ToString();
				configMapParams[6]=clrmax_ColorMap.A.ToString();
				configMapParams[7]=clrmax_ColorMap.R.ToString();
				configMapParams[8]=clrmax_ColorMap.G.ToString();
				configMapParams[9]=clrmax_ColorMap.B.ToString();
				regkey.SetValue(nameColorMap+strP, configMapParams, RegistryValueKind.MultiString);
			}
			catch
			{
			}
		}
		/// <summary>
		/// Loads all the information about plot from registry.
		/// </summary>
		/// <param name="form">Form - owner for all objects</param>
		/// <param name="regkey">Open registry key</param>
		/// <param name="strP">Root string of reading</param>
		/// <returns>Plot, <see langword="null"/> in case of any data validity problems.</returns>
		public static Plot FromRegistry(Form form, RegistryKey regkey, string strP)
		{
			try
			{
				//consistency checkout
				string[] params0=(string[])regkey.GetValue(namePlotAuxi+strP);
				// The version must match exactly, and both directions must have at least one
				// scale.
				if (                   form==null
					|| params0==null                   || params0.Length<9
					|| Convert.ToInt32(params0[0])!=608
					|| Convert.ToInt32(params0[3])<=0  || Convert.ToInt32(params0[4])<=0
					)
				{
					return null;
				}

				//new parameters, strict order has to be kept
				Underlayer underlayer=Underlayer.FromRegistry(regkey, "Underlayer_"+strP);
				if (underlayer==null)
				{
					return null;
				}
				Scale scaleHor=Scale.FromRegistry(form, regkey, strP+"Plot_Hsc_0");
				Scale scaleVer=Scale.FromRegistry(form, regkey, strP+"Plot_Vsc_0");
				Plot plot;
				// Scale 0 of each direction must have the right direction and the same rectangle
				// as the saved underlayer. Otherwise loading stops.
				if (scaleHor!=null && scaleHor.LineDirection==LineDir.Hor && scaleVer!=null && scaleVer.LineDirection==LineDir.Ver  &&
					scaleHor.RelatedRect==scaleVer.RelatedRect && scaleHor.RelatedRect==underlayer.Area)
				{
					plot=new Plot(form, scaleHor, scaleVer);
				}
				else
				{
					return null;
				}

				// Copies for remaning items in plot
				plot.Underlayer.CopySize(underlayer);
				plot.Underlayer.CopyView(underlayer);
				// The ID has to be restored before extra scales and comments load, because each is
				// kept only if its ParentID equals this ID.
				plot.ID=Convert.ToInt64(params0[1]);
				plot.ImmutableParams=(Immutable)Convert.ToInt32(params0[2]);
				Scale scale;
				int count;
				int i;
				for (count=Convert.ToInt32(params0[3]), i=1; i<count; i++)
				{
					scale=Scale.FromRegistry(form, regkey, strP+"Plot_Hsc_"+i.ToString());
					// A scale that fails to load or does not match is skipped without error.
					// Counts may then differ from what was saved.
					if (scale!=null && scale.ParentID==plot.ID && scale.RelatedRect==underlayer.Area
						&& scale.LineDirection==LineDir.Hor)
					{
						plot.AddHorScale(scale);
					}
				}
				for (count=Convert.ToInt32(params0[4]), i=1; i<count; i++)
				{
					scale=Scale.FromRegistry(form, regkey, strP+"Plot_Vsc_"+i.ToString());
					if (scale!=null && scale.ParentID==plot.ID && scale.RelatedRect==underlayer.Area
						&& scale.LineDirection==LineDir.Ver)
					{
						plot.AddVerScale(scale);
					}
				}
				// Selections are restored after all scales are added, because the setters ignore
				// indices beyond the current count.
				plot.HorScaleSelected=Convert.ToInt32(params0[5]);
				plot.VerScaleSelected=Convert.ToInt32(params0[6]);
				CommentToRect comment;
				for (count=Convert.ToInt32(params0[7]), i=0; i<count; i++)
				{
					comment=CommentToRect.FromRegistry(form, regkey, strP+"Plot_Cm_"+i.ToString());
					if (comment!=null && comment.ParentID==plot.ID  && comment.ParentRect==underlayer.Area)
					{
						plot.AddComment(comment);
					}
				}

				//line settings
				string[] pens=(string[])regkey.GetValue(nameLines+strP);
				int step=13;
				// Leftover strings that do not fill a complete 13-string group are ignored.
				int count2=pens.Length/step;
				plot.ClearLines();
				for (int i2=0; i2<count2; i2++)
				{
					plot.AddLine(new MarkedLine((MarkedLineType)Convert.ToInt32(pens[i2*step]),
						Auxi_Convert.ToPen(pens, i2*step+1),
						new Marker((MarkerType)Convert.ToInt32(pens[i2*step+7]),
						Auxi_Convert.ToColor(pens, i2*step+8),  Convert.ToInt32(pens[i2*step+12]))));
				}

				//color map settings
				string[] configMapParams=(string[])regkey.GetValue(nameColorMap+strP);
				// Colour map settings are optional. If they are absent or have the wrong length,
				// the defaults from the constructor remain.
				if (configMapParams!=null && configMapParams.Length==2+4+4)
				{
					plot.ColorMapMinValue=Convert.ToDouble(configMapParams[0]);
					plot.ColorMapMaxValue=Convert.ToDouble(configMapParams[1]);
					plot.ColorMapMinColor=Auxi_Convert.ToColor(configMapParams, 2);
					plot.ColorMapMaxColor=Auxi_Convert.ToColor(configMapParams, 6);
				}

				//returns
				plot.Visible=Convert.ToBoolean(params0[8]);
				return plot;
			}
			catch
			{
				return null;
			}
		}
		/// <summary>
		/// Writes plot parameters into file for the following 'FromFile'.
		/// </summary>
		/// <param name="bw">BinaryWriter</param>
		public void IntoFile(BinaryWriter bw)
		{
			try
			{
				// Main parameters
				bw.Write(version);
				bw.Write(ID);
				bw.Write((int)ImmutableParams);
				bw.Write(scalesHor.Count);
				bw.Write(scalesVer.Count);
				bw.Write(iSelHorScale);
				bw.Write(iSelVerScale);
				bw.Write(m_comments.Count);

				// Underlayer and scales
				m_underlayer.IntoFile(bw);
				// Scale 0 of each direction is written before the rest, matching the
				// constructor-first order of reading.
				scalesHor[0].IntoFile(bw);
				scalesVer[0].IntoFile(bw);
				for (int i=1; i<scalesHor.Count; i++)
				{
					scalesHor[i].IntoFile(bw);
				}
				for (int i=1; i<scalesVer.Count; i++)
				{
					scalesVer[i].IntoFile(bw);
				}

				// Comments
				for (int i=0; i<m_comments.Count; i++)
				{
					m_comments[i].IntoFile(bw);
				}

				// Lines
				bw.Write(m_lines.Count);
				for (int i=0; i<m_lines.Count; i++)
				{
					bw.Write(Convert.ToInt32(m_lines[i].Type));                      // MarkedLineType
					Auxi_IO.Write_Pen(bw, m_lines[i].Pen);
					bw.Write(Convert.ToInt32(m_lines[i].MarkerType));
					Auxi_IO.Write_Color(bw, m_lines[i].MarkerColor);
					// Per line: type, pen, marker type, marker colour, half size.
					bw.Write(m_lines[i].MarkerHalfSize);                             // Marker Color, Type and size
				}

				//color map parameters
				bw.Write(fMin_ColorMap);
				bw.Write(fMax_ColorMap);
				Auxi_IO.Write_Color(bw, clrmin_ColorMap);
				Auxi_IO.Write_Color(bw, clrmax_ColorMap);

				//visibility
				bw.Write(Visible);
			}
			catch
			{
			}
		}
		/// <summary>
		/// Loads all the information about plot from file.
		/// </summary>
		/// <param name="form">Form - owner for all objects</param>
		/// <param name="br">BinaryReader</param>
		/// <returns>Plot, <see langword="null"/> in case of any data validity problems.</returns>
		public static Plot FromFile(Form form, BinaryReader br)
		{
			try
			{
				// Consistency checkout
				int version=br.ReadInt32();
				// Only a non-null form and this exact version are accepted. Anything else returns
				// null after reading the first int.
				if (form!=null   &&   version==608)
				{
					//new parameters, strict order has to be kept
					long id=br.ReadInt64();
					Immutable immparams=(Immutable)br.ReadInt32();
					int countHor=br.ReadInt32();
					int countVer=br.ReadInt32();
					if (countHor<=0 || countVer<=0)
					{
						return null;
					}
					// Selections are read only to advance the stream. The loaded plot keeps index
					// 0 in each direction.
					br.ReadInt32();	// iSelHorScale
					br.ReadInt32();	// iSelVerScale
					int countCmnt=br.ReadInt32();
					Underlayer underlayer=Underlayer.FromFile(br);
					Scale scaleHor=Scale.FromFile(form, br);
					Scale scaleVer=Scale.FromFile(form, br);
					Plot plot;
					if (scaleHor!=null && scaleHor.LineDirection==LineDir.Hor && scaleVer!=null && scaleVer.LineDirection==LineDir.Ver &&
						scaleHor.RelatedRect==scaleVer.RelatedRect && scaleHor.RelatedRect==underlayer.Area)
					{
						plot=new Plot(form, scaleHor, scaleVer);
					}
					else
					{
						return null;
					}

					// Copies for remaning items in plot
					plot.Underlayer.CopySize(underlayer);
					plot.Underlayer.CopyView(underlayer);
					plot.ID=id;
					plot.ImmutableParams=immparams;
					Scale scale;
					for (int i=1; i<countHor; i++)
					{
						scale=Scale.FromFile(form, br);
						// A rejected scale has already been read, so the stream position stays
						// correct for the next item.
						if (scale!=null && scale.ParentID==plot.ID && scale.RelatedRect==underlayer.Area
							&& scale.LineDirection==LineDir.Hor)
						{
							plot.AddHorScale(scale);
						}
					}
					for (int i=1; i<countVer; i++)
					{
						scale=Scale.FromFile(form, br);
						if (scale!=null && scale.ParentID==plot.ID && scale.RelatedRect==underlayer.Area
							&& scale.LineDirection==LineDir.Ver)
						{
							plot.AddVerScale(scale);
						}
					}
					CommentToRect comment;
					for (int i=0; i<countCmnt; i++)
					{
						comment=CommentToRect.FromFile(form, br);
						if (comment!=null && comment.ParentID==plot.ID  && comment.ParentRect==underlayer.Area)
						{
							plot.AddComment(comment);
						}
					}

					//pen settings
					int count=br.ReadInt32();
					// The default lines are replaced completely by the saved ones, and no padding
					// to MinLines is done here.
					plot.ClearLines();
					for (int i=0; i<count; i++)
					{
						plot.AddLine(new MarkedLine((MarkedLineType)br.ReadInt32(),
							Auxi_IO.Read_Pen(br),  new Marker((MarkerType)br.ReadInt32(),
							Auxi_IO.Read_Color(br),  br.ReadInt32())));
					}

					//color map settings
					plot.ColorMapMinValue=br.ReadDouble();
					plot.ColorMapMaxValue=br.ReadDouble();
					plot.ColorMapMinColor=Auxi_IO.Read_Color(br);
					plot.ColorMapMaxColor=Auxi_IO.Read_Color(br);

					//visibility
					plot.Visible=br.ReadBoolean();

					//returns
					return plot;
				}
				else
				{
					return null;
				}
			}
			catch
			{
				return null;
			}
		}
	}
}
