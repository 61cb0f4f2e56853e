using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using MoveGraphLibrary;

namespace ElasticGroups
{
	public class Form_BtnsPlacement_Numbers : Form
	{
		private const string strAddRegKey = "Form_BtnsPlacement_Numbers";
		
		private const string nameAuxi = "Auxi";
		private int version = 608; 
		
		private int nView;
		private Mover mover;
		private List < ButtonsSketch > sketches = new List < ButtonsSketch > ();
		private Point ptMouse_Down, ptMouse_Up;
		private ElasticGroup group;
		private SolitaryControl scOK;
		private SolidBrush brushBtns;
		private Font fntSelected;
		
		private Calculator_DigitsGroupView viewSelected;
		private int[] places;
		
		private bool bRestored = false;
		
		private System.ComponentModel.IContainer components;
		private Button btnOK;
		private NumericUpDown numericUD_VerSpaces;
		private NumericUpDown numericUD_HorSpaces;
		private ContextMenuStrip menuAnywhere;
		private ToolStripMenuItem miFont;
		private ToolStripMenuItem miFormDefaultView;
		
		public Form_BtnsPlacement_Numbers( int iSelectedVew, int horspace, int verspace)
		{
			InitializeComponent();
			
			mover = new Mover( this);
			fntSelected = Font;
			nView = iSelectedVew;
			
			brushBtns = new SolidBrush( ControlPaint.Dark( BackColor));
			numericUD_HorSpaces.Value = horspace;
			numericUD_VerSpaces.Value = verspace;
		}

		private void OnLoad( object sender, EventArgs e)
		{
			RestoreFromRegistry();
			if ( ! bRestored)
			{
				DefaultView();
			}
			
			if ( 0 <= nView  &&  nView < sketches.Count)
			{
				places = sketches[ nView].Places;
				viewSelected = ( Calculator_DigitsGroupView)nView;
			}
			else
			{
				places = null;
				viewSelected = Calculator_DigitsGroupView.Arbitrary;
			}
			
			for ( int i = 0;  i < sketches.Count; i++)
			{
				sketches[ i].Selected = ( sketches[ i].Code == nView); 
			}
			
			RenewMover();
		}
		
		private void DefaultView()
		{
			sketches.Clear();
			
			// I
			int i = 0;
			ButtonsSketch rel_i = new ButtonsSketch( i, false, new Point( 20, 20), 
			                                         new int[]{0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11}, brushBtns);
			sketches.Add( rel_i);
			Rectangle r = rel_i.RectAround;
			
			// II
			i = 1;
			ButtonsSketch rel_ii = new ButtonsSketch( i, false, new Point( r.Left, r.Bottom + 20), 
			                                          new int[]{0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 12, 13}, brushBtns);
			sketches.Add( rel_ii);
			r = rel_ii.RectAround;
			
			// III
			i = 2;
			ButtonsSketch rel_iii = new ButtonsSketch( i, false, new Point( r.Left, r.Bottom + 20), 
			                                           new int[]{0, 1, 2, 3, 4, 5, 12, 13, 14, 15, 16, 17}, brushBtns);
			sketches.Add( rel_iii);
			r = rel_iii.RectAround;
			
			// IV
			i = 3;
			ButtonsSketch rel_iv = new ButtonsSketch( i, false, new Point( r.Left, r.Bottom + 20), 
			                                          new int[]{0, 1, 2, 3, 4, 12, 13, 14, 15, 16, 24, 25}, brushBtns);
			sketches.Add( rel_iv);
			r = rel_iv.RectAround;
			
			// V
			i = 4;
			ButtonsSketch rel_v = new ButtonsSketch( i, false, new Point( r.Left, r.Bottom + 20), 
			                                         new int[]{0, 1, 2, 3, 12, 13, 14, 15, 24, 25, 26, 27}, brushBtns);
			sketches.Add( rel_v);
			r = rel_v.RectAround;
			
			// VI
			i = 5;
			ButtonsSketch rel_vi = new ButtonsSketch( i, false, new Point( rel_iii.RectAround.Right + 20, rel_iii.RectAround.Top), 
				                                        new int[]{0, 1, 2, 12, 13, 14, 24, 25, 26, 36, 37, 38}, brushBtns);
			sketches.Add( rel_vi);
			r = rel_vi.RectAround;
			
			// VII
			i = 6;
			ButtonsSketch rel_vii = new ButtonsSketch( i, false, new Point( r.Left, r.Bottom + 20), 
			                                           new int[]{0, 1, 12, 13, 24, 25, 36, 37, 48, 49, 60, 61}, brushBtns);
			sketches.Add( rel_vii);
			r = rel_vii.RectAround;
			
			// VIII
			i = 7;
			ButtonsSketch rel_viii = new ButtonsSketch( i, false, new Point( rel_i.RectAround.Right + 20, rel_i.RectAround.Top), 
			                                             new int[]{0, 12, 24, 36, 48, 60, 72, 84, 96, 108, 120, 132}, brushBtns);
			sketches.Add( rel_viii);
			r = rel_viii.RectAround;
			
			// IX
			i = 8;
			ButtonsSketch rel_ix = new ButtonsSketch( i, false, new Point( r.Right + 20, r.Top), 
			                                              new int[]{0, 12, 24, 36, 48, 60, 72, 84, 96, 108, 1, 13}, brushBtns);
			sketches.Add( rel_ix);
			r = rel_ix.RectAround;
			
			// X
			i = 9;
			ButtonsSketch rel_x = new ButtonsSketch( i, false, new Point( r.Right + 20, r.Top), 
			                                            new int[]{0, 12, 24, 36, 48, 60, 1, 13, 25, 37, 49, 61}, brushBtns);
			sketches.Add( rel_x);
			r = rel_x.RectAround;
			
			// XI
			i = 10;
			ButtonsSketch rel_xi = new ButtonsSketch( i, false, new Point( rel_viii.RectAround.Left - 20, rel_viii.RectAround.Bottom + 20), 
			                                            new int[]{0, 12, 24, 36, 48, 1, 13, 25, 37, 49, 2, 14}, brushBtns);
			sketches.Add( rel_xi);
			r = rel_x.RectAround;
			
			// XII
			i = 11;
			ButtonsSketch rel_xii = new ButtonsSketch( i, false, new Point( r.Left, r.Bottom + 20), 
			                                            new int[]{0, 12, 24, 36, 1, 13, 25, 37, 2, 14, 26, 38}, brushBtns);
			sketches.Add( rel_xii);
			r = rel_xi.RectAround;
			
			// XIII
			i = 12;
			ButtonsSketch rel_xiii = new ButtonsSketch( i, false, new Point( r.Right + 20, r.Top), 
			                                             new int[]{0, 12, 24, 1, 13, 25, 2, 14, 26, 3, 15, 27}, brushBtns);
			sketches.Add( rel_xiii);
			r = rel_xiii.RectAround;
			
			// XIV
			i = 13;
			ButtonsSketch rel_xiv = new ButtonsSketch( i, false, new Point( r.Left, r.Bottom + 20), 
			                                            new int[]{0, 12, 1, 13, 2, 14, 3, 15, 4, 16, 5, 17}, brushBtns);
			sketches.Add( rel_xiv);
			
			CommentedControl[] comntsdcntrls = new CommentedControl[ 2];
			comntsdcntrls[ 0] = new CommentedControl( this, numericUD_HorSpaces, Side.Left, "Horizontal", fntSelected);
			comntsdcntrls[ 1] = new CommentedControl( this, numericUD_VerSpaces, Side.Left, "Vertical", fntSelected);
			group = new ElasticGroup( this, comntsdcntrls, "Spaces between buttons");
			group.Font = fntSelected;
			group.FrameSpaces = new int[]{ 10, 6, 10, 10};
			group.Location = new Point( rel_v.RectAround.Left + 30, rel_v.RectAround.Bottom + 20);
			
			btnOK.Location = new Point( rel_xiv.RectAround.Left, group.FrameArea.Bottom - btnOK.Height);
			scOK = new SolitaryControl( btnOK);

			ClientSize = new Size( rel_xii.RectAround.Right + 16, btnOK.Bottom + 12);
		}
			
		private void RenewMover()
		{
			mover.Clear();
			
			group.IntoMover( mover, 0);
			for ( int i = 0;  i < sketches.Count; i++)
			{
				mover.Add( sketches[ i]);
			}
			scOK.IntoMover( mover, 0);
		}
	
		private void OnFormClosing( object sender, FormClosingEventArgs e)
		{
			SaveIntoRegistry();
		}		
		private void OnPaint( object sender, PaintEventArgs e)
		{
            Graphics g = e.Graphics;
			for ( int i = sketches.Count - 1;  0 <= i;  i--)
			{
				sketches[ i].Draw( g);
			}
			
			group.Draw( g);
		}

		private void OnMouseDown( object sender, MouseEventArgs e)
		{
			ptMouse_Down = e.Location;
			mover.Catch( e.Location, e.Button);
			ContextMenuStrip = null;
		}
		
		private void OnMouseUp( object sender, MouseEventArgs e)
		{
			ptMouse_Up = e.Location;
			double distance = Auxi_Geometry.Distance( ptMouse_Down, ptMouse_Up);
			
			int iObj, iPart;
			if ( mover.Release( out iObj, out iPart))
			{
				GraphicalObject obj = mover[ iObj].Source;
				if ( e.Button == MouseButtons.Left)
				{
					if ( obj is ButtonsSketch  &&  iPart == 0)
					{
						ButtonsSketch sk = obj as ButtonsSketch;
						for ( int i = 0;  i < sketches.Count;  i++)
						{
							sketches[ i].Selected = false;
						}
						sk.Selected = true;
						viewSelected = ( Calculator_DigitsGroupView)sk.Code;
						places = sk.Places;
						Invalidate();
					}
				}
				else if ( e.Button == MouseButtons.Right  &&  obj is ElasticGroup  &&  distance <= 3.0)
				{
					ContextMenuStrip = menuAnywhere;
				}
			}
			else if ( e.Button == MouseButtons.Right  &&  distance <= 3.0)
			{
				ContextMenuStrip = menuAnywhere;
			}
		}

		private void OnMouseMove( object sender, MouseEventArgs e)
		{
			if ( mover.Move( e.Location))
			{
				if ( mover.CaughtSource is SolitaryControl)
				{
					Update();
				}
				Invalidate ();
			}
		}
		
		private void OnContextMenuChanged( object sender, EventArgs e)
		{
			if ( ContextMenuStrip != null)
			{
				ContextMenuStrip.Show( PointToScreen( ptMouse_Up));
			}
		}
		
		public Calculator_DigitsGroupView SelectedView
		{
			get { return viewSelected; }
		}		

		public int HorSpaces
		{
			get {return Convert.ToInt32( numericUD_HorSpaces.Value); }
		}
		public int VerSpaces
		{
			get {return Convert.ToInt32( numericUD_VerSpaces.Value);}
		}
		
		public int[] Places
		{
			get { return places; }
		}
		
		void Click_miFont( object sender, EventArgs e)
		{
			FontDialog fd = new FontDialog();
			fd.Font = fntSelected;
			if ( fd.ShowDialog() == DialogResult.OK)
			{
				fntSelected = fd.Font;
				group.Font = fd.Font;
				scOK.Font = fd.Font;
				RenewMover();
				Invalidate();
			}
		}
		// ed: Click_miFont
		
		void Click_miFormDefaultView( object sender, EventArgs e)
		{
			DefaultView();
			RenewMover();
			Invalidate();  
		}
		// ed: Click_miFormDefaultView
		
		private void SaveIntoRegistry()
		{
			string strRegKey = Form_Main.strRegKey + strAddRegKey;
			RegistryKey rk = null;

			try
			{
				rk = Registry.CurrentUser.CreateSubKey( strRegKey);
				if ( rk != null)
				{
					string[] auxi = new string[]
					{
						version.ToString(),
						ClientSize.Width.ToString(),
						ClientSize.Height.ToString(),
						fntSelected.Name.ToString(),
						fntSelected.SizeInPoints.ToString(),
						((int)fntSelected.Style).ToString(),
						sketches.Count.ToString()
					};
					rk.SetValue( nameAuxi, auxi, RegistryValueKind.MultiString);
					
					group.IntoRegistry( rk, "Group");
					scOK.IntoRegistry( rk, "Sc_OK");
					
					for ( int j = 0;  j < sketches.Count; j++)
					{
						sketches[ j].IntoRegistry( rk, j.ToString());
					}
				}
			}
			catch {}
			finally
			{
				if ( rk != null)
				{
					rk.Close();
				}
			}
		}
		// ed: SaveIntoRegistry
		
		private void RestoreFromRegistry()
		{
			string strRegKey = Form_Main.strRegKey + strAddRegKey;
			RegistryKey rk = null;
			
			try
			{
				rk = Registry.CurrentUser.OpenSubKey( strRegKey);
				if ( rk != null)
				{
					string[] auxi = ( string[])rk.GetValue( nameAuxi);
					if ( auxi != null  &&  auxi.Length == 7  &&  Convert.ToInt32( auxi[ 0]) == version)
					{
						ClientSize = Auxi_Convert.ToSize( auxi, 1);
						fntSelected = Auxi_Convert.ToFont( auxi, 3);
						
						int number = Convert.ToInt32( auxi[ 6]);
						sketches.Clear();
						for ( int j = 0;  j < number;  j++)
						{
							ButtonsSketch sk =	ButtonsSketch.FromRegistry( rk, j.ToString());
							if ( sk != null)
							{
								sketches.Add( sk);
							}
						}
						
						group = ElasticGroup.FromRegistry( this, rk, "Group", new Control[] { numericUD_HorSpaces, numericUD_VerSpaces});
						scOK = SolitaryControl.FromRegistry( rk, "Sc_OK", btnOK);
						
						if ( group == null  ||  scOK == null)
						{
							return;
						}
						
						bRestored = true;
					}
				}
			}
			catch {}
			finally
			{
				if ( rk != null)
				{
					rk.Close();
				}
			}
		}
		// ed: RestoreFromRegistry
		
		protected override void Dispose( bool disposing)
		{
			if ( disposing  &&  components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing);
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btnOK = new System.Windows.Forms.Button();
			this.numericUD_VerSpaces = new System.Windows.Forms.NumericUpDown();
			this.numericUD_HorSpaces = new System.Windows.Forms.NumericUpDown();
			this.menuAnywhere = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miFont = new System.Windows.Forms.ToolStripMenuItem();
			this.miFormDefaultView = new System.Windows.Forms.ToolStripMenuItem();
			((System.ComponentModel.ISupportInitialize)(this.numericUD_VerSpaces)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUD_HorSpaces)).BeginInit();
			this.menuAnywhere.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(317, 394);
			this.btnOK.MaximumSize = new System.Drawing.Size(200, 200);
			this.btnOK.MinimumSize = new System.Drawing.Size(40, 22);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(100, 28);
			this.btnOK.TabIndex = 19;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// numericUD_VerSpaces
			// 
			this.numericUD_VerSpaces.Location = new System.Drawing.Point(91, 400);
			this.numericUD_VerSpaces.Maximum = new decimal(new int[] { 20, 0, 0, 0});
			this.numericUD_VerSpaces.MaximumSize = new System.Drawing.Size(80, 0);
			this.numericUD_VerSpaces.MinimumSize = new System.Drawing.Size(40, 0);
			this.numericUD_VerSpaces.Name = "numericUD_VerSpaces";
			this.numericUD_VerSpaces.Size = new System.Drawing.Size(49, 22);
			this.numericUD_VerSpaces.TabIndex = 18;
			// 
			// numericUD_HorSpaces
			// 
			this.numericUD_HorSpaces.Location = new System.Drawing.Point(91, 372);
			this.numericUD_HorSpaces.Maximum = new decimal(new int[] { 20, 0, 0, 0});
			this.numericUD_HorSpaces.MaximumSize = new System.Drawing.Size(80, 0);
			this.numericUD_HorSpaces.MinimumSize = new System.Drawing.Size(40, 0);
			this.numericUD_HorSpaces.Name = "numericUD_HorSpaces";
			this.numericUD_HorSpaces.Size = new System.Drawing.Size(49, 22);
			this.numericUD_HorSpaces.TabIndex = 17;
			// 
			// menuAnywhere
			// 
			this.menuAnywhere.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			                                 	this.miFont,
			                                 	this.miFormDefaultView});
			this.menuAnywhere.Name = "menuAnywhere";
			this.menuAnywhere.ShowImageMargin = false;
			this.menuAnywhere.Size = new System.Drawing.Size(208, 70);
			// 
			// miFont
			// 
			this.miFont.Name = "miFont";
			this.miFont.Size = new System.Drawing.Size(207, 22);
			this.miFont.Text = "Font...";
			this.miFont.Click += new System.EventHandler(this.Click_miFont);
			// 
			// miFormDefaultView
			// 
			this.miFormDefaultView.Name = "miFormDefaultView";
			this.miFormDefaultView.Size = new System.Drawing.Size(207, 22);
			this.miFormDefaultView.Text = "Form's default view...";
			this.miFormDefaultView.Click += new System.EventHandler(this.Click_miFormDefaultView);
			// 
			// Form_BtnsPlacement_Numbers
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(556, 462);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.numericUD_VerSpaces);
			this.Controls.Add(this.numericUD_HorSpaces);
			this.DoubleBuffered = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_BtnsPlacement_Numbers";
			this.ShowIcon = false;
			this.Text = "Buttons for Numbers";
			this.Load += new System.EventHandler(this.OnLoad);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
			this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
			((System.ComponentModel.ISupportInitialize)(this.numericUD_VerSpaces)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUD_HorSpaces)).EndInit();
			this.menuAnywhere.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
