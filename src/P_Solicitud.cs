/*
 * Prints or previews a merchandise request on letter paper. Each page has a header with logo,
 * request number, requester, origin, recipient, driver and reason, then a grid of product rows and
 * three signature lines. Preliminar and Imprimir store the request objects and product table in
 * fields and hand the shared PrintDocument to a preview or print dialog. BeginPrint resets the
 * page number and row cursor. Each PrintPage call then draws the header plus up to 40 products
 * from the cursor, advancing it so the next page continues where this one stopped.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Data;
using Obj_Compras;
using Util;

namespace Mercaderia
{
    public class P_Solicitud
    {
        #region Variables
        private float PosicionY;
        /// <summary>
        /// Line height, recomputed in every PrintPage: altoSansSerif × 10 + 2 ≈ 17.09 for the
        /// header, then altoSansSerif × 9 + 2 ≈ 15.58 for product rows.
        /// </summary>
        private float altoLetra;
        private DataTable productos;
        /// <summary>
        /// Row count captured when Preliminar or Imprimir is called; it bounds the row loop and
        /// decides the page count.
        /// </summary>
        private int cantidad_registros;
        /// <summary>
        /// 1-based page number printed on each page and compared against the row count for
        /// HasMorePages.
        /// </summary>
        private int nro_hoja;
        /// <summary>
        /// Index of the next product row to draw; it keeps its value between PrintPage calls so
        /// rows continue across pages.
        /// </summary>
        private int i;
        private Obj_Mercaderia m;
        private Obj_Despacho d;
        private Obj_Bodega b;
        private Obj_Empresa em;
        #endregion

        #region propiedades
        PrintDocument printDoc = new PrintDocument();
        PaperSize papel = new PaperSize("Carta", 850, 1100);
        PageSettings pgSettings = new PageSettings();

        Font fuente14B = new Font("Arial", 14f, FontStyle.Bold);
        Font fuente10 = new Font("Arial", 10f);
        Font fuente10B = new Font("Arial", 10f, FontStyle.Bold);
        Font fuente8 = new Font("Arial", 8f);
        Font fuente9 = new Font("Arial", 9f);
        #endregion

        private readonly float altoSansSerif = 1.509114f;

        /// <summary>
        /// Wires the print events once and sets zero margins on the letter-size page settings that
        /// both Preliminar and Imprimir apply.
        /// </summary>
        public P_Solicitud()
        {
            printDoc.PrintPage += new PrintPageEventHandler(this.printDoc_PrintPage);
            printDoc.BeginPrint += new PrintEventHandler(this.printDoc_BeginPrint);
            pgSettings.PaperSize = papel;
            pgSettings.Margins.Top = 0;
            pgSettings.Margins.Left = 0;
            pgSettings.Margins.Right = 0;
            pgSettings.Margins.Bottom = 0;
        }

        #region Metodos
        /// <summary>
        /// Runs before the first page of every print or preview pass. Without resetting i, a second
        /// rendering, such as a print after a preview, would start past the last row and draw
        /// headers with no products.
        /// </summary>
        private void printDoc_BeginPrint(object sender, PrintEventArgs e)
        {
            nro_hoja = 1;
            i = 0;
        }

        /// <summary>
        /// The preview dialog is shown modeless and owned by win, so this returns at once and
        /// PrintPage runs when the dialog renders. Errors while setting up or showing it are
        /// reported in a message box, not thrown.
        /// </summary>
        public void Preliminar(DataTable dt, IWin32Window win, Obj_Mercaderia m, Obj_Despacho d, Obj_Bodega b, Obj_Empresa em)
        {
            this.m = m;
            this.d = d;
            this.productos = dt;
            this.b = b;
            this.em = em;
            this.cantidad_registros = productos.Rows.Count;
            try
            {
                printDoc.DefaultPageSettings = this.pgSettings;
                PrintPreviewDialog printPrev = new PrintPreviewDialog();
                printPrev.ClientSize = new Size(800, 600);
                printPrev.ShowIcon = false;
                printPrev.MainMenuStrip = null;
                printPrev.Document = printDoc;
                printPrev.Show(win);
            }
            catch
            {
                MessageBox.Show("Ocurrió un problema al mostrar la vista preliminar", "Error de impresión", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Asks for a printer and page range, then prints with the chosen settings under a document
        /// name carrying the dispatch code. Cancelling prints nothing. Failures are rethrown
        /// wrapped in a general Exception, with the original as inner exception.
        /// </summary>
        public void Imprimir(DataTable dt, Obj_Mercaderia m, Obj_Despacho d, Obj_Bodega b, Obj_Empresa em)
        {
            this.m = m;
            this.d = d;
            this.productos = dt;
            this.b = b;
            this.em = em;
            this.cantidad_registros = productos.Rows.Count;
            try
            {
                PrintDialog printDg = new PrintDialog();
                printDg.UseEXDialog = true;
                printDg.AllowPrintToFile = false;
                printDg.AllowCurrentPage = false;
                printDg.AllowSelection = false;
                printDg.AllowSomePages = true;
                DialogResult dr = printDg.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    // The chosen printer name is also written into pgSettings, so the default page
                    // settings point at that printer while keeping letter size and zero margins.
                    this.pgSettings.PrinterSettings.PrinterName = printDg.PrinterSettings.PrinterName;
                    printDoc.DefaultPageSettings = this.pgSettings;
                    printDoc.PrinterSettings = printDg.PrinterSettings;
                    printDoc.DocumentName = "Solicitud de Mercadería N°" + d.Cod_Despacho;
                    printDoc.PrintController = new S_ControladorImpresion();
                    printDoc.Print();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Ocurrió un problema al intentar imprimir", ex);
            }
        }

        /// <summary>
        /// Each call draws one full page: header, table heading, up to 40 product rows from index
        /// i, and the signature block. Header and signatures repeat on every page.
        /// </summary>
        private void printDoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            S_PrinterBounds py = new S_PrinterBounds(e);

            int offsetH = py.HardMarginLeft;
            int offsetV = py.HardMarginTop;
            /* R = Right bound */
            int R = offsetH + 700;
            /* B = Bottom bound */
            int B = e.MarginBounds.Bottom;

            // The left offset is 62 minus the printer's left hard margin, and the right edge R
            // lies 700 beyond it: a hard margin of 18 gives offsetH 44 and R 744. The vertical
            // offset subtracts the top hard margin and then adds it back, so it always ends at 30.
            offsetH = 62 - py.HardMarginLeft;
            R = offsetH + 700;
            offsetV = 30 - py.HardMarginTop;
            offsetV += py.HardMarginTop;

            altoLetra = altoSansSerif * fuente10.Size + 2;

            PosicionY = offsetV;

            PosicionY += altoLetra;
            int posicion2 = offsetH + 20;
            int posicion3 = offsetH + 110;
            int posicion4 = offsetH + 400;
            int posicion5 = offsetH + 480;

            Brush color = Brushes.Black;

            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;

            e.Graphics.DrawString("Página: " + nro_hoja,
                fuente9, color, R - 100, PosicionY);
            PosicionY += altoLetra;

            Image logo = new BD_Empresa().getRecursoLogo(em.RutCompleto.ToString());
            float longAlto = logo.Height;
            // Scales the logo to 64 high unless that makes it wider than 120, in which case the
            // width limits it. For a 200 × 100 logo, razon 0.64 gives 128 wide, which is too wide,
            // so razon becomes 0.6 and the logo is drawn 120 × 60.
            float razon = 64f / longAlto;
            if (logo.Width * razon > 120) razon = 120f / logo.Width;
            // Subtracting half the scaled height centres the logo vertically on the title line;
            // the 60-high example starts 30 above it.
            float miniY = PosicionY - logo.Height*razon * 0.5f;    // se calcula la posicion segun el alto del logo y donde estará el título

            // lo dibuja
            e.Graphics.DrawImage(logo, offsetH, miniY, logo.Width * razon, logo.Height * razon);

            // The title is centred across the whole width from offsetH to R, in a box one 14-point
            // line high.
            e.Graphics.DrawString("Solicitud de Mercadería N°" + d.Cod_Despacho, fuente14B,
                color, getRectangleF(offsetH, PosicionY, R - offsetH,
                altoSansSerif * fuente14B.Size)
                , format);
            PosicionY = PosicionY + altoLetra * 3;

            e.Graphics.DrawString("Solicitante", fuente8, color, posicion2, PosicionY);
            e.Graphics.DrawString(": " + m.NombreSolicitante.ToString(), fuente8, color, posicion3, PosicionY);
            e.Graphics.DrawString("Fecha", fuente8, color, posicion4, PosicionY);
            // The date goes to text and is parsed back with the current culture, es-CL from Main,
            // then shown in short date form.
            e.Graphics.DrawString(": " + DateTime.Parse(d.FechaEgreso.ToString()).ToShortDateString(), fuente8, color, posicion5, PosicionY);
            PosicionY += altoLetra;

            e.Graphics.DrawString("Empresa Origen", fuente8, color, posicion2, PosicionY);
            e.Graphics.DrawString(": " + em.Nombre_Fantasia.ToString(),
                fuente8, color, posicion3, PosicionY);
            e.Graphics.DrawString("Bodega Origen", fuente8, color, posicion4, PosicionY);
            e.Graphics.DrawString(": " + b.Descripcion.ToString(),
                fuente8, color, posicion5, PosicionY);
            PosicionY += altoLetra * 2;

            e.Graphics.DrawString("Destinatario", fuente8, color, posicion2, PosicionY);
            e.Graphics.DrawString(": " + m.Destinatario.ToString(), fuente8, color, posicion3, PosicionY);
            e.Graphics.DrawString("Rut", fuente8, color, posicion4, PosicionY);
            e.Graphics.DrawString(": " + Util.Utilidades.ConvertirAMoneda(m.RutDestinatario.ToString()), fuente8, color, posicion5, PosicionY);
            PosicionY += altoLetra;

            e.Graphics.DrawString("Dirección", fuente8, color, posicion2, PosicionY);
            e.Graphics.DrawString(": " + m.DireccionDestinatario.ToString(), fuente8, color, posicion3, PosicionY);
            e.Graphics.DrawString("Comuna", fuente8, color, posicion4, PosicionY);
            e.Graphics.DrawString(": " + m.ComunaDestinatario.ToString(), fuente8, color, posicion5, PosicionY);
            PosicionY += altoLetra;
            PosicionY += altoLetra;
            e.Graphics.DrawString("Nombre Chofer", fuente8, color, posicion2, PosicionY);
            e.Graphics.DrawString(": " + m.Chofer.ToString(), fuente8, color, posicion3, PosicionY);
            e.Graphics.DrawString("Rut Chofer", fuente8, color, posicion4, PosicionY);
            e.Graphics.DrawString(": " + Util.Utilidades.ConvertirAMoneda(m.RutChofer.ToString()), fuente8, color, posicion5, PosicionY);
            PosicionY += altoLetra;
            e.Graphics.DrawString("Patente Chofer", fuente8, color, posicion2, PosicionY);
            e.Graphics.DrawString(": " + m.PatenteChofer.ToString(), fuente8, color, posicion3, PosicionY);
            PosicionY += altoLetra;
            e.Graphics.DrawString("Motivo: ", fuente8, color, posicion2, PosicionY);
            // The reason wraps inside a box three lines tall that ends at R; PosicionY then
            // advances two lines.
            e.Graphics.DrawString(": " + d.Motivo.ToString(), fuente8, color, getRectangleF(posicion3, PosicionY, R - posicion3, altoLetra * 3));
            PosicionY += altoLetra * 2;

            // se dibuja la tabla donde irán los productos
            int coordenada1 = offsetH + 20;
            // Column edges: code is 70 wide and product 330, from coordenada2 to coordenada4 with
            // no divider drawn at coordenada3. Quantity is 70 and format 85. Total runs from
            // coordenada6, which is offsetH + 575, to R, so it is 125 wide.
            int coordenada2 = coordenada1 + 70;
            int coordenada3 = coordenada2 + 260;
            int coordenada4 = coordenada3 + 70;
            int coordenada5 = coordenada4 + 70;
            int coordenada6 = coordenada5 + 85;

            // The heading box is two header lines tall, so two-line titles such as Código/Producto
            // fit inside it.
            e.Graphics.DrawLine(Pens.Black, coordenada1, PosicionY,
                R, PosicionY);
            e.Graphics.DrawLine(Pens.Black, coordenada1, PosicionY,
                coordenada1, PosicionY + altoLetra * 2);
            e.Graphics.DrawLine(Pens.Black, coordenada2, PosicionY,
                coordenada2, PosicionY + altoLetra * 2);
            e.Graphics.DrawLine(Pens.Black, coordenada4, PosicionY,
                coordenada4, PosicionY + altoLetra * 2);
            e.Graphics.DrawLine(Pens.Black, coordenada5, PosicionY,
                coordenada5, PosicionY + altoLetra * 2);
            e.Graphics.DrawLine(Pens.Black, coordenada6, PosicionY,
                coordenada6, PosicionY + altoLetra * 2);
            e.Graphics.DrawLine(Pens.Black, R, PosicionY,
                R, PosicionY + altoLetra * 2);
            e.Graphics.DrawLine(Pens.Black, coordenada1, PosicionY + altoLetra * 2,
                R, PosicionY + altoLetra * 2);
            e.Graphics.DrawString("Código\nProducto", fuente10, color, coordenada1, PosicionY);
            e.Graphics.DrawString("Producto", fuente10, color, coordenada2, PosicionY);
            e.Graphics.DrawString("Cantidad", fuente10, color, coordenada4, PosicionY);
            e.Graphics.DrawString("Formato", fuente10, color, coordenada5, PosicionY);                  // tamaño y unidad de medida
            e.Graphics.DrawString("Total\nProducto", fuente10, color, coordenada6, PosicionY);
            PosicionY += altoLetra * 2;

            int j = 0;
            // From here to the end of the page, rows use the 9-point line height of about 15.58.
            altoLetra = altoSansSerif * fuente9.Size + 2;

            // se dibuja el detalle de productos
            while (j < 40 && this.i < cantidad_registros)
            {
                // The loop stops after 40 rows on this page or when the rows run out. Because i is
                // not reset here, the next page starts at the following row.
                e.Graphics.DrawLine(Pens.Black, coordenada1, PosicionY,
                    coordenada1, PosicionY + altoLetra);
                e.Graphics.DrawLine(Pens.Black, coordenada2, PosicionY,
                    coordenada2, PosicionY + altoLetra);
                e.Graphics.DrawLine(Pens.Black, coordenada4, PosicionY,
                    coordenada4, PosicionY + altoLetra);
                e.Graphics.DrawLine(Pens.Black, coordenada5, PosicionY,
                    coordenada5, PosicionY + altoLetra);
                e.Graphics.DrawLine(Pens.Black, coordenada6, PosicionY,
                    coordenada6, PosicionY + altoLetra);
                e.Graphics.DrawLine(Pens.Black, R, PosicionY,
                    R, PosicionY + altoLetra);
                e.Graphics.DrawLine(Pens.Black, coordenada1, PosicionY + altoLetra,
                    R, PosicionY + altoLetra);

                e.Graphics.DrawString(productos.Rows[i]["Código Producto"].ToString(),
                fuente9, color, getRectangleF(coordenada1, PosicionY, coordenada2 - coordenada1, altoLetra));
                // Name and description share the wide product cell; the text null is removed from
                // the description.
                e.Graphics.DrawString(productos.Rows[i]["Producto"].ToString() + 
                    " " + productos.Rows[i]["Descripción"].ToString().Replace("null",""),
                fuente9, color, getRectangleF(coordenada2, PosicionY, coordenada4 - coordenada2, altoLetra));
                // The text ,00 is removed from the quantity, so "12,00" prints as 12.
                e.Graphics.DrawString(productos.Rows[i]["Cantidad"].ToString().Replace(",00", ""),
                fuente9, color, getRectangleF(coordenada4, PosicionY, coordenada5 - coordenada4, altoLetra));
                // Size and unit share the format cell, with the text ,0000 removed from the size:
                // "500,0000" with KG prints as 500 KG.
                e.Graphics.DrawString(productos.Rows[i]["Tamaño"].ToString().Replace(",0000", "") +
                    " " + productos.Rows[i]["Unidad Medida"].ToString(), // tamaño y unidad de medida
                fuente9, color, getRectangleF(coordenada5, PosicionY, coordenada6 - coordenada5, altoLetra));
                e.Graphics.DrawString(productos.Rows[i]["Total Producto"].ToString(),
                fuente9, color, getRectangleF(coordenada6, PosicionY, R - coordenada6, altoLetra));
                this.i++;
                j++;
                PosicionY += altoLetra;
            }
            j = 0;

            // Se dibujan las firmas
            PosicionY += altoLetra * 3;
            e.Graphics.DrawString("____________________", fuente10, color, coordenada1, PosicionY);
            e.Graphics.DrawString("____________________", fuente10, color, coordenada1 + 250, PosicionY);
            e.Graphics.DrawString("____________________", fuente10, color, coordenada1 + 500, PosicionY);
            PosicionY += altoLetra;
            e.Graphics.DrawString("         Solicitante", fuente10, color, coordenada1, PosicionY);
            e.Graphics.DrawString("             V°B° Jefe", fuente10, color, coordenada1 + 250, PosicionY);
            e.Graphics.DrawString("           V°B° Bodega", fuente10, color, coordenada1 + 500, PosicionY);

            // Another page follows while the page number is below rows ÷ 40. With 85 rows, pages 1
            // and 2 continue (both below 2.125) and page 3 stops after drawing rows 80–84. With
            // exactly 80 rows, page 2 stops because 2 is not below 2. With no rows, one page
            // prints with an empty table.
            if (this.nro_hoja < (float)this.cantidad_registros / 40)
            {
                e.HasMorePages = true;
                this.nro_hoja++;
            }
            else
                e.HasMorePages = false;
        }

        private RectangleF getRectangleF(float PosicionH, float PosicionV, float Ancho, float Alto)
        {
            return new RectangleF(PosicionH, PosicionV, Ancho, Alto);
        }

        /// <summary>
        /// Seven columns whose names match those PrintPage reads; unlike
        /// PG_SolicitarMercaderia.getDTProductos, it has no packaging columns.
        /// </summary>
        public DataTable getDTProductos()
        {
            DataTable productos = new DataTable();
            productos.Columns.Add("Código Producto");
            productos.Columns.Add("Producto");
            productos.Columns.Add("Descripción");
            productos.Columns.Add("Cantidad");
            productos.Columns.Add("Tamaño");
            productos.Columns.Add("Unidad Medida");
            productos.Columns.Add("Total Producto");
            return productos;
        }

        #endregion
    }//fin de la clase
}
