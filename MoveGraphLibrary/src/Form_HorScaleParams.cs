/*
 * Edits a horizontal Scale in place through a dialog whose controls sit in three movable
 * ElasticGroup blocks (numbers, line and ticks, comments), next to a ScaleSketch and a
 * SpottedTextSample that the user drags and rotates. OnLoad first tries to restore the layout from
 * the current user's registry and builds the default layout if that fails, then fills the controls
 * from the scale and registers every movable object with the Mover. Most handlers write straight
 * into the shared scale field and raise Changed so the owner can redraw. Comment edits also call
 * the owner's mover-renew delegate. OnFormClosing saves the layout back to the registry.
 */
using Microsoft.Win32;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary{
	public partial class Form_HorScaleParams : Form{

		/// <summary>
		/// The scale being edited; every accepted change is written into it at once, and there is
		/// no copy to roll back to.
		/// </summary>
		private Scale scale;
        /// <summary>
        /// Owner-supplied callback, possibly null; MoverRenewAttempt skips it when null, and
        /// ViewByMoverStatus then disables the whole comments group.
        /// </summary>
        private Delegate_NoParams RenewParentMover;
        /// <summary>
        /// Screen point handed to Auxi_Common.FormPosition in OnLoad to choose where the form
        /// appears.
        /// </summary>
        private Point ptInit;
        private Font fontComment;     // шрифт и цвет новой комментарии
        /// <summary>
        /// This color and fontComment are overwritten with the selected comment's values in
        /// SelectedIndexChanged_listTexts, so a comment added afterwards takes the style of the
        /// last one selected.
        /// </summary>
        private Color clrComment;

        /// <summary>
        /// Holds the three groups, the spotted sample and the sketch; RenewMover clears and refills
        /// it, so it must be called whenever any of these objects is rebuilt or changes visibility
        /// or movability.
        /// </summary>
        private Mover mover;
        /// <summary>
        /// Press and release points: their distance tells a right click (3 px or less) from a drag,
        /// and ptMouse_Up also places the context menu on screen.
        /// </summary>
        private Point ptMouse_Down;
        private Point ptMouse_Up;
        /// <summary>
        /// Built either by GroupNumbersDefaultView or by ElasticGroup.FromRegistry; every other
        /// layout step positions itself relative to this group.
        /// </summary>
        private ElasticGroup groupNumbers;
        /// <summary>
        /// Set true by Click_miFont and false by Click_miFormDefaultView; it is also saved to and
        /// restored from the registry.
        /// </summary>
        private bool bSaveBtnFormatPosition;    // признак сохранения положения btnSelectFormat относительно checkNumLT
        /// <summary>
        /// Example: with btnSelectFormat at (240, 129) and checkNumLT at (49, 40) the stored shifts
        /// are 191 and 89, and the button is put back at that offset after the numbers group is
        /// rebuilt.
        /// </summary>
        private int dxBtnShift, dyBtnShift;     // величины смещения при DefaultView (сохраняются при изменении шрифта)
        /// <summary>
        /// Passed to ElasticGroup.FromRegistry, which needs the actual control instances to rebuild
        /// the saved group.
        /// </summary>
        private Control[] ctrlsAllInNumbersGroup;   // все controls, которые должны присутствовать в группе groupNumbers

        private ElasticGroup groupComments;  // эластичная группа для кнопок работы с комментариями
        private Control[] ctrlsAllInCommentGroup;   // все controls, которые должны присутствовать в группе groupComments
        private Size size_default_listComments;     // размеры выбранных по умолчанию контроллеров listComments и textNewComment
        private Size size_default_textNewComment;   // определяет размеры пустой формы в режиме DefaultView
        /// <summary>
        /// Created in DefaultView or restored from the registry; its Anchor is the reference point
        /// for the spotted sample's offset.
        /// </summary>
        private ScaleSketch sketch;                 // изображение горизонтальной шкалы 
        /// <summary>
        /// Created only by CreateSpottedSample once bSourceDeclared is true, so it exists only
        /// after the sketch does.
        /// </summary>
        private SpottedTextSample spottedSample;    // образец углового позиционирования надписи

        private ElasticGroup groupLines;     // группа линии и рисок
        /// <summary>
        /// The order is fixed: 0 and 1 are the color and flip buttons, 2 to 4 the line and tick
        /// check boxes, 5 to 7 the length and subinterval inputs; GroupLinesDefaultView, the group
        /// menu and SwitchVisibility all index by these positions.
        /// </summary>
        private Control[] ctrlsLines;           // all controls that should be in the groupLines

        /// <summary>
        /// Entry i is the measured size of strsNumbers[i] in fntSelected; it is remeasured whenever
        /// fntSelected may have changed.
        /// </summary>
        private Size[] sizeStrsNumbers; // реальные Size строк strsNumbers

        /// <summary>
        /// Spacing constants, first taken from the form and then recreated from the text height in
        /// GroupNumbersDefaultView and Click_miFont.
        /// </summary>
        private Spaces spaces;

        // minWidth и minHeight для listComments определяет наименьшие допустимые значения
        private int minWidth_listComments;
        private int minHeight_listComments;
        private Font fntSelected;    // текущий шрифт для выделенных элементов (строки и groupNumbers)

        /// <summary>
        /// Index 0 is added to x and index 1 to y when controls are placed inside a group frame.
        /// </summary>
        private int[] spacesFrame;   // пробелы элементов вокруг frame
        /// <summary>
        /// Stays false until OnLoad has a sketch, because CreateSpottedSample reads sketch.Anchor.
        /// </summary>
        private bool bSourceDeclared;
        /// <summary>
        /// Set as the last step of OnLoad; ItemCheck_listTexts ignores events until then, so
        /// filling the list at start-up does not write into scale.
        /// </summary>
        private bool bAfterInit;
        private bool bRestore;   // признак попытки восстановления положения контроllerов из Registry

        // параметры записываемы в Registry
        private int version = 609;  // версия записываемой информации

        /// <summary>
        /// Only wires the mover, stores the arguments, lists the controls of each group and
        /// measures texts; the groups, sketch, sample and mover contents are first built in OnLoad,
        /// so none of them may be used earlier.
        /// </summary>
        public Form_HorScaleParams(Scale scaleSrc, string strTitle, Delegate_NoParams moverRenew, Point ptScreen){
			InitializeComponent();
            // Clipping.Safe is set on the next line, right after the mover is attached to this
            // form.
            mover = new Mover(this);
            mover.Clipping = Clipping.Safe;

            scale = scaleSrc;
			Text = strTitle;
            RenewParentMover = moverRenew;
            ptInit = ptScreen;

            // These three arrays name the exact controls each group owns and are only used when a
            // group is restored from the registry.
            ctrlsAllInNumbersGroup = new Control[] { checkNumLT, textLT, checkAdjustLT, checkNumInner, 
                panelOrigin, textStep, textMinLines, checkNumRB, textRB, checkAdjustRB, 
                btnSwapValues, btnNumsClr, btnNumsFont, btnSelectFormat };

            ctrlsAllInCommentGroup = new Control[] { listComments, btnDelete, btnCommentClr, btnCommentFont,
                textNewComment, btnModify, btnAdd };
            // Taken from the designer sizes before any layout code resizes the controls.
            size_default_listComments = new Size(listComments.Width, listComments.Height);
            size_default_textNewComment = new Size(textNewComment.Width, textNewComment.Height);
            // Example: a 200 px wide list and 28 px high delete button give a minimum of 133 by
            // 84.
            minWidth_listComments = listComments.Width * 2 / 3;
            minHeight_listComments = 3 * btnDelete.Height;

            ctrlsLines = new Control[] { btnLineClr, btnFlipTicks, checkMainLine, checkInnerTicks, checkEndTicks, 
                posintTicksLen, posintSubTicksLen, numericSubIntervals };

            // New comments start with the form's own font and color until the user picks others or
            // selects an existing comment.
            fontComment = Font;
            clrComment = ForeColor;
            fntSelected = Font;
            spacesFrame = ElasticGroup.DefaultFrameSpaces();
            // strsNumbers is a field initializer, so it is already filled here; OnLoad measures
            // again because the registry may supply a different font.
            sizeStrsNumbers = Auxi_Geometry.RoundMeasureStrings(this, strsNumbers, fntSelected);

            spaces = new Spaces(this);
        }

        // внешние свойства и методы класса
        public event EventHandler Changed;  

        // данные класса
        private string[] strsNumbers = { "Numbers", "Left", "Adjust to grid", "Inner", "step", "lines", 
            "Right", "Adjust to grid" };

        /// <summary>
        /// Labels for ctrlsLines[2] to [7], in the same order.
        /// </summary>
        private string[] strsLines = { "Main line", "Inner ticks", "End ticks", "Ticks", "Subticks", "Subintervals" };

        /// <summary>
        /// The order matters: restore or build the layout, create the sample from the sketch, fill
        /// controls, then register objects with the mover, and set bAfterInit last.
        /// </summary>
        private void OnLoad(object sender, EventArgs e){

            RestoreFromRegistry();
            // RestoreFromRegistry may have replaced fntSelected, so the sizes measured in the
            // constructor can be out of date.
            sizeStrsNumbers = Auxi_Geometry.RoundMeasureStrings(this, strsNumbers, fntSelected);
            // Without a complete restore every group and the sketch are built fresh.
            if (!bRestore) DefaultView();
            bSourceDeclared = true;
            // Needs the sketch created just above, which is why bSourceDeclared is raised first.
            CreateSpottedSample();
            // Runs while bAfterInit is still false, so item check events caused by the fill change
            // nothing in scale.
            FillCommentsList();

            // Each tooltip shows the current value behind its button; the click handlers refresh
            // them after every change.
            toolTip1.SetToolTip(btnLineClr, Auxi_Convert.ClrToStr(scale.LineColor, ColorStr.IN_ROWS));
            toolTip1.SetToolTip(btnNumsClr, Auxi_Convert.ClrToStr(scale.NumbersColor, ColorStr.IN_ROWS));
            toolTip1.SetToolTip(btnNumsFont, Auxi_Convert.FontInDetails(scale.Font));
            toolTip1.SetToolTip(btnCommentClr, Auxi_Convert.ClrToStr(clrComment, ColorStr.IN_ROWS));
            toolTip1.SetToolTip(btnCommentFont, Auxi_Convert.FontInDetails(fontComment));
            toolTip1.SetToolTip(btnSelectFormat, scale.ValuesFormat);

            toolTip1.SetToolTip(buttonLogo, Auxi_Common.LogoText);

            // Links the scale to this open form; OnFormClosing sets it back to null.
            scale.HorParamsForm = this;
            // Example: on a 1920 by 1080 primary monitor the sizes passed are 1440 and 810.
            Location = Auxi_Common.FormPosition(this, ptInit, (SystemInformation.PrimaryMonitorSize.Width * 3) / 4,
                (SystemInformation.PrimaryMonitorSize.Height * 3) / 4, 0);

            // Must follow the layout step, since it reads all three groups, the sample and the
            // sketch.
            RenewMover();
            // Nothing is selected yet, so modify, delete, color and font are disabled.
            CommentButtonsView();
            ViewByMoverStatus();
            // Both calls only disable controls, so they run after CommentButtonsView and their
            // result is not undone by it.
            ViewByImmutableParams();

            ShowPhysParams();

            // Neither radio is checked by the designer, so this assignment raises
            // CheckedChanged_GridCalcType, which writes the origin back, enables the matching text
            // box and raises Changed.
            radioStep.Checked = scale.GridOrigin == GridOrigin.ByStep;
            radioMinLines.Checked = scale.GridOrigin == GridOrigin.ByMinLines;
            // The number check boxes react to MouseClick only, so setting Checked here raises
            // nothing.
            checkNumLT.Checked = scale.ShowNumLT;
            checkNumInner.Checked = scale.ShowNumInner;
            checkNumRB.Checked = scale.ShowNumRB;

            // Setting the length texts and the subintervals value fires their change handlers,
            // which write the same values back into scale and raise Changed.
            FillGroupLines();
            bAfterInit = true;
        }

        /// <summary>
        /// Unlinks the form from the scale and saves the current layout; any registry failure is
        /// swallowed inside SaveInfoToRegistry.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e){
            scale.HorParamsForm = null;
            SaveInfoToRegistry();
        }

        /// <summary>
        /// Clears and refills the mover with the three groups, then the sample, then the sketch.
        /// </summary>
        private void RenewMover(){
            mover.Clear();
            groupComments.IntoMover(mover, 0);
            groupLines.IntoMover(mover, 0);
            groupNumbers.IntoMover(mover, 0);

            mover.Add(spottedSample);
            mover.Add(sketch);

        } 

        /// <summary>
        /// Builds the whole default layout: numbers group at the top-left margin, comments group
        /// under it, lines group to its right, sketch further right, then sizes the form to fit.
        /// </summary>
        private void DefaultView(){

            GroupNumbersDefaultView();
            // groupNumbers is moved only after it is built, and every later position is derived
            // from its rectangles.
            groupNumbers.Location = new Point(spaces.FormSideSpace, spaces.FormTopSpace);

            // Two units: the list with its three side buttons, and the new-comment box with its
            // two buttons.
            Control[] ctrlsList1 = new Control[] { listComments, btnDelete, btnCommentClr, btnCommentFont };
            Control[] ctrlsList2 = new Control[] { textNewComment, btnModify, btnAdd };

            // One line of text in fntSelected; its height leaves room for the group title above
            // the frame.
            Size sizeRef = Auxi_Geometry.RoundMeasureString(this, "String", fntSelected);
            int hLine = sizeRef.Height;

            // установка вертикальных координат
            // изображение группы "Comments"
            int xL = groupNumbers.RectAround.Left + spacesFrame[0];
            // Example: with hLine 16 the list starts 8 px plus the frame inset and the gap between
            // frames below the numbers group.
            int yT = groupNumbers.RectAround.Bottom + spaces.Ver_betweenFrames + (hLine / 2) + spacesFrame[1];
            listComments.Location = new Point(xL, yT);
            textNewComment.Location = new Point(xL, listComments.Bottom + spaces.VerMin);
            
            // The buttons form one column just right of the list; btnAdd is bottom-aligned with
            // the text box so both units line up.
            int xR = listComments.Right + spaces.HorMin;
            btnDelete.Location = new Point(xR, listComments.Top);
            btnCommentClr.Location = new Point(xR, btnDelete.Bottom);
            btnCommentFont.Location = new Point(xR, btnCommentClr.Bottom);
            btnModify.Location = new Point(xR, textNewComment.Top);
            btnAdd.Location = new Point(xR, textNewComment.Bottom - btnAdd.Height); 

            // формирование группы и изображения  ее формы
            ElasticGroupElement[] GroupCommentElements = new ElasticGroupElement[2];
            // Each element wraps one of the two arrays in a DominantControl; after a drag
            // OnMouseUp calls CheckSubordinates on it and updates groupComments.
            GroupCommentElements[0] = new ElasticGroupElement(new DominantControl(ctrlsList1));
            GroupCommentElements[1] = new ElasticGroupElement(new DominantControl(ctrlsList2));
            groupComments = new ElasticGroup(this, GroupCommentElements, "Comments");
            groupComments.Font = fntSelected;

            // группа линии и рисок
            groupComments.Location = new Point(groupNumbers.FrameArea.Left, groupNumbers.FrameArea.Bottom + spaces.Ver_betweenFrames);
            // The lines group gets the same top as the comments frame and starts one frame gap to
            // its right.
            GroupLinesDefaultView(groupComments.FrameArea.Right + spaces.Hor_betweenFrames, groupComments.FrameArea.Top);

            // установка scale sketch
            int offHor = 30;
            // Placed 60 px right of the lines frame at its vertical middle; offHor is passed along
            // as well.
            sketch = new ScaleSketch(ScaleSketchOrigin.NumScale, LineDir.Hor, 
                new Point(groupLines.FrameArea.Right + 2 * offHor, 
                    Auxi_Geometry.Middle(groupLines.FrameArea).Y), offHor, 0, scale.LineColor);
            // The ticks are set from scale properties, not from the constructor arguments.
            SetSketchTicks();

            // Width is whichever reaches farther, the numbers group plus margin or the sketch's
            // right end plus 30; height is the lower of the two bottom groups plus the bottom
            // margin.
            ClientSize = new Size(Math.Max(groupNumbers.RectAround.Right + spaces.FormSideSpace, 
                sketch.LineEnds[1].X + offHor), 
                Math.Max(groupLines.FrameArea.Bottom, groupComments.FrameArea.Bottom) + spaces.FormBtmSpace);

        }

        /// <summary>
        /// Rebuilds groupNumbers from three frameless subgroups (left end, inner numbers, right
        /// end) plus a row of buttons, keeping checkNumLT where it is and placing everything else
        /// relative to it.
        /// </summary>
        private void GroupNumbersDefaultView(){

            int h = sizeStrsNumbers[0].Height;
            // spaces is rebuilt from the current text height, so all gaps scale with the chosen
            // font.
            spaces = new Spaces(h);

            Control[] Controls_Left = new Control[] { checkNumLT, textLT, checkAdjustLT };
            Control[] Controls_Middle = new Control[] { checkNumInner, panelOrigin, textStep, textMinLines };
            Control[] Controls_Right = new Control[] { checkNumRB, textRB, checkAdjustRB };

            // Every control in the group takes fntSelected so its height matches the measured
            // labels.
            foreach (Control c in Controls_Left) c.Font = fntSelected;
            foreach (Control c in Controls_Middle) c.Font = fntSelected;
            foreach (Control c in Controls_Right) c.Font = fntSelected;
            btnSelectFormat.Font = fntSelected;

            CommentedControl comLT = new CommentedControl(this, checkNumLT, Side.E, 0.5,  strsNumbers[1], fntSelected);

            // Example: a check box spanning 40 to 57 with h = 16 puts textLT at 48 + 8 + VerMin,
            // just under the label line.
            textLT.Location = new Point(checkNumLT.Right, (checkNumLT.Top + checkNumLT.Bottom) / 2  +  h / 2 + spaces.VerMin); 

            // The adjust check box is centred on a text line below textLT.
            checkAdjustLT.Location = new Point(textLT.Left, textLT.Bottom + spaces.VerMin + 
                (h / 2) - (checkAdjustLT.Height / 2)); 

            CommentedControl comAdjustLT = new CommentedControl(this, checkAdjustLT, Side.E, 0.5,  
                strsNumbers[2], fntSelected);

            ElasticGroupElement[] gLeftElems = new ElasticGroupElement[3];
            gLeftElems[0] = new ElasticGroupElement(comLT);
            gLeftElems[1] = new ElasticGroupElement(textLT);
            gLeftElems[2] = new ElasticGroupElement(comAdjustLT);

            // No frame is drawn and the subgroup is marked TransparentForMover; only the outer
            // group carries the title and frame.
            ElasticGroup gLeft = new ElasticGroup(this, gLeftElems);
            gLeft.ShowFrame = false;
            gLeft.TransparentForMover = true;

            // Shared top of the first text box row in all three columns.
            int yVertTopTextsCtrl = textLT.Top;

            // The middle column starts two HorMin gaps right of the left subgroup, level with
            // checkNumLT.
            checkNumInner.Location = new Point(gLeft.RectAround.Right + (2 * spaces.HorMin), checkNumLT.Top);

            CommentedControl comNumInner = new CommentedControl(this, checkNumInner, Side.E, 0.5,  
                strsNumbers[3], fntSelected);

            int xLeftP = checkNumInner.Right;

            panelOrigin.Location = new Point(xLeftP, yVertTopTextsCtrl + 
                (textStep.Height / 2 - (radioStep.Top + radioStep.Height / 2)));

            // Leaves room for the wider of the "step" and "lines" labels, which OnPaint draws at
            // panelOrigin.Right + 2.
            int xLeftTexts = xLeftP + panelOrigin.Width + 2 + 
                Math.Max(sizeStrsNumbers[4].Width, sizeStrsNumbers[5].Width) + spaces.HorMin;

            textStep.Location = new Point(xLeftTexts, yVertTopTextsCtrl);
            textMinLines.Location = new Point(xLeftTexts, textStep.Bottom + spaces.VerMin);

            int yTopOrig = yVertTopTextsCtrl;
            int yBtmOrig = textMinLines.Bottom;

            // The panel spans from the top of textStep to the bottom of textMinLines so each radio
            // can sit level with its text box.
            panelOrigin.Location = new Point(xLeftP, yTopOrig); 
            panelOrigin.Height = yBtmOrig - yTopOrig;
            // Example: text box height 22 and radio height 16 give radioStep.Top 3; if
            // textMinLines is 28 px below textStep, radioMinLines.Top becomes 31.
            radioStep.Top = textStep.Height / 2 - radioStep.Height / 2;
            radioMinLines.Top = radioStep.Top + textMinLines.Top - textStep.Top;

            ElasticGroupElement[] gMiddleElements = new ElasticGroupElement[4];
            gMiddleElements[0] = new ElasticGroupElement(comNumInner);
            gMiddleElements[1] = new ElasticGroupElement(panelOrigin);
            gMiddleElements[2] = new ElasticGroupElement(textStep);
            gMiddleElements[3] = new ElasticGroupElement(textMinLines);

            ElasticGroup gMiddle = new ElasticGroup(this, gMiddleElements);
            gMiddle.ShowFrame = false;
            gMiddle.TransparentForMover = true;


            // The right column mirrors the left one, two HorMin gaps after the middle subgroup.
            checkNumRB.Location = new Point(gMiddle.RectAround.Right + (2 * spaces.HorMin), checkNumLT.Top);

            CommentedControl comRB = new CommentedControl(this, checkNumRB, Side.E, 0.5,  strsNumbers[6], 
                fntSelected);

            textRB.Location = new Point(checkNumRB.Right, (checkNumRB.Top + checkNumRB.Bottom) / 2 + h / 2 
                + spaces.VerMin); 

            checkAdjustRB.Location = new Point(textRB.Left, textRB.Bottom + spaces.VerMin + 
                (h / 2) - (checkAdjustRB.Height / 2));

            CommentedControl comAdjustRB = new CommentedControl(this, checkAdjustRB, Side.E, 0.5,  
                strsNumbers[7], fntSelected);

            ElasticGroupElement[] gRightElems = new ElasticGroupElement[3];
            gRightElems[0] = new ElasticGroupElement(comRB);
            gRightElems[1] = new ElasticGroupElement(textRB);
            gRightElems[2] = new ElasticGroupElement(comAdjustRB);

            ElasticGroup gRight = new ElasticGroup(this, gRightElems);
            gRight.ShowFrame = false;
            gRight.TransparentForMover = true;


            // The button row sits two VerMin gaps below the last text box.
            int yTopBtns = textMinLines.Bottom + (2 * spaces.VerMin);

            // btnSwapValues ends exactly where checkNumInner begins, and the color and font
            // buttons follow it.
            btnSwapValues.Location = new Point(checkNumInner.Left - btnSwapValues.Width, yTopBtns);

            btnNumsClr.Location = new Point(btnSwapValues.Right, yTopBtns);
            btnNumsFont.Location = new Point(btnNumsClr.Right, yTopBtns);

            // After a font change the format button keeps its offset from checkNumLT; otherwise it
            // is placed one button width after btnNumsFont.
            if (bSaveBtnFormatPosition){
                btnSelectFormat.Location = new Point(checkNumLT.Left + dxBtnShift, checkNumLT.Top + dyBtnShift);
            }else{
                btnSelectFormat.Location = new Point(btnNumsFont.Right + btnNumsFont.Width, yTopBtns);
            }
    
            // создание свободной формы и помещение ей controls
            ElasticGroupElement[] GroupElements = new ElasticGroupElement[7];
            GroupElements[0] = new ElasticGroupElement(gLeft);
            GroupElements[1] = new ElasticGroupElement(gMiddle);
            GroupElements[2] = new ElasticGroupElement(gRight);
            GroupElements[3] = new ElasticGroupElement(btnSwapValues);
            GroupElements[4] = new ElasticGroupElement(btnNumsClr);
            GroupElements[5] = new ElasticGroupElement(btnNumsFont);
            GroupElements[6] = new ElasticGroupElement(btnSelectFormat);

            groupNumbers = new ElasticGroup(this, GroupElements, strsNumbers[0]);
            groupNumbers.TitleFont = fntSelected;
            
            // Elements 3 to 5 (swap, color and font buttons) are TransparentForMover; element 6,
            // btnSelectFormat, is not marked.
            groupNumbers.Elements[3].TransparentForMover = true;
            groupNumbers.Elements[4].TransparentForMover = true;
            groupNumbers.Elements[5].TransparentForMover = true;

        }

        /// <summary>
        /// Lays out the line and ticks controls inside a frame whose top-left corner is given, then
        /// rebuilds groupLines from them.
        /// </summary>
        private void GroupLinesDefaultView(int cxL_frame, int cyT_frame){

            // сделать все элементы видимыми
            for (int i = 0; i < ctrlsLines.Length; i++) ctrlsLines[i].Visible = true;

            // начальные координаты
            int xL_ctrl = cxL_frame + spacesFrame[0];

            Size sizeRef = Auxi_Geometry.RoundMeasureString(this, strsLines[0], fntSelected);
            int yV = sizeRef.Height; // высота строки

            // вычислить yT_ctrl для btnLineClr (выравнивание по центу кнопки)
            int yT_Clr = cyT_frame + (yV / 2) + spacesFrame[1]
                + (Math.Max(yV, ctrlsLines[2].Height) / 2) - ctrlsLines[2].Height / 2;

            // Example: frame top 200, text height 16 and check box height 17 give 200 + 8 +
            // spacesFrame[1] + 8 - 8, so the first check box sits half a title line below the
            // frame.
            ctrlsLines[2].Location = new Point(xL_ctrl, yT_Clr);
            // The three check boxes are stacked one text line plus VerMin apart.
            ctrlsLines[3].Location = new Point(xL_ctrl, ctrlsLines[2].Top + yV + spaces.VerMin);
            ctrlsLines[4].Location = new Point(xL_ctrl, ctrlsLines[3].Top + yV + spaces.VerMin);
            // The first length box starts half a check box plus half a line below the last check
            // box.
            ctrlsLines[5].Location = new Point(xL_ctrl, ctrlsLines[4].Top + 
                ctrlsLines[4].Height / 2 + yV / 2 + spaces.VerMin);
            ctrlsLines[6].Location = new Point(xL_ctrl, ctrlsLines[5].Top + ctrlsLines[5].Height + spaces.VerMin);
            ctrlsLines[7].Location = new Point(xL_ctrl, ctrlsLines[6].Top + ctrlsLines[6].Height + spaces.VerMin);

            // Labels of the check boxes start one pixel right of them.
            int xR_ctrl = ctrlsLines[2].Right + 1;

            Size sizeStrs = Auxi_Geometry.RoundMeasureString(this, strsLines[1], fntSelected);
            // The button column is placed after the "Inner ticks" label width plus four HorMin
            // gaps.
            int xL_LineClr = xR_ctrl + sizeStrs.Width + (4 * spaces.HorMin);

            // btnLineClr is level with checkMainLine and btnFlipTicks sits two VerMin gaps below
            // it.
            ctrlsLines[0].Location = new Point(xL_LineClr, yT_Clr);
            ctrlsLines[1].Location = new Point(xL_LineClr, ctrlsLines[0].Bottom + (2 * spaces.VerMin));

            // Only the three numeric inputs get the font; the check boxes carry their text through
            // CommentedControlLTP.
            ctrlsLines[5].Font = fntSelected;
            ctrlsLines[6].Font = fntSelected;
            ctrlsLines[7].Font = fntSelected;

            // Forces pending paints to run before the new group is built.
            Update();


            // вставка объектов в группу
            ElasticGroupElement[] lines = new ElasticGroupElement[8];
            // Element indices match ctrlsLines: 0 and 1 plain buttons, 2 to 4 CommentedControlLTP,
            // 5 to 7 CommentedControl with text on the east side.
            lines[0] = new ElasticGroupElement(ctrlsLines[0]);
            lines[1] = new ElasticGroupElement(ctrlsLines[1]);
            lines[2] = new ElasticGroupElement(new CommentedControlLTP(this, ctrlsLines[2], strsLines[0]));
            lines[3] = new ElasticGroupElement(new CommentedControlLTP(this, ctrlsLines[3], strsLines[1]));
            lines[4] = new ElasticGroupElement(new CommentedControlLTP(this, ctrlsLines[4], strsLines[2]));
            lines[5] = new ElasticGroupElement(new CommentedControl(this, ctrlsLines[5], Side.E, strsLines[3], fntSelected));
            lines[6] = new ElasticGroupElement(new CommentedControl(this, ctrlsLines[6], Side.E, strsLines[4], fntSelected));
            lines[7] = new ElasticGroupElement(new CommentedControl(this, ctrlsLines[7], Side.E, strsLines[5], fntSelected));

            // The old groupLines object is replaced, so RenewMover must run afterwards.
            groupLines = new ElasticGroup(this, lines, "Line and ticks");
            groupLines.Font = fntSelected;
        }

        // установить на sketch Ticks в соответсвии со свойствами шкалы
        private void SetSketchTicks(){
            // Example: TicksLen 8 on the N side gives -8, and if neither end nor inner ticks are
            // shown the sketch gets 0.
            int TL = scale.TicksLen;
            if (scale.TicksSide == Side.N) TL *= (-1);
            if (!scale.ShowEndTicks && !scale.ShowInnerTicks) TL = 0;
            sketch.TicksLen = TL;
        }

        /// <summary>
        /// Places the sample at the sketch anchor shifted by the scale's rotation center offset,
        /// with the scale's rotation center and number angle; a new object replaces the old one
        /// each time.
        /// </summary>
        private void CreateSpottedSample(){
            if (bSourceDeclared)
                spottedSample = new SpottedTextSample(this, sketch.Anchor + new Size(scale.RotCenterXshift, scale.RotCenterYshift), 
                scale.RotationCenter,  "Sample", new Font("Courier", 12.0f), scale.NumbersAngle, Color.Black);
        }

        /// <summary>
        /// Lets the owner rebuild its own mover after a change that alters comment areas.
        /// </summary>
        private void MoverRenewAttempt(){
            if (RenewParentMover != null) RenewParentMover();
        }

        // проверить доступность разделов по статусу mover (проверка только внутренних функций перетаскивания)
        private void ViewByMoverStatus(){
           // Without the owner's callback the comments could not be re-registered in the owner's
           // mover, so the whole comments group is disabled.
           if (RenewParentMover == null) DisableGroupComments();
        }

        /// <summary>
        /// Each Immutable flag is tested as a bit; this method only disables controls and never
        /// enables them again.
        /// </summary>
        private void ViewByImmutableParams(){
            if ((scale.ImmutableParams & Immutable.ValueLT) != 0){
                textLT.Enabled = false;
                checkAdjustLT.Enabled = false;
            }
            if ((scale.ImmutableParams & Immutable.ValueRB) != 0){
                textRB.Enabled = false;
                checkAdjustRB.Enabled = false;
            }
            if ((scale.ImmutableParams & Immutable.ValuesSwap) != 0) btnSwapValues.Enabled = false;
            if ((scale.ImmutableParams & Immutable.Comments) != 0) DisableGroupComments();



        }

        // сделать элементы группы "Comments" недоступными
        private void DisableGroupComments(){
            // Every control of the comments group is disabled, including the list itself, so
            // selection handlers can no longer enable buttons.
            listComments.Enabled = false;
            textNewComment.Enabled = false;
            btnDelete.Enabled = false;
            btnCommentClr.Enabled = false;
            btnCommentFont.Enabled = false;
            btnModify.Enabled = false;
            btnAdd.Enabled = false;
        }

        // перерисовка группы элементов и некоторых других controls
        // использовать, если была изменена модель значений шкалы
        public void RefreshView(){
            // Public entry for the owner after the scale's values changed outside this form; it
            // reloads every control from scale.
            ShowPhysParams();
            checkNumLT.Checked = scale.ShowNumLT;
            checkNumInner.Checked = scale.ShowNumInner;
            checkNumRB.Checked = scale.ShowNumRB;
            FillGroupLines();
            FillCommentsList();
            CommentButtonsView();

            // These two run after CommentButtonsView so their disabling overrides anything it
            // enabled.
            ViewByMoverStatus();
            ViewByImmutableParams();
        }

        // заполнить группу "Line and Ticks" по содержимому scale
        private void FillGroupLines(){
            // Setting the two length texts and the subintervals value fires their change handlers,
            // each of which raises Changed.
            checkMainLine.Checked = scale.ShowLine;
            checkInnerTicks.Checked = scale.ShowInnerTicks;
            checkEndTicks.Checked = scale.ShowEndTicks;
            posintTicksLen.Text = scale.TicksLen.ToString();
            posintSubTicksLen.Text = scale.SubTicksLen.ToString();
            numericSubIntervals.Value = scale.SubIntervals;
        }

        /// <summary>
        /// Row i of the list stands for scale.Comments[i]; every handler that uses the selected
        /// index relies on this, so the list is rebuilt after each add, delete or edit.
        /// </summary>
        private void FillCommentsList(){

            listComments.Items.Clear();
            string[] strs;
            ListViewItem lvi;
            foreach (CommentToRect cmt in scale.Comments){
                strs = new string[1];
                // Line breaks become spaces so a multi-line comment fits one row.
                strs[0] = cmt.Text.Replace("\r\n" , " ");
                lvi = new ListViewItem(strs);
                lvi.Checked = cmt.Visible;
                listComments.Items.Add(lvi);
            }
        }

        // установить соответствие между состоянием listComments и доступностью группы кнопок  работы с комментариями
        private void CommentButtonsView(){
            // Modify, delete, color and font need a selected comment; btnAdd is not touched here.
            bool b = (listComments.Items.Count > 0) && (listComments.SelectedIndices.Count > 0);
            btnModify.Enabled = b;
            btnDelete.Enabled = b;
            btnCommentClr.Enabled = b;
            btnCommentFont.Enabled = b;
        }

        /// <summary>
        /// Public; re-creates the sample from the current scale values, re-registers objects and
        /// repaints.
        /// </summary>
        public void RedrawSketch(){
            CreateSpottedSample();
            RenewMover();
            Invalidate();
        }

        /// <summary>
        /// Values use the scale's ValuesFormat, while the grid line count is a plain integer.
        /// </summary>
        private void ShowPhysParams(){

            textLT.Text = scale.ValueLT.ToString(scale.ValuesFormat);
            textRB.Text = scale.ValueRB.ToString(scale.ValuesFormat);
            textStep.Text = scale.GridStep.ToString(scale.ValuesFormat);
            textMinLines.Text = scale.MinGridLines.ToString();

            // CheckedChanged fires only when the value differs, so the adjust handlers that call
            // this method again do not loop.
            checkAdjustLT.Checked = scale.AdjustLT;
            checkAdjustRB.Checked = scale.AdjustRB;
        }

        /// <summary>
        /// The radio buttons have no text, so their "step" and "lines" labels are drawn here,
        /// left-aligned and vertically centred on each radio.
        /// </summary>
        private void OnPaint(object sender, PaintEventArgs e){
            
            Graphics g = e.Graphics;
            sketch.Draw(g);
            spottedSample.Draw(g);
            groupNumbers.Draw(g);

            int xL = panelOrigin.Right + 2;
            Auxi_Drawing.DrawText(g, strsNumbers[4], fntSelected, 0.0, ForeColor, 
                new Point(xL, panelOrigin.Top + radioStep.Top + radioStep.Height / 2), TextBasis.W);

            Auxi_Drawing.DrawText(g, strsNumbers[5], fntSelected, 0.0, ForeColor, 
                new Point(xL, panelOrigin.Top + radioMinLines.Top + radioMinLines.Height / 2), TextBasis.W);

            groupLines.Draw(g);
            groupComments.Draw(g);
        }

        /// <summary>
        /// A left press on one of the sample's basis nodes switches the text basis and moves the
        /// scale's rotation center to the press point, measured from the sketch anchor.
        /// </summary>
        private void OnMouseDown(object sender, MouseEventArgs e){
            ptMouse_Down = e.Location;
            if (mover.Catch(e.Location, e.Button, true)){
                int caughtIndex = mover.CaughtObject;
                if (e.Button == MouseButtons.Left && mover[caughtIndex].Source is SpottedTextSample){
                    int rotationIndex = mover.CaughtNode;
                    // Only node numbers below the count of TextBasis names are cast to a basis;
                    // other nodes fall through to a normal drag.
                    if (rotationIndex < Enum.GetNames(typeof(TextBasis)).Length){

                        Point ptSketchAnchor = sketch.Anchor;
                        spottedSample.TextBasis = (TextBasis)rotationIndex;

                        // сдвиг точки привязки subscale во избежании 
                        // сдвига scale при изменении направления исходного текста
                        scale.SetRotationCenter((TextBasis)rotationIndex, 
                            e.X - ptSketchAnchor.X, e.Y - ptSketchAnchor.Y);

                        if (Changed != null) Changed(this, new EventArgs());

                        Invalidate();
                    }
                }
            }
            // Cleared on every press so that setting it on release changes the property and raises
            // OnContextMenuChanged, which shows the menu.
            ContextMenuStrip = null;
        }
        
        private void OnMouseUp(object sender, MouseEventArgs e){
            ptMouse_Up = e.Location;
            // The drag distance is used only for the right button.
            double distance = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);

            if (e.Button == MouseButtons.Left){
                if (mover.Release()){
                    GraphicalObject gr_Released = mover.WasCaughtSource;

                    // After a comment control is dropped its subordinates or its own position are
                    // checked and the comments group reshapes around them.
                    if (gr_Released is DominantControl){
                        (gr_Released as DominantControl).CheckSubordinates();
                        groupComments.Update();
                    }else if (gr_Released is SubordinateControl){
                        (gr_Released as SubordinateControl).CheckLocation();
                        groupComments.Update();
                    }
                }
            }else if (e.Button == MouseButtons.Right){
                if (mover.Release()){
                    // A right release within 3 px of the press is a click; only groupLines has a
                    // menu, and a right click on empty space shows menuOnEmpty.
                    if (distance <= 3){
                        GraphicalObject grObj = mover[mover.WasCaughtObject].Source;

                        if (grObj is ElasticGroup && grObj.ID == groupLines.ID){
                            ContextMenuStrip = menuOnGroupLines;
                        }
                    }
                }else ContextMenuStrip = menuOnEmpty;
            }
        }

        /// <summary>
        /// While the mover drags an object the lines group is reshaped; a dragged sketch carries
        /// the sample with it at the saved offset, and a dragged sample updates the offset (left
        /// button) or the number angle (right button).
        /// </summary>
        private void OnMouseMove(object sender, MouseEventArgs e){
            
            // перемещение мышью
            if (mover.Move(e.Location)){
                groupLines.Update();
                GraphicalObject grObj = mover.CaughtSource;

                if (grObj is ScaleSketch){
                    Point anchorSketch = sketch.Anchor;
                    // Uses the stored rotation center shift so the sample keeps its position
                    // relative to the sketch.
                    Point ptTransfer = new Point(anchorSketch.X + scale.RotCenterXshift, 
                        anchorSketch.Y + scale.RotCenterYshift);
                    spottedSample.Relocate(ptTransfer, spottedSample.TextBasis, spottedSample.Angle_Degree);
                }else if (grObj is SpottedTextSample){

                    if (e.Button == MouseButtons.Left){
                        Point anchorSketch = sketch.Anchor;
                        scale.RotCenterXshift = spottedSample.AnchorPoint.X - anchorSketch.X;
                        scale.RotCenterYshift = spottedSample.AnchorPoint.Y - anchorSketch.Y;
                    }else if (e.Button == MouseButtons.Right) scale.NumbersAngle_Radian = spottedSample.Angle;

                    if (Changed != null) Changed(this, new EventArgs());
                }
                Update();
                Invalidate();
            }
        }

        /// <summary>
        /// Shown at the release point converted to screen coordinates.
        /// </summary>
        private void OnContextMenuChanged(object sender, EventArgs e){
            // контekстное меню, если оно запрошено
            if (ContextMenuStrip != null) ContextMenuStrip.Show(PointToScreen(ptMouse_Up));
        }


        #region  MENUS

        /// <summary>
        /// Moves checkNumLT so it keeps its offset from the frame corner at the form margins, then
        /// rebuilds the whole layout around it. Example: frame left 10 and check box at x 30 give
        /// offset 20, so the box moves to FormSideSpace + 20.
        /// </summary>
        private void Click_miFormDefaultView(object sender, EventArgs e){
            bSaveBtnFormatPosition = false;
            Rectangle rect_1 = groupNumbers.FrameArea;
            Point ptLT_1 = checkNumLT.Location;
            checkNumLT.Location = new Point(spaces.FormSideSpace + (ptLT_1.X - rect_1.Left), 
                spaces.FormTopSpace + (ptLT_1.Y - rect_1.Top));
            DefaultView();
            CreateSpottedSample();
            RenewMover();
            Invalidate();
        }

        /// <summary>
        /// Only the numbers group is rebuilt; the lines and comments groups just take the new font,
        /// and the format button's offset from checkNumLT is saved first so the rebuild keeps it.
        /// </summary>
        private void Click_miFont(object sender, EventArgs e){
            FontDialog fd = new FontDialog();
            fd.Font = fntSelected;
            DialogResult res = fd.ShowDialog();
            if (res == DialogResult.OK){
                fntSelected = fd.Font;
                sizeStrsNumbers = Auxi_Geometry.RoundMeasureStrings(this, strsNumbers, fntSelected);
                bSaveBtnFormatPosition = true;
                dxBtnShift = btnSelectFormat.Left - checkNumLT.Left;
                dyBtnShift = btnSelectFormat.Top - checkNumLT.Top;
                spaces = new Spaces(sizeStrsNumbers[0].Height);
                GroupNumbersDefaultView();
                groupLines.Font = fntSelected;
                groupComments.Font = fntSelected;
                RenewMover();
                Invalidate();
            }
        }

        #endregion

        #region  TEXTBOXES TUNING

        /// <summary>
        /// Both radios fire this when the choice switches, so it runs twice; each run reads
        /// radioStep, so the final state is consistent.
        /// </summary>
        private void CheckedChanged_GridCalcType(object sender, EventArgs e){

            bool b = radioStep.Checked;

            if (b) scale.GridOrigin = GridOrigin.ByStep;
            else scale.GridOrigin = GridOrigin.ByMinLines;

            // Only the text box matching the chosen grid origin can be edited.
            textStep.Enabled = (scale.GridOrigin == GridOrigin.ByStep);
            textMinLines.Enabled = (scale.GridOrigin == GridOrigin.ByMinLines);

            if (scale.GridOrigin == GridOrigin.ByStep) textStep.Text = scale.GridStep.ToString(scale.ValuesFormat);

            if (Changed != null) Changed(this, new EventArgs());
        }

        /// <summary>
        /// Does nothing if the two ends are equal or SwapEndValues returns false; otherwise both
        /// text boxes are refreshed.
        /// </summary>
        private void Click_btnSwapValues(object sender, EventArgs e){
            if (scale.ValueLT != scale.ValueRB){
                bool b = scale.SwapEndValues();
                if (b){
                    textLT.Text = scale.ValueLT.ToString(scale.ValuesFormat);
                    textRB.Text = scale.ValueRB.ToString(scale.ValuesFormat);
                    if (Changed != null) Changed(this, new EventArgs());
                }
            }
        }

        // отретушировать new Left value of scale
        private void KeyPress_textLT(object sender, KeyPressEventArgs e){
            // Acts only on Enter; a value equal to the right end is refused, and in every case the
            // box is reset to the scale's left value, which reverts an unparsed or refused entry.
            Double dNewVal;
            TextBox tb = (TextBox)sender;
            if (e.KeyChar == '\r'){
                if (Auxi_Convert.GetDouble(tb.Text, "Left value", out dNewVal, true)){
                    if (dNewVal != scale.ValueRB){
                        scale.ValueLT = dNewVal;
                        if (Changed != null) Changed(this, new EventArgs());
                    }else{
                        MessageBox.Show("Values on two ends must be different", "New range", 
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                tb.Text = scale.ValueLT.ToString(scale.ValuesFormat);
            }
        }

        // отретушировать new Right value of scale
        private void KeyPress_textRB(object sender, KeyPressEventArgs e){
            // Mirror of the left-value handler: a value equal to the left end is refused and the
            // box always shows the scale's current right value afterwards.
            Double dNewVal;
            TextBox tb = (TextBox)sender;
            if (e.KeyChar == '\r'){
                if (Auxi_Convert.GetDouble(tb.Text, "Right value", out dNewVal, true)){
                    if (dNewVal != scale.ValueLT){
                        scale.ValueRB = dNewVal;
                        if (Changed != null) Changed(this, new EventArgs());
                    }else{
                        MessageBox.Show("Values on two ends must be different", "New range",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                tb.Text = scale.ValueRB.ToString(scale.ValuesFormat);
            }
        }

        /// <summary>
        /// Only a step above zero is accepted; ShowPhysParams then refreshes all value boxes from
        /// scale.
        /// </summary>
        private void KeyPress_Step(object sender, KeyPressEventArgs e){
            Double dNewVal;
            TextBox tb = (TextBox)sender;
            if (e.KeyChar == '\r'){
                if (Auxi_Convert.GetDouble(tb.Text, "Step value", out dNewVal, true)){
                    if (dNewVal > 0.0){
                        scale.GridStep = dNewVal;
                        ShowPhysParams();
                        if (Changed != null) Changed(this, new EventArgs());
                    }else{
                        MessageBox.Show("Grid step must be > 0", "Wrong value",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                tb.Text = scale.GridStep.ToString(scale.ValuesFormat);
            }
        }

        /// <summary>
        /// Accepts only whole numbers of at least 2; "1" or text that fails to parse shows an
        /// error, and the box reverts to the scale's value.
        /// </summary>
        private void KeyPress_MinLines(object sender, KeyPressEventArgs e){
            int iNewVal;
            TextBox tb = (TextBox)sender;
            if (e.KeyChar == '\r'){
                if (int.TryParse(tb.Text, out iNewVal)){
                    if (iNewVal >= 2){
                        scale.MinGridLines = iNewVal;
                        ShowPhysParams();
                        if (Changed != null) Changed(this, new EventArgs());
                    }else MessageBox.Show("Min number of Grid lines must be >= 2", "Wrong value",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }else MessageBox.Show("Error with number of Grid lines", "Wrong value",
                       MessageBoxButtons.OK, MessageBoxIcon.Error);

                tb.Text = scale.MinGridLines.ToString();
            }
        }

        /// <summary>
        /// After the flag changes, ShowPhysParams rereads the end values and step from scale.
        /// </summary>
        private void CheckChanged_AdjustLT(object sender, EventArgs e){
            scale.AdjustLT = ((CheckBox)sender).Checked;
            ShowPhysParams();
            if (Changed != null) Changed(this, new EventArgs());
        }

        private void CheckChanged_AdjustRB(object sender, EventArgs e){
            scale.AdjustRB = ((CheckBox)sender).Checked;
            ShowPhysParams();
            if (Changed != null) Changed(this, new EventArgs());
        }

        #endregion

        #region  CHECKBOXES TUNING

        /// <summary>
        /// Shared by all six visibility check boxes.
        /// </summary>
        private void DisappearanceWarning(){
            MessageBox.Show("You can't delete the only visible part of the scale.\r\n" +
                "To make the scale invisible, use the tuning form of the main area.",
                "An attempt to erase the scale", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// MouseClick comes after the box has toggled; turning the line off is allowed only while
        /// one of the other five parts stays visible, otherwise the box is rechecked and a warning
        /// shown.
        /// </summary>
        private void MouseClick_checkMainLine(object sender, MouseEventArgs e){
            if (checkNumLT.Checked || checkNumInner.Checked || checkNumRB.Checked || 
                checkInnerTicks.Checked || checkEndTicks.Checked) {
                scale.ShowLine = ((CheckBox)sender).Checked;
                if (Changed != null) Changed(this, new EventArgs());
            }else{
                ((CheckBox)sender).Checked = true;
                DisappearanceWarning();
            }
        }

        private void MouseClick_checkInnerTicks(object sender, MouseEventArgs e){
            if (checkNumLT.Checked || checkNumInner.Checked || checkNumRB.Checked ||
                checkMainLine.Checked || checkEndTicks.Checked) {
                scale.ShowInnerTicks = ((CheckBox)sender).Checked;
                if (Changed != null) Changed(this, new EventArgs());
            }else{
                ((CheckBox)sender).Checked = true;
                DisappearanceWarning();
            }
            // Tick visibility decides whether the sketch shows ticks at all, so its tick length is
            // recomputed after either outcome.
            SetSketchTicks();
            Invalidate();
        }

        private void MouseClick_checkEndTicks(object sender, MouseEventArgs e){
            if (checkNumLT.Checked || checkNumInner.Checked || checkNumRB.Checked ||
                checkMainLine.Checked || checkInnerTicks.Checked) {
                scale.ShowEndTicks = ((CheckBox)sender).Checked;
                if (Changed != null) Changed(this, new EventArgs());
            }else{
                ((CheckBox)sender).Checked = true;
                DisappearanceWarning();
            }
            SetSketchTicks();
            Invalidate();
        }
        #endregion

        #region  BUTTON CLICKS & TEXT CHANGES

        /// <summary>
        /// The tooltip is refreshed and the form repainted only when the dialog returns OK.
        /// </summary>
        private void Click_LineClr(object sender, EventArgs e){
            ColorDialog cd = new ColorDialog();
            cd.Color = scale.LineColor;
            DialogResult result = cd.ShowDialog();
            if (result == DialogResult.OK){
                scale.LineColor = cd.Color;
                toolTip1.SetToolTip(btnLineClr, Auxi_Convert.ClrToStr(scale.LineColor, ColorStr.IN_ROWS));
                Invalidate();
                if (Changed != null) Changed(this, new EventArgs());
            }
        }

        /// <summary>
        /// Flipping changes the ticks' side, so the sketch's tick length changes sign.
        /// </summary>
        private void Click_FlipTicks(object sender, EventArgs e){
            scale.FlipTicks();
            SetSketchTicks();
            Invalidate();
            if (Changed != null) Changed(this, new EventArgs());
        }

        /// <summary>
        /// An empty box counts as 0; subtick length is clamped to the new tick length. Example:
        /// typing 5 while SubTicksLen is 7 sets SubTicksLen to 5 and shows 5 in posintSubTicksLen,
        /// which fires that box's handler and clamps again.
        /// </summary>
        private void TextChanged_numericTicksLen(object sender, EventArgs e){
            string s = ((PositiveIntTextBox)sender).Text;
            int val = 0;
            if (!string.IsNullOrEmpty(s)) val = Convert.ToInt32(s);
            scale.TicksLen = val;
            scale.SubTicksLen = Math.Min(val, scale.SubTicksLen); // согласование длин штрихов
            SetSketchTicks();

            posintSubTicksLen.Text = scale.SubTicksLen.ToString();
            ((PositiveIntTextBox)sender).Text = scale.TicksLen.ToString();


            Invalidate();
            if (Changed != null) Changed(this, new EventArgs());
        }

        /// <summary>
        /// Subticks can never exceed ticks. Example: typing 12 with TicksLen 8 stores 8 and
        /// rewrites the box to 8.
        /// </summary>
        private void TextChanged_numercSubTicksLen(object sender, EventArgs e){
            string s = ((PositiveIntTextBox)sender).Text;
            int val = 0;
            if (!string.IsNullOrEmpty(s)) val = Convert.ToInt32(s);
            val = Math.Min(val, scale.TicksLen); // согласование длин штрихов
            scale.SubTicksLen = val;
            ((PositiveIntTextBox)sender).Text = scale.SubTicksLen.ToString();
            if (Changed != null) Changed(this, new EventArgs());
        }

        private void ValueChanged_numericSubIntervals(object sender, EventArgs e){
            // The designer limits the control to 1 through 10, so the cast always gets a small
            // positive value.
            int val = (int)((NumericUpDown)sender).Value;
            scale.SubIntervals = val;
            if (Changed != null) Changed(this, new EventArgs());
        }

        /// <summary>
        /// Same one-part-must-stay-visible rule as the line and tick boxes, here for the left end
        /// number.
        /// </summary>
        private void MouseClick_checkNumLT(object sender, MouseEventArgs e){
            if (checkNumInner.Checked || checkNumRB.Checked || checkMainLine.Checked ||
                    checkInnerTicks.Checked || checkEndTicks.Checked){
                scale.ShowNumLT = ((CheckBox)sender).Checked;
                if (Changed != null) Changed(this, new EventArgs());
            }else{
                ((CheckBox)sender).Checked = true;
                DisappearanceWarning();
            }
        }

        private void MouseClick_checkNumInner(object sender, MouseEventArgs e){
            if (checkNumLT.Checked || checkNumRB.Checked || checkMainLine.Checked ||
                    checkInnerTicks.Checked || checkEndTicks.Checked){
                scale.ShowNumInner = ((CheckBox)sender).Checked;
                if (Changed != null) Changed(this, new EventArgs());
            }else{
                ((CheckBox)sender).Checked = true;
                DisappearanceWarning();
            }
        }

        private void MouseClick_checkNumRB(object sender, MouseEventArgs e){
            if (checkNumLT.Checked || checkNumInner.Checked || checkMainLine.Checked ||
                    checkInnerTicks.Checked || checkEndTicks.Checked){
                scale.ShowNumRB = ((CheckBox)sender).Checked;
                if (Changed != null) Changed(this, new EventArgs());
            }else{
                ((CheckBox)sender).Checked = true;
                DisappearanceWarning();
            }
        }

        /// <summary>
        /// A negative SelectedIndex means nothing was chosen; otherwise the index picks an entry
        /// from Auxi_Convert.valueformats.
        /// </summary>
        private void Click_btnSelectFormat(object sender, EventArgs e){
            Form_SelectFormat fTune = new Form_SelectFormat(scale.ValuesFormat);
            fTune.ShowDialog();
            if (fTune.SelectedIndex >= 0){
                scale.ValuesFormat = Auxi_Convert.valueformats[fTune.SelectedIndex];
                toolTip1.SetToolTip(btnSelectFormat, scale.ValuesFormat);
                if (Changed != null) Changed(this, new EventArgs());
            }
        }

        /// <summary>
        /// Changes the font of the scale's numbers; fntSelected, the form's own font, is not
        /// touched.
        /// </summary>
        private void Click_btnNumsFont(object sender, EventArgs e){
            FontDialog fd = new FontDialog();
            fd.Font = scale.Font;
            DialogResult res = fd.ShowDialog();
            if (res == DialogResult.OK){
                scale.Font = fd.Font;
                toolTip1.SetToolTip(btnNumsFont, Auxi_Convert.FontInDetails(scale.Font));
                if (Changed != null) Changed(this, new EventArgs());
            }
        }
        
        private void Click_btnNumsClr(object sender, EventArgs e){
            ColorDialog cd = new ColorDialog();
            cd.Color = scale.NumbersColor;
            DialogResult result = cd.ShowDialog();
            if (result == DialogResult.OK){
                scale.NumbersColor = cd.Color;
                toolTip1.SetToolTip(btnNumsClr, Auxi_Convert.ClrToStr(scale.NumbersColor, ColorStr.IN_ROWS));
                if (Changed != null) Changed(this, new EventArgs());
            }
        }

        /// <summary>
        /// The new color is kept for the next added comment even with no selection; it is also
        /// applied to the selected comment, and Changed fires only if that comment is visible.
        /// </summary>
        private void Click_btnCommentClr(object sender, EventArgs e){
            ColorDialog cd = new ColorDialog();
            cd.Color = clrComment;
            DialogResult result = cd.ShowDialog();
            if (result == DialogResult.OK){
                clrComment = cd.Color;
                toolTip1.SetToolTip(btnCommentClr, Auxi_Convert.ClrToStr(clrComment, ColorStr.IN_ROWS));
                if (listComments.SelectedIndices.Count > 0){
                    int iSelectedComment = listComments.SelectedIndices[0];
                    scale.Comments[iSelectedComment].Color = clrComment;
                    if (scale.Comments[iSelectedComment].Visible)
                        if (Changed != null) Changed(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// As with color, the font is remembered for new comments and applied to the selected one
        /// if any.
        /// </summary>
        private void Click_btnCommentFont(object sender, EventArgs e){
            FontDialog fd = new FontDialog();
            fd.Font = fontComment;
            DialogResult res = fd.ShowDialog();
            if (res == DialogResult.OK){
                fontComment = fd.Font;
                toolTip1.SetToolTip(btnCommentFont, Auxi_Convert.FontInDetails(fontComment));
                if (listComments.SelectedIndices.Count > 0){
                    int iSelectedComment = listComments.SelectedIndices[0];
                    scale.Comments[iSelectedComment].Font = fontComment;

                    // обязательно на этой стадии: правка Font комментария меняет и его прямоугольник
                    // с сохранением верно положения ссылочного элемента
                    MoverRenewAttempt();

                    if (scale.Comments[iSelectedComment].Visible)
                        if (Changed != null) Changed(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// The list is refilled after removal so its rows line up with the shortened scale.Comments
        /// again.
        /// </summary>
        private void Click_btnDeleteComment(object sender, EventArgs ea){
            if (listComments.SelectedIndices.Count > 0){
                int iSelectedComment = listComments.SelectedIndices[0];
                scale.RemoveComment(iSelectedComment);
                MoverRenewAttempt();
                if (Changed != null) Changed(this, new EventArgs());
                FillCommentsList();
            }else{
                MessageBox.Show("Comment to delete is not selected", "Delete comment",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// ItemCheck fires before the check state changes, so e.NewValue is the state to store; the
        /// comment's cover is recomputed and the owner's mover refreshed.
        /// </summary>
        private void ItemCheck_listTexts(object sender, ItemCheckEventArgs e){
            if (bAfterInit){                // проверка исключает автоматическую прорисовку в конструкторе
                scale.Comments[e.Index].Visible = (e.NewValue == CheckState.Checked);
                scale.DefineCover();
                MoverRenewAttempt();
                if (Changed != null) Changed(this, new EventArgs());
            }
        }

        /// <summary>
        /// TrimEnd drops trailing spaces and line breaks; an empty result is refused rather than
        /// stored.
        /// </summary>
        private void Click_btnModifyComment(object sender, EventArgs ea){
            if (listComments.SelectedIndices.Count > 0){
                int i = listComments.SelectedIndices[0];
                string s = textNewComment.Text.TrimEnd();
                if (!string.IsNullOrEmpty(s)){
                    scale.Comments[i].Text = s;
                    scale.Comments[i].DefineCover();
                    if (Changed != null) Changed(this, new EventArgs());
                    FillCommentsList();
                }else{
                    MessageBox.Show("The comment's text cannot be modified to an empty string.",
                        "Modify comment", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }else{
                MessageBox.Show("Comment to modify is not selected", "Modify comment",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Creates a comment tied to the scale's line rectangle, with angle 0 for a horizontal line
        /// and 90 otherwise.
        /// </summary>
        private void Click_AddComment(object sender, EventArgs ea){
            string s = textNewComment.Text.TrimEnd();
            if (string.IsNullOrEmpty(s)){
                MessageBox.Show("Text of the new comment is not ready", "Add comment",
                         MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Rectangle rect_Line = scale.LineRect;
            int angle = scale.LineDirection == LineDir.Hor ? 0 : 90;

            Point ptLine = Auxi_Geometry.Middle(rect_Line);
            Rectangle rcRelated = scale.RelatedRect;
            Rectangle rcFrame = scale.Frame;
            Point ptNewCommentAnchor;
            // The anchor goes 10 px outside the scale frame on the side where the line's middle
            // lies relative to RelatedRect. Example: a middle at or left of RelatedRect.Left puts
            // the anchor at Frame.Left - 10 at the line's height; if no side matches it stays at
            // the middle.
            if (ptLine.X <= rcRelated.Left) ptNewCommentAnchor = new Point(rcFrame.Left - 10, ptLine.Y);
            else if (ptLine.X >= rcRelated.Right) ptNewCommentAnchor = new Point(rcFrame.Right + 10, ptLine.Y);
            else if (ptLine.Y <= rcRelated.Top) ptNewCommentAnchor = new Point(ptLine.X, rcFrame.Top - 10);
            else if (ptLine.Y >= rcRelated.Bottom) ptNewCommentAnchor = new Point(ptLine.X, rcFrame.Bottom + 10);
            else ptNewCommentAnchor = ptLine;
            
            CommentToRect cmtNew = new CommentToRect(scale.ParentForm, rect_Line, ptNewCommentAnchor, s, 
                fontComment, angle, clrComment);

            scale.AddComment(cmtNew);
            MoverRenewAttempt();
            if (Changed != null) Changed(this, new EventArgs());
            FillCommentsList();
        }

        // вырбор очередного комментария из списка: установка его текста, шрифта, цвета на длавиатуру
        private void SelectedIndexChanged_listTexts(object sender, EventArgs e){
            // Copies the selected comment's text, font and color into the editor fields so Modify
            // or Add start from them.
            ListView lv = sender as ListView;
            if (lv.SelectedIndices.Count > 0){
                int i = lv.SelectedIndices[0];
                CommentToRect cmt = scale.Comments[i];
                fontComment = cmt.Font;
                clrComment = cmt.Color;
                textNewComment.Text = cmt.Text;

                toolTip1.SetToolTip(btnCommentFont, Auxi_Convert.FontInDetails(fontComment));
                toolTip1.SetToolTip(btnCommentClr, Auxi_Convert.ClrToStr(clrComment, ColorStr.IN_ROWS));
            }
            CommentButtonsView();
        }

        #endregion

        private void ClientSizeChanged_listComments(object sender, EventArgs e){
            // Example: a 200 px list and a 17 px scroll bar give a 179 px column, so the single
            // column fills the list without a horizontal scroll bar.
            listComments.Columns[0].Width = listComments.Width - (SystemInformation.VerticalScrollBarWidth + 4);
        }

        private void Click_logo(object sender, EventArgs e){
            Form_AboutLibrary ala = new Form_AboutLibrary(PointToScreen(Auxi_Geometry.Middle(buttonLogo.Bounds)));
            ala.ShowDialog();
        }

        #region MENU

        private void Opening_menuOnGroupLines(object sender, System.ComponentModel.CancelEventArgs e){
            ToolStripItemCollection items = menuOnGroupLines.Items;
            // The first six menu items map by position to groupLines.Elements[2..7].
            for (int i = 0; i < 6; i++)
                ((ToolStripMenuItem)items[i]).Checked = groupLines.Elements[i + 2].Visible;

            // Enabled only while at least one element is hidden; element 0's movability stands for
            // the whole group when choosing the label.
            items["miShowAllElements"].Enabled = (groupLines.ElementsInvisibleNumber > 0);
            bool bMovable = groupLines.Elements[0].Movable;
            items["miFixUnfixElements"].Text = bMovable ? "Fix group's elements" : "Unfix group's elements";
        }

        /// <summary>
        /// Menu positions 0 to 5 map to group elements 2 to 7 through SwitchVisibility.
        /// </summary>
        private void Click_miMainLine(object sender, EventArgs ea){
            SwitchVisibility(0);
        }

        private void Click_miInnerTicks(object sender, EventArgs ea){
            SwitchVisibility(1);
        }

        private void Click_miEndTicks(object sender, EventArgs ea){
            SwitchVisibility(2);
        }

        private void Click_miTicksLength(object sender, EventArgs ea){
            SwitchVisibility(3);
        }

        private void Click_miSubticksLength(object sender, EventArgs ea){
            SwitchVisibility(4);
        }

        private void Click_miSubintervals(object sender, EventArgs ea){
            SwitchVisibility(5);
        }

        /// <summary>
        /// iPart is a menu position; the element index in groupLines is iPart + 2, after the two buttons.
        /// </summary>
        private void SwitchVisibility(int iPart){
            groupLines.Elements[iPart + 2].Visible = !groupLines.Elements[iPart + 2].Visible;
            // The group reshapes around the remaining elements and the mover is refilled so hidden
            // elements cannot be caught.
            groupLines.Update();
            RenewMover();
            Invalidate();
        }

        private void Click_miShowAllElements(object sender, EventArgs e){
            // Makes every element visible, including the two buttons that the menu cannot hide.
            for (int i = 0; i < groupLines.Elements.Count; i++)
                groupLines.Elements[i].Visible = true;

            groupLines.Update();
            RenewMover();
            Invalidate();
        }

        private void Click_miFixUnfixElements(object sender, EventArgs e){
            // Element 0 represents the whole group: both elements and their comments are set to
            // its opposite state.
            bool bMovable = groupLines.Elements[0].Movable;
            groupLines.ElementsMovable = !bMovable;
            groupLines.CommentsMovable = !bMovable;
            RenewMover();
        }

        private void Click_miCheckBoxesTextsToOpposite(object sender, EventArgs e){
            for (int i = 0; i < groupLines.Elements.Count; i++){
                // Only the three CommentedControlLTP check boxes move their texts to the opposite
                // side.
                if (groupLines.Elements[i].ElementType == ElementType_ElasticGroup.CommentedControlLTP) {
                    groupLines.Elements[i].CommentedControlLTP.CommentSide =
                        Auxi_Common.OppositeSide(groupLines.Elements[i].CommentedControlLTP.CommentSide);
                }
            }
            groupLines.Update();
            RenewMover();
            Invalidate();
        }

        private void Click_miGroupLinesDefaultView(object sender, EventArgs e){
            // Rebuilds the group at its current frame corner, so the group stays in place while
            // its inside is reset.
            GroupLinesDefaultView(groupLines.FrameArea.Left, groupLines.FrameArea.Top);
            RenewMover();
            Invalidate();
        }

        #endregion

        #region REGISTRY

        private void SaveInfoToRegistry(){
            string strPath = Auxi_DLL_Internal.PathDefinedByExecutable();
            strPath += strAddRegKey;
            RegistryKey regKey = null;
            try{
                regKey = Registry.CurrentUser.CreateSubKey(strPath);
                if (regKey != null){

                    // The Sizes value holds nine strings: version, client width and height, font
                    // name, size and style, then the format button flag and its two shifts.
                    string[] strG = new string[9];
                    strG[0] = version.ToString();

                    strG[1] = ClientSize.Width.ToString();
                    strG[2] = ClientSize.Height.ToString();

                    strG[3] = fntSelected.Name;
                    strG[4] = fntSelected.SizeInPoints.ToString();
                    strG[5] = ((int)fntSelected.Style).ToString();

                    strG[6] = bSaveBtnFormatPosition.ToString();
                    strG[7] = dxBtnShift.ToString();
                    strG[8] = dyBtnShift.ToString();

                    // Stored as REG_MULTI_SZ; RestoreFromRegistry rejects any array whose length
                    // is not 9.
                    regKey.SetValue(nameSizes, strG, RegistryValueKind.MultiString);

                    // Each group and the sketch write their own values under their name; the
                    // restore reads the same names.
                    groupNumbers.IntoRegistry(regKey, "GroupNumbers");
                    groupLines.IntoRegistry(regKey, "GroupLines");
                    groupComments.IntoRegistry(regKey, "GroupComments");
                    sketch.IntoRegistry(regKey, "Sk");
                }
            }catch{
            } finally{
                if (regKey != null) regKey.Close();
            }
        }

        /// <summary>
        /// Appended to the executable-based path under HKEY_CURRENT_USER.
        /// </summary>
        private const string strAddRegKey = "Form_HorScaleParams";
        private const string nameSizes = "Sizes";

        /// <summary>
        /// Accepts the saved data only if it has nine entries and the version equals the current
        /// one; any exception is swallowed, and bRestore becomes true only when all three groups
        /// and the sketch come back.
        /// </summary>
        private void RestoreFromRegistry(){

            string strPath = Auxi_DLL_Internal.PathDefinedByExecutable();
            strPath += strAddRegKey;
            RegistryKey regKey = null;
            try{
                regKey = Registry.CurrentUser.OpenSubKey(strPath);
                if (regKey != null){

                    string[] strG = (string[])regKey.GetValue(nameSizes);

                    if (strG != null && strG.Length == 9){
                        if (Convert.ToInt32(strG[0]) == version){

                            // ClientSize and fntSelected are assigned before the objects are
                            // checked, so they stay in effect even when OnLoad then builds the
                            // default view.
                            ClientSize = Auxi_Convert.ToSize(strG, 1);
                            fntSelected = Auxi_Convert.ToFont(strG, 3);
                            bSaveBtnFormatPosition = Convert.ToBoolean(strG[6]);
                            dxBtnShift = Convert.ToInt32(strG[7]);
                            dyBtnShift = Convert.ToInt32(strG[8]);

                            // Each group is rebuilt from the saved data using the same control
                            // arrays listed in the constructor.
                            groupNumbers = ElasticGroup.FromRegistry(this, regKey, "GroupNumbers", ctrlsAllInNumbersGroup);
                            groupLines = ElasticGroup.FromRegistry(this, regKey, "GroupLines", ctrlsLines);
                            groupComments = ElasticGroup.FromRegistry(this, regKey, "GroupComments", ctrlsAllInCommentGroup);

                            sketch = ScaleSketch.FromRegistry(regKey, "Sk");

                            if (groupNumbers == null || groupLines == null || groupComments == null || sketch == null) return;
                            bRestore = true;
                        }
                    }
                    regKey.Close();
                }
            }
            catch{
            }
            finally{
                if (regKey != null) regKey.Close();
            }
        }
        #endregion
    }
}
