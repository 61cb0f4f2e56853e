/*
 * A dialog in which the user picks one of several button arrangements for a functions group and
 * sets the horizontal and vertical spacing between buttons. On load it restores the sketches, the
 * spacing group and the OK button from the registry, or builds six default sketches when restoring
 * does not complete, then marks the sketch whose code equals the requested view. Every movable
 * element is registered in one Mover: mouse down catches an element, mouse move drags it, and
 * mouse up either selects a sketch or opens the context menu. Closing writes the layout back to
 * the registry, and the caller reads SelectedView, HorSpaces, VerSpaces and Places.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using MoveGraphLibrary;

namespace ElasticGroups
{
    public class Form_BtnsPlacement_Functions : Form
    {
        private const string strAddRegKey = "Form_BtnsPlacement_Functions";
        private const string nameAuxi = "Auxi";
        private int version = 608;
        /// <summary>
        /// Order matters: OnLoad takes the sketch at index nView, and DefaultView puts code i at
        /// index i.
        /// </summary>
        private List<ButtonsSketch> sketches = new List<ButtonsSketch>();
        //
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.NumericUpDown numericUD_VerSpaces;
        private System.Windows.Forms.NumericUpDown numericUD_HorSpaces;
        private System.Windows.Forms.ContextMenuStrip menuAnywhere;
        private System.Windows.Forms.ToolStripMenuItem miFont;
        private System.Windows.Forms.ToolStripMenuItem miFormDefaultView;
        //
        Mover mover;
        private int nView;
        private Point ptMouse_Down, ptMouse_Up;
        private ElasticGroup group;
        private SolitaryControl scOK;
        private SolidBrush brushBtns;
        private Font fntSelected;
        //
        private Calculator_FunctionsGroupView viewSelected;
        private int[] places;
        /// <summary>
        /// Set only after the sketches, group and OK control have all been read back; while false,
        /// OnLoad builds the default view.
        /// </summary>
        private bool bRestored = false;
        //
        public Form_BtnsPlacement_Functions(int iSelectedVew, int horspace, int verspace)
        {
            InitializeComponent();
            mover = new Mover(this);
            fntSelected = Font;
            nView = iSelectedVew;
            // A darker shade of the form background, shared by every default sketch.
            brushBtns = new SolidBrush(ControlPaint.Dark(BackColor));
            // NumericUpDown throws if the value lies outside its range, which here is 0..20.
            numericUD_HorSpaces.Value = horspace;
            numericUD_VerSpaces.Value = verspace;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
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
            this.btnOK.Location = new System.Drawing.Point(306, 223);
            this.btnOK.MaximumSize = new System.Drawing.Size(200, 200);
            this.btnOK.MinimumSize = new System.Drawing.Size(40, 22);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 28);
            this.btnOK.TabIndex = 16;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // numericUD_VerSpaces
            // 
            this.numericUD_VerSpaces.Location = new System.Drawing.Point(80, 229);
            this.numericUD_VerSpaces.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.numericUD_VerSpaces.Name = "numericUD_VerSpaces";
            this.numericUD_VerSpaces.Size = new System.Drawing.Size(49, 22);
            this.numericUD_VerSpaces.TabIndex = 15;
            // 
            // numericUD_HorSpaces
            // 
            this.numericUD_HorSpaces.Location = new System.Drawing.Point(80, 201);
            this.numericUD_HorSpaces.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.numericUD_HorSpaces.Name = "numericUD_HorSpaces";
            this.numericUD_HorSpaces.Size = new System.Drawing.Size(49, 22);
            this.numericUD_HorSpaces.TabIndex = 14;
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
            // Form_BtnsPlacement_Functions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(516, 394);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.numericUD_VerSpaces);
            this.Controls.Add(this.numericUD_HorSpaces);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_BtnsPlacement_Functions";
            this.ShowIcon = false;
            this.Text = "Buttons for Functions";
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
        private void OnLoad(object sender, EventArgs e)
        {
            RestoreFromRegistry();
            if (!bRestored)
                DefaultView();
            // nView serves as a list index here, while the loop below compares it with each
            // sketch's Code; the default layout makes the two agree.
            if (0 <= nView && nView < sketches.Count)
            {
                places = sketches[nView].Places;
                viewSelected = (Calculator_FunctionsGroupView)nView;
            }
            else
            {
                places = null;
                // Out of range: the caller gets the Arbitrary view and a null Places.
                viewSelected = Calculator_FunctionsGroupView.Arbitrary;
            }
            for (int i = 0; i < sketches.Count; i++)
                sketches[i].Selected = ((sketches[i].Code == nView));
            // Must come after restoring or DefaultView, because it registers the objects those
            // steps create.
            RenewMover();
        }
        private void DefaultView()
        {
            sketches.Clear();
            //
            Rectangle rc;
            int code = 0;
            // Each sketch is placed relative to an earlier one; sketch0 from (20,20) spans 186 by
            // 20 pixels, so sketch1 starts at (20,60).
            ButtonsSketch sketch0 = new ButtonsSketch(code, false, new Point(20, 20), new int[] { 0, 1, 2, 3, 4, 5, 6, 7 }, brushBtns);
            sketches.Add(sketch0);
            //
            rc = sketch0.RectAround;
            code = 1;
            ButtonsSketch sketch1 = new ButtonsSketch(code, false, new Point(rc.Left, rc.Bottom + 20), new int[] { 0, 1, 2, 3, 4, 5, 8, 9 }, brushBtns);
            sketches.Add(sketch1);
            //
            rc = sketch1.RectAround;
            code = 2;
            ButtonsSketch sketch2 = new ButtonsSketch(code, false, new Point(rc.Left, rc.Bottom + 20), new int[] { 0, 1, 2, 8, 9, 10, 16, 17 }, brushBtns);
            sketches.Add(sketch2);
            //
            rc = sketch0.RectAround;
            code = 3;
            // Places 0, 8, …, 56 put all eight buttons in column 0, forming a vertical strip that
            // starts 20 pixels right of sketch0, at X 226.
            ButtonsSketch sketch3 = new ButtonsSketch(code, false, new Point(rc.Right + 20, rc.Top), new int[] { 0, 8, 16, 24, 32, 40, 48, 56 }, brushBtns);
            sketches.Add(sketch3);
            //
            rc = sketch3.RectAround;
            code = 4;
            ButtonsSketch sketch4 = new ButtonsSketch(code, false, new Point(rc.Right + 20, rc.Top), new int[] { 0, 8, 16, 24, 32, 40, 1, 9 }, brushBtns);
            sketches.Add(sketch4);
            //
            rc = sketch4.RectAround;
            code = 5;
            ButtonsSketch sketch5 = new ButtonsSketch(code, false, new Point(rc.Right + 20, rc.Top), new int[] { 0, 8, 16, 1, 9, 17, 10, 18 }, brushBtns);
            sketches.Add(sketch5);
            //
            CommentedControl[] ccs = {
                new CommentedControl(this, numericUD_HorSpaces, Side.Prepended, "Horizontal", fntSelected),
                new CommentedControl(this, numericUD_VerSpaces, Side.Prepended, "Vertical", fntSelected)
            };
            group = new ElasticGroup(this, ccs, "Spaces between buttons");
            group.Font = fntSelected;
            group.FrameSpaces = new int[] { 10, 6, 10, 10 };
            // The group goes 20 pixels below sketch3, the tallest in the top row, and the OK
            // button is bottom-aligned with it 20 pixels to its left.
            group.Location = new Point(sketch3.RectAround.Left, sketch3.RectAround.Bottom + 20);
            //
            btnOK.Location = new Point(group.FrameArea.Left - (btnOK.Width + 20), group.FrameArea.Bottom - btnOK.Height);
            scOK = new SolitaryControl(btnOK);
            //
            ClientSize = new Size(sketch5.RectAround.Right + 16, group.FrameArea.Bottom + 12);
        }
        private void RenewMover()
        {
            mover.Clear();
            // Refills the mover from scratch, so it holds exactly the current group, sketches and
            // OK control.
            group.IntoMover(mover, 0);
            for (int i = 0; i < sketches.Count; i++)
                mover.Add(sketches[i]);
            scOK.IntoMover(mover, 0);
        }
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            SaveIntoRegistry();
        }
        private void OnPaint(object sender, PaintEventArgs e)
        {
            Graphics grfx = e.Graphics;
            // Painted from last to first, so sketch 0 ends up on top.
            for (int i = (sketches.Count - 1); i >= 0; i--)
                sketches[i].Draw(grfx);
            //
            group.Draw(grfx);
        }
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            ptMouse_Down = e.Location;
            mover.Catch(e.Location, e.Button);
            // Clearing first makes the later assignment in OnMouseUp a real change, so
            // ContextMenuStripChanged fires every time.
            ContextMenuStrip = null;
        }
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            ptMouse_Up = e.Location;
            // A right click counts only if the pointer moved at most 3 pixels, so a right-button
            // drag opens no menu.
            double dist = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);
            int i, j;
            if (mover.Release(out i, out j))
            {
                GraphicalObject go = mover[i].Source; //The source of the caught Spot
                if (e.Button == MouseButtons.Left)
                {
                    if (go is ButtonsSketch)
                    {
                        // Releasing on a sketch's check box makes it the only selected sketch and
                        // takes its code and placement array as the result.
                        if (j == 0)
                        {
                            ButtonsSketch sketch = (ButtonsSketch)mover[i].Source;
                            for (int j1 = 0; j1 < sketches.Count; j1++)
                                sketches[j1].Selected = false;
                            sketch.Selected = true;
                            viewSelected = (Calculator_FunctionsGroupView)sketch.Code;
                            places = sketch.Places;
                            Invalidate();
                            return;
                        }
                    }
                }
                else if (e.Button == MouseButtons.Right)
                {
                    // A right click on the group opens the menu; right clicks on sketches or the
                    // OK button do nothing.
                    if ((go is ElasticGroup) && dist <= 3)
                    {
                        ContextMenuStrip = menuAnywhere;
                        return;
                    }
                }
            }
            else //Not caught
            {
                if (e.Button == MouseButtons.Right && dist <= 3)
                {
                    ContextMenuStrip = menuAnywhere;
                    return;
                }
            }
        }
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (mover.Move(e.Location))
            {
                // While the OK button is dragged, Update paints pending areas at once, before the
                // Invalidate.
                if (mover.CaughtSource is SolitaryControl)
                    Update();
                Invalidate();
            }
        }
        private void OnContextMenuChanged(object sender, EventArgs e)
        {
            // Shows the menu at the release point in screen coordinates; the null assignment in
            // OnMouseDown also lands here but shows nothing.
            if (this.ContextMenuStrip != null)
                this.ContextMenuStrip.Show(this.PointToScreen(ptMouse_Up));
        }
        //
        public Calculator_FunctionsGroupView SelectedView { get { return viewSelected; } }
        public int HorSpaces { get { return Convert.ToInt32(numericUD_HorSpaces.Value); } }
        public int VerSpaces { get { return Convert.ToInt32(numericUD_VerSpaces.Value); } }
        /// <summary>
        /// The same array object as the selected sketch's Places, or null.
        /// </summary>
        public int[] Places { get { return places; } }
        //
        private void Click_miFont(object sender, EventArgs e)
        {
            FontDialog fontDlg = new FontDialog();
            fontDlg.Font = fntSelected;
            if (fontDlg.ShowDialog() == DialogResult.OK)
            {
                // The new font goes to the group and the OK control and is kept for saving; the
                // mover is then refilled with the updated elements.
                fntSelected = fontDlg.Font;
                group.Font = fontDlg.Font;
                scOK.Font = fontDlg.Font;
                RenewMover();
                Invalidate();
            }
        }
        private void Click_miFormDefaultView(object sender, EventArgs e)
        {
            // Replaces all sketches, the group and the OK control; the new sketches start
            // unselected.
            DefaultView();
            RenewMover();
            Invalidate();
        }
        //
        private void SaveIntoRegistry()
        {
            string strKey = Form_Main.strRegKey + strAddRegKey;
            RegistryKey regkey = null;
            try
            {
                regkey = Registry.CurrentUser.CreateSubKey(strKey);
                if (regkey != null)
                {
                    // Seven strings: version, client width and height, font name, size in points
                    // and style, then sketch count; RestoreFromRegistry checks this length and
                    // version and reads the fields by position.
                    string[] setAuxi = {
                        version.ToString(), ClientSize.Width.ToString(), ClientSize.Height.ToString(),
                        fntSelected.Name.ToString(), fntSelected.SizeInPoints.ToString(), ((int)fntSelected.Style).ToString(),
                        sketches.Count.ToString()
                    };
                    regkey.SetValue(nameAuxi, setAuxi, RegistryValueKind.MultiString);
                    group.IntoRegistry(regkey, "Group");
                    scOK.IntoRegistry(regkey, "Sc_OK");
                    // Each sketch uses its list index as suffix, and restore reads suffixes
                    // 0..count-1.
                    for (int i = 0; i < sketches.Count; i++)
                        sketches[i].IntoRegistry(regkey, i.ToString());
                }
            }
            catch { }
            finally
            {
                if (regkey != null)
                    regkey.Close();
            }
        }
        private void RestoreFromRegistry()
        {
            string strKey = Form_Main.strRegKey + strAddRegKey;
            RegistryKey regkey = null;
            try
            {
                regkey = Registry.CurrentUser.OpenSubKey(strKey);
                if (regkey != null)
                {
                    string[] restAuxi = (string[])regkey.GetValue(nameAuxi);
                    if (restAuxi != null)
                    {
                        // The size and font are applied before the other objects are read, so the
                        // font stays changed even if the group or OK control then fails and the
                        // default view is built.
                        if (restAuxi.Length == 7 && Convert.ToInt32(restAuxi[0]) == version)
                        {
                            ClientSize = Auxi_Convert.ToSize(restAuxi, 1);
                            //
                            fntSelected = Auxi_Convert.ToFont(restAuxi, 3);
                            int nSketches = Convert.ToInt32(restAuxi[6]);
                            //
                            sketches.Clear();
                            // A sketch that fails to load is skipped, so later sketches move down
                            // to lower indices.
                            for (int i = 0; i < nSketches; i++)
                            {
                                ButtonsSketch sketch = ButtonsSketch.FromRegistry(regkey, i.ToString());
                                if (sketch != null)
                                    sketches.Add(sketch);
                            }
                            //
                            group = ElasticGroup.FromRegistry(this, regkey, "Group", new Control[] { numericUD_HorSpaces, numericUD_VerSpaces });
                            //
                            scOK = SolitaryControl.FromRegistry(regkey, "Sc_OK", btnOK);
                            //
                            if ((group == null) || (scOK == null))
                                return;
                            //
                            bRestored = true;
                        }
                    }
                 }
            }
            catch { }
            finally
            {
                if (regkey != null)
                    regkey.Close();
            }
        }
    }
}
