using System.Drawing.Printing;

namespace Util
{
    /// <summary>
    /// Márgenes físicos de la hoja, que la impresora no puede imprimir.
    /// </summary>
    public class S_PrinterBounds
    {
        public readonly int HardMarginLeft;
        public readonly int HardMarginTop;

        public S_PrinterBounds(PrintPageEventArgs e)
        {
            HardMarginLeft = (int)e.PageSettings.HardMarginX;
            HardMarginTop = (int)e.PageSettings.HardMarginY;
        }
    }
}
