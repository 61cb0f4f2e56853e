/*
 * Clicks the buttons of ElasticGroups' Form_Main in code. It checks that 12.5 × 4 leaves 50 in the
 * form's single text box.
 */
using System.Linq;
using System.Windows.Forms;
using ElasticGroups;
using Xunit;

namespace MoveGraphTests
{
    public class CalculatorTests
    {
        /// <summary>
        /// Clicks the first button whose text equals key. First throws if no button matches.
        /// </summary>
        static void Press(Form form, string key)
        {
            form.Controls.OfType<Button>().First(btn => btn.Text == key).PerformClick();
        }

        [Fact]
        public void MainFormCalculatesAsItsButtonsArePressed()
        {
            using (Form_Main form = new Form_Main())
            {
                form.Show();
                foreach (string key in new[] { "1", "2", ".", "5", "×", "4", "=" })
                {
                    Press(form, key);
                }
                Assert.Equal("50", form.Controls.OfType<TextBox>().Single().Text);
            }
        }
    }
}
