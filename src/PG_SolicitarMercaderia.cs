/*
 * Builds the nine-column product table for a merchandise request and copies its rows into a
 * DataGridView. getDTProductos fixes the column names that agregarProducto reads by name, so the
 * two must change together. agregarProducto turns each table row into a grid row of nine cells in
 * the same order. It parses the numeric columns into decimals and fills defaults when no packaging
 * is given.
 */
using System;
using System.Data;

namespace Mercaderia
{
    public class PG_SolicitarMercaderia
    {
        #region metodos
        /// <summary>
        /// Each column is created with only a name, so each holds strings. Typed values appear only
        /// later, in the grid cells.
        /// </summary>
        internal DataTable getDTProductos()
        {
            DataTable productos = new DataTable();
            productos.Columns.Add("Código Producto");
            productos.Columns.Add("Producto");
            productos.Columns.Add("Descripción");
            productos.Columns.Add("Cantidad");
            productos.Columns.Add("Tamaño");
            productos.Columns.Add("Unidad Medida");
            productos.Columns.Add("Embalaje");
            productos.Columns.Add("Unidades x Embalaje");
            productos.Columns.Add("Total Producto");
            return productos;
        }

        /// <summary>
        /// Rows are appended to destino in table order with one cell per column, so the grid's
        /// columns must follow the order getDTProductos defines. Rows already in destino are kept.
        /// </summary>
        internal void agregarProducto(DataTable productos, System.Windows.Forms.DataGridView destino)
        {
            System.Windows.Forms.DataGridViewRow row;
            System.Windows.Forms.DataGridViewCell cell;
            decimal valor = 0;

            foreach (DataRow p in productos.Rows)
            {
                row = new System.Windows.Forms.DataGridViewRow();

                // codigo producto
                valor = 0;
                cell = new System.Windows.Forms.DataGridViewTextBoxCell();
                // A DBNull field becomes an empty string here, so TryParse fails and the cell gets
                // DBNull. Parsing uses the current culture, which Main sets to es-CL, so "2,5"
                // reads as 2.5.
                if (decimal.TryParse(p["Código Producto"].ToString(), out valor))
                    cell.Value = valor;
                else
                    cell.Value = DBNull.Value;
                cell.ValueType = typeof(decimal);
                row.Cells.Add(cell);

                // producto
                cell = new System.Windows.Forms.DataGridViewTextBoxCell();
                cell.Value = p["Producto"].ToString();
                row.Cells.Add(cell);

                // descripcion
                cell = new System.Windows.Forms.DataGridViewTextBoxCell();
                cell.Value = p["Descripción"].ToString();
                row.Cells.Add(cell);

                // cantidad pedida
                valor = 0;
                cell = new System.Windows.Forms.DataGridViewTextBoxCell();
                // Rounded to one decimal by decimal.Round's default to-even rule: "2,35" gives 2.4
                // and "2,25" gives 2.2.
                if (decimal.TryParse(p["Cantidad"].ToString(), out valor))
                    cell.Value = decimal.Round(valor, 1);
                else
                    cell.Value = DBNull.Value;
                cell.ValueType = typeof(decimal);
                row.Cells.Add(cell);

                // tamaño producto
                valor = 0;
                cell = new System.Windows.Forms.DataGridViewTextBoxCell();
                // Rounded to two decimals the same way, so "1,005" gives 1.00.
                if (decimal.TryParse(p["Tamaño"].ToString(), out valor))
                    cell.Value = decimal.Round(valor, 2);
                else
                    cell.Value = DBNull.Value;
                cell.ValueType = typeof(decimal);
                row.Cells.Add(cell);

                // unidad medida
                cell = new System.Windows.Forms.DataGridViewTextBoxCell();
                cell.Value = p["Unidad Medida"].ToString();
                row.Cells.Add(cell);

                // embalaje
                cell = new System.Windows.Forms.DataGridViewTextBoxCell();
                // An empty or DBNull packaging shows as NINGUNO, the same text as the NINGUNO
                // description in S_Enumerador.TiposEmbalaje.
                if (p["Embalaje"].ToString().Equals(""))
                    cell.Value = "NINGUNO";
                else cell.Value = p["Embalaje"].ToString();
                row.Cells.Add(cell);

                // nro_embalaje
                cell = new System.Windows.Forms.DataGridViewTextBoxCell();
                // With no packaging the unit count is set to 1. Otherwise the table's text is
                // stored as given, while the cell's ValueType is decimal.
                if (p["Embalaje"].ToString().Equals(""))
                    cell.Value = 1;
                else
                    cell.Value = p["Unidades x Embalaje"].ToString();
                cell.ValueType = typeof(decimal);
                row.Cells.Add(cell);

                // total_producto
                cell = new System.Windows.Forms.DataGridViewTextBoxCell();
                // Copied as text, with no parsing or rounding.
                cell.Value = p["Total Producto"].ToString();
                cell.ValueType = typeof(decimal);
                row.Cells.Add(cell);

                // agregar al grid
                destino.Rows.Add(row);
            }
        }
        #endregion
    }
}
