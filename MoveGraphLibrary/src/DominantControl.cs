/*
 * Wraps a Windows Forms control in a frame that can be moved and resized by its border nodes, and
 * keeps a list of SubordinateControl objects that follow it. Each constructor reads the control's
 * MinimumSize and MaximumSize to work out which directions can be resized and within what range,
 * then merges that with the requested Resizing value. DefineCover builds the grab area around the
 * control, and MoveNode turns node drags into border or whole moves, checking each new width and
 * height against the range. After each change the control's bounds are passed to the subordinates.
 * The whole state can be written to and read back from the registry or a binary stream, with the
 * subordinates' records stored after the dominant's own values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;

namespace MoveGraphLibrary
{
	/// <summary>
	/// The frame is not drawn as a control of its own: its outer edges are the control's bounds
	/// widened by m_framewidth on every side, and Left, Top, Width, Height and Location all report
	/// that outer rectangle.
	/// </summary>
	public class DominantControl: GraphicalObject
	{
		/// <summary>
		/// The control being framed; every size and position in this class is read from or written
		/// to it directly.
		/// </summary>
		private Control							m_control;
		/// <summary>
		/// Each subordinate gets a back reference to this object when it is added through
		/// AddSubordinate.
		/// </summary>
		private List<SubordinateControl>		m_subordinates = new List<SubordinateControl>();
		private int								m_nodesize;
		/// <summary>
		/// Width of the band around the control, kept at 2 or more; m_nodesize is kept at least
		/// this large.
		/// </summary>
		private int								m_framewidth;
		/// <summary>
		/// Resizing actually in force, set by merging the requested value with resizeByAnalysis.
		/// </summary>
		private Resizing						resize;
		/// <summary>
		/// Allowed width and height range, checked by MoveNode before it applies any border move.
		/// </summary>
		private RectRange						range;
		/// <summary>
		/// Written first by IntoRegistry and IntoFile and compared on reading, so records with
		/// another value are rejected.
		/// </summary>
		private int								m_version = 0x00000259;
		/// <summary>
		/// Two spaces stand for "no tag"; the Tag setter turns null or empty input back into this
		/// value.
		/// </summary>
		private string							m_tag = "  ";
		
		// Die folgenden Variablen dienen nur der grafischen Darstellung der Steuerung für die Größenänderung des Rahmens  

		private bool							bDrawPrompts;
		/// <summary>
		/// Thickness of the prompt markers drawn by Draw, kept no larger than m_framewidth.
		/// </summary>
		private int								widthPrompts;
		private SolidBrush						brushPrompts;
		
		/// <summary>
		/// Smallest width or height the range analysis allows, even when the control's own
		/// MinimumSize is smaller.
		/// </summary>
		private int				  				minsize = 10;
		/// <summary>
		/// Directions the control's size limits allow; a requested Resizing can narrow this but
		/// never widen it.
		/// </summary>
		private Resizing						resizeByAnalysis;

		/// <summary>
		/// The first control in the array becomes the dominant one and every later control becomes
		/// a subordinate, in array order; an empty array makes ctrls[0] throw.
		/// </summary>
		public DominantControl(Control[] ctrls, Resizing resizeForced, bool bMove, int nodewidth, int frwidth)
		{
			m_control = ctrls[0];
			// For example, frwidth -1 gives a frame width of 2, and nodewidth 1 with that frame
			// gives a node size of 2.
			m_framewidth = Math.Max(Math.Abs(frwidth),2);
			m_nodesize = Math.Max(Math.Abs(nodewidth),m_framewidth);
			Movable = bMove;
			// Must run before the switch below, because it sets resizeByAnalysis and range from
			// the control's size limits.
			ResizingAndRange();
			// With analysis Any the requested value is used as is; with NS or WE only a request
			// for None can change it; with None nothing can. For example, analysis WE and request
			// Any give WE, while analysis WE and request None give None.
			switch(resizeByAnalysis)
			{
				case Resizing.Any :
					resize = resizeForced;
					break;
				case Resizing.NS   :
				case Resizing.WE   :	
					resize = (resizeForced==Resizing.None ? resizeForced : resizeByAnalysis);
					break;
				case Resizing.None :
					resize = resizeByAnalysis;
					break;
			}						;
			bDrawPrompts = false;
			// With the smallest frame width of 2 the prompts are 2 pixels thick, otherwise 3.
			widthPrompts = Math.Min(3,m_framewidth);
			brushPrompts = new SolidBrush(Color.DarkGray);
			for(int i=1; i<ctrls.Length; i++)
			{
				AddSubordinate(new SubordinateControl(ctrls[i]));
			}
			// Records the subordinates' current places as their forced positions after all of them
			// have been added.
			SaveSubordinatePositionsAsForced();
		}
		/// <summary>
		/// The shorter overloads fill in Resizing.Any, movable true, node size 9 and frame width 6
		/// for whatever they leave out.
		/// </summary>
		public DominantControl(Control[] ctrls, Resizing resizeForced, int nodewidth, int frwidth)  :
					this(ctrls,resizeForced,true,nodewidth,frwidth) { }
		public DominantControl(Control[] ctrls, Resizing resizeForced, bool bMove)  :
					this(ctrls,resizeForced,bMove,9,6) { }
		public DominantControl(Control[] ctrls, Resizing resizeForced)  :
					this(ctrls,resizeForced,true,9,6) { }
		public DominantControl(Control[] ctrls, bool bMove, int nodewidth, int frwidth)	 :
					this(ctrls,Resizing.Any,bMove,nodewidth,frwidth) { }
		public DominantControl(Control[] ctrls, int nodewidth, int frwidth)  :
					this(ctrls,Resizing.Any,true,nodewidth,frwidth) { }
		public DominantControl(Control[] ctrls, bool bMove)  :
					this(ctrls,Resizing.Any,bMove,9,6) { }
		public DominantControl(Control[] ctrls)  :
					this(ctrls,Resizing.Any,true,9,6) { }
			
		/// <summary>
		/// Same set-up as the array constructor, but with no subordinates, so the final save step
		/// has nothing to record.
		/// </summary>
		public DominantControl(Control ctrl, Resizing resizeForced, bool bMove, int nodewidth, int frwidth)
		{
			m_control = ctrl;
			m_framewidth = Math.Max(Math.Abs(frwidth),2);
			m_nodesize = Math.Max(Math.Abs(nodewidth),m_framewidth);
			Movable = bMove;
 			ResizingAndRange();
			switch(resizeByAnalysis)
			{
				case Resizing.Any :
					resize = resizeForced;
					break;
				case Resizing.NS   :
				case Resizing.WE   :	
					resize = (resizeForced==Resizing.None ? resizeForced : resizeByAnalysis);
					break;
				case Resizing.None :
					resize = resizeByAnalysis;
					break;
			}						;
			bDrawPrompts = false;
			widthPrompts = Math.Min(3,m_framewidth);
			brushPrompts = new SolidBrush(Color.DarkGray);
			SaveSubordinatePositionsAsForced();
		}
		public DominantControl(Control ctrl, Resizing resizeForced, int nodewidth, int frwidth)  :
					this(ctrl,resizeForced,true,nodewidth,frwidth) { }
		public DominantControl(Control ctrl, Resizing resizeForced, bool bMove)  :
					this(ctrl,resizeForced,bMove,9,6) { }			
		public DominantControl(Control ctrl, Resizing resizeForced)  :
					this(ctrl,resizeForced,true,9,6) { }
		public DominantControl(Control ctrl, bool bMove, int nodewidth, int frwidth)	 :
					this(ctrl,Resizing.Any,bMove,nodewidth,frwidth) { }
		public DominantControl(Control ctrl, int nodewidth, int frwidth)  :
					this(ctrl,Resizing.Any,true,nodewidth,frwidth) { }
		public DominantControl(Control ctrl, bool bMove)  :
					this(ctrl,Resizing.Any,bMove,9,6) { }
		public DominantControl(Control ctrl)  :
					this(ctrl,Resizing.Any,true,9,6) { }
		
		/// <summary>
		/// Same as the array constructor, with the first list item as the dominant control.
		/// </summary>
		public DominantControl(List<Control> ctrls, Resizing resizeForced, bool bMove, int nodewidth, int frwidth)
		{
			m_control = ctrls[0];
			m_framewidth = Math.Max(Math.Abs(frwidth),2);
			m_nodesize = Math.Max(Math.Abs(nodewidth),m_framewidth);
			Movable = bMove;
			ResizingAndRange();
			switch(resizeByAnalysis)
			{
				case Resizing.Any :
					resize = resizeForced;
					break;
				case Resizing.NS   :
				case Resizing.WE   :	
					resize = (resizeForced==Resizing.None ? resizeForced : resizeByAnalysis);
					break;
				case Resizing.None :
					resize = resizeByAnalysis;
					break;
			}						;
			bDrawPrompts = false;
			widthPrompts = Math.Min(3,m_framewidth);
			brushPrompts = new SolidBrush(Color.DarkGray);
			for(int i=1; i<ctrls.Count; i++)
			{
				AddSubordinate(new SubordinateControl(ctrls[i]));
			}
			SaveSubordinatePositionsAsForced();
		}
		public DominantControl(List<Control> ctrls, Resizing resizeForced, int nodewidth, int frwidth)  :
				this(ctrls,resizeForced,true,nodewidth,frwidth) { }
		public DominantControl(List<Control> ctrls, Resizing resizeForced, bool bMove)  :
				this(ctrls,resizeForced,bMove,9,6) { }
		public DominantControl(List<Control> ctrls, Resizing resizeForced)  :
				this(ctrls,resizeForced,true,9,6) { }
		public DominantControl(List<Control> ctrls, bool bMove, int nodewidth, int frwidth)	 :
				this(ctrls,Resizing.Any,bMove,nodewidth,frwidth) { }
		public DominantControl(List<Control> ctrls, int nodewidth, int frwidth)  :
				this(ctrls,Resizing.Any,true,nodewidth,frwidth) { }
		public DominantControl(List<Control> ctrls, bool bMove)  :
				this(ctrls,Resizing.Any,bMove,9,6) { }
		public DominantControl(List<Control> ctrls)  :
				this(ctrls,Resizing.Any,true,9,6) { }

		
		/// <summary>
		/// Sizes below minsize are raised to it before comparing. A control with equal MinimumSize
		/// and MaximumSize on both axes, such as the default 0 by 0, gets Resizing.None and a range
		/// fixed at its current size. With MinimumSize 50x20 and MaximumSize 300x20 the result is
		/// WE with width 50 to 300 and height 20.
		/// </summary>
		private void ResizingAndRange()
		{
			int minw = m_control.MinimumSize.Width, maxw = m_control.MaximumSize.Width;
			int minh = m_control.MinimumSize.Height, maxh = m_control.MaximumSize.Height;
			// Equal minimum and maximum width means the width cannot change, so only the height is
			// looked at.
			if(minw==maxw)
				if(minh==maxh)								// Keine Skalierung möglich!
				{
					resizeByAnalysis = Resizing.None;
					// A fixed-size control still gets a range of at least minsize by minsize, so
					// the range never has a zero side.
					int w = Math.Max(minsize,m_control.Width);
					int h = Math.Max(minsize,m_control.Height);
					range = new RectRange(w,w,h,h);
				}
				else										// Nur Größenänderung in y-Richtung möglich!
				{
					minw = Math.Max(minsize,minw);
					minh = Math.Max(minsize,minh);
					// A maximum below the raised minimum is lifted to it; the axis is then
					// resizable only if the maximum is still strictly greater.
					maxh = Math.Max(minh,maxh);
					if(minh<maxh)
						resizeByAnalysis = Resizing.NS;
					else
						resizeByAnalysis = Resizing.None;
					range = new RectRange(minw,minw,minh,maxh);
				}
			else
			{											// Min- und Maxwerte sind nicht gleich!
				// Width limits differ here, but after raising, the height limits may still turn
				// out equal.
				minh = Math.Max(minsize,minh);
				maxh = Math.Max(minh,maxh);
				if(minh==maxh)							// Skalierung nur in x-Richtung möglich!
				{
					minw = Math.Max(minsize,minw);
					maxw = Math.Max(minw,maxw);
					if(minw<maxw)
						resizeByAnalysis = Resizing.WE;
					else
						resizeByAnalysis = Resizing.None;
					range = new RectRange(minw,maxw,minh,minh);
				}
				else											// Skalierung in x-Richtung und y-Richtung möglich!
				{
					minw = Math.Max(minsize,minw);
					maxw = Math.Max(minw,maxw);
					minh = Math.Max(minsize,minh);
					maxh = Math.Max(minh,maxh);
					// Both axes were found to differ before raising, but raising to minsize can
					// make either pair equal, so each axis is tested again.
					if(minw!=maxw)
						if(minh==maxh)
							resizeByAnalysis = Resizing.WE;
						else
							resizeByAnalysis = Resizing.Any;
					else
						if(minh!=maxh)
							resizeByAnalysis = Resizing.NS;
						else
							resizeByAnalysis = Resizing.None;
					range = new RectRange(minw,maxw,minh,maxh);
				}
			}
		}
		
		public int Version { get {return m_version;} }
		
		public Control Control { get {return m_control;} }
		
		public List<SubordinateControl> Subordinates { get {return m_subordinates;} }
		/// <summary>
		/// A subordinate whose control lies wholly inside the frame would be hidden under it, so it
		/// is moved 6 pixels to the right of the frame, level with the top of the control.
		/// </summary>
		public void AddSubordinate(SubordinateControl sub)
		{
			Rectangle fr = FrameArea;
			if(fr.Contains(sub.Control.Bounds))
				sub.Location = new Point(fr.Right+6,fr.Top+m_framewidth);
			sub.Dominant = this;
			m_subordinates.Add(sub);
		}
		/// <summary>
		/// Counts only subordinates whose Visible and VisibleAsMember are both true; IntoMover
		/// inserts exactly these.
		/// </summary>
		public int VisibleSubordinates
		{
			get
			{
				int i,anz=0;
				for(i=0; i<m_subordinates.Count; i++)
					if(m_subordinates[i].Visible && m_subordinates[i].VisibleAsMember)
						anz += 1;
				return anz;
			}
		}
		public int InvisibleSubordinates
		{
			get
			{
				return m_subordinates.Count - VisibleSubordinates;
			}
		}
		/// <summary>
		/// Searches from the end, so with duplicate IDs the last match wins; when nothing matches
		/// the loop ends at -1, which is returned.
		/// </summary>
		public int OrderOfSubordinate(long idSearch)
		{
			int i;
			for(i=m_subordinates.Count-1; i>=0; i-=1)
				if(idSearch==m_subordinates[i].ID)
					break;
			return i;
		}
		/// <summary>
		/// Builds a new DominantControl around the chosen subordinate's control with default
		/// settings. The old dominant control becomes its first subordinate and the others follow
		/// in their old order. This object is not changed, and an index out of range returns null.
		/// </summary>
		public DominantControl SwitchDominant(int iDom)
		{
			if(0<=iDom && iDom<m_subordinates.Count)
			{
				DominantControl dom = new DominantControl(m_subordinates[iDom].Control);
				dom.AddSubordinate(new SubordinateControl(Control));
				for(int i=0; i<m_subordinates.Count; i++)
				if(i != iDom)
					dom.AddSubordinate(new SubordinateControl(m_subordinates[i].Control));
				return dom;
			}
			else
				return null;
		}
		/// <summary>
		/// Finds the subordinate holding this exact control and switches to it; a control that is
		/// not a subordinate gives null.
		/// </summary>
		public DominantControl SwitchDominant(Control ctrl)
		{
			for(int i=0; i<m_subordinates.Count; i++)
			if(ctrl == m_subordinates[i].Control)
				return SwitchDominant(i);
			return null;	
		}
		
		/// <summary>
		/// The control itself is shown only when Visible and VisibleAsMember are both true.
		/// Subordinates receive the new value as their VisibleAsMember, so hiding the dominant
		/// hides them too.
		/// </summary>
		public new bool Visible
		{
			get
			{
				return base.Visible;
			}
			set
			{
				base.Visible = value;
				m_control.Visible = (base.Visible && base.VisibleAsMember);
				foreach(SubordinateControl sub in m_subordinates)
				{
					sub.VisibleAsMember = value;
				}
			}
		}
		public new bool VisibleAsMember
		{
			get 
			{ 
				return base.VisibleAsMember; 
			}
			set 
			{ 
				base.VisibleAsMember = value; 
				m_control.Visible = (base.Visible && base.VisibleAsMember);
				foreach(SubordinateControl sub in m_subordinates)
				{
					sub.VisibleAsMember = value;
				}
			}
		}
		/// <summary>
		/// Sets the base flags directly instead of going through the setters above, and makes every
		/// subordinate fully visible.
		/// </summary>
		public void VisibleAll()
		{
			base.Visible = true;
			base.VisibleAsMember = true;
			foreach(SubordinateControl sub in m_subordinates)
			{
				sub.Visible = true;
				sub.VisibleAsMember = true;
			}
		}
		/// <summary>
		/// Union of the control and the visible subordinates' controls; the frame band around the
		/// control is not included.
		/// </summary>
		public Rectangle RectAround
		{
			get
			{
				Rectangle rc = m_control.Bounds;
				for(int i=0; i<m_subordinates.Count; i++)
				{
					if(m_subordinates[i].Visible && m_subordinates[i].VisibleAsMember)
						rc = Rectangle.Union(rc,m_subordinates[i].Control.Bounds);
				}
				return rc;
			}
		}
		/// <summary>
		/// After the font changes, the subordinates and the cover are refreshed from the control's
		/// current bounds.
		/// </summary>
		public Font Font
		{
			get
			{
				return m_control.Font;
			}
			set
			{
				m_control.Font = value;
				m_control.Update();
				InformRelatedElements();
				DefineCover();
			}
		}
		public Font SubordinatesFont
		{
			get
			{
				// Reads the first subordinate's font only, so at least one subordinate is needed;
				// with none the index throws.
				return m_subordinates[0].Font;
			}
			set
			{
				for(int i=0; i<m_subordinates.Count; i++)
					m_subordinates[i].Font = value;
			}
		}
		public Color ControlColor
		{
			get
			{
				return m_control.BackColor;
			}
			set
			{
				m_control.BackColor = value;
			}
		}
		public int NodeSize
		{
			get
			{
				return m_nodesize;
			}
			set
			{
				// Kept at least as large as the frame width, and the cover is rebuilt so the new
				// node size takes effect.
				m_nodesize = Math.Max(Math.Abs(value),m_framewidth);
				DefineCover();
			}
		}
		public int FrameWidth
		{
			get
			{
				return m_framewidth;
			}
			set
			{
				// Rebuilds the cover for the new band and shrinks the prompts to fit it; for
				// example, a frame width of 2 gives prompts 2 pixels wide.
				m_framewidth = Math.Max(2,Math.Abs(value));
				DefineCover();
				widthPrompts = Math.Min(3,m_framewidth);
			}
		}
		/// <summary>
		/// Same merge rule as the constructor: with analysis NS or WE only None is accepted and any
		/// other value leaves the current setting as it is; with analysis None the result is always
		/// None.
		/// </summary>
		public Resizing Resizing
		{
			get
			{
				return resize;
			}
			set
			{
				switch(resizeByAnalysis)
				{
					case Resizing.Any :
						resize = value;
						break;
					case Resizing.NS   :
					case Resizing.WE   :	
						if(value == Resizing.None)
							resize = Resizing.None;
						break;
					case Resizing.None :
						resize = Resizing.None;
						break;
				}
				DefineCover();
			}
		}
		/// <summary>
		/// Outer corner of the frame; for example, a frame width of 6 and a control at (100,50)
		/// give (94,44). The setter reverses this offset.
		/// </summary>
		public Point Location
		{
			get
			{
				return new Point(m_control.Left-m_framewidth,m_control.Top-m_framewidth);
			}
			set
			{
				m_control.Location = new Point(value.X+m_framewidth,value.Y+m_framewidth);
				DefineCover();
			}
		}
		public int Left
		{
			get
			{
				return m_control.Left - m_framewidth;
			}
		}
		public int Right
		{
			get
			{
				return m_control.Right + m_framewidth;
			}
		}
		public int Top
		{
			get
			{
				return m_control.Top - m_framewidth;
			}
		}
		public int Bottom
		{
			get
			{
				return m_control.Bottom + m_framewidth;
			}
		}
		public int Width
		{
			get
			{
				return m_control.Width + 2*m_framewidth;
			}
		}
		public int Height
		{
			get
			{
				return m_control.Height + 2*m_framewidth;
			}
		}
		/// <summary>
		/// For example, a control at (10,10) sized 100x40 with a frame width of 6 gives a frame
		/// rectangle at (4,4) sized 112x52.
		/// </summary>
		public Rectangle FrameArea
		{
			get
			{
				Rectangle rc = m_control.Bounds;
				rc.Inflate(m_framewidth,m_framewidth);
				return rc;
			}
		}
		public string Tag
		{
			get 
			{ 
				return m_tag; 
			}
			set 
			{ 
				if(!string.IsNullOrEmpty(value))
					m_tag = value;
				else
					m_tag = "  ";
			}
		}
		public bool ShowPrompts
		{
			get
			{
				return bDrawPrompts;
			}
			set
			{
				bDrawPrompts = value;
			}
		}
		public Color PromptsColor
		{
			get
			{
				return brushPrompts.Color;
			}
			set
			{
				brushPrompts.Color = value;
			}
		}
		public int PromptsWidth
		{
			get
			{
				return widthPrompts;
			}
			set
			{
				int w = Math.Abs(value);
				// Kept between 3 and the frame width; when the frame width is 2 the result is 2,
				// because the upper bound is applied last.
				widthPrompts = Math.Min(Math.Max(3,w),m_framewidth);
			}
		}
		
		/// <summary>
		/// Passed on to every subordinate, visible or not, before the base value is set.
		/// </summary>
		public new bool Movable
		{
			get
			{
				return base.Movable;
			}
			set
			{
				for(int i=0; i<m_subordinates.Count; i++)
				{
					m_subordinates[i].Movable = value;
				}
				base.Movable = value;
			}
		}
		/// <summary>
		/// Like Movable, this is passed on to every subordinate, whatever its visibility.
		/// </summary>
		public new bool TransparentForMover
		{
			get
			{
				return base.TransparentForMover;
			}
			set
			{
				for(int i=0; i<m_subordinates.Count; i++)
				{
					m_subordinates[i].TransparentForMover = value;
				}
				base.TransparentForMover = value;
			}
		}
		public void IntoMover(Mover mover, int iPos)
		{
			// iPos may equal mover.Count, which puts the items at the end; any value outside 0 to
			// Count is ignored.
			if(iPos<0 || mover.Count<iPos)
				return;
			// The dominant and then each visible subordinate are inserted at the same index iPos.
			mover.Insert(iPos,this);
			for(int i=0; i<m_subordinates.Count; i++)
			{
				if(m_subordinates[i].Visible && m_subordinates[i].VisibleAsMember)
				{
					mover.Insert(iPos,m_subordinates[i]);
				}
			}
		}
		public int PositionsInMover
		{
			get
			{
				// Matches the number of items IntoMover inserts: the dominant itself plus each
				// visible subordinate.
				return 1 + VisibleSubordinates;
			}
		}
		
		/// <summary>
		/// Gives each subordinate the control's current bounds; called after every move or resize
		/// so they can follow it.
		/// </summary>
		private void InformRelatedElements()
		{
			for(int i=0; i<m_subordinates.Count; i++)
				m_subordinates[i].ParentRect = m_control.Bounds;
		}
		/// <summary>
		/// Calls CheckLocation on every subordinate without stopping early, and returns true if any
		/// of them reported true.
		/// </summary>
		public bool CheckSubordinates()
		{
			bool b=false;
			for(int i=0; i<m_subordinates.Count; i++)
			{
				if(m_subordinates[i].CheckLocation()) b = true;
			}
			return b;
		}
		/// <summary>
		/// Called at the end of every constructor.
		/// </summary>
		public void SaveSubordinatePositionsAsForced()
		{
			for(int i=0; i<m_subordinates.Count; i++)
				m_subordinates[i].SaveCurrentPositionAsForced();
		}
		
		/// <summary>
		/// Prompts are drawn only when the frame is shown, prompts are switched on, and the frame
		/// is movable and not transparent. With Resizing.None nothing is drawn.
		/// </summary>
		public void Draw(Graphics grfx)
		{
			if(Visible && VisibleAsMember && bDrawPrompts)
			{
				if(Movable && !TransparentForMover)
				{
					int lft = m_control.Left;
					int rgt = m_control.Right;
					int top = m_control.Top;
					int bot = m_control.Bottom;
				
					int middleX = (lft+rgt) / 2;
					int middleY = (top+bot) / 2;
				
					int sizeEmphasis = 50;
					// Middle markers are a fifth of the side, capped at 50 pixels; for example, a
					// 100x40 control gives 20 and 8.
					int dxEmphasis = Math.Min((rgt-lft)/5,sizeEmphasis);
					int dyEmphasis = Math.Min((bot-top)/5,sizeEmphasis);
				
					// Widens the edges by the prompt width, so edge markers fill the band just
					// outside the control and corner squares of widthPrompts+3 reach 3 pixels
					// inside it.
					lft = lft - widthPrompts;
					rgt = rgt + widthPrompts;
					top = top - widthPrompts;
					bot = bot + widthPrompts;

					// Any draws all four corners and all four edge middles; NS drops the side
					// middles and WE drops the top and bottom middles.
					if(resize == Resizing.Any)
					{
						Rectangle[] arrPrompts = new Rectangle[8]
                       		{new Rectangle(lft,                 top,                widthPrompts+3,widthPrompts+3),
		                    new Rectangle(middleX-dxEmphasis/2, top,                dxEmphasis,    widthPrompts),
		                    new Rectangle(rgt-(widthPrompts+3), top,                widthPrompts+3,widthPrompts+3),
		                    new Rectangle(rgt-widthPrompts,     middleY-dyEmphasis/2,widthPrompts,  dyEmphasis),
		                    new Rectangle(rgt-(widthPrompts+3), bot-(widthPrompts+3),widthPrompts+3,widthPrompts+3),
		                    new Rectangle(middleX-dxEmphasis/2, bot-widthPrompts,   dxEmphasis,    widthPrompts),
		                    new Rectangle(lft,                  bot-(widthPrompts+3),widthPrompts+3,widthPrompts+3),
		                    new Rectangle(lft,                  middleY-dyEmphasis/2,widthPrompts,  dyEmphasis)};
						foreach(Rectangle rc in arrPrompts) grfx.FillRectangle(brushPrompts,rc);
					}
					else if(resize == Resizing.NS)
					{
						Rectangle[] arrPrompts = new Rectangle[6]
                       		{new Rectangle(lft,                 top,                widthPrompts+3,widthPrompts+3),
		                    new Rectangle(middleX-dxEmphasis/2, top,                dxEmphasis,    widthPrompts),
		                    new Rectangle(rgt-(widthPrompts+3), top,                widthPrompts+3,widthPrompts+3),
		                    new Rectangle(rgt-(widthPrompts+3), bot-(widthPrompts+3),widthPrompts+3,widthPrompts+3),
		                    new Rectangle(middleX-dxEmphasis/2, bot-widthPrompts,   dxEmphasis,    widthPrompts),
		                    new Rectangle(lft,                  bot-(widthPrompts+3),widthPrompts+3,widthPrompts+3)};
						foreach(Rectangle rc in arrPrompts) grfx.FillRectangle(brushPrompts,rc);
					}
					else if(resize == Resizing.WE)
					{
						Rectangle[] arrPrompts = new Rectangle[6] 
		                    {new Rectangle(lft,                  top,                widthPrompts+3,widthPrompts+3),
		                    new Rectangle(rgt-(widthPrompts+3), top,                widthPrompts+3,widthPrompts+3),
		                    new Rectangle(rgt-widthPrompts,     middleY-dyEmphasis/2,widthPrompts,  dyEmphasis),
		                    new Rectangle(rgt-(widthPrompts+3), bot-(widthPrompts+3),widthPrompts+3,widthPrompts+3),
		                    new Rectangle(lft,                  bot-(widthPrompts+3),widthPrompts+3,widthPrompts+3),
		                    new Rectangle(lft,                  middleY-dyEmphasis/2,widthPrompts,  dyEmphasis)};
						foreach(Rectangle rc in arrPrompts) grfx.FillRectangle(brushPrompts,rc);
					}
				}
			}
		}
		/// <summary>
		/// The cover spans the control itself, with right and bottom given as the last pixel inside
		/// it, and uses the current resize mode, movability, node size and frame width.
		/// </summary>
		public override void DefineCover()
		{
			cover = new Cover(m_control.Left,m_control.Right-1,m_control.Top,m_control.Bottom-1,resize,Movable,
			                  m_nodesize,m_framewidth);
			for(int i=0; i<=7; i+=1)
				cover.SetNodeClearance(i,true);
			// Transparency is also forced onto the subordinates here, so a rebuilt transparent
			// cover always carries them along.
			if(TransparentForMover)
			{
				cover.SetBehaviour(Behaviour.Transparent);
				for(int i=0; i<m_subordinates.Count; i++)
					m_subordinates[i].TransparentForMover = true;
			}
		}
		
		public override void Move(int dx, int dy)
		{
			m_control.Left += dx;
			m_control.Top += dy;
			InformRelatedElements();
		}
		/// <summary>
		/// Only left-button drags act. As the code treats them, nodes 0 to 7 run clockwise from the
		/// top-left corner and node 8 moves the whole frame. Each axis is checked by itself with no
		/// clamping. For example, with height 100 and minimum height 50, dragging node 1 down by 60
		/// gives 40, so the step is ignored; with dy of -20 and a maximum of 150 the top moves up
		/// 20 and the height becomes 120.
		/// </summary>
		public override bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons mb)
		{
			bool b=false;
			if(mb == MouseButtons.Left)
			{
				int w,h;
				switch(resize)
				{
					case Resizing.Any :
						switch(i)
						{
							case 0 : h = m_control.Height - dy;
									 if(range.MinHeight<=h && h<=range.MaxHeight)
									 {
										MoveBorder_Top(dy);
										b=true;
									 }
									 // Corner nodes test width and height separately, so one axis
									 // can move while the other is refused.
									 w = m_control.Width - dx;
									 if(range.MinWidth<=w && w<=range.MaxWidth)
									 {
										MoveBorder_Left(dx);
										b=true;
									 }
									 break;
							case 1 : h = m_control.Height - dy;
									 if(range.MinHeight<=h && h<=range.MaxHeight)
									 {
										MoveBorder_Top(dy);
										b=true;
									 }
									 break;
							case 2 : h = m_control.Height - dy;
									 if(range.MinHeight<=h && h<=range.MaxHeight)
									 {
										MoveBorder_Top(dy);
										b=true;
									 }
									 w = m_control.Width + dx;
									 if(range.MinWidth<=w && w<=range.MaxWidth)
									 {
										MoveBorder_Right(dx);
										b=true;
									 }
									 break;
							case 3 : w = m_control.Width + dx;
									 if(range.MinWidth<=w && w<=range.MaxWidth)
									 {
										MoveBorder_Right(dx);
										b=true;
									 }
									 break;
							case 4 : h = m_control.Height + dy;
									 if(range.MinHeight<=h && h<=range.MaxHeight)
									 {
										MoveBorder_Bottom(dy);
										b=true;
									 }
									 w = m_control.Width + dx;
									 if(range.MinWidth<=w && w<=range.MaxWidth)
									 {
										MoveBorder_Right(dx);
										b=true;
									 }
									 break;
							case 5 : h = m_control.Height + dy;
									 if(range.MinHeight<=h && h<=range.MaxHeight)
									 {
										MoveBorder_Bottom(dy);
										b=true;
									 }
									 break;
							case 6 : h = m_control.Height + dy;
									 if(range.MinHeight<=h && h<=range.MaxHeight)
									 {
										MoveBorder_Bottom(dy);
										b=true;
									 }
									 w = m_control.Width - dx;
									 if(range.MinWidth<=w && w<=range.MaxWidth)
									 {
										MoveBorder_Left(dx);
										b=true;
									 }
									 break;
							case 7 : w = m_control.Width - dx;
									 if(range.MinWidth<=w && w<=range.MaxWidth)
									 {
										MoveBorder_Left(dx);
										b=true;
									 }
									 break;
							// A whole move returns false, but Move passes the new bounds to the
							// subordinates itself.
							case 8 : Move(dx,dy);
									 break;
						}  
						break;
					case Resizing.NS   :
						switch(i)
						{
							case 0 :
							case 1 :
							case 2 : h = m_control.Height - dy;
									 if(range.MinHeight<=h && h<=range.MaxHeight)
									 {
										MoveBorder_Top(dy);
										b=true;
									 }
									 break;
							case 4 : 
							case 5 :
							case 6 : h = m_control.Height + dy; 
									 if(range.MinHeight<=h && h<=range.MaxHeight)
									 {
										MoveBorder_Bottom(dy);
										b=true;
									 }
									 break;
							case 8 : Move(dx,dy);
									 break;
						}  
						break;
					case Resizing.WE   :
						switch(i)
						{
							case 0 : 
							case 6 :
							case 7 :
									 w = m_control.Width - dx;
									 if(range.MinWidth<=w && w<=range.MaxWidth)
									 {
										MoveBorder_Left(dx);
										b=true;
									 }
									 break;
							case 2 : 
							case 3 :
							case 4 : w = m_control.Width + dx;
									 if(range.MinWidth<=w && w<=range.MaxWidth)
									 {
										MoveBorder_Right(dx);
										b=true;
									 }
									 break;
							case 8 : Move(dx,dy);
									 break;
						}  
						break;
					// A frame that cannot be resized moves as a whole from any node.
					case Resizing.None :
						Move(dx,dy);
						break;
				}
			}
			// Only real resizes get here with b true, so the subordinates are updated once per
			// accepted step.
			if(b)
				InformRelatedElements();
			return b;
		}
		/// <summary>
		/// Moving the top edge shifts Top and changes Height by the opposite amount, so the bottom
		/// edge stays where it is.
		/// </summary>
		private void MoveBorder_Top(int dy)
		{
			m_control.Top += dy;
			m_control.Height -= dy;
		}
		private void MoveBorder_Bottom(int dy)
		{
			m_control.Height += dy;
		}
		/// <summary>
		/// Moving the left edge works the same way: the right edge stays where it is.
		/// </summary>
		private void MoveBorder_Left(int dx)
		{
			m_control.Left += dx;
			m_control.Width -= dx;
		}	
		private void MoveBorder_Right(int dx)
		{
			m_control.Width += dx;
		}
		
		/// <summary>
		/// Everything is stored as one 33-entry multi-string value. Each subordinate is stored
		/// under the name plus "_Sub_" and its index. Any exception is swallowed, so a failure can
		/// leave only part of the data written.
		/// </summary>
		public void IntoRegistry(RegistryKey regkey, string name)
		{
			try
			{
				// The entry order is fixed and FromRegistry reads by index: 0 version, 5 bounds, 9
				// and 11 the size limits, 13 to 15 resizing, node size and frame width, 17 tag, 18
				// font, 21 back color, 25 to 27 prompts, 31 subordinate count, 32 transparency.
				regkey.SetValue(name,
					new string[33] {m_version.ToString(),
									Visible.ToString(),
									VisibleAsMember.ToString(),
									Movable.ToString(),
					                ID.ToString(),
					            	m_control.Left.ToString(),
					            	m_control.Top.ToString(),
					            	m_control.Width.ToString(),
					            	m_control.Height.ToString(),
					            	m_control.MinimumSize.Width.ToString(),
					            	m_control.MinimumSize.Height.ToString(),
					            	m_control.MaximumSize.Width.ToString(),
					            	m_control.MaximumSize.Height.ToString(),
					            	((int)(Resizing)).ToString(),
					            	NodeSize.ToString(),
					            	m_framewidth.ToString(),
					            	ParentID.ToString(),
					                Tag,
					                m_control.Font.Name.ToString(),
					                m_control.Font.SizeInPoints.ToString(),
					                ((int)(m_control.Font.Style)).ToString(),
					               	m_control.BackColor.A.ToString(),
								   	m_control.BackColor.R.ToString(),
								   	m_control.BackColor.G.ToString(),
								   	m_control.BackColor.B.ToString(),
									ShowPrompts.ToString(),
					                PromptsWidth.ToString(),
					               	PromptsColor.A.ToString(),
								   	PromptsColor.R.ToString(),
								   	PromptsColor.G.ToString(),
								   	PromptsColor.B.ToString(),
					            	m_subordinates.Count.ToString(),
					            	TransparentForMover.ToString()				
					        	}
						   ,RegistryValueKind.MultiString);
				int i;
				for(i=0; i<m_subordinates.Count; i++)
				{
					m_subordinates[i].IntoRegistry(regkey,name+"_Sub_"+i.ToString());
				}
			}
			catch {}
		}
		/// <summary>
		/// Returns null for a missing value, a wrong entry count, a different version or any
		/// exception while reading. Entry 0 of ctrls receives the dominant control and later
		/// entries receive the subordinates.
		/// </summary>
		public static DominantControl FromRegistry(RegistryKey regkey, string name, Control[] ctrls)
		{
			try
			{
				string[] values = (string[])regkey.GetValue(name);
				if(values!=null && values.Length==33 && Convert.ToInt32(values[0])==0x00000259)
				{
					// Bounds and size limits are put on the control before the constructor runs,
					// so its range analysis works on the stored limits.
					ctrls[0].Bounds = Auxi_Convert.ToRectangle(values,5);
					ctrls[0].MinimumSize = Auxi_Convert.ToSize(values,9);
					ctrls[0].MaximumSize = Auxi_Convert.ToSize(values,11);
					DominantControl dom = 
							new DominantControl(ctrls[0],(Resizing)Convert.ToInt32(values[13]),
					                            	Convert.ToBoolean(values[3]),Convert.ToInt32(values[14]),Convert.ToInt32(values[15]));
					if(dom !=null)
					{
						dom.ID = Convert.ToInt64(values[4]);
						dom.ParentID = Convert.ToInt64(values[16]);
						dom.Tag = values[17];
						dom.Font = Auxi_Convert.ToFont(values,18);
						dom.ControlColor = Auxi_Convert.ToColor(values,21);
						dom.Visible = Convert.ToBoolean(values[1]);
						dom.VisibleAsMember = Convert.ToBoolean(values[2]);
						dom.ShowPrompts = Convert.ToBoolean(values[25]);
						dom.PromptsWidth = Convert.ToInt32(values[26]);
						dom.PromptsColor = Auxi_Convert.ToColor(values,27);
						int i;
						int anz = Convert.ToInt32(values[31]);
						// Subordinates are limited to the controls supplied; stored ones beyond
						// that are skipped, and each is found by its own name.
						for(i=0; i<Math.Min(anz,ctrls.Length-1); i++)
						{
							SubordinateControl s = SubordinateControl.FromRegistry(regkey,name+"_Sub_"+i.ToString(),ctrls[i+1],dom);
							if(s!=null)
								dom.AddSubordinate(s);
						}
						// Set last so that the setter reaches the subordinates just added.
						dom.TransparentForMover = Convert.ToBoolean(values[32]);
					}
					return dom;
				}
				else
					return null;
			}
			catch
			{
				return null;
			}
		}
		
		/// <summary>
		/// The write order must match FromFile exactly. The subordinate records sit between the
		/// count and the trailing transparency flag, and an exception ends writing silently.
		/// </summary>
		public void IntoFile(BinaryWriter bw)
		{
			try
			{
				bw.Write(m_version);
				bw.Write(Visible);
				bw.Write(VisibleAsMember);
				bw.Write(Movable);
                bw.Write(ID);
            	Auxi_IO.Write_Rectangle(bw,m_control.Bounds);
            	Auxi_IO.Write_Size(bw,m_control.MinimumSize);
            	Auxi_IO.Write_Size(bw,m_control.MaximumSize);
            	bw.Write((int)(Resizing));
            	bw.Write(NodeSize);
            	bw.Write(m_framewidth);
            	bw.Write(ParentID);
                bw.Write(Tag);
                Auxi_IO.Write_Font(bw,m_control.Font);
               	Auxi_IO.Write_Color(bw,m_control.BackColor);
				bw.Write(ShowPrompts);
                bw.Write(PromptsWidth);
               	Auxi_IO.Write_Color(bw,PromptsColor);
            	bw.Write(m_subordinates.Count);
				for(int i=0; i<m_subordinates.Count; i++)
				{
					m_subordinates[i].IntoFile(bw);
				}
            	bw.Write(TransparentForMover);               
			}
			catch {}
		}
		/// <summary>
		/// On a different version, null is returned after the four version bytes have been read;
		/// any exception also gives null.
		/// </summary>
		public static DominantControl FromFile(BinaryReader br, Control[] ctrls)
		{
			try
			{
				int version = br.ReadInt32();
				if(version==0x00000259)
				{
					bool visible = br.ReadBoolean();
					bool visiblemember = br.ReadBoolean();
					bool movable = br.ReadBoolean();
				    long id = br.ReadInt64();
					ctrls[0].Bounds = Auxi_IO.Read_Rectangle(br);
					ctrls[0].MinimumSize = Auxi_IO.Read_Size(br);
					ctrls[0].MaximumSize = Auxi_IO.Read_Size(br);
					// Arguments are evaluated left to right, so the three reads take resizing,
					// node size and frame width in the order IntoFile wrote them.
					DominantControl dom = 
					                new DominantControl(ctrls[0],(Resizing)br.ReadInt32(),
					                					movable,br.ReadInt32(),br.ReadInt32());
					if(dom !=null)
					{
						dom.ID = id;
						dom.ParentID = br.ReadInt64();
						dom.Tag = br.ReadString();
						dom.Font = Auxi_IO.Read_Font(br);
						dom.ControlColor = Auxi_IO.Read_Color(br);
						dom.Visible = visible;
						dom.VisibleAsMember = visiblemember;
						dom.ShowPrompts = br.ReadBoolean();
						dom.PromptsWidth = br.ReadInt32();
						dom.PromptsColor = Auxi_IO.Read_Color(br);
						int anz = br.ReadInt32();
						int i;
						for(i=0; i<Math.Min(anz,ctrls.Length-1); i++)
						{
							SubordinateControl s = SubordinateControl.FromFile(br,ctrls[i+1],dom);
							if(s!=null)
								dom.AddSubordinate(s);
						}
						// Records for subordinates beyond the supplied controls are read into a
						// throwaway control and dropped, so the stream reaches the trailing
						// transparency flag at the right place.
						for( ; i<anz; i++)
						{
							using(Control spare = new Control())
							{
								SubordinateControl.FromFile(br,spare,dom);
							}
						}
						// Read last, after all subordinate records, and set after they are added
						// so the setter reaches them.
						dom.TransparentForMover = br.ReadBoolean() ;
					}
					return dom;
				}
				else
					return null;
			}
			catch
			{
				return null;
			}
		}
	}
}
