namespace MoveGraphLibrary
 {
  partial class Form_TextScaleParams
   {
    private System.ComponentModel.IContainer components = null;

    private void InitializeComponent()
     {
      this.components = new System.ComponentModel.Container();
      this.checkTicks = new System.Windows.Forms.CheckBox();
      this.checkLine = new System.Windows.Forms.CheckBox();
      this.checkTexts = new System.Windows.Forms.CheckBox();
      this.textNewComment = new System.Windows.Forms.TextBox();
      this.listComments = new System.Windows.Forms.ListView();
      this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
      this.toolTip1 = new System.Windows.Forms.ToolTip( this.components );
      this.btnFlipDrawingDirVer = new System.Windows.Forms.Button();
      this.btnFlipDrawingDirHor = new System.Windows.Forms.Button();
      this.btnAdd = new System.Windows.Forms.Button();
      this.btnModify = new System.Windows.Forms.Button();
      this.btnDelete = new System.Windows.Forms.Button();
      this.btnFlipHorTicks = new System.Windows.Forms.Button();
      this.btnFlipVerTicks = new System.Windows.Forms.Button();
      this.btnTextsFont = new System.Windows.Forms.Button();
      this.btnTextsClr = new System.Windows.Forms.Button();
      this.buttonLogo = new System.Windows.Forms.Button();
      this.btnCommentClr = new System.Windows.Forms.Button();
      this.btnCommentFont = new System.Windows.Forms.Button();
      this.btnLineClr = new System.Windows.Forms.Button();
      this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip( this.components );
      this.miFormDefaultView = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.miFont = new System.Windows.Forms.ToolStripMenuItem();
      this.posintTicksLen = new PositiveIntTextBox();
      this.menuOnEmpty.SuspendLayout();
      this.SuspendLayout();
      // 
      // checkTicks
      // 
      this.checkTicks.AutoSize = true;
      this.checkTicks.Location = new System.Drawing.Point( 63, 103 );
      this.checkTicks.Name = "checkTicks";
      this.checkTicks.Size = new System.Drawing.Size( 18, 17 );
      this.checkTicks.TabIndex = 5;
      this.checkTicks.UseVisualStyleBackColor = true;
      this.checkTicks.MouseClick += new System.Windows.Forms.MouseEventHandler( this.MouseClick_checkTicks );
      // 
      // checkLine
      // 
      this.checkLine.AutoSize = true;
      this.checkLine.Location = new System.Drawing.Point( 63, 69 );
      this.checkLine.Name = "checkLine";
      this.checkLine.Size = new System.Drawing.Size( 18, 17 );
      this.checkLine.TabIndex = 4;
      this.checkLine.UseVisualStyleBackColor = true;
      this.checkLine.MouseClick += new System.Windows.Forms.MouseEventHandler( this.MouseClick_checkLine );
      // 
      // checkTexts
      // 
      this.checkTexts.AutoSize = true;
      this.checkTexts.Location = new System.Drawing.Point( 63, 21 );
      this.checkTexts.Name = "checkTexts";
      this.checkTexts.Size = new System.Drawing.Size( 18, 17 );
      this.checkTexts.TabIndex = 43;
      this.checkTexts.UseVisualStyleBackColor = true;
      this.checkTexts.MouseClick += new System.Windows.Forms.MouseEventHandler( this.MouseClick_checkTexts );
      // 
      // textNewComment
      // 
      this.textNewComment.Location = new System.Drawing.Point( 46, 252 );
      this.textNewComment.MaximumSize = new System.Drawing.Size( 700, 700 );
      this.textNewComment.MinimumSize = new System.Drawing.Size( 70, 30 );
      this.textNewComment.Multiline = true;
      this.textNewComment.Name = "textNewComment";
      this.textNewComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.textNewComment.Size = new System.Drawing.Size( 200, 62 );
      this.textNewComment.TabIndex = 5;
      // 
      // listComments
      // 
      this.listComments.CheckBoxes = true;
      this.listComments.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] { this.columnHeader1 } );
      this.listComments.FullRowSelect = true;
      this.listComments.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
      this.listComments.HideSelection = false;
      this.listComments.Location = new System.Drawing.Point( 46, 162 );
      this.listComments.MaximumSize = new System.Drawing.Size( 700, 700 );
      this.listComments.MinimumSize = new System.Drawing.Size( 70, 40 );
      this.listComments.MultiSelect = false;
      this.listComments.Name = "listComments";
      this.listComments.Size = new System.Drawing.Size( 200, 84 );
      this.listComments.TabIndex = 2;
      this.listComments.UseCompatibleStateImageBehavior = false;
      this.listComments.View = System.Windows.Forms.View.Details;
      this.listComments.ClientSizeChanged += new System.EventHandler( this.ClientSizeChanged_listComments );
      this.listComments.SelectedIndexChanged += new System.EventHandler( this.SelectedIndexChanged_listTexts );
      this.listComments.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler( this.ItemCheck_listTexts );
      // 
      // columnHeader1
      // 
      this.columnHeader1.Text = "Text";
      this.columnHeader1.Width = 175;
      // 
      // btnFlipDrawingDirVer
      // 
      this.btnFlipDrawingDirVer.Image = MoveGraphLibrary.Properties.Resources.FlipDrawingDirVer;
      this.btnFlipDrawingDirVer.Location = new System.Drawing.Point( 207, 10 );
      this.btnFlipDrawingDirVer.Name = "btnFlipDrawingDirVer";
      this.btnFlipDrawingDirVer.Size = new System.Drawing.Size( 28, 28 );
      this.btnFlipDrawingDirVer.TabIndex = 48;
      this.toolTip1.SetToolTip( this.btnFlipDrawingDirVer, "Flip drawing direction" );
      this.btnFlipDrawingDirVer.UseVisualStyleBackColor = true;
      this.btnFlipDrawingDirVer.Click += new System.EventHandler( this.Click_btnFlipDrawingDir );
      // 
      // btnFlipDrawingDirHor
      // 
      this.btnFlipDrawingDirHor.Image = MoveGraphLibrary.Properties.Resources.FlipDrawingDirHor;
      this.btnFlipDrawingDirHor.Location = new System.Drawing.Point( 189, 14 );
      this.btnFlipDrawingDirHor.Name = "btnFlipDrawingDirHor";
      this.btnFlipDrawingDirHor.Size = new System.Drawing.Size( 28, 28 );
      this.btnFlipDrawingDirHor.TabIndex = 47;
      this.toolTip1.SetToolTip( this.btnFlipDrawingDirHor, "Flip drawing direction" );
      this.btnFlipDrawingDirHor.UseVisualStyleBackColor = true;
      this.btnFlipDrawingDirHor.Click += new System.EventHandler( this.Click_btnFlipDrawingDir );
      // 
      // btnAdd
      // 
      this.btnAdd.Image = MoveGraphLibrary.Properties.Resources.Plus;
      this.btnAdd.Location = new System.Drawing.Point( 252, 286 );
      this.btnAdd.Name = "btnAdd";
      this.btnAdd.Size = new System.Drawing.Size( 28, 28 );
      this.btnAdd.TabIndex = 4;
      this.toolTip1.SetToolTip( this.btnAdd, "Add new comment" );
      this.btnAdd.UseVisualStyleBackColor = true;
      this.btnAdd.Click += new System.EventHandler( this.Click_AddComment );
      // 
      // btnModify
      // 
      this.btnModify.Image = MoveGraphLibrary.Properties.Resources.Change;
      this.btnModify.Location = new System.Drawing.Point( 252, 252 );
      this.btnModify.Name = "btnModify";
      this.btnModify.Size = new System.Drawing.Size( 28, 28 );
      this.btnModify.TabIndex = 3;
      this.toolTip1.SetToolTip( this.btnModify, "Modify selected comment" );
      this.btnModify.UseVisualStyleBackColor = true;
      this.btnModify.Click += new System.EventHandler( this.Click_btnModifyComment );
      // 
      // btnDelete
      // 
      this.btnDelete.Image = MoveGraphLibrary.Properties.Resources.DELETE;
      this.btnDelete.Location = new System.Drawing.Point( 252, 162 );
      this.btnDelete.Name = "btnDelete";
      this.btnDelete.Size = new System.Drawing.Size( 28, 28 );
      this.btnDelete.TabIndex = 0;
      this.toolTip1.SetToolTip( this.btnDelete, "Delete selected comment" );
      this.btnDelete.UseVisualStyleBackColor = true;
      this.btnDelete.Click += new System.EventHandler( this.Click_btnDeleteComment );
      // 
      // btnFlipHorTicks
      // 
      this.btnFlipHorTicks.Image = MoveGraphLibrary.Properties.Resources.FlipHorTicks;
      this.btnFlipHorTicks.Location = new System.Drawing.Point( 198, 92 );
      this.btnFlipHorTicks.Name = "btnFlipHorTicks";
      this.btnFlipHorTicks.Size = new System.Drawing.Size( 28, 28 );
      this.btnFlipHorTicks.TabIndex = 42;
      this.toolTip1.SetToolTip( this.btnFlipHorTicks, "Flip ticks" );
      this.btnFlipHorTicks.UseVisualStyleBackColor = true;
      this.btnFlipHorTicks.Click += new System.EventHandler( this.Click_FlipTicks );
      // 
      // btnFlipVerTicks
      // 
      this.btnFlipVerTicks.Image = MoveGraphLibrary.Properties.Resources.FlipVerTicks;
      this.btnFlipVerTicks.Location = new System.Drawing.Point( 184, 98 );
      this.btnFlipVerTicks.Name = "btnFlipVerTicks";
      this.btnFlipVerTicks.Size = new System.Drawing.Size( 28, 28 );
      this.btnFlipVerTicks.TabIndex = 33;
      this.toolTip1.SetToolTip( this.btnFlipVerTicks, "Flip ticks" );
      this.btnFlipVerTicks.UseVisualStyleBackColor = true;
      this.btnFlipVerTicks.Click += new System.EventHandler( this.Click_FlipTicks );
      // 
      // btnTextsFont
      // 
      this.btnTextsFont.Image = MoveGraphLibrary.Properties.Resources.Font;
      this.btnTextsFont.Location = new System.Drawing.Point( 160, 14 );
      this.btnTextsFont.Name = "btnTextsFont";
      this.btnTextsFont.Size = new System.Drawing.Size( 28, 28 );
      this.btnTextsFont.TabIndex = 45;
      this.btnTextsFont.UseVisualStyleBackColor = true;
      this.btnTextsFont.Click += new System.EventHandler( this.Click_btnTextsFont );
      // 
      // btnTextsClr
      // 
      this.btnTextsClr.Image = MoveGraphLibrary.Properties.Resources.palette_;
      this.btnTextsClr.Location = new System.Drawing.Point( 132, 14 );
      this.btnTextsClr.Name = "btnTextsClr";
      this.btnTextsClr.Size = new System.Drawing.Size( 28, 28 );
      this.btnTextsClr.TabIndex = 44;
      this.btnTextsClr.UseVisualStyleBackColor = true;
      this.btnTextsClr.Click += new System.EventHandler( this.Click_btnTextsClr );
      // 
      // buttonLogo
      // 
      this.buttonLogo.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      this.buttonLogo.Image = MoveGraphLibrary.Properties.Resources.Logo;
      this.buttonLogo.Location = new System.Drawing.Point( 0, 320 );
      this.buttonLogo.Name = "buttonLogo";
      this.buttonLogo.Size = new System.Drawing.Size( 22, 22 );
      this.buttonLogo.TabIndex = 75;
      this.buttonLogo.UseVisualStyleBackColor = true;
      this.buttonLogo.Click += new System.EventHandler( this.Click_logo );
      // 
      // btnCommentClr
      // 
      this.btnCommentClr.Image = MoveGraphLibrary.Properties.Resources.palette_;
      this.btnCommentClr.Location = new System.Drawing.Point( 252, 190 );
      this.btnCommentClr.Name = "btnCommentClr";
      this.btnCommentClr.Size = new System.Drawing.Size( 28, 28 );
      this.btnCommentClr.TabIndex = 33;
      this.btnCommentClr.Click += new System.EventHandler( this.Click_btnCommentClr );
      // 
      // btnCommentFont
      // 
      this.btnCommentFont.Image = MoveGraphLibrary.Properties.Resources.Font;
      this.btnCommentFont.Location = new System.Drawing.Point( 252, 218 );
      this.btnCommentFont.Name = "btnCommentFont";
      this.btnCommentFont.Size = new System.Drawing.Size( 28, 28 );
      this.btnCommentFont.TabIndex = 32;
      this.btnCommentFont.Click += new System.EventHandler( this.Click_btnCommentFont );
      // 
      // btnLineClr
      // 
      this.btnLineClr.Image = MoveGraphLibrary.Properties.Resources.palette_;
      this.btnLineClr.Location = new System.Drawing.Point( 132, 64 );
      this.btnLineClr.Name = "btnLineClr";
      this.btnLineClr.Size = new System.Drawing.Size( 28, 28 );
      this.btnLineClr.TabIndex = 6;
      this.btnLineClr.UseVisualStyleBackColor = true;
      this.btnLineClr.Click += new System.EventHandler( this.Click_LineClr );
      // 
      // menuOnEmpty
      // 
      this.menuOnEmpty.Items.AddRange( new System.Windows.Forms.ToolStripItem[] { this.miFormDefaultView,
                                                                                  this.toolStripSeparator1,
                                                                                  this.miFont } );
      this.menuOnEmpty.Name = "contextMenuOnEmpty";
      this.menuOnEmpty.ShowImageMargin = false;
      this.menuOnEmpty.Size = new System.Drawing.Size( 193, 54 );
      // 
      // miFormDefaultView
      // 
      this.miFormDefaultView.Name = "miFormDefaultView";
      this.miFormDefaultView.Size = new System.Drawing.Size( 192, 22 );
      this.miFormDefaultView.Text = "Form's default view";
      this.miFormDefaultView.Click += new System.EventHandler( this.Click_miFormDefaultView );
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size( 189, 6 );
      // 
      // miFont
      // 
      this.miFont.Name = "miFont";
      this.miFont.Size = new System.Drawing.Size( 192, 22 );
      this.miFont.Text = "Font...";
      this.miFont.Click += new System.EventHandler( this.Click_miFont );
      // 
      // posintTicksLen
      // 
      this.posintTicksLen.Location = new System.Drawing.Point( 132, 101 );
      this.posintTicksLen.Name = "posintTicksLen";
      this.posintTicksLen.ShortcutsEnabled = false;
      this.posintTicksLen.Size = new System.Drawing.Size( 46, 22 );
      this.posintTicksLen.TabIndex = 7;
      this.posintTicksLen.TextChanged += new System.EventHandler( this.TextChanged_numericTicksLen );
      // 
      // Form_TextScaleParams
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF( 8F, 16F );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size( 606, 342 );
      this.Controls.Add( this.btnTextsFont );
      this.Controls.Add( this.btnTextsClr );
      this.Controls.Add( this.buttonLogo );
      this.Controls.Add( this.btnFlipDrawingDirVer );
      this.Controls.Add( this.btnFlipDrawingDirHor );
      this.Controls.Add( this.checkTexts );
      this.Controls.Add( this.btnCommentClr );
      this.Controls.Add( this.btnCommentFont );
      this.Controls.Add( this.textNewComment );
      this.Controls.Add( this.btnAdd );
      this.Controls.Add( this.btnModify );
      this.Controls.Add( this.listComments );
      this.Controls.Add( this.btnDelete );
      this.Controls.Add( this.btnFlipHorTicks );
      this.Controls.Add( this.btnFlipVerTicks );
      this.Controls.Add( this.posintTicksLen );
      this.Controls.Add( this.checkTicks );
      this.Controls.Add( this.btnLineClr );
      this.Controls.Add( this.checkLine );
      this.DoubleBuffered = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "Form_TextScaleParams";
      this.ShowIcon = false;
      this.Text = "Form_TextScaleParams";
      this.Load += new System.EventHandler( this.OnLoad );
      this.MouseUp += new System.Windows.Forms.MouseEventHandler( this.OnMouseUp );
      this.Paint += new System.Windows.Forms.PaintEventHandler( this.OnPaint );
      this.ContextMenuStripChanged += new System.EventHandler( this.OnContextMenuChanged );
      this.MouseDown += new System.Windows.Forms.MouseEventHandler( this.OnMouseDown );
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.OnFormClosing );
      this.MouseMove += new System.Windows.Forms.MouseEventHandler( this.OnMouseMove );
      this.menuOnEmpty.ResumeLayout( false );
      this.ResumeLayout( false );
      this.PerformLayout();
     }

    private PositiveIntTextBox posintTicksLen;
    private System.Windows.Forms.CheckBox checkTicks;
    private System.Windows.Forms.Button btnLineClr;
    private System.Windows.Forms.CheckBox checkLine;
    private System.Windows.Forms.Button btnFlipVerTicks;
    private System.Windows.Forms.Button btnFlipHorTicks;
    private System.Windows.Forms.Button btnTextsFont;
    private System.Windows.Forms.Button btnTextsClr;
    private System.Windows.Forms.CheckBox checkTexts;
    private System.Windows.Forms.Button btnFlipDrawingDirHor;
    private System.Windows.Forms.Button btnFlipDrawingDirVer;
    private System.Windows.Forms.Button btnCommentClr;
    private System.Windows.Forms.Button btnCommentFont;
    private System.Windows.Forms.TextBox textNewComment;
    private System.Windows.Forms.Button btnAdd;
    private System.Windows.Forms.Button btnModify;
    private System.Windows.Forms.ListView listComments;
    private System.Windows.Forms.ColumnHeader columnHeader1;
    private System.Windows.Forms.Button btnDelete;
    private System.Windows.Forms.Button buttonLogo;
    private System.Windows.Forms.ToolTip toolTip1;
    private System.Windows.Forms.ContextMenuStrip menuOnEmpty;
    private System.Windows.Forms.ToolStripMenuItem miFormDefaultView;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripMenuItem miFont;
   }
 }
