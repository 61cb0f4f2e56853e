using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// TextBox that takes only digits, so its text is always empty or a whole number of zero or more
    /// </summary>
    public class PositiveIntTextBox : TextBox
    {
        public PositiveIntTextBox()
        {
            MaxLength = 9;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && (e.KeyChar < '0' || '9' < e.KeyChar))
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }
    }
}
