namespace MoveGraphLibrary
{
    partial class Form_HorScaleParams
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.checkAdjustRB = new System.Windows.Forms.CheckBox();
            this.panelOrigin = new System.Windows.Forms.Panel();
            this.radioMinLines = new System.Windows.Forms.RadioButton();
            this.radioStep = new System.Windows.Forms.RadioButton();
            this.textRB = new System.Windows.Forms.TextBox();
            this.checkAdjustLT = new System.Windows.Forms.CheckBox();
            this.textMinLines = new System.Windows.Forms.TextBox();
            this.textLT = new System.Windows.Forms.TextBox();
            this.textStep = new System.Windows.Forms.TextBox();
            this.checkNumRB = new System.Windows.Forms.CheckBox();
            this.checkNumInner = new System.Windows.Forms.CheckBox();
            this.checkNumLT = new System.Windows.Forms.CheckBox();
            this.numericSubIntervals = new System.Windows.Forms.NumericUpDown();
            this.checkEndTicks = new System.Windows.Forms.CheckBox();
            this.checkInnerTicks = new System.Windows.Forms.CheckBox();
            this.checkMainLine = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnFlipTicks = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnSwapValues = new System.Windows.Forms.Button();
            this.btnModify = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.textNewComment = new System.Windows.Forms.TextBox();
            this.listComments = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.btnLineClr = new System.Windows.Forms.Button();
            this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFormDefaultView = new System.Windows.Forms.ToolStripMenuItem();
            this.miFont = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonLogo = new System.Windows.Forms.Button();
            this.btnCommentClr = new System.Windows.Forms.Button();
            this.btnCommentFont = new System.Windows.Forms.Button();
            this.btnNumsFont = new System.Windows.Forms.Button();
            this.btnNumsClr = new System.Windows.Forms.Button();
            this.menuOnGroupLines = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miMainLine = new System.Windows.Forms.ToolStripMenuItem();
            this.miInnerTicks = new System.Windows.Forms.ToolStripMenuItem();
            this.miEndTicks = new System.Windows.Forms.ToolStripMenuItem();
            this.miTicksLength = new System.Windows.Forms.ToolStripMenuItem();
            this.miSubticksLength = new System.Windows.Forms.ToolStripMenuItem();
            this.miSubintervals = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miShowAllElements = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.miCheckBoxesTextsToOpposite = new System.Windows.Forms.ToolStripMenuItem();
            this.miFixUnfixElements = new System.Windows.Forms.ToolStripMenuItem();
            this.miGroupDefaultView = new System.Windows.Forms.ToolStripMenuItem();
            this.btnSelectFormat = new System.Windows.Forms.Button();
            this.posintTicksLen = new MoveGraphLibrary.PositiveIntTextBox();
            this.posintSubTicksLen = new MoveGraphLibrary.PositiveIntTextBox();
            this.panelOrigin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericSubIntervals)).BeginInit();
            this.menuOnEmpty.SuspendLayout();
            this.menuOnGroupLines.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkAdjustRB
            // 
            this.checkAdjustRB.AutoSize = true;
            this.checkAdjustRB.Location = new System.Drawing.Point(367, 96);
            this.checkAdjustRB.Name = "checkAdjustRB";
            this.checkAdjustRB.Size = new System.Drawing.Size(18, 17);
            this.checkAdjustRB.TabIndex = 11;
            this.checkAdjustRB.CheckedChanged += new System.EventHandler(this.CheckChanged_AdjustRB);
            // 
            // panelOrigin
            // 
            this.panelOrigin.Controls.Add(this.radioMinLines);
            this.panelOrigin.Controls.Add(this.radioStep);
            this.panelOrigin.Location = new System.Drawing.Point(189, 60);
            this.panelOrigin.Name = "panelOrigin";
            this.panelOrigin.Size = new System.Drawing.Size(17, 50);
            this.panelOrigin.TabIndex = 13;
            // 
            // radioMinLines
            // 
            this.radioMinLines.AutoSize = true;
            this.radioMinLines.Location = new System.Drawing.Point(0, 32);
            this.radioMinLines.Name = "radioMinLines";
            this.radioMinLines.Size = new System.Drawing.Size(17, 16);
            this.radioMinLines.TabIndex = 1;
            this.radioMinLines.TabStop = true;
            this.radioMinLines.UseVisualStyleBackColor = true;
            this.radioMinLines.CheckedChanged += new System.EventHandler(this.CheckedChanged_GridCalcType);
            // 
            // radioStep
            // 
            this.radioStep.AutoSize = true;
            this.radioStep.Location = new System.Drawing.Point(0, 2);
            this.radioStep.Name = "radioStep";
            this.radioStep.Size = new System.Drawing.Size(17, 16);
            this.radioStep.TabIndex = 0;
            this.radioStep.TabStop = true;
            this.radioStep.UseVisualStyleBackColor = true;
            this.radioStep.CheckedChanged += new System.EventHandler(this.CheckedChanged_GridCalcType);
            // 
            // textRB
            // 
            this.textRB.Location = new System.Drawing.Point(367, 60);
            this.textRB.MaxLength = 9;
            this.textRB.Name = "textRB";
            this.textRB.Size = new System.Drawing.Size(90, 22);
            this.textRB.TabIndex = 8;
            this.textRB.Text = "textRB";
            this.textRB.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_textRB);
            // 
            // checkAdjustLT
            // 
            this.checkAdjustLT.AutoSize = true;
            this.checkAdjustLT.Location = new System.Drawing.Point(65, 96);
            this.checkAdjustLT.Name = "checkAdjustLT";
            this.checkAdjustLT.Size = new System.Drawing.Size(18, 17);
            this.checkAdjustLT.TabIndex = 10;
            this.checkAdjustLT.CheckedChanged += new System.EventHandler(this.CheckChanged_AdjustLT);
            // 
            // textMinLines
            // 
            this.textMinLines.Location = new System.Drawing.Point(243, 88);
            this.textMinLines.MaxLength = 6;
            this.textMinLines.Name = "textMinLines";
            this.textMinLines.Size = new System.Drawing.Size(47, 22);
            this.textMinLines.TabIndex = 6;
            this.textMinLines.Text = "textMinLines";
            this.textMinLines.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_MinLines);
            // 
            // textLT
            // 
            this.textLT.Location = new System.Drawing.Point(65, 60);
            this.textLT.MaxLength = 9;
            this.textLT.Name = "textLT";
            this.textLT.Size = new System.Drawing.Size(90, 22);
            this.textLT.TabIndex = 1;
            this.textLT.Text = "textLT";
            this.textLT.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_textLT);
            // 
            // textStep
            // 
            this.textStep.Location = new System.Drawing.Point(243, 60);
            this.textStep.MaxLength = 9;
            this.textStep.Name = "textStep";
            this.textStep.Size = new System.Drawing.Size(90, 22);
            this.textStep.TabIndex = 4;
            this.textStep.Text = "textStep";
            this.textStep.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Step);
            // 
            // checkNumRB
            // 
            this.checkNumRB.AutoSize = true;
            this.checkNumRB.Location = new System.Drawing.Point(351, 40);
            this.checkNumRB.Name = "checkNumRB";
            this.checkNumRB.Size = new System.Drawing.Size(18, 17);
            this.checkNumRB.TabIndex = 2;
            this.checkNumRB.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MouseClick_checkNumRB);
            // 
            // checkNumInner
            // 
            this.checkNumInner.AutoSize = true;
            this.checkNumInner.Location = new System.Drawing.Point(173, 40);
            this.checkNumInner.Name = "checkNumInner";
            this.checkNumInner.Size = new System.Drawing.Size(18, 17);
            this.checkNumInner.TabIndex = 1;
            this.checkNumInner.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MouseClick_checkNumInner);
            // 
            // checkNumLT
            // 
            this.checkNumLT.AutoSize = true;
            this.checkNumLT.Location = new System.Drawing.Point(49, 40);
            this.checkNumLT.Name = "checkNumLT";
            this.checkNumLT.Size = new System.Drawing.Size(18, 17);
            this.checkNumLT.TabIndex = 0;
            this.checkNumLT.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MouseClick_checkNumLT);
            // 
            // numericSubIntervals
            // 
            this.numericSubIntervals.Location = new System.Drawing.Point(49, 352);
            this.numericSubIntervals.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numericSubIntervals.MaximumSize = new System.Drawing.Size(70, 0);
            this.numericSubIntervals.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericSubIntervals.MinimumSize = new System.Drawing.Size(40, 0);
            this.numericSubIntervals.Name = "numericSubIntervals";
            this.numericSubIntervals.Size = new System.Drawing.Size(46, 22);
            this.numericSubIntervals.TabIndex = 31;
            this.numericSubIntervals.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericSubIntervals.ValueChanged += new System.EventHandler(this.ValueChanged_numericSubIntervals);
            // 
            // checkEndTicks
            // 
            this.checkEndTicks.AutoSize = true;
            this.checkEndTicks.Location = new System.Drawing.Point(49, 261);
            this.checkEndTicks.Name = "checkEndTicks";
            this.checkEndTicks.Size = new System.Drawing.Size(18, 17);
            this.checkEndTicks.TabIndex = 22;
            this.checkEndTicks.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MouseClick_checkEndTicks);
            // 
            // checkInnerTicks
            // 
            this.checkInnerTicks.AutoSize = true;
            this.checkInnerTicks.Location = new System.Drawing.Point(49, 238);
            this.checkInnerTicks.Name = "checkInnerTicks";
            this.checkInnerTicks.Size = new System.Drawing.Size(18, 17);
            this.checkInnerTicks.TabIndex = 21;
            this.checkInnerTicks.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MouseClick_checkInnerTicks);
            // 
            // checkMainLine
            // 
            this.checkMainLine.AutoSize = true;
            this.checkMainLine.Location = new System.Drawing.Point(49, 215);
            this.checkMainLine.Name = "checkMainLine";
            this.checkMainLine.Size = new System.Drawing.Size(18, 17);
            this.checkMainLine.TabIndex = 20;
            this.checkMainLine.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MouseClick_checkMainLine);
            // 
            // btnFlipTicks
            // 
            this.btnFlipTicks.Image = MoveGraphLibrary.Properties.Resources.FlipVerTicks;
            this.btnFlipTicks.Location = new System.Drawing.Point(168, 250);
            this.btnFlipTicks.Name = "btnFlipTicks";
            this.btnFlipTicks.Size = new System.Drawing.Size(28, 28);
            this.btnFlipTicks.TabIndex = 32;
            this.toolTip1.SetToolTip(this.btnFlipTicks, "Flip ticks");
            this.btnFlipTicks.UseVisualStyleBackColor = true;
            this.btnFlipTicks.Click += new System.EventHandler(this.Click_FlipTicks);
            // 
            // btnAdd
            // 
            this.btnAdd.Image = MoveGraphLibrary.Properties.Resources.Plus;
            this.btnAdd.Location = new System.Drawing.Point(458, 339);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(28, 28);
            this.btnAdd.TabIndex = 4;
            this.toolTip1.SetToolTip(this.btnAdd, "Add new comment");
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.Click_AddComment);
            // 
            // btnSwapValues
            // 
            this.btnSwapValues.Image = MoveGraphLibrary.Properties.Resources.FlipVerScale;
            this.btnSwapValues.Location = new System.Drawing.Point(156, 129);
            this.btnSwapValues.Name = "btnSwapValues";
            this.btnSwapValues.Size = new System.Drawing.Size(28, 28);
            this.btnSwapValues.TabIndex = 14;
            this.toolTip1.SetToolTip(this.btnSwapValues, "Swap end values");
            this.btnSwapValues.UseVisualStyleBackColor = true;
            this.btnSwapValues.Click += new System.EventHandler(this.Click_btnSwapValues);
            // 
            // btnModify
            // 
            this.btnModify.Image = MoveGraphLibrary.Properties.Resources.Change;
            this.btnModify.Location = new System.Drawing.Point(458, 305);
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new System.Drawing.Size(28, 28);
            this.btnModify.TabIndex = 3;
            this.toolTip1.SetToolTip(this.btnModify, "Modify selected comment");
            this.btnModify.UseVisualStyleBackColor = true;
            this.btnModify.Click += new System.EventHandler(this.Click_btnModifyComment);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = MoveGraphLibrary.Properties.Resources.DELETE;
            this.btnDelete.Location = new System.Drawing.Point(458, 215);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(28, 28);
            this.btnDelete.TabIndex = 0;
            this.toolTip1.SetToolTip(this.btnDelete, "Delete selected comment");
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.Click_btnDeleteComment);
            // 
            // textNewComment
            // 
            this.textNewComment.Location = new System.Drawing.Point(252, 305);
            this.textNewComment.MaximumSize = new System.Drawing.Size(700, 700);
            this.textNewComment.MinimumSize = new System.Drawing.Size(70, 30);
            this.textNewComment.Multiline = true;
            this.textNewComment.Name = "textNewComment";
            this.textNewComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textNewComment.Size = new System.Drawing.Size(200, 62);
            this.textNewComment.TabIndex = 5;
            // 
            // listComments
            // 
            this.listComments.CheckBoxes = true;
            this.listComments.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            this.listComments.FullRowSelect = true;
            this.listComments.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listComments.HideSelection = false;
            this.listComments.Location = new System.Drawing.Point(252, 215);
            this.listComments.MaximumSize = new System.Drawing.Size(700, 700);
            this.listComments.MinimumSize = new System.Drawing.Size(70, 40);
            this.listComments.MultiSelect = false;
            this.listComments.Name = "listComments";
            this.listComments.Size = new System.Drawing.Size(200, 84);
            this.listComments.TabIndex = 2;
            this.listComments.UseCompatibleStateImageBehavior = false;
            this.listComments.View = System.Windows.Forms.View.Details;
            this.listComments.ClientSizeChanged += new System.EventHandler(this.ClientSizeChanged_listComments);
            this.listComments.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged_listTexts);
            this.listComments.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ItemCheck_listTexts);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Text";
            this.columnHeader2.Width = 175;
            // 
            // btnLineClr
            // 
            this.btnLineClr.Image = MoveGraphLibrary.Properties.Resources.palette_;
            this.btnLineClr.Location = new System.Drawing.Point(168, 218);
            this.btnLineClr.Name = "btnLineClr";
            this.btnLineClr.Size = new System.Drawing.Size(28, 28);
            this.btnLineClr.TabIndex = 19;
            this.btnLineClr.Click += new System.EventHandler(this.Click_LineClr);
            // 
            // menuOnEmpty
            // 
            this.menuOnEmpty.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFormDefaultView,
            this.miFont});
            this.menuOnEmpty.Name = "contextMenuOnEmpty";
            this.menuOnEmpty.ShowImageMargin = false;
            this.menuOnEmpty.Size = new System.Drawing.Size(193, 48);
            // 
            // miFormDefaultView
            // 
            this.miFormDefaultView.Name = "miFormDefaultView";
            this.miFormDefaultView.Size = new System.Drawing.Size(192, 22);
            this.miFormDefaultView.Text = "Form's default view";
            this.miFormDefaultView.Click += new System.EventHandler(this.Click_miFormDefaultView);
            // 
            // miFont
            // 
            this.miFont.Name = "miFont";
            this.miFont.Size = new System.Drawing.Size(192, 22);
            this.miFont.Text = "Font...";
            this.miFont.Click += new System.EventHandler(this.Click_miFont);
            // 
            // buttonLogo
            // 
            this.buttonLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonLogo.Image = MoveGraphLibrary.Properties.Resources.Logo;
            this.buttonLogo.Location = new System.Drawing.Point(0, 407);
            this.buttonLogo.Name = "buttonLogo";
            this.buttonLogo.Size = new System.Drawing.Size(22, 22);
            this.buttonLogo.TabIndex = 54;
            this.buttonLogo.UseVisualStyleBackColor = true;
            this.buttonLogo.Click += new System.EventHandler(this.Click_logo);
            // 
            // btnCommentClr
            // 
            this.btnCommentClr.Image = MoveGraphLibrary.Properties.Resources.palette_;
            this.btnCommentClr.Location = new System.Drawing.Point(458, 243);
            this.btnCommentClr.Name = "btnCommentClr";
            this.btnCommentClr.Size = new System.Drawing.Size(28, 28);
            this.btnCommentClr.TabIndex = 33;
            this.btnCommentClr.Click += new System.EventHandler(this.Click_btnCommentClr);
            // 
            // btnCommentFont
            // 
            this.btnCommentFont.Image = MoveGraphLibrary.Properties.Resources.Font;
            this.btnCommentFont.Location = new System.Drawing.Point(458, 271);
            this.btnCommentFont.Name = "btnCommentFont";
            this.btnCommentFont.Size = new System.Drawing.Size(28, 28);
            this.btnCommentFont.TabIndex = 32;
            this.btnCommentFont.Click += new System.EventHandler(this.Click_btnCommentFont);
            // 
            // btnNumsFont
            // 
            this.btnNumsFont.Image = MoveGraphLibrary.Properties.Resources.Font;
            this.btnNumsFont.Location = new System.Drawing.Point(212, 129);
            this.btnNumsFont.Name = "btnNumsFont";
            this.btnNumsFont.Size = new System.Drawing.Size(28, 28);
            this.btnNumsFont.TabIndex = 36;
            this.btnNumsFont.Click += new System.EventHandler(this.Click_btnNumsFont);
            // 
            // btnNumsClr
            // 
            this.btnNumsClr.Image = MoveGraphLibrary.Properties.Resources.palette_;
            this.btnNumsClr.Location = new System.Drawing.Point(184, 129);
            this.btnNumsClr.Name = "btnNumsClr";
            this.btnNumsClr.Size = new System.Drawing.Size(28, 28);
            this.btnNumsClr.TabIndex = 37;
            this.btnNumsClr.Click += new System.EventHandler(this.Click_btnNumsClr);
            // 
            // menuOnGroupLines
            // 
            this.menuOnGroupLines.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miMainLine,
            this.miInnerTicks,
            this.miEndTicks,
            this.miTicksLength,
            this.miSubticksLength,
            this.miSubintervals,
            this.toolStripSeparator1,
            this.miShowAllElements,
            this.toolStripSeparator6,
            this.miCheckBoxesTextsToOpposite,
            this.miFixUnfixElements,
            this.miGroupDefaultView});
            this.menuOnGroupLines.Name = "menuOnGroupLines";
            this.menuOnGroupLines.Size = new System.Drawing.Size(326, 236);
            this.menuOnGroupLines.Opening += new System.ComponentModel.CancelEventHandler(this.Opening_menuOnGroupLines);
            // 
            // miMainLine
            // 
            this.miMainLine.Name = "miMainLine";
            this.miMainLine.Size = new System.Drawing.Size(325, 22);
            this.miMainLine.Text = "Element in group - Main line";
            this.miMainLine.Click += new System.EventHandler(this.Click_miMainLine);
            // 
            // miInnerTicks
            // 
            this.miInnerTicks.Name = "miInnerTicks";
            this.miInnerTicks.Size = new System.Drawing.Size(325, 22);
            this.miInnerTicks.Text = "Element in group - Inner ticks";
            this.miInnerTicks.Click += new System.EventHandler(this.Click_miInnerTicks);
            // 
            // miEndTicks
            // 
            this.miEndTicks.Name = "miEndTicks";
            this.miEndTicks.Size = new System.Drawing.Size(325, 22);
            this.miEndTicks.Text = "Element in group - End ticks";
            this.miEndTicks.Click += new System.EventHandler(this.Click_miEndTicks);
            // 
            // miTicksLength
            // 
            this.miTicksLength.Name = "miTicksLength";
            this.miTicksLength.Size = new System.Drawing.Size(325, 22);
            this.miTicksLength.Text = "Element in group - Ticks' length";
            this.miTicksLength.Click += new System.EventHandler(this.Click_miTicksLength);
            // 
            // miSubticksLength
            // 
            this.miSubticksLength.Name = "miSubticksLength";
            this.miSubticksLength.Size = new System.Drawing.Size(325, 22);
            this.miSubticksLength.Text = "Element in group - Subticks' length";
            this.miSubticksLength.Click += new System.EventHandler(this.Click_miSubticksLength);
            // 
            // miSubintervals
            // 
            this.miSubintervals.Name = "miSubintervals";
            this.miSubintervals.Size = new System.Drawing.Size(325, 22);
            this.miSubintervals.Text = "Element in group - Subintervals";
            this.miSubintervals.Click += new System.EventHandler(this.Click_miSubintervals);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(322, 6);
            // 
            // miShowAllElements
            // 
            this.miShowAllElements.Name = "miShowAllElements";
            this.miShowAllElements.Size = new System.Drawing.Size(325, 22);
            this.miShowAllElements.Text = "Show all inner elements";
            this.miShowAllElements.Click += new System.EventHandler(this.Click_miShowAllElements);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(322, 6);
            // 
            // miCheckBoxesTextsToOpposite
            // 
            this.miCheckBoxesTextsToOpposite.Name = "miCheckBoxesTextsToOpposite";
            this.miCheckBoxesTextsToOpposite.Size = new System.Drawing.Size(325, 22);
            this.miCheckBoxesTextsToOpposite.Text = "CheckBoxes - texts to opposite side";
            this.miCheckBoxesTextsToOpposite.Click += new System.EventHandler(this.Click_miCheckBoxesTextsToOpposite);
            // 
            // miFixUnfixElements
            // 
            this.miFixUnfixElements.Name = "miFixUnfixElements";
            this.miFixUnfixElements.Size = new System.Drawing.Size(325, 22);
            this.miFixUnfixElements.Text = "Fix/unfix elements";
            this.miFixUnfixElements.Click += new System.EventHandler(this.Click_miFixUnfixElements);
            // 
            // miGroupDefaultView
            // 
            this.miGroupDefaultView.Name = "miGroupDefaultView";
            this.miGroupDefaultView.Size = new System.Drawing.Size(325, 22);
            this.miGroupDefaultView.Text = "Group's default view";
            this.miGroupDefaultView.Click += new System.EventHandler(this.Click_miGroupLinesDefaultView);
            // 
            // btnSelectFormat
            // 
            this.btnSelectFormat.Location = new System.Drawing.Point(240, 129);
            this.btnSelectFormat.MaximumSize = new System.Drawing.Size(200, 200);
            this.btnSelectFormat.MinimumSize = new System.Drawing.Size(20, 20);
            this.btnSelectFormat.Name = "btnSelectFormat";
            this.btnSelectFormat.Size = new System.Drawing.Size(90, 28);
            this.btnSelectFormat.TabIndex = 55;
            this.btnSelectFormat.Text = "Format";
            this.btnSelectFormat.UseVisualStyleBackColor = true;
            this.btnSelectFormat.Click += new System.EventHandler(this.Click_btnSelectFormat);
            // 
            // posintTicksLen
            // 
            this.posintTicksLen.Location = new System.Drawing.Point(49, 296);
            this.posintTicksLen.MaximumSize = new System.Drawing.Size(70, 50);
            this.posintTicksLen.MinimumSize = new System.Drawing.Size(30, 20);
            this.posintTicksLen.Name = "posintTicksLen";
            this.posintTicksLen.ShortcutsEnabled = false;
            this.posintTicksLen.Size = new System.Drawing.Size(46, 22);
            this.posintTicksLen.TabIndex = 29;
            this.posintTicksLen.TextChanged += new System.EventHandler(this.TextChanged_numericTicksLen);
            // 
            // posintSubTicksLen
            // 
            this.posintSubTicksLen.Location = new System.Drawing.Point(49, 324);
            this.posintSubTicksLen.MaximumSize = new System.Drawing.Size(70, 50);
            this.posintSubTicksLen.MinimumSize = new System.Drawing.Size(30, 20);
            this.posintSubTicksLen.Name = "posintSubTicksLen";
            this.posintSubTicksLen.ShortcutsEnabled = false;
            this.posintSubTicksLen.Size = new System.Drawing.Size(46, 22);
            this.posintSubTicksLen.TabIndex = 30;
            this.posintSubTicksLen.TextChanged += new System.EventHandler(this.TextChanged_numercSubTicksLen);
            // 
            // Form_HorScaleParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(656, 429);
            this.Controls.Add(this.buttonLogo);
            this.Controls.Add(this.btnCommentClr);
            this.Controls.Add(this.btnSelectFormat);
            this.Controls.Add(this.btnCommentFont);
            this.Controls.Add(this.textNewComment);
            this.Controls.Add(this.btnSwapValues);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.checkAdjustRB);
            this.Controls.Add(this.panelOrigin);
            this.Controls.Add(this.btnModify);
            this.Controls.Add(this.textRB);
            this.Controls.Add(this.listComments);
            this.Controls.Add(this.checkAdjustLT);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.textMinLines);
            this.Controls.Add(this.textLT);
            this.Controls.Add(this.btnNumsFont);
            this.Controls.Add(this.textStep);
            this.Controls.Add(this.btnNumsClr);
            this.Controls.Add(this.checkNumRB);
            this.Controls.Add(this.checkNumInner);
            this.Controls.Add(this.checkNumLT);
            this.Controls.Add(this.btnLineClr);
            this.Controls.Add(this.btnFlipTicks);
            this.Controls.Add(this.checkMainLine);
            this.Controls.Add(this.checkInnerTicks);
            this.Controls.Add(this.checkEndTicks);
            this.Controls.Add(this.posintTicksLen);
            this.Controls.Add(this.posintSubTicksLen);
            this.Controls.Add(this.numericSubIntervals);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_HorScaleParams";
            this.ShowIcon = false;
            this.Text = "Form_HorScaleParams";
            this.Load += new System.EventHandler(this.OnLoad);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
            this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            this.panelOrigin.ResumeLayout(false);
            this.panelOrigin.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericSubIntervals)).EndInit();
            this.menuOnEmpty.ResumeLayout(false);
            this.menuOnGroupLines.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnSwapValues;
        private System.Windows.Forms.CheckBox checkAdjustRB;
        private System.Windows.Forms.Panel panelOrigin;
        private System.Windows.Forms.RadioButton radioMinLines;
        private System.Windows.Forms.RadioButton radioStep;
        private System.Windows.Forms.Button btnNumsClr;
        private System.Windows.Forms.TextBox textRB;
        private System.Windows.Forms.Button btnNumsFont;
        private System.Windows.Forms.CheckBox checkAdjustLT;
        private System.Windows.Forms.TextBox textMinLines;
        private System.Windows.Forms.TextBox textLT;
        private System.Windows.Forms.TextBox textStep;
        private System.Windows.Forms.CheckBox checkNumRB;
        private System.Windows.Forms.CheckBox checkNumInner;
        private System.Windows.Forms.CheckBox checkNumLT;
        private System.Windows.Forms.NumericUpDown numericSubIntervals;
        private PositiveIntTextBox posintSubTicksLen;
        private PositiveIntTextBox posintTicksLen;
        private System.Windows.Forms.CheckBox checkEndTicks;
        private System.Windows.Forms.CheckBox checkInnerTicks;
        private System.Windows.Forms.CheckBox checkMainLine;
        private System.Windows.Forms.Button btnLineClr;
        private System.Windows.Forms.Button buttonLogo;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnCommentClr;
        private System.Windows.Forms.Button btnCommentFont;
        private System.Windows.Forms.TextBox textNewComment;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnModify;
        private System.Windows.Forms.ListView listComments;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnFlipTicks;
        private System.Windows.Forms.ContextMenuStrip menuOnEmpty;
        private System.Windows.Forms.ToolStripMenuItem miFormDefaultView;
        private System.Windows.Forms.ContextMenuStrip menuOnGroupLines;
        private System.Windows.Forms.ToolStripMenuItem miMainLine;
        private System.Windows.Forms.ToolStripMenuItem miInnerTicks;
        private System.Windows.Forms.ToolStripMenuItem miEndTicks;
        private System.Windows.Forms.ToolStripMenuItem miTicksLength;
        private System.Windows.Forms.ToolStripMenuItem miSubticksLength;
        private System.Windows.Forms.ToolStripMenuItem miSubintervals;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem miShowAllElements;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem miFixUnfixElements;
        private System.Windows.Forms.ToolStripMenuItem miGroupDefaultView;
        private System.Windows.Forms.ToolStripMenuItem miCheckBoxesTextsToOpposite;
        private System.Windows.Forms.ToolStripMenuItem miFont;
        private System.Windows.Forms.Button btnSelectFormat;
    }
}
