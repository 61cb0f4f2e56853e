/*
 * Tests round trips of elastic groups and commented controls through the registry and through one
 * binary stream. Each test builds two matching control sets with ElasticFamilyTests.NewControls:
 * objects are saved with the first set and restored onto the second, whose bounds then show
 * whether positions came back. The stream test writes its records one after another and reads them
 * in the same order. It ends with a marker string that is read correctly only if every reader
 * consumed its own record exactly.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using MoveGraphLibrary;
using Xunit;

namespace MoveGraphTests
{
    public class SavingTests
    {
        /// <summary>
        /// Shared by the registry test, whose finally block deletes the key.
        /// </summary>
        const string strKey = "Software\\MoveGraphTests_ElasticFamily";

        /// <summary>
        /// Places the control with minimum and maximum sizes and adds it to the form. It wraps the
        /// control with a north comment, a second comment in another font turned by 30 degrees, and
        /// frame width 9, so the saved data differs from defaults.
        /// </summary>
        static CommentedControl_General General(Form form, Control ctrl)
        {
            ctrl.Bounds = new Rectangle(400, 150, 160, 60);
            ctrl.MinimumSize = new Size(60, 30);
            ctrl.MaximumSize = new Size(300, 160);
            form.Controls.Add(ctrl);
            CommentedControl_General cc = new CommentedControl_General(form, ctrl, Side.N, SideAlignment.Left, 4, "north", form.Font, 0, Color.Green);
            cc.AddComment(-40, 1.0, "turned", new Font("Serif", 12, FontStyle.Italic), 30, Color.Red);
            cc.FrameWidth = 9;
            return cc;
        }

        static void AssertSameComment(CommentToRect expected, CommentToRect actual)
        {
            // All fields go into one array so a mismatch shows the whole comment. Colours are
            // compared through ToArgb because Color equality also compares names.
            Assert.Equal(new object[] { expected.Text, expected.Location, expected.Font, expected.Color.ToArgb(), expected.Angle_Degree },
                         new object[] { actual.Text, actual.Location, actual.Font, actual.Color.ToArgb(), actual.Angle_Degree });
        }

        [Fact]
        public void GroupOfEveryKindAndGeneralControlAreRestoredFromTheRegistry()
        {
            using (Form form = new Form())
            {
                Control[] ctrls = ElasticFamilyTests.NewControls(form), ctrlsNew = ElasticFamilyTests.NewControls(form);
                ElasticGroup group = ElasticFamilyTests.AllKinds(form, ctrls);
                // The dominant control and a comment are moved before saving, so matching bounds
                // after restoring cannot come from the freshly built layout.
                group.Elements[3].DominantControl.Move(5, 7);
                group.Elements[1].CommentedControl.Comment.Move(-20, 30);
                group.Update();
                CommentedControl_General cc = General(form, new TextBox());
                RegistryKey regkey = Registry.CurrentUser.CreateSubKey(strKey);
                try
                {
                    group.IntoRegistry(regkey, "Group");
                    cc.IntoRegistry(regkey, "General");
                    // FromRegistry positions ctrlsNew, which is why their bounds are compared with
                    // the originals below.
                    ElasticGroup groupNew = ElasticGroup.FromRegistry(form, regkey, "Group", ctrlsNew);
                    CommentedControl_General ccNew = CommentedControl_General.FromRegistry(form, regkey, "General", new TextBox());

                    Assert.Equal(group.FrameArea, groupNew.FrameArea);
                    Assert.Equal(group.TitleFont, groupNew.TitleFont);
                    Assert.Equal(ctrls.Select(ctrl => ctrl.Bounds), ctrlsNew.Select(ctrl => ctrl.Bounds));
                    Assert.Equal(group.Elements.Select(elem => elem.ElementType), groupNew.Elements.Select(elem => elem.ElementType));
                    AssertSameComment(group.Elements[1].CommentedControl.Comment, groupNew.Elements[1].CommentedControl.Comment);
                    CommentedControlLTP ltp = group.Elements[2].CommentedControlLTP, ltpNew = groupNew.Elements[2].CommentedControlLTP;
                    Assert.Equal(new object[] { ltp.Comment, ltp.CommentFont, ltp.CommentColor.ToArgb(), ltp.CommentArea },
                                 new object[] { ltpNew.Comment, ltpNew.CommentFont, ltpNew.CommentColor.ToArgb(), ltpNew.CommentArea });

                    Assert.Equal(new object[] { cc.Control.Bounds, 9 }, new object[] { ccNew.Control.Bounds, ccNew.FrameWidth });
                    // The north comment and the turned one.
                    Assert.Equal(2, ccNew.CommentsNumber);
                    AssertSameComment(cc.Comment(0), ccNew.Comment(0));
                    AssertSameComment(cc.Comment(1), ccNew.Comment(1));
                }
                finally
                {
                    regkey.Close();
                    Registry.CurrentUser.DeleteSubKeyTree(strKey);
                }
            }
        }

        [Fact]
        public void ControlsWithCommentsAndDominantControlAreReadBackFromOneFile()
        {
            using (Form form = new Form())
            {
                Control[] ctrls = ElasticFamilyTests.NewControls(form), ctrlsNew = ElasticFamilyTests.NewControls(form);
                // Each object gets a non-default side, alignment, font, colour or angle, and the
                // dominant control is moved, so restored values cannot match by default.
                CommentedControl cc = new CommentedControl(form, ctrls[1], Side.S, SideAlignment.Right, 6, "below", new Font("Serif", 10), 15, Color.Blue);
                CommentedControlLTP ltp = new CommentedControlLTP(form, ctrls[2], Side.N, SideAlignment.Left, 2, "above", new Font("Serif", 9), Color.Red);
                ltp.ControlColor = Color.Yellow;
                DominantControl dc = new DominantControl(new Control[] { ctrls[3], ctrls[4], ctrls[5] }, Resizing.WE);
                dc.Move(10, 20);
                CommentedControl_General general = General(form, new TextBox());
                MemoryStream stream = new MemoryStream();
                BinaryWriter bw = new BinaryWriter(stream);
                cc.IntoFile(bw);
                // The LTP control is written through its data object, read back the same way, and
                // handed to a new CommentedControlLTP.
                new CommentedControlLTP_Data(ltp).IntoFile(bw);
                // Written twice; the second record is read below with only two controls.
                dc.IntoFile(bw);
                dc.IntoFile(bw);
                general.IntoFile(bw);
                // Marker read after the last record.
                bw.Write("end");

                // Rewound; records are read in the order they were written.
                stream.Position = 0;
                BinaryReader br = new BinaryReader(stream);
                CommentedControl ccNew = CommentedControl.FromFile(form, br, ctrlsNew[1]);
                CommentedControlLTP ltpNew = new CommentedControlLTP(form, ctrlsNew[2], CommentedControlLTP_Data.FromFile(br));
                DominantControl dcNew = DominantControl.FromFile(br, new Control[] { ctrlsNew[3], ctrlsNew[4], ctrlsNew[5] });
                // fewer controls than the record's subordinates: the rest of the record is passed over
                Assert.Single(DominantControl.FromFile(br, new Control[] { new Panel(), new Button() }).Subordinates);
                CommentedControl_General generalNew = CommentedControl_General.FromFile(form, br, new TextBox());
                Assert.Equal("end", br.ReadString());

                AssertSameComment(cc.Comment, ccNew.Comment);
                Assert.Equal(new object[] { ltp.Comment, ltp.CommentArea, ltp.CommentColor.ToArgb(), Color.Yellow.ToArgb() },
                             new object[] { ltpNew.Comment, ltpNew.CommentArea, ltpNew.CommentColor.ToArgb(), ltpNew.ControlColor.ToArgb() });
                Assert.Equal(Resizing.WE, dcNew.Resizing);
                // Controls 1 to 5 are the commented control, the LTP control and the three of the
                // dominant control.
                Assert.Equal(ctrls.Skip(1).Take(5).Select(ctrl => ctrl.Bounds), ctrlsNew.Skip(1).Take(5).Select(ctrl => ctrl.Bounds));
                AssertSameComment(general.Comment(1), generalNew.Comment(1));
            }
        }
    }
}
