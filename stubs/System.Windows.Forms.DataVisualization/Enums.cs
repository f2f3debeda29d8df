// Stand-in for System.Windows.Forms.DataVisualization (MS Chart): the enumerations the program uses.
namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// Only some chart types appear, so numeric values differ from MS Chart's, where Bubble
    /// precedes Line.
    /// </summary>
    public enum SeriesChartType { Point, FastPoint, Line, FastLine, Column, Area }

    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }

    public enum MarkerStyle { None, Square, Circle, Diamond, Triangle, Cross }

    public enum ChartValueType { Auto, Double, Single, Int32, String, DateTime, Date, Time, DateTimeOffset }

    public enum AxisEnabled { Auto, True, False }

    public enum ChartElementType
    {
        Nothing, Title, PlottingArea, Axis, StripLines, AxisLabels, DataPoint, LegendArea, LegendItem
    }

    public enum LegendImageStyle { Rectangle, Line, Marker }

    public enum ChartColorPalette { None, Pastel }

    [Flags]
    public enum LabelAutoFitStyles { None = 0, DecreaseFont = 2 }

    internal enum AxisName { X = 0, Y = 1, X2 = 2 }

    public enum Docking { Top, Right, Bottom, Left }
}
