/*
 * Dialog that edits a MarkedLine in place: each control handler writes straight into the line
 * object passed to the constructor, and the Line property returns that same object. The editing
 * controls form two ElasticGroups and two SolitaryControls, which are registered in a Mover so the
 * user can drag and resize them with the mouse. On load the layout is restored from the current
 * user's registry, or a default layout is built, and then the controls are filled from the line.
 * The layout and font are written back to the registry on every close. A right click on an empty
 * spot opens a menu with font and default-view commands.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using System.Drawing.Drawing2D;

namespace MoveGraphLibrary
{
    public class Form_MarkedLineParams : Form
    {
        /// <summary>
        /// Appended to the executable-specific path from Auxi_DLL_Internal to form the registry
        /// subkey.
        /// </summary>
        const string strAddRegKey = @"Form_MarkedLineParameters";
        const string nameMain = @"Main";

        /// <summary>
        /// Saved data is accepted only when its first string equals this number.
        /// </summary>
        int version = 608;

        /// <summary>
        /// Screen point passed to Auxi_Common.FormPosition to place the form on load.
        /// </summary>
        Point ptMouseInit;
        Mover mover;
        Point ptMouse_Down;
        /// <summary>
        /// Position where the last button was released, used to place the context menu.
        /// </summary>
        Point ptMouse_Up;

        ElasticGroup groupLine;
        ElasticGroup groupMarkers;
        /// <summary>
        /// Side of the square cell that shows one marker type in panelMarkerTypes; its 251-pixel
        /// designer width gives 251/27 = 9 cells per row.
        /// </summary>
        int cellside = 27;
        SolitaryControl scLineType;
        SolitaryControl scOK;

        Font fntSelected;

        MarkedLine line = null;

        Control[] ctrlsLine = null;
        Control[] ctrlsMarkers = null;

        /// <summary>
        /// Designer bounds: 0–2 line controls, 3–5 marker controls, 6 combo, 7 OK button, 8 client
        /// rectangle; used to reset the layout from the menu.
        /// </summary>
        Rectangle[] rcDefault;

        /// <summary>
        /// Stays false until OnLoad has filled the numeric controls, so their ValueChanged handlers
        /// do not write those initial values back.
        /// </summary>
        bool bAfterInit = false;
        /// <summary>
        /// Set only when all four movable objects were rebuilt from the registry.
        /// </summary>
        bool bRestore = false;

        System.ComponentModel.IContainer components;

        Button btnOK;
        NumericUpDown numericMarkerHalfSize;
        PanelWithoutFlickering panelMarkerTypes;
        Button btnMarkerClr;
        NumericUpDown numericLineWidth;
        PanelWithoutFlickering panelLineStyles;
        Button btnLineClr;
        ComboBox comboMarkedLineType;
        Button buttonLogo;
        ToolTip toolTip1;
        ContextMenuStrip menuOnEmpty;
        ToolStripMenuItem miFont;
        ToolStripMenuItem miFormDefaultView;


        /// <summary>
        /// The bounds are captured right after InitializeComponent, before a registry restore on
        /// load can move the controls.
        /// </summary>
        public Form_MarkedLineParams(MarkedLine mlSrc, Point ptMouseScreen)
        {
            InitializeComponent();

            line = mlSrc;
            ptMouseInit = ptMouseScreen;

            mover = new Mover(this);

            ctrlsLine = new Control[] { numericLineWidth, btnLineClr, panelLineStyles };
            ctrlsMarkers = new Control[] { numericMarkerHalfSize, btnMarkerClr, panelMarkerTypes };

            rcDefault = new Rectangle[9];
            for (int i = 0; i < 3; i++)
            {
                rcDefault[i] = ctrlsLine[i].Bounds;
                rcDefault[i + 3] = ctrlsMarkers[i].Bounds;
            }
            rcDefault[6] = comboMarkedLineType.Bounds;
            rcDefault[7] = btnOK.Bounds;
            rcDefault[8] = this.ClientRectangle;
        }

        void OnLoad(object sender, EventArgs e)
        {
            fntSelected = this.Font;
            Location = Auxi_Common.FormPosition(this, ptMouseInit, SystemInformation.PrimaryMonitorSize.Width * 3 / 4,
                                                 SystemInformation.PrimaryMonitorSize.Height * 3 / 4, 10);
            RestoreFromRegistry();
            // Without a full restore, the four movable objects are built fresh around the current
            // control positions.
            if (!bRestore)
            {
                DefaultView();
            }

            // Setting the index raises SelectedIndexChanged, which enables or disables the line
            // and marker groups to match the line type.
            comboMarkedLineType.SelectedIndex = (int)line.Type;

            numericLineWidth.Value = Convert.ToDecimal(line.Pen.Width);
            numericMarkerHalfSize.Value = Convert.ToDecimal(line.Marker.HalfSize);

            toolTip1.SetToolTip(btnLineClr, Auxi_Convert.ClrToStr(line.Pen.Color, ColorStr.IN_ROWS));
            toolTip1.SetToolTip(btnMarkerClr, Auxi_Convert.ClrToStr(line.MarkerColor, ColorStr.IN_ROWS));

            // The mover must be filled after the groups exist, whether they came from the registry
            // or from DefaultView.
            RenewMover();
            bAfterInit = true;
        }

        void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            SaveInfoToRegistry();
        }

        void DefaultView()
        {
            groupLine = new ElasticGroup(this, ctrlsLine, @"Line");
            groupMarkers = new ElasticGroup(this, ctrlsMarkers, @"Markers");
            scLineType = new SolitaryControl(comboMarkedLineType);
            scOK = new SolitaryControl(btnOK);
        }

        /// <summary>
        /// Clears the mover and registers the current group and control objects again; it must run
        /// after those objects are replaced or their font changes.
        /// </summary>
        public void RenewMover()
        {
            mover.Clear();
            groupLine.IntoMover(mover, 0);
            groupMarkers.IntoMover(mover, 0);
            mover.Insert(0, scLineType);
            mover.Insert(0, scOK);
        }

        public MarkedLine Line
        {
            get { return line; }
        }

        void OnPaint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            groupLine.Draw(g);
            groupMarkers.Draw(g);
        }

        /// <summary>
        /// Clearing the menu means a later assignment in OnMouseUp is a real change, which raises
        /// ContextMenuStripChanged and shows the menu.
        /// </summary>
        void OnMouseDown(object sender, MouseEventArgs e)
        {
            ptMouse_Down = e.Location;
            mover.Catch(e.Location, e.Button);
            ContextMenuStrip = null;
        }

        void OnMouseUp(object sender, MouseEventArgs e)
        {
            ptMouse_Up = e.Location;
            // The menu is set only when nothing was caught, the right button was used and the
            // mouse moved at most 3 pixels; for example, down at (10,10) and up at (12,12) gives
            // about 2.8 and opens it.
            if (!mover.Release())
                if (e.Button == MouseButtons.Right)
                    if (Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up) <= 3.0)
                        ContextMenuStrip = menuOnEmpty;
        }

        void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (mover.Move(e.Location))
            {
                // For a moved control or group, Update forces the pending paint at once, before
                // the form itself is invalidated.
                if ((mover.CaughtSource is SolitaryControl) || (mover.CaughtSource is ElasticGroup))
                    Update();
                Invalidate();
            }
        }

        void OnContextMenuChanged(object sender, EventArgs e)
        {
            // Shown at the mouse-up point converted to screen coordinates.
            if (ContextMenuStrip != null)
                ContextMenuStrip.Show(this.PointToScreen(ptMouse_Up));
        }


        void ValueChanged_numericLineWidth(object sender, EventArgs e)
        {
            if (bAfterInit)
                line.Pen.Width = Convert.ToSingle(numericLineWidth.Value);
        }

        void Click_btnLineClr(object sender, EventArgs ea)
        {
            ColorDialog dlg = new ColorDialog();
            dlg.Color = line.Pen.Color;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                line.Pen.Color = dlg.Color;
                toolTip1.SetToolTip(btnLineClr, Auxi_Convert.ClrToStr(line.Pen.Color, ColorStr.IN_ROWS));
            }
        }

        void Paint_panelLineStyles(object sender, PaintEventArgs e)
        {
            // In markers-only mode no style is shown as selected.
            bool bShowSelected = !(line.Type == MarkedLineType.Markers);
            Auxi_Drawing.LineStyles(e.Graphics, (Panel)sender, (int)line.Pen.DashStyle, bShowSelected, LineDir.Ver);
        }

        /// <summary>
        /// The panel is split into five equal strips, one per dash style. With width 80 each strip
        /// is 16 pixels, so a click at x = 50 picks index 3. With width 82, clicks at x = 80 or 81
        /// give 5 and are ignored.
        /// </summary>
        void MouseDown_panelStyle(object sender, MouseEventArgs e)
        {
            Panel panel = (Panel)sender;
            int width = panel.Width;
            int stylesCount = 5;
            int styleWidth = width / stylesCount;
            int n_style = e.Location.X / styleWidth;
            if (n_style < 5)
                line.Pen.DashStyle = (DashStyle)n_style;
            panel.Invalidate();
        }


        void ValueChanged_numericMarkerHalfSize(object sender, EventArgs e)
        {
            if (bAfterInit)
                line.MarkerHalfSize = Convert.ToInt32(numericMarkerHalfSize.Value);
        }

        void Click_btnMarkerClr(object sender, EventArgs ea)
        {
            ColorDialog dlg = new ColorDialog();
            dlg.Color = line.MarkerColor;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                line.MarkerColor = dlg.Color;
                toolTip1.SetToolTip(btnMarkerClr, Auxi_Convert.ClrToStr(line.MarkerColor, ColorStr.IN_ROWS));
            }
        }

        /// <summary>
        /// Marker types fill the panel left to right in rows of in_row cells. With width 251 and 9
        /// cells per row, type 10 lands in row 1, column 1. The panel's 32-pixel minimum width
        /// keeps in_row at least 1.
        /// </summary>
        void Paint_panelMarkerTypes(object sender, PaintEventArgs e)
        {
            Panel panel = (Panel)sender;
            Graphics g = e.Graphics;

            int num_of_types = Enum.GetNames(typeof(MarkerType)).Length;
            int in_row = panel.Width / cellside;

            int row, column;
            Rectangle rc;
            Point pt;

            int selected_type = (int)line.MarkerType;

            for (int i = 0; i < num_of_types; i++)
            {
                row = i / in_row;
                column = i % in_row;
                rc = new Rectangle(column * cellside, row * cellside, cellside, cellside);
                pt = Auxi_Geometry.Middle(rc);
                // The selected type gets a white background only when the combo is not on its
                // first entry, "Line only".
                if (((int)line.Type != 0) && (i == selected_type))
                    g.FillRectangle(Brushes.White, rc);
                Auxi_Drawing.DrawMarker(g, pt, (MarkerType)i, Color.Blue, 2 * Marker.MinHalfSize);
            }
            ControlPaint.DrawBorder3D(e.Graphics, 0, 0, panel.Width, panel.Height, Border3DStyle.Sunken);
        }

        /// <summary>
        /// Reverses the grid layout used in painting. A click right of the last full column, or on
        /// a cell past the last type, is ignored; with 9 per row, row 1 column 1 selects type 10.
        /// </summary>
        void MouseDown_panelMarkerTypes(object sender, MouseEventArgs e)
        {
            Panel panel = (Panel)sender;
            int in_row = panel.Width / cellside;

            int row, column;
            Point pt = e.Location;
            row = pt.Y / cellside;
            column = e.Location.X / cellside;

            int num_of_types = Enum.GetNames(typeof(MarkerType)).Length;

            if (column >= in_row)
                return;
            int n_type = row * in_row + column;
            if (n_type >= num_of_types)
                return;

            line.MarkerType = (MarkerType)n_type;
            panel.Invalidate();
        }


        /// <summary>
        /// Both panels lay out their content by width, so the whole panel is repainted.
        /// </summary>
        void Resize_panel(object sender, EventArgs e)
        {
            ((Panel)sender).Invalidate();
        }

        /// <summary>
        /// The combo items are listed in the same order as the MarkedLineType values, so the index
        /// is cast directly.
        /// </summary>
        void SelectedIndexChanged_comboMarkedLineType(object sender, EventArgs e)
        {
            line.Type = (MarkedLineType)comboMarkedLineType.SelectedIndex;
            switch (line.Type)
            {
                case MarkedLineType.PureLine:
                    LineGroup_Enable(true);
                    MarkersGroup_Enable(false);
                    break;
                case MarkedLineType.LinePlusMarkers:
                    LineGroup_Enable(true);
                    MarkersGroup_Enable(true);
                    break;
                case MarkedLineType.Markers:
                    LineGroup_Enable(false);
                    MarkersGroup_Enable(true);
                    break;
                default:
                    break;
            }
        }

        void LineGroup_Enable(bool flag)
        {
            foreach (Control ctrl in ctrlsLine)
                ctrl.Enabled = flag;
        }

        void MarkersGroup_Enable(bool flag)
        {
            foreach (Control ctrl in ctrlsMarkers)
                ctrl.Enabled = flag;
        }

        void Click_logo(object sender, EventArgs e)
        {
            Form about = new Form_AboutLibrary(this.PointToScreen(Auxi_Geometry.Middle(buttonLogo.Bounds)));
            about.ShowDialog();
        }

        /// <summary>
        /// Puts every control back at its designer bounds, then builds new objects and a new mover
        /// around them.
        /// </summary>
        void Click_miFormDefaultView(object sender, EventArgs e)
        {
            for (int i = 0; i < 3; i++)
            {
                ctrlsLine[i].Bounds = rcDefault[i];
                ctrlsMarkers[i].Bounds = rcDefault[i + 3];
            }
            comboMarkedLineType.Bounds = rcDefault[6];
            btnOK.Bounds = rcDefault[7];
            ClientSize = new Size(rcDefault[8].Width, rcDefault[8].Height);
            DefaultView();
            RenewMover();
            Invalidate();
        }

        /// <summary>
        /// The chosen font goes to both groups and both solitary controls, and the mover is renewed
        /// afterwards.
        /// </summary>
        void Click_miFont(object sender, EventArgs e)
        {
            FontDialog dlg = new FontDialog();
            dlg.Font = fntSelected;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                fntSelected = dlg.Font;
                groupLine.Font = dlg.Font;
                groupMarkers.Font = dlg.Font;
                scLineType.Font = fntSelected;
                scOK.Font = fntSelected;
                RenewMover();
                Invalidate();
            }
        }


        /// <summary>
        /// Stores six strings (version, font name, size in points, style, client width and height),
        /// then each movable object writes its own named entry. Exceptions are swallowed, and the
        /// finally block closes the key.
        /// </summary>
        void SaveInfoToRegistry()
        {
            string path = Auxi_DLL_Internal.PathDefinedByExecutable();
            path += strAddRegKey;

            RegistryKey regKey = null;
            try
            {
                regKey = Registry.CurrentUser.CreateSubKey(path);
                if (regKey != null)
                {
                    regKey.SetValue(nameMain, new string[] { version.ToString(), 
                                                            fntSelected.Name, fntSelected.SizeInPoints.ToString(), ((int)fntSelected.Style).ToString(),
                                                            ClientSize.Width.ToString(), ClientSize.Height.ToString() },
                                                            RegistryValueKind.MultiString);
                    groupLine.IntoRegistry(regKey, @"GroupLine");
                    groupMarkers.IntoRegistry(regKey, @"GroupMarkers");
                    scLineType.IntoRegistry(regKey, @"LineType");
                    scOK.IntoRegistry(regKey, @"OK");
                }
            }
            catch
            {
            }
            finally
            {
                if (regKey != null)
                    regKey.Close();
            }
        }

        /// <summary>
        /// Accepts data only when there are six strings and the version matches. The font and
        /// client size are applied before the objects are read, so they stay even when a missing
        /// object leaves bRestore false. Any exception also leaves bRestore false.
        /// </summary>
        void RestoreFromRegistry()
        {
            string path = Auxi_DLL_Internal.PathDefinedByExecutable();
            path += strAddRegKey;
            RegistryKey regKey = null;
            try
            {
                regKey = Registry.CurrentUser.OpenSubKey(path);
                if (regKey != null)
                {
                    string[] strs = (string[])regKey.GetValue(nameMain);
                    if (strs != null)
                        if ((strs.Length == 6) && (Convert.ToInt32(strs[0]) == version))
                        {
                            fntSelected = Auxi_Convert.ToFont(strs, 1);
                            ClientSize = Auxi_Convert.ToSize(strs, 4);
                            groupLine = ElasticGroup.FromRegistry(this, regKey, @"GroupLine", ctrlsLine);
                            groupMarkers = ElasticGroup.FromRegistry(this, regKey, @"GroupMarkers", ctrlsMarkers);
                            scLineType = SolitaryControl.FromRegistry(regKey, @"LineType", comboMarkedLineType);
                            scOK = SolitaryControl.FromRegistry(regKey, @"OK", btnOK);
                            if ((groupLine != null) && (groupMarkers != null) && (scLineType != null) && (scOK != null))
                                bRestore = true;
                        }
                    regKey.Close();
                }
            }
            catch
            {
            }
            finally
            {
                if (regKey != null)
                    regKey.Close();
            }
        }



        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: half size is limited to 3–12, line width to 1–9, and the combo holds the
        /// three line types in enum order.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnOK = new System.Windows.Forms.Button();
            this.numericMarkerHalfSize = new System.Windows.Forms.NumericUpDown();
            this.panelMarkerTypes = new MoveGraphLibrary.PanelWithoutFlickering();
            this.btnMarkerClr = new System.Windows.Forms.Button();
            this.numericLineWidth = new System.Windows.Forms.NumericUpDown();
            this.panelLineStyles = new MoveGraphLibrary.PanelWithoutFlickering();
            this.btnLineClr = new System.Windows.Forms.Button();
            this.comboMarkedLineType = new System.Windows.Forms.ComboBox();
            this.buttonLogo = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFont = new System.Windows.Forms.ToolStripMenuItem();
            this.miFormDefaultView = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.numericMarkerHalfSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericLineWidth)).BeginInit();
            this.menuOnEmpty.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(124, 222);
            this.btnOK.MaximumSize = new System.Drawing.Size(400, 400);
            this.btnOK.MinimumSize = new System.Drawing.Size(20, 20);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 28);
            this.btnOK.TabIndex = 30;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // numericMarkerHalfSize
            // 
            this.numericMarkerHalfSize.Location = new System.Drawing.Point(26, 138);
            this.numericMarkerHalfSize.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.numericMarkerHalfSize.MaximumSize = new System.Drawing.Size(80, 0);
            this.numericMarkerHalfSize.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericMarkerHalfSize.MinimumSize = new System.Drawing.Size(34, 0);
            this.numericMarkerHalfSize.Name = "numericMarkerHalfSize";
            this.numericMarkerHalfSize.Size = new System.Drawing.Size(42, 22);
            this.numericMarkerHalfSize.TabIndex = 29;
            this.numericMarkerHalfSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip1.SetToolTip(this.numericMarkerHalfSize, "Half(!) of markers\' size");
            this.numericMarkerHalfSize.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericMarkerHalfSize.ValueChanged += new System.EventHandler(this.ValueChanged_numericMarkerHalfSize);
            // 
            // panelMarkerTypes
            // 
            this.panelMarkerTypes.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelMarkerTypes.Location = new System.Drawing.Point(74, 138);
            this.panelMarkerTypes.MaximumSize = new System.Drawing.Size(600, 600);
            this.panelMarkerTypes.MinimumSize = new System.Drawing.Size(32, 32);
            this.panelMarkerTypes.Name = "panelMarkerTypes";
            this.panelMarkerTypes.Size = new System.Drawing.Size(251, 56);
            this.panelMarkerTypes.TabIndex = 28;
            this.panelMarkerTypes.Paint += new System.Windows.Forms.PaintEventHandler(this.Paint_panelMarkerTypes);
            this.panelMarkerTypes.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_panelMarkerTypes);
            this.panelMarkerTypes.Resize += new System.EventHandler(this.Resize_panel);
            // 
            // btnMarkerClr
            // 
            this.btnMarkerClr.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
            this.btnMarkerClr.Location = new System.Drawing.Point(40, 166);
            this.btnMarkerClr.Name = "btnMarkerClr";
            this.btnMarkerClr.Size = new System.Drawing.Size(28, 28);
            this.btnMarkerClr.TabIndex = 27;
            this.btnMarkerClr.UseVisualStyleBackColor = true;
            this.btnMarkerClr.Click += new System.EventHandler(this.Click_btnMarkerClr);
            // 
            // numericLineWidth
            // 
            this.numericLineWidth.Location = new System.Drawing.Point(26, 36);
            this.numericLineWidth.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.numericLineWidth.MaximumSize = new System.Drawing.Size(80, 0);
            this.numericLineWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericLineWidth.MinimumSize = new System.Drawing.Size(34, 0);
            this.numericLineWidth.Name = "numericLineWidth";
            this.numericLineWidth.Size = new System.Drawing.Size(42, 22);
            this.numericLineWidth.TabIndex = 26;
            this.numericLineWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numericLineWidth.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericLineWidth.ValueChanged += new System.EventHandler(this.ValueChanged_numericLineWidth);
            // 
            // panelLineStyles
            // 
            this.panelLineStyles.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelLineStyles.Location = new System.Drawing.Point(74, 36);
            this.panelLineStyles.MaximumSize = new System.Drawing.Size(300, 300);
            this.panelLineStyles.MinimumSize = new System.Drawing.Size(40, 40);
            this.panelLineStyles.Name = "panelLineStyles";
            this.panelLineStyles.Size = new System.Drawing.Size(80, 56);
            this.panelLineStyles.TabIndex = 25;
            this.panelLineStyles.Paint += new System.Windows.Forms.PaintEventHandler(this.Paint_panelLineStyles);
            this.panelLineStyles.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_panelStyle);
            this.panelLineStyles.Resize += new System.EventHandler(this.Resize_panel);
            // 
            // btnLineClr
            // 
            this.btnLineClr.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
            this.btnLineClr.Location = new System.Drawing.Point(40, 64);
            this.btnLineClr.Name = "btnLineClr";
            this.btnLineClr.Size = new System.Drawing.Size(28, 28);
            this.btnLineClr.TabIndex = 24;
            this.btnLineClr.UseVisualStyleBackColor = true;
            this.btnLineClr.Click += new System.EventHandler(this.Click_btnLineClr);
            // 
            // comboMarkedLineType
            // 
            this.comboMarkedLineType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboMarkedLineType.FormattingEnabled = true;
            this.comboMarkedLineType.Items.AddRange(new object[] {
            "Line only",
            "Line + markers",
            "Markers only"});
            this.comboMarkedLineType.Location = new System.Drawing.Point(198, 17);
            this.comboMarkedLineType.MaximumSize = new System.Drawing.Size(250, 0);
            this.comboMarkedLineType.MinimumSize = new System.Drawing.Size(60, 0);
            this.comboMarkedLineType.Name = "comboMarkedLineType";
            this.comboMarkedLineType.Size = new System.Drawing.Size(118, 24);
            this.comboMarkedLineType.TabIndex = 23;
            this.comboMarkedLineType.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged_comboMarkedLineType);
            // 
            // buttonLogo
            // 
            this.buttonLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonLogo.Image = global::MoveGraphLibrary.Properties.Resources.Logo;
            this.buttonLogo.Location = new System.Drawing.Point(1, 240);
            this.buttonLogo.Name = "buttonLogo";
            this.buttonLogo.Size = new System.Drawing.Size(22, 22);
            this.buttonLogo.TabIndex = 75;
            this.buttonLogo.UseVisualStyleBackColor = true;
            this.buttonLogo.Click += new System.EventHandler(this.Click_logo);
            // 
            // menuOnEmpty
            // 
            this.menuOnEmpty.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFormDefaultView,
            this.miFont});
            this.menuOnEmpty.Name = "menuOnEmpty";
            this.menuOnEmpty.ShowImageMargin = false;
            this.menuOnEmpty.Size = new System.Drawing.Size(245, 70);
            // 
            // miFont
            // 
            this.miFont.Name = "miFont";
            this.miFont.Size = new System.Drawing.Size(244, 22);
            this.miFont.Text = "Font...";
            this.miFont.Click += new System.EventHandler(this.Click_miFont);
            // 
            // miFormDefaultView
            // 
            this.miFormDefaultView.Name = "miFormDefaultView";
            this.miFormDefaultView.Size = new System.Drawing.Size(244, 22);
            this.miFormDefaultView.Text = "Restore form\'s default view";
            this.miFormDefaultView.Click += new System.EventHandler(this.Click_miFormDefaultView);
            // 
            // Form_MarkedLineParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(349, 262);
            this.Controls.Add(this.buttonLogo);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.numericMarkerHalfSize);
            this.Controls.Add(this.panelMarkerTypes);
            this.Controls.Add(this.btnMarkerClr);
            this.Controls.Add(this.numericLineWidth);
            this.Controls.Add(this.panelLineStyles);
            this.Controls.Add(this.btnLineClr);
            this.Controls.Add(this.comboMarkedLineType);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_MarkedLineParameters";
            this.ShowIcon = false;
            this.Text = "MarkedLine parameters";
            this.Load += new System.EventHandler(this.OnLoad);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
            this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.numericMarkerHalfSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericLineWidth)).EndInit();
            this.menuOnEmpty.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
