/*
 * Exercises the request form G_SolicitarMercaderia and its printing class P_Solicitud. setProducto
 * adds grid rows from strings, and editing Cantidad recalculates the row total. The save button
 * validates the grid, writes the dispatch and reports its number, which the test reads back
 * through BD_Despacho. The print tests fill a product table by hand, count preview pages and read
 * the text of the PDF that a print produces.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Obj_Compras;
using Xunit;

namespace Mercaderia.Tests
{
    public class SolicitudTests
    {
        /// <summary>
        /// Connects before building the form and pumps messages after Show, so pending messages are
        /// handled before the grid is used.
        /// </summary>
        static G_SolicitarMercaderia Abrir()
        {
            Ayuda.Conectar();
            G_SolicitarMercaderia g = new G_SolicitarMercaderia();
            g.Show();
            Application.DoEvents();
            return g;
        }

        static DataGridView Grilla(G_SolicitarMercaderia g)
        {
            return Ayuda.Control<DataGridView>(g, "dataGridView_productos");
        }

        [Fact]
        public void setProducto_pone_el_producto_en_la_grilla_y_la_cantidad_da_el_total()
        {
            G_SolicitarMercaderia g = Abrir();
            // Empty packaging arguments make the row default to NINGUNO with one unit per package.
            g.setProducto("7", "Papel higiénico", "4,0000", "UN", "", "", "");
            g.setProducto("1", "Aceite vegetal", "1,0000", "LT", "", "CAJA", "12,00");

            DataGridViewRow sinEmbalaje = Grilla(g).Rows[0];
            // The code text "7" comes back as a decimal.
            Assert.Equal(7m, sinEmbalaje.Cells["Código Producto"].Value);
            Assert.Equal("NINGUNO", sinEmbalaje.Cells["Embalaje"].Value);
            Assert.Equal(1, sinEmbalaje.Cells["Unidades x Embalaje"].Value);

            DataGridViewRow caja = Grilla(g).Rows[1];
            Assert.Equal("CAJA", caja.Cells["Embalaje"].Value);
            // Setting Cantidad recomputes the total as quantity times units per package: 2.5 × 12
            // = 30.
            caja.Cells["Cantidad"].Value = 2.5m;
            Assert.Equal(30m, caja.Cells["Total Producto"].Value);
            g.Dispose();
        }

        [Fact]
        public void Guardar_escribe_el_despacho_y_su_detalle()
        {
            G_SolicitarMercaderia g = Abrir();
            string palabra = Ayuda.Palabra();
            Ayuda.Control<TextBox>(g, "textBox_solicitante").Text = "Ana Rojas";
            Ayuda.Control<TextBox>(g, "textBox_destinatario").Text = palabra;
            // The RUT is typed with dots and must be stored without them, as checked after saving.
            Ayuda.Control<TextBox>(g, "textBox_rutDestinatario").Text = "12.345.678";
            Ayuda.Control<TextBox>(g, "textBox_motivo").Text = "Reposición";
            g.setProducto("1", "Aceite vegetal", "1,0000", "LT", "", "BOX PALET", "12,00");
            g.setProducto("3", "Azúcar granulada", "5,0000", "KG", "", "NINGUNO", "1");
            Grilla(g).Rows[0].Cells["Cantidad"].Value = 2m;
            Grilla(g).Rows[1].Cells["Cantidad"].Value = 4m;

            // Saving must show exactly one message carrying the new number, and the number is also
            // read from label_numero.
            var mensajes = Ayuda.Responder(() => Ayuda.Control<Button>(g, "button_guardar").PerformClick());
            Assert.StartsWith("Solicitud guardada con el N° ", Assert.Single(mensajes));
            int numero = int.Parse(Ayuda.Control<Label>(g, "label_numero").Text.Replace("Solicitud N° ", ""));

            DataRow despacho = new BD_Despacho().getDespacho(numero).Rows[0];
            Assert.Equal(palabra, despacho["Destinatario"]);
            Assert.Equal("12345678", despacho["Rut Destinatario"]);
            // The company name comes from stored data rather than anything typed in the form. No
            // driver was entered, so Chofer is null.
            Assert.Equal("Comercial del Sur", despacho["Empresa"]);
            Assert.Equal(DBNull.Value, despacho["Chofer"]);
            DataTable productos = new BD_Despacho().getProductosDespacho(numero);
            // Products come back in the order they were added, and the first row's total is 2 × 12
            // = 24.
            Assert.Equal(new[] { "BOX PALET", "NINGUNO" }, productos.Rows.Cast<DataRow>().Select(p => p["Embalaje"].ToString()));
            Assert.Equal(24.0, Convert.ToDouble(productos.Rows[0]["Total Producto"]));
            g.Dispose();
        }

        [Fact]
        public void Sin_productos_o_sin_cantidad_no_se_guarda_nada()
        {
            G_SolicitarMercaderia g = Abrir();
            // The count is taken first so the test can show that neither rejected save writes
            // anything.
            object antes = Ayuda.Ejecutar("select count(*) from DESPACHO");

            // An empty grid is rejected first.
            var mensajes = Ayuda.Responder(() => Ayuda.Control<Button>(g, "button_guardar").PerformClick());
            Assert.Equal("Debe agregar al menos un producto a la solicitud.", Assert.Single(mensajes));

            // A product with no quantity is rejected, and the message names it.
            g.setProducto("1", "Aceite vegetal", "1,0000", "LT", "", "CAJA", "12,00");
            mensajes = Ayuda.Responder(() => Ayuda.Control<Button>(g, "button_guardar").PerformClick());
            Assert.Equal("Falta la cantidad del producto Aceite vegetal.", Assert.Single(mensajes));

            Assert.Equal(antes, Ayuda.Ejecutar("select count(*) from DESPACHO"));
            g.Dispose();
        }

        [Fact]
        public void La_vista_previa_de_85_productos_tiene_3_paginas()
        {
            Ayuda.Conectar();
            P_Solicitud p = new P_Solicitud();
            DataTable dt = p.getDTProductos();
            // Eighty-five product rows give three pages, which means each page holds between 29
            // and 42 of them if pages are filled only by product rows.
            for (int i = 0; i < 85; i++)
                dt.Rows.Add(i, "Producto " + i, "", "2,00", "1,0000", "KG", "2");
            Obj_Mercaderia m = new Obj_Mercaderia { NombreSolicitante = "Ana", Destinatario = "Juan", RutDestinatario = "12345678", DireccionDestinatario = "Calle 1", ComunaDestinatario = "Osorno", Chofer = "Pedro", RutChofer = "9876543", PatenteChofer = "AB1234" };

            p.Preliminar(dt, null, m, new Obj_Despacho { Cod_Despacho = 1, FechaEgreso = DateTime.Today, Motivo = "Prueba" },
                new Obj_Bodega { Descripcion = "Bodega Central" }, new Obj_Empresa { RutCompleto = "76543210", Nombre_Fantasia = "Comercial del Sur" });
            // Preliminar must leave exactly one preview dialog open. Its document is printed again
            // through a PreviewPrintController so the generated pages can be counted.
            PrintPreviewDialog vista = Application.OpenForms.OfType<PrintPreviewDialog>().Single();
            PreviewPrintController controlador = new PreviewPrintController();
            vista.Document.PrintController = controlador;
            vista.Document.Print();

            Assert.Equal(3, controlador.GetPreviewPageInfo().Length);
            vista.Dispose();
        }

        [Fact]
        public void Imprimir_escribe_la_solicitud_en_la_impresora_PDF()
        {
            Ayuda.Conectar();
            P_Solicitud p = new P_Solicitud();
            DataTable dt = p.getDTProductos();
            dt.Rows.Add(3, "Azúcar granulada", "", "7,00", "5,0000", "KG", "7");
            Obj_Mercaderia m = new Obj_Mercaderia { NombreSolicitante = "Ana", Destinatario = "Juan", RutDestinatario = "12345678", DireccionDestinatario = "Calle 1", ComunaDestinatario = "Osorno", Chofer = "Pedro", RutChofer = "9876543", PatenteChofer = "AB1234" };
            // New PDFs are expected in the PDF folder under HOME. The list of files already there
            // lets the loop read only files created by this print.
            string carpeta = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            Directory.CreateDirectory(carpeta);
            string[] antes = Directory.GetFiles(carpeta, "*.pdf");

            Ayuda.Responder(() => p.Imprimir(dt, m, new Obj_Despacho { Cod_Despacho = 4711, FechaEgreso = DateTime.Today, Motivo = "Prueba" },
                new Obj_Bodega { Descripcion = "Bodega Central" }, new Obj_Empresa { RutCompleto = "76543210", Nombre_Fantasia = "Comercial del Sur" }));

            string texto = "";
            // Polls every half second for up to 60 tries, about 30 seconds. Each new PDF is
            // converted with pdftotext in layout mode to standard output until the text mentions
            // the request.
            for (int espera = 0; espera < 60 && !texto.Contains("Solicitud"); espera++)
            {
                Thread.Sleep(500);
                foreach (string pdf in Directory.GetFiles(carpeta, "*.pdf").Except(antes))
                {
                    Process pdftotext = Process.Start(new ProcessStartInfo("pdftotext", "-layout \"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
                    texto = pdftotext.StandardOutput.ReadToEnd();
                    pdftotext.WaitForExit();
                }
            }
            Assert.Contains("Solicitud de Mercadería N°4711", texto);
            // The product name must be followed by a bare 7, with whitespace on both sides, in the
            // layout text.
            Assert.Matches(@"Azúcar granulada\s+7\s", texto);
        }
    }
}
