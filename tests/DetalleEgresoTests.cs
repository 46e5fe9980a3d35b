/*
 * Checks that G_DetalleEgreso.setCodEntrega fills text boxes named after the dispatch fields, plus
 * a product grid, for an existing dispatch. For an unknown number it must show one message, empty
 * the grid and remove those text boxes.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace Mercaderia.Tests
{
    public class DetalleEgresoTests
    {
        [Fact]
        public void setCodEntrega_muestra_el_egreso_y_un_numero_que_no_existe_limpia()
        {
            Ayuda.Conectar();
            string palabra = Ayuda.Palabra();
            int producto = Ayuda.NuevoProducto(palabra);
            // The insert and scope_identity run in one batch, so the new dispatch code comes back
            // from the same call.
            int numero = Convert.ToInt32(Ayuda.Ejecutar(
                "insert into DESPACHO (FECHA_EGRESO, MOTIVO, SOLICITANTE, DESTINATARIO, RUT_EMPRESA, COD_BODEGA) values (@p0, 'Reposición', 'Ana', @p1, '76543210', 1); select scope_identity();",
                new DateTime(2026, 2, 3), palabra));
            // A quantity of 3 with 10 units per package gives the 30 checked in Total Producto.
            Ayuda.Ejecutar("insert into DETALLE_DESPACHO (COD_DESPACHO, COD_PRODUCTO, CANTIDAD, EMBALAJE, UNIDADES_EMBALAJE) values (@p0, @p1, 3, @p2, 10)",
                numero, producto, (int)S_Enumerador.TiposEmbalaje.SACO);
            G_DetalleEgreso g = new G_DetalleEgreso();
            g.Show();

            g.setCodEntrega(numero.ToString());
            Assert.Equal(palabra, Ayuda.Control<TextBox>(g, "Destinatario").Text);
            // The date is shown as day-month-year with hyphens.
            Assert.Equal("03-02-2026", Ayuda.Control<TextBox>(g, "Fecha Egreso").Text);
            // The warehouse name is looked up from code 1, so that warehouse must already exist.
            Assert.Equal("Bodega Central", Ayuda.Control<TextBox>(g, "Bodega").Text);
            DataGridView productos = Ayuda.Control<DataGridView>(g, "dataGridView_productos");
            Assert.Equal(1, productos.RowCount);
            Assert.Equal("SACO", productos.Rows[0].Cells["Embalaje"].Value);
            Assert.Equal(30.0, Convert.ToDouble(productos.Rows[0].Cells["Total Producto"].Value));

            // This number must not exist as a dispatch for the test to hold.
            var mensajes = Ayuda.Responder(() => g.setCodEntrega("999999"));
            Assert.Equal("No existe el egreso N° 999999.", Assert.Single(mensajes));
            Assert.Equal(0, productos.RowCount);
            Assert.Empty(g.Controls.Find("Destinatario", true));
            g.Dispose();
        }
    }
}
