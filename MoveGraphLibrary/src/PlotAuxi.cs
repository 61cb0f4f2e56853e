/*
 * Holds the drawing settings for one plotted item: a pen number, how its horizontal and vertical
 * scales are chosen (by default or by order number), its segment location and a from/to/step
 * parameter range. The first constructor picks default scales and leaves the orders and the range
 * at zero. The second picks scales by the given orders. Copy takes every setting from another
 * instance.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    public class PlotAuxi
    {
        int iPen;

        ScaleDeclaration sdHor;
        ScaleDeclaration sdVer;

        int iHorScale;
        int iVerScale;

        SegmentLocation segloc;

        double fFrom;
        double fTo;
        double fStep;

        public PlotAuxi(int ip, SegmentLocation sl)
        {
            iPen = ip;

            sdHor = ScaleDeclaration.Default;
            sdVer = ScaleDeclaration.Default;
            
            segloc = sl;
        }

        public PlotAuxi(int ip, int iHor, int iVer, SegmentLocation sl)
        {
            iPen = ip;

            sdHor = ScaleDeclaration.Order;
            iHorScale = iHor;
            sdVer = ScaleDeclaration.Order;
            iVerScale = iVer;

            segloc = sl;
        }

        public void Copy(PlotAuxi src)
        {
            iPen = src.PenOrder;
            sdHor = src.HorScaleDeclaration;
            iHorScale = src.HorScaleOrder;
            sdVer = src.VerScaleDeclaration;
            iVerScale = src.VerScaleOrder;

            segloc = src.SegmentLocation;

            fFrom = src.From;
            fTo = src.To;
            fStep = src.Step;
        }

        //_______________ Индентификация _______________

        public int PenOrder
        {
            get { return iPen; }
            set { iPen = value; }
        }

        public ScaleDeclaration HorScaleDeclaration
        {
            get { return sdHor; }
            // String is never stored and is replaced by Default; the vertical setter does the
            // same.
            set { sdHor =  value == ScaleDeclaration.String ? ScaleDeclaration.Default : value; }
        }

        public int HorScaleOrder
        {
            get { return iHorScale; }
            set { iHorScale = value; }
        }

        public ScaleDeclaration VerScaleDeclaration
        {
            get { return sdVer; }
            set { sdVer = value == ScaleDeclaration.String ? ScaleDeclaration.Default : value; }
        }

        public int VerScaleOrder
        {
            get { return iVerScale; }
            set { iVerScale = value; }
        }

        public SegmentLocation SegmentLocation
        {
            get { return segloc; }
            set { segloc = value; }
        }

        public double From
        {
            get { return fFrom; }
            set { fFrom = value; }
        }

        public double To
        {
            get { return fTo; }
            set { fTo = value; }
        }

        public double Step
        {
            // A zero value is ignored and the previous step is kept.
            set { if (value != 0) fStep = value; }
            get { return fStep; }
        }

        public void ParamTrio(double from, double to, double step)
        {
            // All three values are set together or not at all. Equal ends or a zero step leave the
            // old range, so (0, 0, 0.1) changes nothing.
            if (from != to && step != 0)
            {
                fFrom = from;
                fTo = to;
                fStep = step;
            }
        }
    }
}
