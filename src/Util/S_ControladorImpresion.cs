using System;
using System.Drawing;
using System.Drawing.Printing;

namespace Util
{
    /// <summary>
    /// Controlador de impresión estándar. Bajo Mono, libgdiplus ubica el texto de la hoja de la impresora
    /// en puntos, sin la unidad de página (centésimas de pulgada) que sí aplica a líneas e imágenes, y
    /// recorta el texto de un rectángulo. Con la hoja en puntos y escala 0,72, texto, líneas e imágenes
    /// quedan en centésimas de pulgada, como en la vista previa.
    /// </summary>
    public class S_ControladorImpresion : StandardPrintController
    {
        public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
        {
            Graphics g = base.OnStartPage(document, e);
            if (Type.GetType("Mono.Runtime") != null)
            {
                g.ResetTransform();
                g.PageUnit = GraphicsUnit.Point;
                g.ScaleTransform(0.72f, 0.72f);
            }
            return g;
        }
    }
}
