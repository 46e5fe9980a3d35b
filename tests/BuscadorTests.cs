/*
 * Drives G_Buscador4 the way a user would: it sets checkboxes, combos, text boxes and date pickers
 * by control name, clicks the form's buttons and then reads the result grids. Each test opens the
 * form for one search kind and inserts its own rows tagged with a word from Ayuda.Palabra. It then
 * searches for that word, so the exact row counts hold only while that word matches nothing else
 * in the database. Rapida covers the quick-search tab and Avanzada the advanced tab. For the
 * dispatch search kinds, Despacho writes a full dispatch through BD_Despacho. Each test disposes
 * its form at the end.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Obj_Compras;
using Xunit;

namespace Mercaderia.Tests
{
    /// <summary>Each search kind through G_Buscador4's own buttons, on rows that the test puts in.</summary>
    public class BuscadorTests
    {
        /// <summary>
        /// The connection is set up before the form is built because the form's searches read the
        /// rows the tests insert. DoEvents after Show lets the newly shown form handle its pending
        /// messages before the test reaches into its controls.
        /// </summary>
        static G_Buscador4 Abrir(S_BusquedaEnum.Tipo tipo)
        {
            Ayuda.Conectar();
            G_Buscador4 buscador = new G_Buscador4("G_Principal", null, tipo, false, "", false);
            buscador.Show();
            Application.DoEvents();
            return buscador;
        }

        /// <summary>
        /// The 200-results checkbox is set before the click, so each quick search runs with the
        /// requested limit. The default of true keeps the limited mode, and the method returns the
        /// quick-results grid.
        /// </summary>
        static DataGridView Rapida(G_Buscador4 b, string palabra, bool primeros200 = true)
        {
            Ayuda.Control<CheckBox>(b, "checkBox_200Resultados").Checked = primeros200;
            Ayuda.Control<TextBox>(b, "textBox_buscarRapido").Text = palabra;
            Ayuda.Control<Button>(b, "button_buscarRapido").PerformClick();
            return Ayuda.Control<DataGridView>(b, "dataGridView_resultadosRapidos");
        }

        /// <summary>Up to three filters: column, operator, value.</summary>
        static DataGridView Avanzada(G_Buscador4 b, params string[] filtros)
        {
            // Index 1 is the advanced tab; pumping messages lets the tab change be handled before
            // its controls are filled.
            Ayuda.Control<TabControl>(b, "tabControl1").SelectedIndex = 1;
            Application.DoEvents();
            // Integer division groups the values in triples, and filter i fills the controls
            // ending in i+1. Six values fill sets 1 and 2, and a trailing one or two values are
            // ignored.
            for (int i = 0; i < filtros.Length / 3; i++)
            {
                Ayuda.Control<ComboBox>(b, "comboBox_buscar" + (i + 1)).SelectedItem = filtros[i * 3];
                Ayuda.Control<ComboBox>(b, "comboBox_operador" + (i + 1)).SelectedItem = filtros[i * 3 + 1];
                Ayuda.Control<TextBox>(b, "textBox_buscar" + (i + 1)).Text = filtros[i * 3 + 2];
            }
            Ayuda.Control<Button>(b, "button_buscarAvanzado").PerformClick();
            return Ayuda.Control<DataGridView>(b, "dataGridView_resultadosAvanzados");
        }

        /// <summary>
        /// Fills the product table that PG_SolicitarMercaderia builds and saves it with fixed
        /// requester, driver and company data. It returns the number guardarDespacho gives back,
        /// which tests compare against the grid's code column. productos is read in triples of
        /// product code, quantity and packaging name, so its length must be a multiple of three.
        /// Every row also gets "2" in the same column.
        /// </summary>
        static int Despacho(string destinatario, DateTime fecha, params object[] productos)
        {
            DataTable dt = new PG_SolicitarMercaderia().getDTProductos();
            for (int i = 0; i < productos.Length; i += 3)
                dt.Rows.Add(productos[i], "", "", productos[i + 1], "", "", productos[i + 2], "2", "");
            return new BD_Despacho().guardarDespacho(
                new Obj_Mercaderia { NombreSolicitante = "Ana", Destinatario = destinatario, RutDestinatario = "12345678", DireccionDestinatario = "Los Aromos 12", ComunaDestinatario = "Osorno", Chofer = "Pedro Soto", RutChofer = "9876543", PatenteChofer = "AB1234" },
                new Obj_Despacho { FechaEgreso = fecha, Motivo = "Prueba" }, new Obj_Bodega { Cod_Bodega = 1 }, new Obj_Empresa { RutCompleto = "76543210" }, dt);
        }

        [Fact]
        public void Productos_por_palabra_con_comilla_y_por_filtro()
        {
            G_Buscador4 b = Abrir(S_BusquedaEnum.Tipo.Producto);
            string palabra = Ayuda.Palabra();
            // The apostrophe checks that a name containing a single quote can still be found by
            // both search modes.
            Ayuda.NuevoProducto("D'" + palabra);

            DataGridView grilla = Rapida(b, "D'" + palabra);
            Assert.Equal(1, grilla.RowCount);
            Assert.Equal("D'" + palabra, grilla.Rows[0].Cells["Producto"].Value);
            // The group box caption reports the row count.
            Assert.StartsWith("1 Resultados", Ayuda.Control<GroupBox>(b, "groupBox4").Text);
            // A second click with the same text must leave the box text unchanged and still find
            // the one row.
            Ayuda.Control<Button>(b, "button_buscarRapido").PerformClick();
            Assert.Equal("D'" + palabra, Ayuda.Control<TextBox>(b, "textBox_buscarRapido").Text);
            Assert.Equal(1, grilla.RowCount);

            // The value is a lower-case prefix plus the word in upper case, so a single match
            // shows that "Contiene" ignores case. The second filter also requires the unit the new
            // product carries.
            grilla = Avanzada(b, "Producto", "Contiene", "d'" + palabra.ToUpper(), "Unidad de Medida", "Igual a", "KG");
            Assert.Equal(1, grilla.RowCount);
            // Repeating the advanced search must give the same single row.
            Ayuda.Control<Button>(b, "button_buscarAvanzado").PerformClick();
            Assert.Equal(1, grilla.RowCount);
            b.Dispose();
        }

        [Fact]
        public void Ofrecidos_y_no_ofrecidos_con_la_descripcion_del_embalaje()
        {
            G_Buscador4 b = Abrir(S_BusquedaEnum.Tipo.Ofrece);
            string palabra = Ayuda.Palabra();
            int ofrecido = Ayuda.NuevoProducto(palabra + " ofrecido");
            Ayuda.NuevoProducto(palabra + " sin proveedor");
            // Only the first product gets an OFRECE row, with the box-palet packaging code and 48
            // units per package. The second product has none and must still appear.
            Ayuda.Ejecutar("insert into OFRECE (COD_PRODUCTO, RUT_PROVEEDOR, PROVEEDOR, EMBALAJE, UNIDADES_EMBALAJE) values (@p0, '70111222', 'Proveedor Prueba', @p1, 48)",
                ofrecido, (int)S_Enumerador.TiposEmbalaje.BOXPALET);

            DataGridView grilla = Rapida(b, palabra);
            Assert.Equal(2, grilla.RowCount);
            // Sorting descending puts "BOX PALET" before the empty text, which fixes the
            // comparison order whatever order the grid uses. The product with no offer shows an
            // empty packaging.
            Assert.Equal(new[] { "BOX PALET", "" }, grilla.Rows.Cast<DataGridViewRow>().Select(f => f.Cells["Embalaje"].Value.ToString()).OrderByDescending(x => x));

            // The lower-case "box palet" must match, so the packaging filter compares the shown
            // description regardless of case.
            grilla = Avanzada(b, "Producto", "Contiene", palabra, "Embalaje", "Igual a", "box palet");
            Assert.Equal(1, grilla.RowCount);
            // Units per package come back as a decimal, hence 48m.
            Assert.Equal(48m, grilla.Rows[0].Cells["Unidades x Embalaje"].Value);
            b.Dispose();
        }

        [Fact]
        public void Egresos_por_palabra_y_por_rut_escrito_con_puntos()
        {
            G_Buscador4 b = Abrir(S_BusquedaEnum.Tipo.Despacho);
            string palabra = Ayuda.Palabra();
            int producto = Ayuda.NuevoProducto(palabra);
            // One product line: the new product, quantity "1" and no packaging. The word is used
            // as the recipient, so both the quick search and the Destinatario filter can find it.
            int numero = Despacho(palabra, DateTime.Today, producto, "1", "NINGUNO");

            DataGridView grilla = Rapida(b, palabra);
            Assert.Equal(1, grilla.RowCount);
            Assert.Equal(numero, grilla.Rows[0].Cells["Código Egreso"].Value);

            // The RUT is typed with thousands dots while Despacho stored digits only, so a match
            // means the "Contiene" filter disregards the dots.
            grilla = Avanzada(b, "Destinatario", "Igual a", palabra, "Rut Destinatario", "Contiene", "12.345.678");
            Assert.Equal(1, grilla.RowCount);
            b.Dispose();
        }

        [Fact]
        public void Productos_despachados_en_un_rango_de_fechas()
        {
            G_Buscador4 b = Abrir(S_BusquedaEnum.Tipo.DetalleDespacho);
            string palabra = Ayuda.Palabra();
            int producto = Ayuda.NuevoProducto(palabra);
            // The dispatch is stamped mid-afternoon rather than at midnight.
            int numero = Despacho("Cliente", new DateTime(2025, 3, 10, 15, 30, 0), producto, "3", "CAJA");

            Assert.Equal(1, Rapida(b, palabra).RowCount);

            // The date pickers only apply once the checkbox enables them. The range runs from the
            // previous day to the dispatch day itself, whose picker value is midnight. The
            // expected match therefore shows that the upper bound covers the whole last day.
            Ayuda.Control<CheckBox>(b, "checkBox_habilitarFechas").Checked = true;
            Ayuda.Control<DateTimePicker>(b, "dateTimePicker_desde").Value = new DateTime(2025, 3, 9);
            Ayuda.Control<DateTimePicker>(b, "dateTimePicker_hasta").Value = new DateTime(2025, 3, 10);
            DataGridView grilla = Avanzada(b, "Producto", "Igual a", palabra);
            Assert.Equal(1, grilla.RowCount);
            Assert.Equal(numero, grilla.Rows[0].Cells["Código Despacho"].Value);
            Assert.Equal("CAJA", grilla.Rows[0].Cells["Embalaje"].Value);

            // Moving the range to the two following days must exclude the dispatch.
            Ayuda.Control<DateTimePicker>(b, "dateTimePicker_desde").Value = new DateTime(2025, 3, 11);
            Ayuda.Control<DateTimePicker>(b, "dateTimePicker_hasta").Value = new DateTime(2025, 3, 12);
            Assert.Equal(0, Avanzada(b, "Producto", "Igual a", palabra).RowCount);
            b.Dispose();
        }

        [Fact]
        public void Productos_despachados_totalizados_por_producto()
        {
            G_Buscador4 b = Abrir(S_BusquedaEnum.Tipo.DetalleDespachoTotalizado);
            string palabra = Ayuda.Palabra();
            int producto = Ayuda.NuevoProducto(palabra);
            // Two dispatches of the same product, 3 and 4,5 (comma as decimal mark), must collapse
            // into one row.
            Despacho("Cliente", DateTime.Today, producto, "3", "CAJA");
            Despacho("Cliente", DateTime.Today, producto, "4,5", "SACO");

            DataGridView grilla = Avanzada(b, "Producto", "Contiene", palabra);
            Assert.Equal(1, grilla.RowCount);
            // The quantities add to 3 + 4.5 = 7.5, and the expected total of 15 is twice that,
            // matching the "2" Despacho writes on every row.
            Assert.Equal(7.5, Convert.ToDouble(grilla.Rows[0].Cells["Cantidad"].Value));
            Assert.Equal(15.0, Convert.ToDouble(grilla.Rows[0].Cells["Total Producto"].Value));
            b.Dispose();
        }

        [Fact]
        public void Solo_los_primeros_200_resultados_cuando_se_pide()
        {
            G_Buscador4 b = Abrir(S_BusquedaEnum.Tipo.Producto);
            string palabra = Ayuda.Palabra();
            // A single insert of 205 value tuples, all bound to the same parameter, yields 205
            // products with the same name.
            Ayuda.Ejecutar("insert into PRODUCTO (NOMBRE) values " + string.Join(", ", Enumerable.Range(0, 205).Select(i => "(@p0)")), palabra);

            // With the checkbox on, only 200 rows come back; with it off, all 205 do.
            Assert.Equal(200, Rapida(b, palabra).RowCount);
            Assert.Equal(205, Rapida(b, palabra, false).RowCount);
            b.Dispose();
        }

        [Fact]
        public void Exportar_escribe_el_archivo_en_Windows_1252_con_sus_separadores()
        {
            G_Buscador4 b = Abrir(S_BusquedaEnum.Tipo.Producto);
            string palabra = Ayuda.Palabra();
            // The name holds a character outside ASCII and embedded double quotes, and the export
            // must handle both.
            Ayuda.NuevoProducto("Ñandú \"" + palabra + "\"");
            Rapida(b, palabra);
            // Naming the file after the word gives each run its own file in the temp folder.
            string archivo = Path.Combine(Path.GetTempPath(), palabra + ".csv");

            // The export runs inside Ayuda.Responder, which also receives the target path. The
            // inner wait ends once the file exists and has content, because the write may finish
            // after the click returns.
            Ayuda.Responder(() =>
            {
                Ayuda.Control<Button>(b, "button_exportarRapido").PerformClick();
                Ayuda.Esperar(() => File.Exists(archivo) && new FileInfo(archivo).Length > 0);
            }, archivo);

            // Reading with code page 1252 makes the accented text compare equal only if the file
            // was written in that encoding.
            string[] lineas = File.ReadAllLines(archivo, Encoding.GetEncoding(1252));
            Assert.StartsWith("\"Producto\";\"Descripción\";\"Tamaño\";\"Unidad de Medida\";", lineas[0]);
            // Every field is quoted and separated by semicolons, and the inner quotes are doubled.
            // The size appears with a decimal comma and four places.
            Assert.StartsWith("\"Ñandú \"\"" + palabra + "\"\"\";\"\";\"1,5000\";\"KG\";", lineas[1]);
            // Checking the raw bytes confirms the encoding independently of how ReadAllLines
            // decodes the text.
            Assert.Contains((byte)0xD1, File.ReadAllBytes(archivo));
            b.Dispose();
        }
    }
}
