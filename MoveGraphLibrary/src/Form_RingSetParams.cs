using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Controlling the view of rings, comments on them and on sectors
	/// and visibility of borders.
	/// </summary>
	public class Form_RingSetParams : System.Windows.Forms.Form
	{
		/// <summary>
		/// Start constructing the form's view.
		/// The form will be shown according to <c><paramref name="ptScreen"/></c>.
		/// </summary>
		/// <param name="ringsetSrc">RingSet to be controled (may be empty).</param>
		/// <param name="strTitle">Form's title to be displayed.</param>
		/// <param name="moverRenew">Delegate for renewing RingSet's Mover after changes.</param>
		/// <param name="ptScreen">For calculating initial tentative location of the form.</param>
		public Form_RingSetParams(
				RingSet ringsetSrc,
				string strTitle,
				Delegate_NoParams moverRenew,
				Point ptScreen
			)
		{
			InitializeComponent();
			mover = new Mover(this);
			mover.Clipping = Clipping.Safe;

			this.ringset = ringsetSrc;
			this.Text = strTitle;
			this.RenewParentMover = moverRenew;
			this.ptInit = ptScreen;

			// control's groups
			this.ctrlsSectorComments = new Control[] {
						this.listSectorComments, this.btnSectorCommentClr, this.btnSectorCommentFont
				};
			this.ctrlsSectorNewComment = new Control[] {
						this.textNewSectorText, this.btnModifySectorText
				};
			// Must hold every control that DefaultView puts into groupSectors, since
			// ElasticGroup.FromRegistry rebuilds the group from this array.
			this.ctrlsAllInSectorGroup = new Control[] {
						this.listSectorComments, this.btnSectorCommentClr, this.btnSectorCommentFont,
						this.textNewSectorText, this.btnModifySectorText,
						this.btnFormatValues, this.btnFormatPercents,
						this.checkFixedAngles, this.checkEasyToReadAngle
				};

			this.ctrlsComments = new Control[] {
						this.listComments, this.btnDelete,
						this.btnCommentClr, this.btnCommentFont
				};
			this.ctrlsNewComment = new Control[] { this.textNewComment, this.btnModify, this.btnAdd };
			// Must hold every control of groupComments for the same reason. It is also the set
			// disabled by DisableGroupComments.
			this.ctrlsAllInCommentGroup = new Control[] {
						this.listComments, this.btnDelete,
						this.btnCommentClr, this.btnCommentFont, this.textNewComment,
						this.btnModify, this.btnAdd
				};

			// Captured right after InitializeComponent, so these are designer sizes.
			// ControlsDefaultSizes returns to them.
			this.size_default_listComments = this.listComments.Size;
			this.size_default_textNewComment = this.textNewComment.Size;

			this.size_default_btnFormatValues = this.btnFormatValues.Size;
			this.size_default_btnFormatPercents = this.btnFormatPercents.Size;

			this.ctrlsBorders = new Control[] { this.checkBorders, this.btnBorderClr };

			fntSelected = this.Font;
			fontComment = this.Font;
			clrComment = this.ForeColor;
			// Measured with the form's font. OnLoad measures again once a restored font may be in
			// use.
			spaces = new Spaces(Auxi_Geometry.RoundMeasureString(this, "154", fntSelected).Height);
			sizeSample = Auxi_Geometry.RoundMeasureString(this, "99%", fntSelected);
			fontSelectedSector = this.Font;
			clrSelectedSectorText = this.ForeColor;
		}

		// Declaration as in http://msdn.microsoft.com/en-us/library/z43282e8.aspx
		/// <summary>
		/// Event handled after pressing controls "Formatting", "Border",
		/// "The first sector angle" etc. require and after changing ring.
		/// </summary>
		public event EventHandler Changed;

		/// <summary>
		/// The registry entry section where the following information on the appearance of the form is stored:
		/// <list type="bullet">
		/// <item><description>version of information presentation,</description></item>
		/// <item><description>name and parameters of the font being in use,</description></item>
		/// <item><description>width and height of the form, including the unseen part below its <c>StatusBar</c>,</description></item>
		/// <item><description>position and size of <see cref="MoveGraphLibrary.Form_RingSetParams.groupColors">groupColors</see>,</description></item>
		/// <item><description>location of <see cref="MoveGraphLibrary.Form_RingSetParams.ccRingNum">the ring number selector</see>,</description></item>
		/// <item><description>location of the auxiliary controls of <see cref="MoveGraphLibrary.Form_RingSetParams.listSectorComments">the list of sector comments</see>,</description></item>
		/// <item><description>location of the auxiliary controls of <see cref="MoveGraphLibrary.Form_RingSetParams.listComments">the list of comments</see>,</description></item>
		/// <item><description>location of the auxiliary controls of <see cref="MoveGraphLibrary.Form_RingSetParams.checkBorders">border checkbox</see>.</description></item>
		/// </list>
		/// </summary>
		const string strAddRegKey = "Form_RingSetParams";

		/// <summary>
		/// Entry name. It keeps not only the version number, but all the parameters described where the constant is declared.
		/// </summary>
		const string nameSizes = "Sizes"; // version, font, 4 sizes

		/// <summary>
		/// The version of the information that is saved in the registry and requires some information to be restored in later versions.
		/// It can be compared with the first element of the array read out of the registry by the entry name: nameSizes.
		/// </summary>
		readonly int version = 609;

		/// <summary>
		/// RingSet passed in as a parameter. Any changes apply immediately.
		/// </summary>
		private RingSet ringset;

		/// <summary>
		/// List of group objects for paint and mover.
		/// </summary>
		private List<RectSample> rcSamples = new List<RectSample>();

		/// <summary>
		/// Delegate to RenewMover in GraphForm see parameter moverRenew in constructor.
		/// It informs parent form about changes in ringset's query.
		/// </summary>
		private Delegate_NoParams RenewParentMover;

		/// <summary>
		/// Screen point for calculating the initial location of this Form_RingSetParams
		/// </summary>
		private Point ptInit;

		/// <summary>
		/// Mover of the form's objects.
		/// </summary>
		private MoveGraphLibrary.Mover mover;

		private Point ptMouse_Down, ptMouse_Up;

		/// <summary>
		/// Edited ring sector(s) text font.
		/// </summary>
		private Font fontSelectedSector;

		/// <summary>
		/// Color of the edited ring sector(s) text.
		/// </summary>
		private Color clrSelectedSectorText;

		/// <summary> Font currently in use </summary>
		private Font fntSelected;

		/// <summary>
		/// Add/Modify comment text font
		/// </summary>
		private Font fontComment;

		/// <summary>
		/// Add/Modify comment text color
		/// </summary>
		private Color clrComment;

		/// <summary>
		/// Group concerning <see cref="MoveGraphLibrary.RectSample"/>.
		/// </summary>
		private Group groupColors;

		/// <summary>
		/// Size of color sample that is visiable, but not interactive
		/// (not a separate control, but an element of the group concerning <see cref="MoveGraphLibrary.RectSample"/>).
		/// It is measured on the base of the current <see cref="fntSelected">font</see>.
		/// </summary>
		private Size sizeSample;

		/// <summary>
		/// Ring number selector
		/// </summary>
		private CommentedControlLTP ccRingNum;

		/// <summary>
		/// Elastic group of the controls for sector texts.
		/// </summary>
		private ElasticGroup groupSectors;

		/// <summary>
		/// 3 utility controls for sector comments.
		/// </summary>
		private Control[] ctrlsSectorComments;

		/// <summary>
		/// 2 utility controls for sector new comments.
		/// </summary>
		private Control[] ctrlsSectorNewComment;

		/// <summary>
		/// 9 utility controls for sector comments.
		/// </summary>
		private Control[] ctrlsAllInSectorGroup;

		/// <summary>
		/// Elastic group of the controls for comments.
		/// </summary>
		private ElasticGroup groupComments;

		/// <summary>
		/// 4 utility controls for comments.
		/// </summary>
		private Control[] ctrlsComments;

		/// <summary>
		/// 3 utility controls for new comments.
		/// </summary>
		private Control[] ctrlsNewComment;

		/// <summary>
		/// 7 utility controls for comments.
		/// </summary>
		private Control[] ctrlsAllInCommentGroup;

		/// <summary>
		/// Elastic group concerning up to 1 checkbox and up to 1 utility.
		/// </summary>
		private ElasticGroup groupBorders;

		/// <summary>
		/// 2 utility controls for borders.
		/// </summary>
		private Control[] ctrlsBorders;

		/// <summary>
		/// Spaces between elements, calculated on the base of the font
		/// </summary>
		private Spaces spaces;


		/// <summary> Default size of listComments </summary>
		private Size size_default_listComments;

		/// <summary> Default size of textNewComment </summary>
		private Size size_default_textNewComment;

		/// <summary> Default size of btnFormatValues </summary>
		private Size size_default_btnFormatValues;

		/// <summary> Default size of btnFormatPercents </summary>
		private Size size_default_btnFormatPercents;

		/// <summary>
		/// Set <see langword="true"/> in OnLoad(object, EventArgs) after the groups are defined.
		/// </summary>
		private bool bSourceDeclared = false;

		/// <summary>
		/// Set <see langword="true"/> at the end of OnLoad(object, EventArgs).
		/// </summary>
		private bool bAfterInit = false;

		/// <summary>
		/// Are we going to restore parameters at load time?
		/// Assigned if all data is successfully read out of the registry in OnLoad handler.
		/// </summary>
		private bool bRestore = false;

		/// <summary>
		/// This one uses <see cref="version"/>,
		/// <see cref="groupColors"/>, <see cref="fntSelected"/>, <see cref="ClientSize"/>, <see cref="groupColors"/>,
		/// <see cref="ccRingNum"/>, <see cref="groupSectors"/>, <see cref="groupComments"/>, <see cref="groupBorders"/>
		/// </summary>
		private void SaveInfoToRegistry()
		{
			string strWholePath = Auxi_DLL_Internal.PathDefinedByExecutable();
			strWholePath += strAddRegKey;
			RegistryKey myKey = null;
			try
			{
				// The key is created under HKEY_CURRENT_USER, so each user keeps an own layout.
				// Any failure is swallowed and the layout is simply not saved.
				myKey = Registry.CurrentUser.CreateSubKey(strWholePath);
				if (myKey != null)
				{
					// The order of these strings must match the indexes RestoreFromRegistry reads.
					// Changing the layout needs a new version number on both sides.
					myKey.SetValue(nameSizes,
						new String[] {
					          version.ToString(), this.fntSelected.Name,
					          fntSelected.SizeInPoints.ToString(),
					          ((int) fntSelected.Style).ToString(), // bit mask: Bold=1, Italic=2, Underline=4, Strikeout=8
					          ClientSize.Width.ToString(), ClientSize.Height.ToString(),
					          groupColors.Left.ToString(), groupColors.Top.ToString(),
					          groupColors.Width.ToString(), groupColors.Height.ToString()
					},
						RegistryValueKind.MultiString
					);
					// The entry names "RingNum", "Sectors", "Comments" and "Borders" must be the
					// same ones RestoreFromRegistry reads.
					ccRingNum.IntoRegistry(myKey, "RingNum");
					groupSectors.IntoRegistry(myKey, "Sectors");
					groupComments.IntoRegistry(myKey, "Comments");
					groupBorders.IntoRegistry(myKey, "Borders");
				}
			}
			catch { }
			finally
			{
				if (myKey != null)
					myKey.Close();
			}
		}

		/// <summary>
		/// This one reads <see cref="version"/>,
		/// <see cref="groupColors"/>, <see cref="fntSelected"/>, <see cref="ClientSize"/>, <see cref="groupColors"/>,
		/// <see cref="ccRingNum"/>, <see cref="groupSectors"/>, <see cref="groupComments"/>, <see cref="groupBorders"/>,
		/// which were saved using <see cref="SaveInfoToRegistry"/>.
		/// </summary>
		private void RestoreFromRegistry()
		{
			string strWholePath = Auxi_DLL_Internal.PathDefinedByExecutable();
			strWholePath += strAddRegKey;
			RegistryKey myKey = null;
			try
			{
				myKey = Registry.CurrentUser.OpenSubKey(strWholePath);
				if (myKey != null)
				{
					// [0]
					String[] arstr = (String[])myKey.GetValue(nameSizes);
					// Only a value with exactly 10 elements and the layout version written by
					// SaveInfoToRegistry is accepted. Anything else, or any exception, leaves
					// bRestore false so OnLoad falls back to DefaultView.
					if (arstr != null	&& arstr.Length == 10	&& Convert.ToInt32(arstr[0]) == version)
					{
						// Array layout: [0] version; [1..3] font name, size in points and style;
						// [4..5] client size; [6..9] left, top, width and height of groupColors.
						fntSelected = Auxi_Convert.ToFont(arstr, 1);
						ClientSize = Auxi_Convert.ToSize(arstr, 4);
						// [6..9]
						Rectangle rcTemp = Auxi_Convert.ToRectangle(arstr, 6);
						// Uses the same range that DefaultView builds, so a restored colour frame
						// resizes like a default one.
						groupColors = new Group(this, rcTemp,
													new RectRange(rcTemp.Width, rcTemp.Width, 170, 700),
													null, ColorsGroupMoveResize
									);
						ccRingNum = CommentedControlLTP.FromRegistry(this, myKey, "RingNum", numericUD_Ring);
						groupSectors = ElasticGroup.FromRegistry(this, myKey, "Sectors", ctrlsAllInSectorGroup);
						groupComments = ElasticGroup.FromRegistry(this, myKey, "Comments", ctrlsAllInCommentGroup);
						groupBorders = ElasticGroup.FromRegistry(this, myKey, "Borders", ctrlsBorders);
						// If any piece cannot be rebuilt, the method returns with bRestore still
						// false, and the finally block closes the key.
						if (groupColors == null || ccRingNum == null
							|| groupSectors == null	|| groupComments == null	|| groupBorders == null)
							return;
						bRestore = true;
					}
					myKey.Close();
				}
			}
			catch { }
			finally
			{
				if (myKey != null)
					myKey.Close();
			}
		}

		#region Group, Mover and Spaces are mainly constructed along with the form's fields

		// handlers

		/// <summary>
		/// <see cref="RestoreFromRegistry"/>, start of forming view.
		/// </summary>
		private void OnLoad(object sender, System.EventArgs e)
		{
			RestoreFromRegistry();
			if (!bRestore)
				DefaultView();

			// Must be set before CreateColorSamples, so that ColorsGroupMoveResize can place the
			// samples from now on.
			bSourceDeclared = true;
			// re-defining because of FromRegistry constructor in case of font changed
			spaces = new Spaces(Auxi_Geometry.RoundMeasureString(this, "154", fntSelected).Height);
			sizeSample = Auxi_Geometry.RoundMeasureString(this, "99%", fntSelected);
			CreateColorSamples(); // first definition

			RingArea ringarea = CurrentRing;
			checkFixedAngles.Checked = ringarea.FixedSectorTextsAngles;
			checkEasyToReadAngle.Checked = ringarea.EasyToReadOnRotation;
			checkEasyToReadAngle.Enabled = !ringarea.FixedSectorTextsAngles;

			checkBorders.Checked = ringset.ShowBorders;
			btnBorderClr.Enabled = ringset.ShowBorders;

			FillSectorCommentsList();
			FillCommentsList();

			// Tooltips on selecting font, color etc.
			toolTip1.SetToolTip(this.btnSectorCommentClr, Auxi_Convert.ClrToStr(clrSelectedSectorText, ColorStr.IN_ROWS));
			toolTip1.SetToolTip(this.btnSectorCommentFont, Auxi_Convert.FontInDetails(fontSelectedSector));
			toolTip1.SetToolTip(this.btnFormatValues, ringarea.ValuesFormat);
			toolTip1.SetToolTip(this.btnFormatPercents, ringarea.PercentsFormat);

			toolTip1.SetToolTip(this.btnCommentClr, Auxi_Convert.ClrToStr(clrComment, ColorStr.IN_ROWS));
			toolTip1.SetToolTip(this.btnCommentFont, Auxi_Convert.FontInDetails(fontComment));
			toolTip1.SetToolTip(this.btnBorderClr, Auxi_Convert.ClrToStr(ringset.BorderColor, ColorStr.IN_ROWS));
			toolTip1.SetToolTip(this.buttonLogo, Auxi_Common.LogoText);

			// With ParamsForm set, the ring set can call RefreshInformation or SelectRingAndSector
			// on this open form.
			ringset.ParamsForm = this;

			// Three quarters of the primary monitor is passed along with ptInit. For example, a
			// 1920x1080 monitor gives 1440 and 810.
			this.Location = Auxi_Common.FormPosition(
								this, ptInit,
								SystemInformation.PrimaryMonitorSize.Width * 3 / 4,
								SystemInformation.PrimaryMonitorSize.Height * 3 / 4
								);
			RenewMover();
			RefreshInformation();
			// Buttons are set from the selection first. The two calls below may then disable the
			// whole comment group, so their order must stay.
			CommentButtonsView();
			ViewByMoverStatus();
			ViewByImmutableParams();
			bAfterInit = true;
		}

		/// <summary> OnFormClosing method to store low-level information </summary>
		private void OnFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Detached before closing so the ring set no longer calls into this form.
			ringset.ParamsForm = null;
			SaveInfoToRegistry();
		}

		/// <summary>
		/// Definition of the form's initial size and controls' initial locations in it.
		/// </summary>
		private void DefaultView()
		{
			// Width of the colour column. For example, with FormSideSpace 6, inner spaces of 8
			// each, a 30-pixel sample and Hor_betweenFrames 12, xCol0 = 6 + 46 + 12 = 64.
			int dxColSarea = spaces.Left_inFrame + sizeSample.Width + spaces.Right_inFrame,
				dxLogo = spaces.FormSideSpace,
				xCol0 = dxLogo + dxColSarea + spaces.Hor_betweenFrames;

			ElasticGroup.DefaultFrameSpaces();

			#region Dimensions and locations

			// ring selector

			numericUD_Ring.Location = new Point(xCol0 + spaces.Left_inFrame, spaces.FormTopSpace);
			ccRingNum = new CommentedControlLTP(this, numericUD_Ring, Side.E, "Ring", fntSelected);

			// groupSectors

			textNewSectorText.Location = new Point(numericUD_Ring.Left, listSectorComments.Bottom + spaces.VerMin);

			int xBtnComment = listSectorComments.Right + spaces.HorMin; // button "Color" right of sector comments

			btnSectorCommentClr.Location = new Point(xBtnComment, listSectorComments.Top);
			btnSectorCommentFont.Location = new Point(xBtnComment, btnSectorCommentClr.Bottom + spaces.VerMin);  // "Font" under "Color"
			btnModifySectorText.Location = new Point(xBtnComment, textNewSectorText.Top);

			btnFormatValues.Location = new Point(listSectorComments.Left, textNewSectorText.Bottom + 2 * spaces.VerMin);
			// Right-aligned with the modify button above it, so the two format buttons span the
			// group's width.
			btnFormatPercents.Location = new Point(btnModifySectorText.Right - btnFormatPercents.Width, btnFormatValues.Top);

			// A checkbox is centred on a text line of this height, so its comment lines up with
			// it.
			int height_1 = Auxi_Geometry.RoundMeasureString(this, "String", fntSelected).Height;
			checkFixedAngles.Location = new Point(listSectorComments.Left,
											btnFormatValues.Bottom + spaces.VerMin + height_1 / 2 - checkFixedAngles.Height / 2);
			checkEasyToReadAngle.Location = new Point(
										checkFixedAngles.Left,
										checkFixedAngles.Top + height_1 + spaces.VerMin);

			DominantControl dcntrlSectorComments =
				new DominantControl(ctrlsSectorComments);
			DominantControl dcntrlSectorNewComment =
				new DominantControl(ctrlsSectorNewComment);
			SolitaryControl scntrlFormatValues =
				new SolitaryControl(btnFormatValues);
			SolitaryControl scntrlFormatPercents =
				new SolitaryControl(btnFormatPercents);
			CommentedControlLTP ccntrlFixedAngles =
				new CommentedControlLTP(this, checkFixedAngles, Side.E, "Fix angles on rotation", fntSelected);
			CommentedControlLTP ccntrlEasyToReadAngle =
				new CommentedControlLTP(this, checkEasyToReadAngle, Side.E, "\"Easy to read\" angle", fntSelected);
			groupSectors = new ElasticGroup(
				this,
				new ElasticGroupElement[] {
						new ElasticGroupElement(dcntrlSectorComments),		 // list of comments
						new ElasticGroupElement(dcntrlSectorNewComment),	 // new comment
						new ElasticGroupElement(scntrlFormatValues),		 // btnFormatValues
						new ElasticGroupElement(scntrlFormatPercents),		 // btnFormatPercents
						new ElasticGroupElement(ccntrlFixedAngles),
						new ElasticGroupElement(ccntrlEasyToReadAngle)
				},
				"Texts for sectors"
			);
			groupSectors.TitleFont = fntSelected;
			groupSectors.Location = new Point(xCol0, numericUD_Ring.Bottom + spaces.Ver_betweenFrames);

			// groupComments

			textNewComment.Location = new Point(listComments.Left, listComments.Bottom + spaces.VerMin);

			xBtnComment = listComments.Right + spaces.HorMin; // button "Clr" ("color") right of comments

			btnDelete.Location = new Point(xBtnComment, listComments.Top);
			btnCommentClr.Location = new Point(xBtnComment, btnDelete.Bottom);
			btnCommentFont.Location = new Point(xBtnComment, btnCommentClr.Bottom);

			btnModify.Location = new Point(xBtnComment, textNewComment.Top);
			// Bottom-aligned with the multiline text box, while Modify is top-aligned with it.
			btnAdd.Location = new Point(xBtnComment, textNewComment.Bottom - btnAdd.Height);

			DominantControl dcntrlComments =
				new DominantControl(ctrlsComments);
			DominantControl dcntrlNewComment =
				new DominantControl(ctrlsNewComment);
			groupComments = new ElasticGroup(
				this,
				new ElasticGroupElement[] {
						new ElasticGroupElement(dcntrlComments),		 // list of comments
						new ElasticGroupElement(dcntrlNewComment)	 // new comment
				},
				"Comments"
			);
			groupComments.TitleFont = fntSelected;
			groupComments.Location =
				new Point(xCol0, groupSectors.FrameArea.Bottom + spaces.Ver_betweenFrames);

			// groupBorders

			CommentedControlLTP ccntrlBorders =
				new CommentedControlLTP(this, checkBorders, Side.E, "Borders", fntSelected);
			// Placed right of the checkbox comment and centred vertically on the checkbox.
			btnBorderClr.Location = new Point(
						ccntrlBorders.RectAround.Right + 2 * spaces.HorMin,
						checkBorders.Top + checkBorders.Height / 2 - btnBorderClr.Height / 2
			);
			ElasticGroupElement eltBorder =
				new ElasticGroupElement(ccntrlBorders);
			ElasticGroupElement eltBorderClr =
				new ElasticGroupElement(new SolitaryControl(this.btnBorderClr));
			groupBorders = new ElasticGroup(
				this,
				new ElasticGroupElement[] {
						eltBorder, eltBorderClr
				}
			);
			groupBorders.Location =
				new Point(xCol0, groupComments.FrameArea.Bottom + spaces.Ver_betweenFrames);


			// The colour frame runs from the form top to the bottom of the comments group and ends
			// one frame gap left of the right column.
			Rectangle rectRegionColors =
				Rectangle.FromLTRB(
					spaces.FormSideSpace, spaces.FormTopSpace,
					xCol0 - spaces.Hor_betweenFrames,
					groupComments.FrameArea.Bottom);
			groupColors =
				   new Group(
					   this,  // parentform
					   rectRegionColors, // Rectangle Region
					   new RectRange( // RectRange
							   rectRegionColors.Width,
							   rectRegionColors.Width,
							   170,
							   700
						   ),
					   null, // Caption
					   ColorsGroupMoveResize // Delegate_NoParams ERenew
				   );

			// The client area ends one side space right of the comments group and one bottom space
			// below the borders group.
			ClientSize = new Size(groupComments.RectAround.Right + spaces.FormSideSpace,
									groupBorders.RectAround.Bottom+ spaces.FormBtmSpace);
			#endregion
		}

		/// <summary>
		/// Correction after adding or removing of a ring.
		/// </summary>
		private void RingSelectorView()
		{
			// With a single ring the selector is disabled, since there is nothing to switch to.
			numericUD_Ring.Enabled = (ringset.Rings.Count > 1);
		}

		/// <summary>
		/// Definition of sample on the base of current font and current colors.
		/// </summary>
		private void CreateColorSamples()
		{
			RingArea ringarea = CurrentRing;
			int sectors = ringarea.Sectors;
			Color clrBrd = ControlPaint.Dark(this.BackColor);
			Rectangle rcFrame = groupColors.RectAround;
			// The first and last centres sit half a sample height inside the frame's inner spaces,
			// so the top and bottom samples stay inside the frame.
			int top = rcFrame.Top + spaces.Top_inFrame + sizeSample.Height / 2,
				  btm = rcFrame.Bottom - (spaces.Btm_inFrame + sizeSample.Height / 2),
				  dy = btm - top,
				  xCenter = (rcFrame.Left + rcFrame.Right) / 2;
			double[] percents = ringarea.Percents;

			// Create samples of sector colors.
			rcSamples.Clear();
			for (int i = 0; i < sectors; i++)
			{
				// Centres are spread evenly from top to btm. For example, top 20, btm 220 and 5
				// sectors give centres at 20, 70, 120, 170 and 220.
				rcSamples.Add(
					new RectSample(
						new Point(xCenter, top + dy * i / Math.Max(sectors - 1, 1)),
						sizeSample.Width, sizeSample.Height,
						ringarea.Colors[i],
						ringarea.Comments[i].Color,
						clrBrd, /*=System.Windows.Forms.ControlPaint.Dark(BackColor) */	// color of border
						true
					)
				);
				rcSamples[i].Font = fntSelected;
				// Convert.ToInt32 rounds halves to even, so 12.5 shows as 12% and 13.5 as 14%.
				rcSamples[i].Text = Convert.ToInt32(percents[i]).ToString() + "%";
			}
		} // CreateColorSamples()

		/// <summary>
		/// Group delegate for moving the middle of the bundle of <c>rcSamples</c>
		/// after the exterior coordination of the bundle (border of the frame) has changed.
		/// </summary>
		private void ColorsGroupMoveResize()
		{
			// RestoreFromRegistry and DefaultView create groupColors with this delegate before
			// OnLoad sets the flag and builds rcSamples. Until then there are no samples to place.
			if (this.bSourceDeclared)
			{
				RingArea ringarea = CurrentRing;
				Rectangle rcFrame = groupColors.RectAround;
				int top = rcFrame.Top + spaces.Top_inFrame + sizeSample.Height / 2,
					  btm = rcFrame.Bottom - (spaces.Btm_inFrame + sizeSample.Height / 2),
					  dy = btm - top,
					  xCenter = (rcFrame.Left + rcFrame.Right) / 2;

				int sectors = ringarea.Sectors;

				for (int i = 0; i < sectors; i++)
				{
					// Relies on rcSamples holding exactly one sample per sector of the current
					// ring, as CreateColorSamples builds it.
					rcSamples[i].Center = new Point(xCenter, top + dy * i / Math.Max(sectors - 1, 1));
				}
				Invalidate(rcFrame);
			} // if (this.bSourceDeclared)
		} // delegate ColorsGroupMoveResize()
		#endregion

		/// <summary>
		/// Refreshes display of the form's information considering <c>ringset</c>
		/// that is supposed to have been changed by someone in the meantime.
		/// It can be invoked in <c>ringset.<see cref="MoveGraphLibrary.RingSet.ParamsForm">ParamsForm</see>.RefreshInformation()</c>
		/// in the case when <c>ringset.ParamsForm</c> has been assigned.
		/// </summary>
		public void RefreshInformation()
		{
			numericUD_Ring.Maximum = ringset.Rings.Count;
			// The selector always returns to ring 1 here, so a ring chosen before the refresh is
			// not kept.
			numericUD_Ring.Value = numericUD_Ring.Minimum;
			RingInformation();
			FillCommentsList();
			CommentButtonsView();

			checkBorders.Checked = ringset.ShowBorders;
			btnBorderClr.Enabled = ringset.ShowBorders;

			// Called after CommentButtonsView so that disabling the comment group overrides any
			// buttons it enabled.
			ViewByMoverStatus();
			ViewByImmutableParams();
			RenewMover();
		} // RefreshInformation()

		private void RingInformation()
		{
			RingArea ringarea = CurrentRing;
			RingSelectorView();
			FillSectorCommentsList();
			btnModifySectorText.Enabled = listSectorComments.SelectedIndices.Count > 0;
			checkFixedAngles.Checked = ringarea.FixedSectorTextsAngles;
			checkEasyToReadAngle.Checked = ringarea.EasyToReadOnRotation;
			checkEasyToReadAngle.Enabled = !ringarea.FixedSectorTextsAngles;
			CreateColorSamples();
		} // RingInformation()

		/// <summary> Shortcut to <see cref="numericUD_Ring"/>.Value </summary>
		public int CurrentRingNumber { get { return Convert.ToInt32(numericUD_Ring.Value) - 1; } }

		/// <summary> Shortcut to ring at <see cref="numericUD_Ring"/>.Value</summary>
		private RingArea CurrentRing
		{
			get { return ringset.Rings[Convert.ToInt32(numericUD_Ring.Value) - 1]; }
		}

		private void ViewByMoverStatus()
		{
			// Comment edits call MoverRenewAttempt to update the parent's mover. Without the
			// delegate the whole comment group is disabled.
			if (RenewParentMover == null)
				DisableGroupComments();
		}

		private void ViewByImmutableParams()
		{
			// A ring set whose comments are marked immutable gets the whole comment group
			// disabled.
			if ((ringset.ImmutableParams & Immutable.Comments) != 0)
				DisableGroupComments();
		}

		private void DisableGroupComments()
		{
			foreach (Control ctrlComment in ctrlsAllInCommentGroup) {
				ctrlComment.Enabled = false;
			}
		}

		/// <summary>
		/// If RenewParentMover isn't null, calls it.
		/// </summary>
		private void MoverRenewAttempt()
		{
			if (RenewParentMover != null) RenewParentMover();
		} // MoverRenewAttempt()

		/// <summary>
		/// Fills the mover with the form's objects; called after form creation and then on its inner changes.
		/// </summary>
		private void RenewMover()
		{
			// Samples are rebuilt first so the mover gets the current set, not samples from before
			// a reorder, colour change or ring switch.
			CreateColorSamples();
			mover.Clear();
			foreach (RectSample rc in rcSamples)
				mover.Add(rc);
			mover.Add(groupColors);
			groupSectors.IntoMover(mover);
			groupComments.IntoMover(mover);
			groupBorders.IntoMover(mover);
			ccRingNum.IntoMover(mover);
		} // RenewMover()

		#region Refresh of views: individually or by data from outside the form

		/// <summary>
		/// Refreshes the view of <see cref="Form_RingSetParams"/>.
		/// </summary>
		public void RefreshView()
		{
			RefreshInformation(); // also does mover.RenewMover();
			Invalidate();
		} // RefreshView()

		/// <summary>
		/// Refreshes a particular view part (or its complex) instead of RefreshView().
		/// </summary>
		/// <param name="part">Part of the view to be refreshed.</param>
		public void RefreshViewPart(ViewPart part)
		{
			// Parts other than Angles and Border are ignored.
			switch (part)
			{
				case ViewPart.Angles:
					checkFixedAngles.Checked = CurrentRing.FixedSectorTextsAngles;
					checkEasyToReadAngle.Checked = CurrentRing.EasyToReadOnRotation;
					break;
				case ViewPart.Border:
					checkBorders.Checked = ringset.ShowBorders;
					btnBorderClr.Enabled = ringset.ShowBorders;
					break;
				default:
					break;
			}
		} // RefreshViewPart(ViewPart part)

		#endregion // Refresh of views: individually or by data from outside the form

		#region Various handlers

		/// <summary>
		/// Fills lists of comments by strings built on the base of <see cref="ringset"/> and its CurrentRing.
		/// </summary>
		private void FillSectorCommentsList()
		{
			RingArea ringarea = CurrentRing;
			double[] arPercents = ringarea.Percents;
			listSectorComments.Items.Clear();

			for (int i = 0; i < ringarea.Comments.Count; i++)
			{
				CommentToRingSector comment = ringarea.Comments[i];

				// Line breaks become spaces so each comment fits one row. The percent uses the
				// ring's PercentsFormat, so a format change needs a refill.
				string[] strs
					= new string[] { comment.PureText.Replace("\r\n", " ")
								   + " (" + arPercents[i].ToString(CurrentRing.PercentsFormat) + "%)" };
				ListViewItem item = new ListViewItem(strs);
				item.Checked = comment.Visible;
				listSectorComments.Items.Add(item);
			}
		} // FillSectorCommentsList()

		/// <summary>
		/// Fills lists of comments by strings built on the base of <see cref="ringset"/>.
		/// </summary>
		private void FillCommentsList()
		{
			listComments.Items.Clear();
			foreach (CommentToRing commentRtng in ringset.Comments)
			{
				string[] strs
					= new string[] { commentRtng.Text.Replace("\r\n", " ") };
				ListViewItem item = new ListViewItem(strs);
				item.Checked = commentRtng.Visible;
				listComments.Items.Add(item);
			}
		}// FillCommentsList()

		/// <summary>
		/// If <see cref="listComments"/> is empty or no comment chosen, utility buttons get disabled.
		/// </summary>
		private void CommentButtonsView()
		{
			bool bCmntGrEnabled = listComments.Items.Count > 0 && listComments.SelectedIndices.Count > 0;
			btnModify.Enabled = bCmntGrEnabled;
			btnDelete.Enabled = bCmntGrEnabled;
			btnCommentClr.Enabled = bCmntGrEnabled;
			btnCommentFont.Enabled = bCmntGrEnabled;
		}

		#endregion  // Various handlers

		///////////////////////////////////////////////////
		#region Font selection and associated default view

		/// <summary>
		/// Select and assign new <see cref="fntSelected"/> for string representation of comments, groth numbers etc.
		/// </summary>
		private void Click_miFont(object sender, EventArgs e)
		{
			FontDialog dialog = new FontDialog();
			dialog.Font = fntSelected;
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				fntSelected = dialog.Font;
				ChangeFont(fntSelected);
				if (Changed != null) Changed(this, new EventArgs());
				this.Invalidate();
			}

		} // Click_miFont()

		/// <summary>
		/// This method doesn't call this.Invalidate(), the latter should be called outside since
		/// otherwise 2 consequential Invalidate() calls would result on the exterior graph
		/// </summary>
		private void ChangeFont(Font fnt)
		{
			// Spaces come from the height of "154" and sample size from "99%" in the new font.
			// Samples take the new size only when CreateColorSamples runs again.
			spaces = new Spaces(Auxi_Geometry.RoundMeasureString(this, "154", fnt).Height);
			sizeSample = Auxi_Geometry.RoundMeasureString(this, "99%", fnt);
			ccRingNum.Font = fnt;
			groupSectors.Font = fnt;
			groupComments.Font = fnt;
			groupBorders.Font = fnt;
		} // 	ChangeFont(Font fnt)


		/// <summary>
		/// Restores the form's default font, sizes of controls and view.
		/// </summary>
		private void Click_miFormDefaultView(object sender, EventArgs e)
		{
			fntSelected = this.Font;
			ChangeFont(fntSelected);
			// DefaultView lays controls out from their current Bottom and Right. Sizes are reset
			// first so the layout starts from designer sizes.
			ControlsDefaultSizes();
			DefaultView();
			RenewMover();
			Invalidate();
		}

		/// <summary>
		/// Basic view setter in relation to font size changes.
		/// </summary>
		private void ControlsDefaultSizes()
		{
			listSectorComments.Size = size_default_listComments;
			textNewSectorText.Size = size_default_textNewComment;
			btnFormatValues.Size = size_default_btnFormatValues;
			btnFormatPercents.Size = size_default_btnFormatPercents;
			listComments.Size = size_default_listComments;
			textNewComment.Size = size_default_textNewComment;
		} // ControlsDefaultSizes()


		private void Click_miFontPlusFormDefaultView(object sender, EventArgs e)
		{
			FontDialog dialog = new FontDialog();
			dialog.Font = fntSelected;
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				fntSelected = dialog.Font;
				ChangeFont(fntSelected);
				ControlsDefaultSizes();
				if (Changed != null) Changed(this, new EventArgs());
				// Runs after ChangeFont so the new spaces and CommentedControlLTP fonts are used
				// for the layout.
				DefaultView();
				RenewMover();
				this.Invalidate();
			}
		}
		#endregion

		///////////////////////////////////////////////////

		/// <summary>
		/// Refresh's view caused by changes in ringset.ring[CurrentRingNumber]
		/// </summary>
		private void ValueChanged_ringNum(object sender, EventArgs e)
		{
			RingInformation();
			RenewMover();
			this.Invalidate();
		}

		#region Sector comments

		/// <summary>
		/// Display "Show/Hide" sector comment.
		/// </summary>
		private void ItemCheck_listSectorComments(object sender, ItemCheckEventArgs e)
		{
			// Check changes are ignored until OnLoad has finished, so filling the list cannot
			// write into the ring or raise Changed.
			if (this.bAfterInit)
			{
				// List rows and sectors share indexes, because FillSectorCommentsList adds one row
				// per comment in order.
				CurrentRing.Comments[e.Index].Visible = (e.NewValue == CheckState.Checked);
				MoverRenewAttempt();
				if (Changed != null) Changed(this, new EventArgs());
			}
		}


		/// <summary>
		/// Assigns new <see cref="fontSelectedSector"/> ans clrSelectedSectorText.
		/// </summary>
		private void SelectedIndexChanged_listSectorComments(object sender, EventArgs e)
		{
			ListView lstCmntRingSector = sender as ListView;
			if (lstCmntRingSector.SelectedIndices.Count > 0)
			{
				// MultiSelect is off, so only the first selected index matters. With no selection
				// the last font and colour are kept for the next edit.
				int i = lstCmntRingSector.SelectedIndices[0];
				CommentToRingSector comment =
					CurrentRing.Comments[i];
				fontSelectedSector = comment.Font;
				clrSelectedSectorText = comment.Color;
				textNewSectorText.Text = comment.PureText;

				toolTip1.SetToolTip(this.btnSectorCommentClr, Auxi_Convert.ClrToStr(clrSelectedSectorText, ColorStr.IN_ROWS));
				toolTip1.SetToolTip(this.btnSectorCommentFont, Auxi_Convert.FontInDetails(fontSelectedSector));
			}
			btnModifySectorText.Enabled = (listSectorComments.SelectedIndices.Count > 0);
		}

		/// <summary>
		/// Tune a component that contains body of sector comments to size of client form area.
		/// </summary>
		private void ClientSizeChanged_listSectorComments(object sender, EventArgs e)
		{
			// Keeps the single column inside the list next to a vertical scroll bar. For example,
			// a 200-pixel list with a 17-pixel bar gives 179.
			listSectorComments.Columns[0].Width = listSectorComments.Width - (SystemInformation.VerticalScrollBarWidth + 4);
		} // ClientSizeChanged_listSectorComments()

		/// <summary>
		/// Selects the ring <c><paramref name="iRing"/></c> of <see cref="MoveGraphLibrary.RingSet.Rings">ringset.Rings</see>
		/// and its sector <c><paramref name="iSector"/></c> in the list of sector comments.
		/// Thus this method makes the calling form to behave as if user has selected the ring and the sector.
		/// </summary>
		public void SelectRingAndSector(int iRing, int iSector)
		{
			if (0 <= iRing && iRing < ringset.Rings.Count)
			{
				// Setting Value raises ValueChanged_ringNum, which refills the sector list before
				// an item is selected below. Out-of-range indexes are ignored.
				numericUD_Ring.Value = iRing + 1;
				RingArea ringarea = ringset.Rings[iRing];
				if (0 <= iSector && iSector < ringarea.Sectors)
				{
					listSectorComments.Items[iSector].Selected = true;
					listSectorComments.Items[iSector].EnsureVisible();
				} // if iSector correct
			} // if iRing correct
		} // SelectRingAndSector(int iRing, int iSector)


		/// <summary>
		/// Selects the element <c><paramref name="iCmnt"/></c>
		/// of <see cref="MoveGraphLibrary.RingSet.Comments">ringset.Comments</see> in the list of comments.
		/// </summary>
		public void SelectComment(int iCmnt)
		{
			if (0 <= iCmnt && iCmnt < ringset.Comments.Count)
			{
				listComments.Items[iCmnt].Selected = true;
				listComments.Items[iCmnt].EnsureVisible();
			} // if iComment correct
		} // SelectComment(int i)

		/// <summary>
		/// "Modify" sector comment.
		/// </summary>
		private void Click_btnModifySectorText(object sender, EventArgs e)
		{
			if (listSectorComments.SelectedIndices.Count > 0)
			{
				int i = listSectorComments.SelectedIndices[0];
				// Only trailing blanks are removed. Text that is empty or all blanks is refused.
				string sNewComment = textNewSectorText.Text.TrimEnd();
				if (!String.IsNullOrEmpty(sNewComment))
				{
					CurrentRing.Comments[i].PureText = sNewComment;
					FillSectorCommentsList();
					// Refilling the list drops the selection, so the edited row is selected again.
					listSectorComments.Items[i].Selected = true;
					listSectorComments.Items[i].EnsureVisible();
					if (Changed != null) Changed(this, new EventArgs());
				}
				else
				{
					MessageBox.Show("The comment's text cannot be modified to an empty string.",
						"Modify sector comment", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			else
			{
				MessageBox.Show("Comment to be modified is not selected",
					"Modify sector comment", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		} // Click_btnModifySectorText()

		/// <summary>
		/// Call dialog for choosing color for selected comment.
		/// </summary>
		private void Click_btnSectorCommentClr(object sender, EventArgs e)
		{
			ColorDialog dialog = new ColorDialog();
			dialog.Color = clrSelectedSectorText;
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				clrSelectedSectorText = dialog.Color;
				toolTip1.SetToolTip(this.btnSectorCommentClr, Auxi_Convert.ClrToStr(clrSelectedSectorText, ColorStr.IN_ROWS));
				if (listSectorComments.SelectedIndices.Count > 0)
				{
					int i = listSectorComments.SelectedIndices[0];
					RingArea ringArea = CurrentRing;
					ringArea.Comments[i].Color = clrSelectedSectorText;
					// A sample's text uses its sector comment's colour, so that sample is
					// repainted too.
					rcSamples[i].TextColor = clrSelectedSectorText;
					Invalidate(rcSamples[i].RectAround);
					// Changed is raised only for a visible comment, since a hidden one shows no
					// change.
					if (ringArea.Comments[i].Visible && Changed != null)
						Changed(this, new EventArgs());
				}
			}
		}

		/// <summary>
		/// Call dialog for choosing font for selected comment.
		/// </summary>
		private void Click_btnSectorCommentFont(object sender, EventArgs e)
		{
			FontDialog dialog = new FontDialog();
			dialog.Font = fontSelectedSector;
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				fontSelectedSector = dialog.Font;
				toolTip1.SetToolTip(this.btnSectorCommentFont, Auxi_Convert.FontInDetails(fontSelectedSector));
				if (listSectorComments.SelectedIndices.Count > 0)
				{
					int i = listSectorComments.SelectedIndices[0];
					RingArea ringArea = CurrentRing;
					ringArea.Comments[i].Font = fontSelectedSector;
					// Font and visibility changes renew the parent's mover, while colour changes
					// do not.
					MoverRenewAttempt();
					if (ringArea.Comments[i].Visible && Changed != null)
						Changed(this, new EventArgs());
				}
			}
		}

		#endregion
		#region Comments's list, text box and buttons

		/// <summary>
		/// Display "Show/Hide" comment.
		/// </summary>
		private void ItemCheck_listComments(object sender, ItemCheckEventArgs e)
		{
			// Same guard as for sector comments. Before OnLoad ends, list check changes are not
			// passed to ringset.
			if (this.bAfterInit)
			{
				ringset.Comments[e.Index].Visible = (e.NewValue == CheckState.Checked);
				MoverRenewAttempt();
				if (Changed != null) Changed(this, new EventArgs());
			}
		}


		/// <summary>
		/// Obtain values of the selected comment and set a state of buttons: "Modify", "Delete", "Color" and "Font".
		/// </summary>
		private void SelectedIndexChanged_listComments(object sender, EventArgs e)
		{
			ListView lstComment = sender as ListView;
			if (lstComment.SelectedIndices.Count > 0)
			{
				int i = lstComment.SelectedIndices[0];
				CommentToRing comment = ringset.Comments[i];
				this.fontComment = comment.Font;
				this.clrComment = comment.Color;
				textNewComment.Text = comment.Text;

				toolTip1.SetToolTip(this.btnCommentFont, Auxi_Convert.FontInDetails(fontComment));
				toolTip1.SetToolTip(this.btnCommentClr, Auxi_Convert.ClrToStr(clrComment, ColorStr.IN_ROWS));
			}
			CommentButtonsView();
		}

		private void ClientSizeChanged_listComments(object sender, EventArgs e)
		{
			listComments.Columns[0].Width = listComments.Width - (SystemInformation.VerticalScrollBarWidth + 4);
		}

		/// <summary>
		/// Delete selected comment (comments) on ringset.
		/// </summary>
		private void Click_btnDelete(object sender, EventArgs ea)
		{
			if (listComments.SelectedIndices.Count > 0)
			{
				// MultiSelect is off, so at most one comment is deleted.
				int index = listComments.SelectedIndices[0];
				ringset.RemoveComment(index);
				MoverRenewAttempt();
				if (Changed != null) Changed(this, new EventArgs());
				FillCommentsList();
			}
			else
			{
				MessageBox.Show("Comment to delete is not selected",
					"Delete comment", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// This one adds a comment with some initial parameters
		/// </summary>
		private void Click_btnAddComment(object sender, EventArgs ea)
		{
			// A new comment takes the font and colour chosen last, or those of the comment
			// selected last.
			string strText = textNewComment.Text.TrimEnd();
			if (String.IsNullOrEmpty(strText))
			{
				MessageBox.Show("Text of the new comment is not ready",
					"Add comment", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			ringset.AddComment(
					-90.0,
					20.0,
					strText,
					this.fontComment,
					0.0,
					this.clrComment
			);
			MoverRenewAttempt();
			if (Changed != null) Changed(this, new EventArgs());
			FillCommentsList();
		} // Click_btnAddComment()

		private void Click_btnModifyComment(object sender, EventArgs ea)
		{
			if (listComments.SelectedIndices.Count > 0)
			{
				int i = listComments.SelectedIndices[0];
				// Both ends are trimmed here, unlike sector comments, which keep leading blanks.
				string sNewComment = textNewComment.Text.Trim();
				if (!String.IsNullOrEmpty(sNewComment))
				{
					ringset.Comments[i].Text = sNewComment;
					// Called after the text changes, on the comment just edited.
					ringset.Comments[i].DefineCover();
					if (Changed != null) Changed(this, new EventArgs());
					FillCommentsList();
				}
				else
				{
					MessageBox.Show("The comment's text cannot be modified to an empty string.",
						"Modify comment", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			else
			{
				MessageBox.Show("Comment to modify is not selected",
					"Modify comment", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		} // Click_btnModifyComment()

		/// <summary>
		/// Call dialog for choosing color for selected comment.
		/// </summary>
		private void Click_btnCommentClr(object sender, EventArgs ea)
		{
			ColorDialog dialog = new ColorDialog();
			dialog.Color = clrComment;
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				clrComment = dialog.Color;
				toolTip1.SetToolTip(this.btnCommentClr, Auxi_Convert.ClrToStr(clrComment, ColorStr.IN_ROWS));
				if (listComments.SelectedIndices.Count > 0)
				{
					int i = listComments.SelectedIndices[0];
					ringset.Comments[i].Color = clrComment;
					if (ringset.Comments[i].Visible && Changed != null)
						Changed(this, new EventArgs());
				}
			}
		} // 	Click_btnCommentClr_Click()

		private void Click_btnCommentFont(object sender, EventArgs e)
		{
			FontDialog dialog = new FontDialog();
			dialog.Font = fontComment;
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				fontComment = dialog.Font;
				toolTip1.SetToolTip(this.btnCommentFont, Auxi_Convert.FontInDetails(fontComment));
				if (listComments.SelectedIndices.Count > 0)
				{
					int i = listComments.SelectedIndices[0];
					ringset.Comments[i].Font = fontComment;
					MoverRenewAttempt();
					if (ringset.Comments[i].Visible && Changed != null)
						Changed(this, new EventArgs());
				}
			}
		}

		#endregion
		#region Borders

		/// <summary>
		/// Make the border become visible or invisible.
		/// </summary>
		private void CheckedChanged_checkBorders(object sender, EventArgs e)
		{
			this.ringset.ShowBorders = ((CheckBox)sender).Checked;
			btnBorderClr.Enabled = this.ringset.ShowBorders;
			if (Changed != null) Changed(this, new EventArgs());
		}

		/// <summary>
		/// Colors <c>ringset</c>'s border.
		/// </summary>
		private void Click_btnBorderClr(object sender, EventArgs ea)
		{
			ColorDialog dialog = new ColorDialog();
			dialog.Color = ringset.BorderColor;
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				ringset.BorderColor = dialog.Color;
				toolTip1.SetToolTip(this.btnBorderClr, Auxi_Convert.ClrToStr(ringset.BorderColor, ColorStr.IN_ROWS));
				if (Changed != null) Changed(this, new EventArgs());
			}
		} // 	Click_btnBorderClr_Click()

		#endregion

		///////////////////////////////////////////////////
		private void OnPaint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			// The frame is drawn first so the samples appear on top of it.
			groupColors.Draw(g);
			for (int i = 0; i < rcSamples.Count; i++)
			{
				rcSamples[i].Draw(g);
			}
			groupSectors.Draw(g);
			groupComments.Draw(g);
			groupBorders.Draw(g);
			ccRingNum.Draw(g);
		}

		private void OnMouseDown(object sender, MouseEventArgs e)
		{
			ptMouse_Down = e.Location;
			if (mover.Catch(e.Location, e.Button))
			{
				if (e.Button == MouseButtons.Left)
				{
					if (mover.CaughtSource is RectSample)
					{
						// Cursor.Clip takes screen coordinates. Keeping the cursor inside the
						// colour frame keeps a dragged sample inside it too.
						Cursor.Clip = this.RectangleToScreen(groupColors.RectAround);
					}
				}
			}
			// Clearing the menu on every press makes the next assignment a real change, so
			// ContextMenuStripChanged fires and OnContextMenuChanged shows it again.
			this.ContextMenuStrip = null;
		}

		private void OnMouseUp(object sender, MouseEventArgs e)
		{
			ptMouse_Up = e.Location;
			double length = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);
			// The clip is released on any button up so the cursor is never left confined.
			Cursor.Clip = Rectangle.Empty;
			if (e.Button == MouseButtons.Left)
			{
				if (mover.Release())
				{
					GraphicalObject obj = mover.WasCaughtSource;
					long id = obj.ID;
					if (obj is RectSample)
					{
						// Finds the dragged sample's current position i0 by its ID. The list is in
						// sector order, so i0 is also the sector index.
						int i0; // preliminary position number, as defined by the indexer
						// id == rcSamples[i0].ID;
						for (i0 = rcSamples.Count - 1; i0 >= 0; i0--)
							if (id == rcSamples[i0].ID)
								break;

						// intended position number; from 0 to rcSamples.Count - 1
						int i1;
						// i0 is a position, whence the sample is expected to be moved
						// i1 is a position in which the sample must be placed
						for (i1 = 0; i1 < i0; i1++)
							if (rcSamples[i0].Y <= rcSamples[i1].Y)
								break; // for (i1 = 0; i1 < i0; i1++)
						// No sample above i0 lies at or below the drop point, so the sample did
						// not move up. The loop below picks the lowest sample still above the drop
						// point. For example, with centres at 20, 70, 120, 170 and 220, dropping
						// sample 1 at Y 200 gives i1 = 3, and dropping sample 3 at Y 60 gives i1 =
						// 1 from the loop above.
						if (i1 == i0)
						{
							for (i1 = rcSamples.Count - 1; i1 > i0; i1--)
								if (rcSamples[i0].Y > rcSamples[i1].Y)
									break; // for (i1 = rcSamples.Count - 1; i1 > i0; i1--)
						}
						// moving of a sector with its properties to point i1
						if (i0 != i1)
						{
							CurrentRing.MoveSectorColors(i0, i1);
							if (Changed != null) Changed(this, new EventArgs());
						}
						// Rebuilding the samples puts every one back on an evenly spaced slot,
						// including one dropped between slots or outside the new order.
						RenewMover();
						Invalidate();
						return;
					}
					else if (obj is Group)
					{
						RenewMover();
						Invalidate();
						return;
					}
					else if (obj is DominantControl)
					{
						(obj as DominantControl).CheckSubordinates();
						groupComments.Update();
						return;
					}
					else if (obj is SubordinateControl)
					{
						(obj as SubordinateControl).CheckLocation();
						groupComments.Update();
						return;
					}
				}
			}
			else if (e.Button == MouseButtons.Right)
			{
				// The menu appears only for a right click that moved at most 3 pixels and caught
				// nothing, so a right-button drag of an object never opens it.
				if (length <= 3.0 && mover.Release() == false)
					this.ContextMenuStrip = menuOnEmpty;
			}
		} // OnMouseUp()

		private void OnMouseMove(object sender, MouseEventArgs e)
		{
			if (mover.Move(e.Location))
			{
				GraphicalObject obj = mover.CaughtSource;
				if (obj is CommentedControlLTP || obj is SolitaryControl ||
					obj is ElasticGroup || obj is DominantControl || obj is SubordinateControl)
				{
					// Update paints any area already invalid at once, before the new Invalidate.
					this.Update();
				}
				this.Invalidate();
			}
		}

		/// <summary> Call color dialog for changing color of one of clip rectangles. </summary>
		private void OnMouseDoubleClick(object sender, MouseEventArgs e)
		{
			// A double click also passes through OnMouseDown, which may have clipped the cursor.
			Cursor.Clip = Rectangle.Empty;
			if (e.Button == MouseButtons.Left)
			{
				for (int i = 0; i < rcSamples.Count; i++)
				{
					// Only the first sample under the cursor opens the colour dialog.
					if (rcSamples[i].Inside(e.Location))
					{
						ColorDialog dialog = new ColorDialog();
						dialog.Color = CurrentRing.Colors[i];
						if (dialog.ShowDialog() == DialogResult.OK)
						{
							CurrentRing.ChangeColor(i, dialog.Color);
							if (Changed != null) Changed(this, new EventArgs());
							RenewMover();
							Invalidate();
						}
						break;
					}
				}
			}
		}


		/// <summary>
		/// Shows the context menu after it has been assigned on mouse up.
		/// </summary>
		private void OnContextMenuChanged(object sender, EventArgs e)
		{
			// The menu opens at the release point, which is converted to screen coordinates.
			if (this.ContextMenuStrip != null)
				ContextMenuStrip.Show(PointToScreen(ptMouse_Up));
		}

		#region Formattings and behavior of ... text

		private void Click_btnFormatValues(object sender, EventArgs e)
		{
			Form_SelectFormat dialog = new Form_SelectFormat(CurrentRing.ValuesFormat);
			dialog.ShowDialog();
			// A negative index means no format was chosen, and the ring is left unchanged.
			if (dialog.SelectedIndex >= 0)
			{
				CurrentRing.ValuesFormat = Auxi_Convert.valueformats[dialog.SelectedIndex];
				toolTip1.SetToolTip(this.btnFormatValues, CurrentRing.ValuesFormat);
				FillSectorCommentsList();
				if (Changed != null) Changed(this, new EventArgs());
			}
		}

		private void Click_btnFormatPercents(object sender, EventArgs e)
		{
			Form_SelectFormat dialog = new Form_SelectFormat(CurrentRing.PercentsFormat);
			dialog.ShowDialog();
			if (dialog.SelectedIndex >= 0)
			{
				CurrentRing.PercentsFormat = Auxi_Convert.valueformats[dialog.SelectedIndex];
				toolTip1.SetToolTip(this.btnFormatPercents, CurrentRing.PercentsFormat);
				FillSectorCommentsList();
				if (Changed != null) Changed(this, new EventArgs());
			}
		}

		private void CheckedChanged_checkFixedAngle(object sender, EventArgs e)
		{
			RingArea ringarea = CurrentRing;
			ringarea.FixedSectorTextsAngles = ((CheckBox)sender).Checked;
			// "Easy to read" can be changed only while angles are not fixed.
			checkEasyToReadAngle.Enabled = !ringarea.FixedSectorTextsAngles;
			if (Changed != null) Changed(this, new EventArgs());
		}

		private void CheckedChanged_checkEasyToReadAngle(object sender, EventArgs e)
		{
			CurrentRing.EasyToReadOnRotation = ((CheckBox)sender).Checked;
			if (Changed != null) Changed(this, new EventArgs());
		}
		#endregion

		/// <summary>
		/// On click uses a <see cref="MoveGraphLibrary.Form_AboutLibrary">diagnostics form</see>.
		/// </summary>
		private void Click_logo(object sender, EventArgs e)
		{
			Form_AboutLibrary formDiagnos = new Form_AboutLibrary(this.PointToScreen(Auxi_Geometry.Middle(buttonLogo.Bounds)));
			formDiagnos.ShowDialog();
		}

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components = null;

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
			this.checkEasyToReadAngle = new System.Windows.Forms.CheckBox();
			this.checkFixedAngles = new System.Windows.Forms.CheckBox();
			this.textNewComment = new System.Windows.Forms.TextBox();
			this.checkBorders = new System.Windows.Forms.CheckBox();
			this.listComments = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.textNewSectorText = new System.Windows.Forms.TextBox();
			this.listSectorComments = new System.Windows.Forms.ListView();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.numericUD_Ring = new System.Windows.Forms.NumericUpDown();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.buttonLogo = new System.Windows.Forms.Button();
			this.btnCommentClr = new System.Windows.Forms.Button();
			this.btnCommentFont = new System.Windows.Forms.Button();
			this.btnBorderClr = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnModify = new System.Windows.Forms.Button();
			this.btnModifySectorText = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnSectorCommentFont = new System.Windows.Forms.Button();
			this.btnSectorCommentClr = new System.Windows.Forms.Button();
			this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miFont = new System.Windows.Forms.ToolStripMenuItem();
			this.miDefaultView = new System.Windows.Forms.ToolStripMenuItem();
			this.miFontPlusDefaultView = new System.Windows.Forms.ToolStripMenuItem();
			this.btnFormatPercents = new System.Windows.Forms.Button();
			this.btnFormatValues = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericUD_Ring)).BeginInit();
			this.menuOnEmpty.SuspendLayout();
			this.SuspendLayout();
			// 
			// checkEasyToReadAngle
			// 
			this.checkEasyToReadAngle.AutoSize = true;
			this.checkEasyToReadAngle.Location = new System.Drawing.Point(88, 314);
			this.checkEasyToReadAngle.Name = "checkEasyToReadAngle";
			this.checkEasyToReadAngle.Size = new System.Drawing.Size(18, 17);
			this.checkEasyToReadAngle.TabIndex = 119;
			this.checkEasyToReadAngle.UseVisualStyleBackColor = true;
			this.checkEasyToReadAngle.CheckedChanged += new System.EventHandler(this.CheckedChanged_checkEasyToReadAngle);
			// 
			// checkFixedAngles
			// 
			this.checkFixedAngles.AutoSize = true;
			this.checkFixedAngles.Location = new System.Drawing.Point(88, 287);
			this.checkFixedAngles.Name = "checkFixedAngles";
			this.checkFixedAngles.Size = new System.Drawing.Size(18, 17);
			this.checkFixedAngles.TabIndex = 117;
			this.checkFixedAngles.UseVisualStyleBackColor = true;
			this.checkFixedAngles.CheckedChanged += new System.EventHandler(this.CheckedChanged_checkFixedAngle);
			// 
			// textNewComment
			// 
			this.textNewComment.Location = new System.Drawing.Point(88, 452);
			this.textNewComment.MaximumSize = new System.Drawing.Size(700, 700);
			this.textNewComment.MinimumSize = new System.Drawing.Size(70, 30);
			this.textNewComment.Multiline = true;
			this.textNewComment.Name = "textNewComment";
			this.textNewComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textNewComment.Size = new System.Drawing.Size(200, 62);
			this.textNewComment.TabIndex = 109;
			// 
			// checkBorders
			// 
			this.checkBorders.AutoSize = true;
			this.checkBorders.Location = new System.Drawing.Point(208, 552);
			this.checkBorders.Name = "checkBorders";
			this.checkBorders.Size = new System.Drawing.Size(18, 17);
			this.checkBorders.TabIndex = 118;
			this.checkBorders.UseVisualStyleBackColor = true;
			this.checkBorders.CheckedChanged += new System.EventHandler(this.CheckedChanged_checkBorders);
			// 
			// listComments
			// 
			this.listComments.CheckBoxes = true;
			this.listComments.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnHeader1});
			this.listComments.FullRowSelect = true;
			this.listComments.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listComments.HideSelection = false;
			this.listComments.Location = new System.Drawing.Point(88, 362);
			this.listComments.MaximumSize = new System.Drawing.Size(700, 700);
			this.listComments.MinimumSize = new System.Drawing.Size(70, 40);
			this.listComments.MultiSelect = false;
			this.listComments.Name = "listComments";
			this.listComments.Size = new System.Drawing.Size(200, 84);
			this.listComments.TabIndex = 106;
			this.listComments.UseCompatibleStateImageBehavior = false;
			this.listComments.View = System.Windows.Forms.View.Details;
			this.listComments.ClientSizeChanged += new System.EventHandler(this.ClientSizeChanged_listComments);
			this.listComments.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged_listComments);
			this.listComments.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ItemCheck_listComments);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Text";
			this.columnHeader1.Width = 175;
			// 
			// textNewSectorText
			// 
			this.textNewSectorText.Location = new System.Drawing.Point(88, 171);
			this.textNewSectorText.MaximumSize = new System.Drawing.Size(700, 700);
			this.textNewSectorText.MinimumSize = new System.Drawing.Size(70, 30);
			this.textNewSectorText.Multiline = true;
			this.textNewSectorText.Name = "textNewSectorText";
			this.textNewSectorText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textNewSectorText.Size = new System.Drawing.Size(200, 53);
			this.textNewSectorText.TabIndex = 105;
			// 
			// listSectorComments
			// 
			this.listSectorComments.CheckBoxes = true;
			this.listSectorComments.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnHeader2});
			this.listSectorComments.FullRowSelect = true;
			this.listSectorComments.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listSectorComments.HideSelection = false;
			this.listSectorComments.Location = new System.Drawing.Point(88, 64);
			this.listSectorComments.MaximumSize = new System.Drawing.Size(700, 700);
			this.listSectorComments.MinimumSize = new System.Drawing.Size(70, 40);
			this.listSectorComments.MultiSelect = false;
			this.listSectorComments.Name = "listSectorComments";
			this.listSectorComments.Size = new System.Drawing.Size(200, 101);
			this.listSectorComments.TabIndex = 104;
			this.listSectorComments.UseCompatibleStateImageBehavior = false;
			this.listSectorComments.View = System.Windows.Forms.View.Details;
			this.listSectorComments.ClientSizeChanged += new System.EventHandler(this.ClientSizeChanged_listSectorComments);
			this.listSectorComments.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged_listSectorComments);
			this.listSectorComments.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ItemCheck_listSectorComments);
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Text";
			this.columnHeader2.Width = 175;
			// 
			// numericUD_Ring
			// 
			this.numericUD_Ring.Location = new System.Drawing.Point(165, 7);
			this.numericUD_Ring.MaximumSize = new System.Drawing.Size(90, 0);
			this.numericUD_Ring.Minimum = new decimal(new int[] {
				1,
				0,
				0,
				0});
			this.numericUD_Ring.MinimumSize = new System.Drawing.Size(36, 0);
			this.numericUD_Ring.Name = "numericUD_Ring";
			this.numericUD_Ring.Size = new System.Drawing.Size(44, 22);
			this.numericUD_Ring.TabIndex = 121;
			this.numericUD_Ring.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.numericUD_Ring.Value = new decimal(new int[] {
				1,
				0,
				0,
				0});
			this.numericUD_Ring.ValueChanged += new System.EventHandler(this.ValueChanged_ringNum);
			// 
			// buttonLogo
			// 
			this.buttonLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonLogo.Image = global::MoveGraphLibrary.Properties.Resources.Logo;
			this.buttonLogo.Location = new System.Drawing.Point(0, 560);
			this.buttonLogo.Name = "buttonLogo";
			this.buttonLogo.Size = new System.Drawing.Size(22, 22);
			this.buttonLogo.TabIndex = 122;
			this.buttonLogo.UseVisualStyleBackColor = true;
			this.buttonLogo.Click += new System.EventHandler(this.Click_logo);
			// 
			// btnCommentClr
			// 
			this.btnCommentClr.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
			this.btnCommentClr.Location = new System.Drawing.Point(294, 390);
			this.btnCommentClr.Name = "btnCommentClr";
			this.btnCommentClr.Size = new System.Drawing.Size(28, 28);
			this.btnCommentClr.TabIndex = 111;
			this.btnCommentClr.Click += new System.EventHandler(this.Click_btnCommentClr);
			// 
			// btnCommentFont
			// 
			this.btnCommentFont.Image = global::MoveGraphLibrary.Properties.Resources.Font;
			this.btnCommentFont.Location = new System.Drawing.Point(294, 418);
			this.btnCommentFont.Name = "btnCommentFont";
			this.btnCommentFont.Size = new System.Drawing.Size(28, 28);
			this.btnCommentFont.TabIndex = 110;
			this.btnCommentFont.Click += new System.EventHandler(this.Click_btnCommentFont);
			// 
			// btnBorderClr
			// 
			this.btnBorderClr.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
			this.btnBorderClr.Location = new System.Drawing.Point(294, 547);
			this.btnBorderClr.Name = "btnBorderClr";
			this.btnBorderClr.Size = new System.Drawing.Size(28, 28);
			this.btnBorderClr.TabIndex = 115;
			this.btnBorderClr.Click += new System.EventHandler(this.Click_btnBorderClr);
			// 
			// btnAdd
			// 
			this.btnAdd.Image = global::MoveGraphLibrary.Properties.Resources.Plus;
			this.btnAdd.Location = new System.Drawing.Point(294, 486);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(28, 28);
			this.btnAdd.TabIndex = 108;
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.Click_btnAddComment);
			// 
			// btnModify
			// 
			this.btnModify.Image = global::MoveGraphLibrary.Properties.Resources.Change;
			this.btnModify.Location = new System.Drawing.Point(294, 452);
			this.btnModify.Name = "btnModify";
			this.btnModify.Size = new System.Drawing.Size(28, 28);
			this.btnModify.TabIndex = 107;
			this.btnModify.UseVisualStyleBackColor = true;
			this.btnModify.Click += new System.EventHandler(this.Click_btnModifyComment);
			// 
			// btnModifySectorText
			// 
			this.btnModifySectorText.Image = global::MoveGraphLibrary.Properties.Resources.Change;
			this.btnModifySectorText.Location = new System.Drawing.Point(294, 171);
			this.btnModifySectorText.Name = "btnModifySectorText";
			this.btnModifySectorText.Size = new System.Drawing.Size(28, 28);
			this.btnModifySectorText.TabIndex = 114;
			this.btnModifySectorText.UseVisualStyleBackColor = true;
			this.btnModifySectorText.Click += new System.EventHandler(this.Click_btnModifySectorText);
			// 
			// btnDelete
			// 
			this.btnDelete.Image = global::MoveGraphLibrary.Properties.Resources.DELETE;
			this.btnDelete.Location = new System.Drawing.Point(294, 362);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(28, 28);
			this.btnDelete.TabIndex = 103;
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.Click_btnDelete);
			// 
			// btnSectorCommentFont
			// 
			this.btnSectorCommentFont.Image = global::MoveGraphLibrary.Properties.Resources.Font;
			this.btnSectorCommentFont.Location = new System.Drawing.Point(294, 98);
			this.btnSectorCommentFont.Name = "btnSectorCommentFont";
			this.btnSectorCommentFont.Size = new System.Drawing.Size(28, 28);
			this.btnSectorCommentFont.TabIndex = 112;
			this.btnSectorCommentFont.Click += new System.EventHandler(this.Click_btnSectorCommentFont);
			// 
			// btnSectorCommentClr
			// 
			this.btnSectorCommentClr.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
			this.btnSectorCommentClr.Location = new System.Drawing.Point(294, 64);
			this.btnSectorCommentClr.Name = "btnSectorCommentClr";
			this.btnSectorCommentClr.Size = new System.Drawing.Size(28, 28);
			this.btnSectorCommentClr.TabIndex = 113;
			this.btnSectorCommentClr.Click += new System.EventHandler(this.Click_btnSectorCommentClr);
			// 
			// menuOnEmpty
			// 
			this.menuOnEmpty.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.miFont,
				this.miDefaultView,
				this.miFontPlusDefaultView});
			this.menuOnEmpty.Name = "contextMenuOnEmpty";
			this.menuOnEmpty.ShowImageMargin = false;
			this.menuOnEmpty.Size = new System.Drawing.Size(255, 70);
			// 
			// miFont
			// 
			this.miFont.Name = "miFont";
			this.miFont.Size = new System.Drawing.Size(254, 22);
			this.miFont.Text = "Font...";
			this.miFont.Click += new System.EventHandler(this.Click_miFont);
			// 
			// miDefaultView
			// 
			this.miDefaultView.Name = "miDefaultView";
			this.miDefaultView.Size = new System.Drawing.Size(254, 22);
			this.miDefaultView.Text = "Form's default view";
			this.miDefaultView.Click += new System.EventHandler(this.Click_miFormDefaultView);
			// 
			// miFontPlusDefaultView
			// 
			this.miFontPlusDefaultView.Name = "miFontPlusDefaultView";
			this.miFontPlusDefaultView.Size = new System.Drawing.Size(254, 22);
			this.miFontPlusDefaultView.Text = "Font + form's default view...";
			this.miFontPlusDefaultView.Click += new System.EventHandler(this.Click_miFontPlusFormDefaultView);
			// 
			// btnFormatPercents
			// 
			this.btnFormatPercents.Location = new System.Drawing.Point(222, 240);
			this.btnFormatPercents.MaximumSize = new System.Drawing.Size(200, 200);
			this.btnFormatPercents.MinimumSize = new System.Drawing.Size(20, 20);
			this.btnFormatPercents.Name = "btnFormatPercents";
			this.btnFormatPercents.Size = new System.Drawing.Size(100, 28);
			this.btnFormatPercents.TabIndex = 124;
			this.btnFormatPercents.Text = "Format %";
			this.btnFormatPercents.UseVisualStyleBackColor = true;
			this.btnFormatPercents.Click += new System.EventHandler(this.Click_btnFormatPercents);
			// 
			// btnFormatValues
			// 
			this.btnFormatValues.Location = new System.Drawing.Point(88, 240);
			this.btnFormatValues.MaximumSize = new System.Drawing.Size(200, 200);
			this.btnFormatValues.MinimumSize = new System.Drawing.Size(20, 20);
			this.btnFormatValues.Name = "btnFormatValues";
			this.btnFormatValues.Size = new System.Drawing.Size(120, 28);
			this.btnFormatValues.TabIndex = 123;
			this.btnFormatValues.Text = "Format values";
			this.btnFormatValues.UseVisualStyleBackColor = true;
			this.btnFormatValues.Click += new System.EventHandler(this.Click_btnFormatValues);
			// 
			// Form_RingSetParams
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(344, 582);
			this.Controls.Add(this.btnFormatPercents);
			this.Controls.Add(this.btnFormatValues);
			this.Controls.Add(this.buttonLogo);
			this.Controls.Add(this.checkEasyToReadAngle);
			this.Controls.Add(this.btnCommentClr);
			this.Controls.Add(this.checkFixedAngles);
			this.Controls.Add(this.numericUD_Ring);
			this.Controls.Add(this.btnCommentFont);
			this.Controls.Add(this.btnBorderClr);
			this.Controls.Add(this.textNewComment);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.checkBorders);
			this.Controls.Add(this.btnModify);
			this.Controls.Add(this.btnModifySectorText);
			this.Controls.Add(this.listComments);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnSectorCommentFont);
			this.Controls.Add(this.btnSectorCommentClr);
			this.Controls.Add(this.textNewSectorText);
			this.Controls.Add(this.listSectorComments);
			this.DoubleBuffered = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_RingSetParams";
			this.ShowIcon = false;
			this.Text = "Form_RingSetParams";
			this.Load += new System.EventHandler(this.OnLoad);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnMouseDoubleClick);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
			this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
			((System.ComponentModel.ISupportInitialize)(this.numericUD_Ring)).EndInit();
			this.menuOnEmpty.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.CheckBox checkEasyToReadAngle;
		private System.Windows.Forms.Button btnCommentClr;
		private System.Windows.Forms.CheckBox checkFixedAngles;
		private System.Windows.Forms.Button btnCommentFont;
		private System.Windows.Forms.Button btnBorderClr;
		private System.Windows.Forms.TextBox textNewComment;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.CheckBox checkBorders;
		private System.Windows.Forms.Button btnModify;
		private System.Windows.Forms.Button btnModifySectorText;
		private System.Windows.Forms.ListView listComments;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnSectorCommentFont;
		private System.Windows.Forms.Button btnSectorCommentClr;
		private System.Windows.Forms.TextBox textNewSectorText;
		private System.Windows.Forms.ListView listSectorComments;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.NumericUpDown numericUD_Ring;
		private System.Windows.Forms.Button buttonLogo;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ContextMenuStrip menuOnEmpty;
		private System.Windows.Forms.ToolStripMenuItem miDefaultView;
		private System.Windows.Forms.ToolStripMenuItem miFont;
		private System.Windows.Forms.Button btnFormatPercents;
		private System.Windows.Forms.Button btnFormatValues;
		private System.Windows.Forms.ToolStripMenuItem miFontPlusDefaultView;

		#endregion
	} // public class Form_RingSetParams
} // namespace MoveGraphLibrary
