using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Plot of several scales that Form_MSPlotParams tunes: the Plot with its scales, lines,
    /// colour map and comments, whose main area is the plot's underlayer; the selected horizontal
    /// and vertical scales give the grids.
    /// </summary>
    public class MSPlot : Plot
    {
        Form_MSPlotParams formParams;

        /// <summary>
        /// Plot on the rectangle with one horizontal and one vertical scale
        /// </summary>
        public MSPlot(Form form, Rectangle rc)
            : base(form, rc)
        {
        }

        /// <summary>
        /// Main area: board, back colour, borders and grids
        /// </summary>
        public Underlayer MainArea
        {
            get { return Underlayer; }
        }

        /// <summary>
        /// The open tuning dialog (set by its InitParams, cleared when it closes), else null
        /// </summary>
        public new Form_MSPlotParams ParamsForm
        {
            get { return formParams; }
            set { formParams = value; }
        }
    }
}
