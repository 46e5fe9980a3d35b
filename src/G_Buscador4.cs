/*
 * A search window that looks up one of several record kinds, chosen by the tipo value: products,
 * products offered by suppliers, dispatches, dispatch details, or consolidated dispatch details.
 * It has a quick tab that takes one keyword and an advanced tab that takes up to three column
 * conditions plus an optional date range. setOpcionesConsulta loads the column names for the kind
 * into the pickers. doBusqueda then calls the matching data-access method, passing either the
 * keyword or the SQL fragment built by getFiltroAvanzado, and binds the result to that tab's grid.
 * When the Elegir button is visible, choosing a row sends its values to the caller object, cast
 * according to the clase string, and either grid can be exported to CSV on a separate thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;

namespace Mercaderia
{
    /// <summary>
    /// Tab index 0 is the quick search page and index 1 is the advanced page, because tabPage2 is
    /// added to tabControl1 before tabPage1. Every handler that tests SelectedIndex relies on this
    /// order.
    /// </summary>
    public class G_Buscador4 : Form
    {
        #region Atributos
        /// <summary>
        /// Compared in button_elegir_Click against "G_SolicitarMercaderia" and "G_DetalleEgreso" to
        /// decide how obj is cast. Any other value makes choosing a row do nothing.
        /// </summary>
        private String clase;
        /// <summary>
        /// Extra text passed to every query. For Producto it is followed by " order by Producto".
        /// For an advanced Despacho search it is appended after the built filter with a space
        /// between them.
        /// </summary>
        private String filtro_adicional;
        /// <summary>
        /// The caller that receives the chosen row. It is only cast, and so only type-checked, when
        /// a row is chosen.
        /// </summary>
        private Object obj;
        /// <summary>
        /// Decides which column list is loaded, which query runs and which branch of
        /// button_elegir_Click applies.
        /// </summary>
        private S_BusquedaEnum.Tipo tipo;
        #endregion
        #region Constructor
        /// <summary>
        /// Fields are assigned before setOpcionesConsulta runs because that method reads tipo. The
        /// date checkbox handler is called directly: Checked already starts false, so setting it to
        /// false would not raise CheckedChanged, and the date pickers would otherwise stay enabled.
        /// </summary>
        public G_Buscador4(String clase, Object obj, S_BusquedaEnum.Tipo tipo, Boolean boton_elegir, String filtro_adicional, Boolean buscar_todo)
        {
            this.InitializeComponent();
            this.button_elegir.Visible = boton_elegir;
            this.clase = clase;
            this.obj = obj;
            this.tipo = tipo;
            this.filtro_adicional = filtro_adicional;
            this.checkBox_habilitarFechas_CheckedChanged(new Object(), new EventArgs());
            // Disabled here; setOpcionesConsulta enables it again only if the kind has at least
            // one date column.
            this.checkBox_habilitarFechas.Enabled = false;
            this.setOpcionesConsulta();
            if (buscar_todo)
            {
                // All condition boxes are empty and the date box is unchecked at this point, so
                // getFiltroAvanzado returns "". The search therefore lists every row allowed by
                // filtro_adicional and by the 200-result checkbox, which the designer checks.
                this.button_filtrar_Click(new Object(), new EventArgs());
                // Changing the index raises SelectedIndexChanged, which makes the advanced search
                // button the AcceptButton and focuses the first condition box.
                this.tabControl1.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// Leaves clase, obj and filtro_adicional null and tipo at its default enum value. The
        /// column lists are therefore whatever setOpcionesConsulta picks for that default.
        /// </summary>
        public G_Buscador4()
        {
            this.InitializeComponent();
            this.checkBox_habilitarFechas_CheckedChanged(new Object(), new EventArgs());
            this.checkBox_habilitarFechas.Enabled = false;
            this.setOpcionesConsulta();
        }
        
        /// <summary>
        /// The designer keeps the tab control out of the tab order; it is put back in once the form
        /// is shown, after focus has moved to the keyword box.
        /// </summary>
        private void G_Buscador4_Shown(object sender, EventArgs e)
        {
            this.textBox_buscarRapido.Focus();
            this.tabControl1.TabStop = true;
        }
        #endregion
        #region Metodos
        /// <summary>
        /// Resets every input and both grids to a clean state, then loads the column names for the
        /// current tipo into the three column pickers. It also fills the date picker with the names
        /// that begin with "Fecha".
        /// </summary>
        private void setOpcionesConsulta()
        {
            // Index 0 is "Contiene", the first item in each operator list.
            this.comboBox_operador1.SelectedIndex = 0;
            this.comboBox_operador2.SelectedIndex = 0;
            this.comboBox_operador3.SelectedIndex = 0;
            ArrayList columnas = new ArrayList();
            // If the box was checked, unchecking it raises CheckedChanged, which disables the date
            // range controls.
            this.checkBox_habilitarFechas.Checked = false;
            this.checkBox_habilitarFechas.Enabled = false;
            this.comboBox_fechas.DataSource = null;
            this.textBox_buscar1.Clear();
            this.textBox_buscar2.Clear();
            this.textBox_buscar3.Clear();
            this.textBox_buscarRapido.Clear();
            this.dataGridView_resultadosAvanzados.DataSource = null;
            this.dataGridView_resultadosRapidos.DataSource = null;

            if (this.tipo == S_BusquedaEnum.Tipo.Ofrece || this.tipo == S_BusquedaEnum.Tipo.Ofrece_Proveedor)
            {
                columnas = new BD_Util().getNombreColumnas("getProductosOfrecidosNoOfrecidos");
                // Each combo gets its own copy of the list. Combos bound to the same list object
                // share one currency manager, so choosing a column in one would change the other
                // two.
                this.comboBox_buscar1.DataSource = columnas.Clone();
                this.comboBox_buscar2.DataSource = columnas.Clone();
                this.comboBox_buscar3.DataSource = columnas.Clone();
                // On a DropDownList combo, setting Text selects the item with that text if the
                // list contains it.
                this.comboBox_buscar1.Text = "Producto";
                this.Text = "Buscador de productos ofrecidos por proveedores";
            }//termina tipo ofrece
            else if (this.tipo == S_BusquedaEnum.Tipo.Producto)
            {
                columnas = new BD_Util().getNombreColumnas("getProductos");
                this.comboBox_buscar1.DataSource = columnas.Clone();
                this.comboBox_buscar2.DataSource = columnas.Clone();
                this.comboBox_buscar3.DataSource = columnas.Clone();
                this.comboBox_buscar1.Text = "Producto";
                this.Text = "Buscador de productos";
            }//termina tipo producto
            else if (this.tipo == S_BusquedaEnum.Tipo.Despacho)
            {
                columnas = new BD_Util().getNombreColumnas("getDespachos");
                this.comboBox_buscar1.DataSource = columnas.Clone();
                this.comboBox_buscar2.DataSource = columnas.Clone();
                this.comboBox_buscar3.DataSource = columnas.Clone();
                this.comboBox_buscar1.Text = "Código Egreso";
                this.Text = "Buscar Egresos";
            }//termina tipo despacho
            else if (this.tipo == S_BusquedaEnum.Tipo.DetalleDespacho ||
                     this.tipo == S_BusquedaEnum.Tipo.DetalleDespachoTotalizado)
            {
                columnas = new BD_Util().getNombreColumnas("getDetalleDespacho");
                this.comboBox_buscar1.DataSource = columnas.Clone();
                this.comboBox_buscar2.DataSource = columnas.Clone();
                this.comboBox_buscar3.DataSource = columnas.Clone();
                this.comboBox_buscar1.Text = "Código Despacho";
                this.Text = "Buscar productos despachados";
            }//termina tipo productos de despachos
            else
            {
                // columnas stays an empty list here, so no date columns are found and the date
                // filter stays disabled.
                this.comboBox_buscar1.DataSource = null;
                this.comboBox_buscar2.DataSource = null;
                this.comboBox_buscar3.DataSource = null;
                this.dataGridView_resultadosAvanzados.DataSource = null; ;
            }

            // A column counts as a date column when its name starts with "Fecha". For example, a
            // name like "Fecha Egreso" is listed and "Código Egreso" is not.
            ArrayList columnasConFecha = new ArrayList();
            foreach (Object obj in columnas)
                if (obj.ToString().StartsWith("Fecha"))
                    columnasConFecha.Add(obj.ToString());
            this.comboBox_fechas.DataSource = columnasConFecha;
            if (this.comboBox_fechas.Items.Count > 0)
                this.checkBox_habilitarFechas.Enabled = true;
        }
        #endregion
        #region Eventos
        /// <summary>
        /// Centres the advanced panel inside groupBox2 and the quick panel inside groupBox5. For
        /// example, groupBox2 at width 688 with panel2 at width 670 gives x = 344 − 335 = 9. It is
        /// wired to both the form's and the tab control's SizeChanged, and any exception is
        /// ignored.
        /// </summary>
        private void G_Buscador_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                this.panel2.Location = new Point(this.groupBox2.Width / 2 - this.panel2.Width / 2, this.panel2.Location.Y);
                this.panel4.Location = new Point(this.groupBox5.Width / 2 - this.panel4.Width / 2, this.panel4.Location.Y);
                new Util.S_Convertir().FillAllCells(this.dataGridView_resultadosRapidos, false);
                new Util.S_Convertir().FillAllCells(this.dataGridView_resultadosAvanzados, false);
            }
            catch { }
        }

        /// <summary>
        /// Enter on the quick tab also lands here, since this button is the AcceptButton there.
        /// </summary>
        private void button_buscarRapido_Click(object sender, EventArgs e)
        {
            this.doBusqueda(true);
        }

        /// <summary>
        /// Runs the advanced search; the designer wires button_buscarAvanzado to this handler.
        /// </summary>
        private void button_filtrar_Click(object sender, EventArgs e)
        {
            this.doBusqueda(false);
        }

        /// <summary>
        /// Runs one search for the current tipo and fills the grid of the chosen tab. Quick
        /// searches pass the keyword with the mode "Cualquiera". Advanced searches pass the
        /// getFiltroAvanzado fragment with the mode "Avanzado", except for Despacho. Afterwards the
        /// row count is written into the group box title.
        /// </summary>
        private void doBusqueda(Boolean busquedaRapida)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // Columns size to their contents before the new data is bound; FillAllCells is
                // then applied after binding.
                if (busquedaRapida)
                    this.dataGridView_resultadosRapidos.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
                else
                    this.dataGridView_resultadosAvanzados.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
                    

                // Both offer kinds share one query. It takes no row-limit argument, so the
                // 200-result checkboxes do not apply here.
                if (this.tipo == S_BusquedaEnum.Tipo.Ofrece || this.tipo == S_BusquedaEnum.Tipo.Ofrece_Proveedor)
                {
                    if (busquedaRapida)
                        this.dataGridView_resultadosRapidos.DataSource =
                            new BD_Producto().getProductosOfrecidosNoOfrecidos(this.textBox_buscarRapido.Text,
                                "Cualquiera", this.filtro_adicional);
                    else
                        this.dataGridView_resultadosAvanzados.DataSource =
                            new BD_Producto().getProductosOfrecidosNoOfrecidos(this.getFiltroAvanzado(),
                                "Avanzado", this.filtro_adicional);
                }//termina tipo ofrece
                else if (this.tipo == S_BusquedaEnum.Tipo.Producto)
                {
                    if (busquedaRapida)
                    {
                        // For example, an empty filtro_adicional becomes " order by Producto", so
                        // results come back sorted by product name.
                        this.dataGridView_resultadosRapidos.DataSource =
                            new BD_Producto().getProductos(this.textBox_buscarRapido.Text,
                                "Cualquiera", true, this.filtro_adicional + " order by Producto",this.checkBox_200Resultados.Checked);
                        // Moves the product code column to the sixth display position. If the
                        // result has no column with that name, the lookup throws and the catch
                        // below reports the failure.
                        this.dataGridView_resultadosRapidos.Columns["Código Producto"].DisplayIndex = 5;
                    }
                    else
                    {
                        this.dataGridView_resultadosAvanzados.DataSource =
                            new BD_Producto().getProductos(this.getFiltroAvanzado(), "Avanzado", true, this.filtro_adicional + " order by Producto",this.checkBox_200Resultados2.Checked);
                        this.dataGridView_resultadosAvanzados.Columns["Código Producto"].DisplayIndex = 5;
                    }
                }//termina tipo producto
                else if (this.tipo == S_BusquedaEnum.Tipo.Despacho)
                {
                    // The advanced branch is shaped differently from the others. It passes an
                    // empty keyword in "Cualquiera" mode, and the built filter plus
                    // filtro_adicional go in the third argument.
                    if (busquedaRapida)
                        this.dataGridView_resultadosRapidos.DataSource =
                            new BD_Despacho().getDespachos(this.textBox_buscarRapido.Text, "Cualquiera",
                                this.filtro_adicional, String.Empty,false, this.checkBox_200Resultados.Checked);
                    else
                        this.dataGridView_resultadosAvanzados.DataSource =
                            new BD_Despacho().getDespachos(String.Empty, "Cualquiera",
                                this.getFiltroAvanzado() + " " + this.filtro_adicional,
                                String.Empty,false, this.checkBox_200Resultados2.Checked);
                }
                else if (this.tipo == S_BusquedaEnum.Tipo.DetalleDespacho)
                {
                    // The quick branch uses the "Cualquiera" checkbox and the advanced branch uses
                    // the second checkbox; each tab has its own row limit.
                    if (busquedaRapida)
                        this.dataGridView_resultadosRapidos.DataSource =
                            new BD_Despacho().getDetalleDespacho(this.textBox_buscarRapido.Text, "Cualquiera",
                                this.filtro_adicional,this.checkBox_200Resultados.Checked);
                    else
                        this.dataGridView_resultadosAvanzados.DataSource =
                            new BD_Despacho().getDetalleDespacho(this.getFiltroAvanzado(), "Avanzado",
                                this.filtro_adicional,this.checkBox_200Resultados2.Checked);                
                }//termina detalle despacho
                else if (this.tipo == S_BusquedaEnum.Tipo.DetalleDespachoTotalizado)
                {
                    if (busquedaRapida)
                        this.dataGridView_resultadosRapidos.DataSource =
                            new BD_Despacho().getDetalleDespachoConsolidado(this.textBox_buscarRapido.Text,
                                "Cualquiera",
                                this.filtro_adicional, this.checkBox_200Resultados.Checked);
                    else
                        this.dataGridView_resultadosAvanzados.DataSource =
                            new BD_Despacho().getDetalleDespachoConsolidado(this.getFiltroAvanzado(), "Avanzado",
                                this.filtro_adicional,this.checkBox_200Resultados2.Checked);
                }//termina productos de despacho consolidados

                // A tipo without a branch above leaves the grid as it was, but the count is still
                // refreshed. RowCount includes no empty new row because AllowUserToAddRows is
                // false in the designer.
                if (busquedaRapida)
                {
                    this.groupBox4.Text = this.dataGridView_resultadosRapidos.RowCount + " Resultados (Doble Click para Detalles)";
                    new Util.S_Convertir().FillAllCells(this.dataGridView_resultadosRapidos,false);
                }
                else
                {
                    this.groupBox3.Text = this.dataGridView_resultadosAvanzados.RowCount + " Resultados (Doble Click para Detalles)";
                    new Util.S_Convertir().FillAllCells(this.dataGridView_resultadosAvanzados, false);
                }
            }
            catch (Exception ex) { new Util.S_Excepcion("E", "No se pudo realizar la búsqueda.\n\n" + ex.Message); }
            finally
            {
                // Runs on success and on failure, so the wait cursor never stays after an error.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Applies the checkbox state to the column picker and both date pickers together.
        /// </summary>
        private void checkBox_habilitarFechas_CheckedChanged(object sender, EventArgs e)
        {
            this.comboBox_fechas.Enabled = this.checkBox_habilitarFechas.Checked;
            this.dateTimePicker_desde.Enabled = this.checkBox_habilitarFechas.Checked;
            this.dateTimePicker_hasta.Enabled = this.checkBox_habilitarFechas.Checked;
        }

        #region Avanzado
        /// <summary>
        /// Builds the SQL condition text for the advanced search from the three
        /// column/operator/value rows and the optional date range. Each piece begins with " and ".
        /// The result is "" when no value box has text and the date range is off.
        /// </summary>
        private String getFiltroAvanzado()
        {
            String filtro = "";
            String operador = "";
            
            // The trimmed text is written back to the boxes, so a box holding only spaces counts
            // as empty below.
            this.textBox_buscar1.Text = this.textBox_buscar1.Text.Trim();
            this.textBox_buscar2.Text = this.textBox_buscar2.Text.Trim();
            this.textBox_buscar3.Text = this.textBox_buscar3.Text.Trim();

            // For any column whose name contains "Rut", dots and spaces are removed from the
            // value, so "12.345.678-9" becomes "12345678-9".
            if (this.comboBox_buscar1.Text.Contains("Rut"))
                this.textBox_buscar1.Text = this.textBox_buscar1.Text.Replace(".", "").Replace(" ", "");
            if (this.comboBox_buscar2.Text.Contains("Rut"))
                this.textBox_buscar2.Text = this.textBox_buscar2.Text.Replace(".", "").Replace(" ", "");
            if (this.comboBox_buscar3.Text.Contains("Rut"))
                this.textBox_buscar3.Text = this.textBox_buscar3.Text.Replace(".", "").Replace(" ", "");
            
            // Example: column "Producto", operator "Contiene" and value O'Brien produce " and
            // [Producto] like '%O''Brien%' ". The single quote is doubled so it stays inside the
            // quoted literal.
            if (!this.textBox_buscar1.Text.Equals(""))
            {
                if (this.comboBox_operador1.Text.Equals("Contiene"))
                    operador = " like '%" + this.textBox_buscar1.Text.Replace("'", "''") + "%' ";
                else if (this.comboBox_operador1.Text.Equals("Igual a"))
                    operador = " = '" + this.textBox_buscar1.Text.Replace("'", "''") + "' ";
                else if (this.comboBox_operador1.Text.Equals("Mayor que"))
                    operador = " > '" + this.textBox_buscar1.Text.Replace("'", "''").Replace(",", ".") + "'";
                else if (this.comboBox_operador1.Text.Equals("Mayor o igual que"))
                    operador = " >= '" + this.textBox_buscar1.Text.Replace("'", "''").Replace(",", ".") + "'";
                else if (this.comboBox_operador1.Text.Equals("Menor que"))
                    operador = " < '" + this.textBox_buscar1.Text.Replace("'", "''").Replace(",", ".") + "'";
                else if (this.comboBox_operador1.Text.Equals("Menor o igual que"))
                    operador = " <= '" + this.textBox_buscar1.Text.Replace("'", "''").Replace(",", ".") + "'";
                else if (this.comboBox_operador1.Text.Equals("Distinto de"))
                    operador = " <> '" + this.textBox_buscar1.Text.Replace("'", "''").Replace(",", ".") + "'";
                
                // The column name is wrapped in square brackets, which lets names with spaces such
                // as "Código Producto" appear as one identifier.
                filtro += " and [" + this.comboBox_buscar1.Text + "]" + operador;
            }

            // The second row follows the same rules as the first and reuses the operador variable.
            if (!this.textBox_buscar2.Text.Equals(""))
            {
                if (this.comboBox_operador2.Text.Equals("Contiene"))
                    operador = " like '%" + this.textBox_buscar2.Text.Replace("'", "''") + "%' ";
                else if (this.comboBox_operador2.Text.Equals("Igual a"))
                    operador = " = '" + this.textBox_buscar2.Text.Replace("'", "''") + "' ";
                else if (this.comboBox_operador2.Text.Equals("Mayor que"))
                    operador = " > '" + this.textBox_buscar2.Text.Replace("'", "''").Replace(",", ".") + "'";
                else if (this.comboBox_operador2.Text.Equals("Mayor o igual que"))
                    operador = " >= '" + this.textBox_buscar2.Text.Replace("'", "''").Replace(",", ".") + "'";
                else if (this.comboBox_operador2.Text.Equals("Menor que"))
                    operador = " < '" + this.textBox_buscar2.Text.Replace("'", "''").Replace(",", ".") + "'";
                else if (this.comboBox_operador2.Text.Equals("Menor o igual que"))
                    operador = " <= '" + this.textBox_buscar2.Text.Replace("'", "''").Replace(",", ".") + "'";
                else if (this.comboBox_operador2.Text.Equals("Distinto de"))
                    operador = " <> '" + this.textBox_buscar2.Text.Replace("'", "''").Replace(",", ".") + "'";
                
                filtro += " and [" + this.comboBox_buscar2.Text + "]" + operador;
            }

            // The third row follows the same rules as the first two.
            if (!this.textBox_buscar3.Text.Equals(""))
            {
                if (this.comboBox_operador3.Text.Equals("Contiene"))
                    operador = " like '%" + this.textBox_buscar3.Text.Replace("'", "''") + "%' ";
                else if (this.comboBox_operador3.Text.Equals("Igual a"))
                    operador = " = '" + this.textBox_buscar3.Text.Replace("'", "''") + "' ";
                else if (this.comboBox_operador3.Text.Equals("Mayor que"))
                    operador = " > '" + this.textBox_buscar3.Text.Replace("'", "''").Replace(",", ".") + "'";
                else if (this.comboBox_operador3.Text.Equals("Mayor o igual que"))
                    operador = " >= '" + this.textBox_buscar3.Text.Replace("'", "''").Replace(",", ".") + "'";
                else if (this.comboBox_operador3.Text.Equals("Menor que"))
                    operador = " < '" + this.textBox_buscar3.Text.Replace("'", "''").Replace(",", ".") + "'";
                else if (this.comboBox_operador3.Text.Equals("Menor o igual que"))
                    operador = " <= '" + this.textBox_buscar3.Text.Replace("'", "''").Replace(",", ".") + "'";
                else if (this.comboBox_operador3.Text.Equals("Distinto de"))
                    operador = " <> '" + this.textBox_buscar3.Text.Replace("'", "''").Replace(",", ".") + "'";
                
                filtro += " and [" + this.comboBox_buscar3.Text + "]" + operador;
            }

            // SQL Server style 105 reads the stored text as dd-mm-yyyy before comparing. The
            // bounds come from ToShortDateString in the current culture. " 23:59:59" is added to
            // the upper bound so the whole last day is included.
            if (this.checkBox_habilitarFechas.Checked)
            {
                filtro += " and convert(datetime, ["
                    + this.comboBox_fechas.Text + "],105) between '"
                    + this.dateTimePicker_desde.Value.ToShortDateString() + "' and '"
                    + this.dateTimePicker_hasta.Value.ToShortDateString() + " 23:59:59'";
            }

            return filtro;
        }
        #endregion
        
        /// <summary>
        /// The notice about encoding and separators is shown first. The CSV export of the quick
        /// grid then starts on a new thread, using ";" between fields and a double quote around
        /// text. The try block covers only the notice and the thread start, since the export itself
        /// runs after this handler returns.
        /// </summary>
        private void button_exportarRapido_Click(object sender, EventArgs e)
        {
            try
            {
                new Util.S_Excepcion("I", "Recuerde:\n- El juego de caracteres es WinLatin 1252.\n- El separador de campos es ; (punto y coma)."
                    + "\n- El separador de texto es \" (comilla doble).\n\nHaga click en Aceptar para continuar.");
                
                ThreadStart st =
                        delegate
                        {
                            new Util.S_Import_Export_CSV().ExportarCSV(this.dataGridView_resultadosRapidos, ";", "\"");
                        };
                new Thread(st).Start();
            }
            catch { }
        }

        /// <summary>
        /// Same as the quick export, but for the advanced results grid.
        /// </summary>
        private void button_exportarAvanzado_Click(object sender, EventArgs e)
        {
            try
            {
                new Util.S_Excepcion("I", "Recuerde:\n- El juego de caracteres es WinLatin 1252.\n- El separador de campos es ; (punto y coma)."
                    + "\n- El separador de texto es \" (comilla doble).\n\nHaga click en Aceptar para continuar.");

                ThreadStart st =
                        delegate
                        {
                            new Util.S_Import_Export_CSV().ExportarCSV(this.dataGridView_resultadosAvanzados, ";", "\"");
                        };
                new Thread(st).Start();
            }
            catch { }
        }

        /// <summary>
        /// This button is also the CancelButton, so pressing Esc disposes the form through this
        /// handler too.
        /// </summary>
        private void button_cerrar_Click(object sender, EventArgs e)
        {
            this.Dispose();
        }

        /// <summary>
        /// Points Enter at the search button of the visible tab and moves focus to that tab's first
        /// input.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.tabControl1.SelectedIndex == 0)
            {
                this.AcceptButton = this.button_buscarRapido;
                this.textBox_buscarRapido.Focus();
            }
            else if (this.tabControl1.SelectedIndex == 1)
            {
                this.AcceptButton = this.button_buscarAvanzado;
                this.textBox_buscar1.Focus();   
            }
        }

        /// <summary>
        /// Double-clicking chooses the row only when the form was opened with the Elegir button
        /// shown.
        /// </summary>
        private void dataGridView_resultadosRapidos_DoubleClick(object sender, EventArgs e)
        {
            if (this.button_elegir.Visible)
                this.button_elegir_Click(sender, e);
        }

        /// <summary>
        /// Same rule as the quick grid, applied to the advanced grid.
        /// </summary>
        private void dataGridView_resultadosAvanzados_DoubleClick(object sender, EventArgs e)
        {
            if (this.button_elegir.Visible)
                this.button_elegir_Click(sender, e);
        }

        /// <summary>
        /// Takes the row of the first selected cell in the grid of the current tab and hands its
        /// values to the caller. If nothing is selected, or a named column is missing, the
        /// exception is caught and reported.
        /// </summary>
        private void button_elegir_Click(object sender, EventArgs e)
        {
            try
            {
                DataGridView dataGridView;
                if (this.tabControl1.SelectedIndex == 0)
                    dataGridView = this.dataGridView_resultadosRapidos;
                else
                    dataGridView = this.dataGridView_resultadosAvanzados;

                if (this.clase.Equals("G_SolicitarMercaderia"))
                {
                    G_SolicitarMercaderia g_SolicitarMercaderia;

                    // A plain product has no packaging data, so the last three arguments are fixed
                    // to "", "NINGUNO" and "1". The window stays open so more products can be
                    // added.
                    if (this.tipo == S_BusquedaEnum.Tipo.Producto)
                    {
                        g_SolicitarMercaderia = (G_SolicitarMercaderia)this.obj;
                        g_SolicitarMercaderia.setProducto(
                                dataGridView.SelectedCells[0].OwningRow.Cells["Código Producto"].Value.ToString(),
                                dataGridView.SelectedCells[0].OwningRow.Cells["Producto"].Value.ToString(),
                                dataGridView.SelectedCells[0].OwningRow.Cells["Tamaño"].Value.ToString(),
                                dataGridView.SelectedCells[0].OwningRow.Cells["Unidad de Medida"].Value.ToString(),
                                "",
                                "NINGUNO",
                                "1");
                        new Util.S_Excepcion("I", "Producto agregado con éxito.\nPuede seguir agregando productos o cerrar esta ventana.");
                    }//termina tipo producto
                    else if (this.tipo == S_BusquedaEnum.Tipo.Ofrece)
                    {
                        // Offered products read the unit from "Unidad Medida", not "Unidad de
                        // Medida", and also take their packaging type and units per package from
                        // the row.
                        g_SolicitarMercaderia = (G_SolicitarMercaderia)this.obj;
                        g_SolicitarMercaderia.setProducto(
                                dataGridView.SelectedCells[0].OwningRow.Cells["Código Producto"].Value.ToString(),
                                dataGridView.SelectedCells[0].OwningRow.Cells["Producto"].Value.ToString(),
                                dataGridView.SelectedCells[0].OwningRow.Cells["Tamaño"].Value.ToString(),
                                dataGridView.SelectedCells[0].OwningRow.Cells["Unidad Medida"].Value.ToString(),
                                "",
                                dataGridView.SelectedCells[0].OwningRow.Cells["Embalaje"].Value.ToString(),
                                dataGridView.SelectedCells[0].OwningRow.Cells["Unidades x Embalaje"].Value.ToString());
                        new Util.S_Excepcion("I", "Producto agregado con éxito.\nPuede seguir agregando productos o cerrar esta ventana.");
                    }//termina tipo producto ofrecido por proveedor
                }//termina clase G_SolicitarMercaderia
                else if (this.clase.Equals("G_DetalleEgreso"))
                {                    
                    // Only the dispatch code is passed back. The form then closes.
                    G_DetalleEgreso g_DetalleEgreso = (G_DetalleEgreso)this.obj;
                    g_DetalleEgreso.setCodEntrega(dataGridView.SelectedCells[0].OwningRow.Cells["Código Egreso"].Value.ToString());
                    // BeginInvoke postpones Dispose until the current click or double-click
                    // handler has returned, so the form is not torn down while its own event is
                    // still running.
                    this.BeginInvoke(new MethodInvoker(this.Dispose));
                }//termina clase G_DetalleEgreso
            }
            catch (Exception ex) { new Util.S_Excepcion("E", "No se pudo elegir el registro.\n\n" + ex.Message); }
        }
        #endregion
        #region Diseñador
        /// <summary>
        /// Holds the tooltip component, so it is disposed together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Button button_cerrar;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private DataGridView dataGridView_resultadosAvanzados;
        private Button button_exportarAvanzado;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private Panel panel3;
        private TabPage tabPage2;
        private GroupBox groupBox4;
        private DataGridView dataGridView_resultadosRapidos;
        private GroupBox groupBox5;
        private Panel panel5;
        private Button button_exportarRapido;
        private ToolTip toolTip1;
        private Button button_elegir;
        private TableLayoutPanel tableLayoutPanel2;
        private Panel panel2;
        private CheckBox checkBox_200Resultados2;
        private ComboBox comboBox_operador3;
        private ComboBox comboBox_operador2;
        private ComboBox comboBox_operador1;
        private DateTimePicker dateTimePicker_hasta;
        private Label label14;
        private DateTimePicker dateTimePicker_desde;
        private Label label13;
        private ComboBox comboBox_fechas;
        private CheckBox checkBox_habilitarFechas;
        private TextBox textBox_buscar3;
        private Label label5;
        private ComboBox comboBox_buscar3;
        private TextBox textBox_buscar2;
        private Label label3;
        private ComboBox comboBox_buscar2;
        private Button button_buscarAvanzado;
        private TextBox textBox_buscar1;
        private ComboBox comboBox_buscar1;
        private Label label7;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel4;
        private CheckBox checkBox_200Resultados;
        private Label label8;
        private Button button_buscarRapido;
        private TextBox textBox_buscarRapido;

        /// <summary>
        /// Disposes the component container before the base form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out all controls and wires their events. Both 200-result checkboxes
        /// start checked, and the AcceptButton starts as the quick search button to match tab index
        /// 0.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(G_Buscador4));
            this.groupBox3 = new GroupBox();
            this.dataGridView_resultadosAvanzados = new DataGridView();
            this.groupBox2 = new GroupBox();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.panel2 = new Panel();
            this.checkBox_200Resultados2 = new CheckBox();
            this.comboBox_operador3 = new ComboBox();
            this.comboBox_operador2 = new ComboBox();
            this.comboBox_operador1 = new ComboBox();
            this.dateTimePicker_hasta = new DateTimePicker();
            this.label14 = new Label();
            this.dateTimePicker_desde = new DateTimePicker();
            this.label13 = new Label();
            this.comboBox_fechas = new ComboBox();
            this.checkBox_habilitarFechas = new CheckBox();
            this.textBox_buscar3 = new TextBox();
            this.label5 = new Label();
            this.comboBox_buscar3 = new ComboBox();
            this.textBox_buscar2 = new TextBox();
            this.label3 = new Label();
            this.comboBox_buscar2 = new ComboBox();
            this.button_buscarAvanzado = new Button();
            this.textBox_buscar1 = new TextBox();
            this.comboBox_buscar1 = new ComboBox();
            this.label7 = new Label();
            this.tabControl1 = new TabControl();
            this.tabPage2 = new TabPage();
            this.panel5 = new Panel();
            this.button_exportarRapido = new Button();
            this.groupBox4 = new GroupBox();
            this.dataGridView_resultadosRapidos = new DataGridView();
            this.groupBox5 = new GroupBox();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.panel4 = new Panel();
            this.checkBox_200Resultados = new CheckBox();
            this.label8 = new Label();
            this.button_buscarRapido = new Button();
            this.textBox_buscarRapido = new TextBox();
            this.tabPage1 = new TabPage();
            this.panel3 = new Panel();
            this.button_exportarAvanzado = new Button();
            this.toolTip1 = new ToolTip(this.components);
            this.button_cerrar = new Button();
            this.button_elegir = new Button();
            this.groupBox3.SuspendLayout();
            ((ISupportInitialize)(this.dataGridView_resultadosAvanzados)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((ISupportInitialize)(this.dataGridView_resultadosRapidos)).BeginInit();
            this.groupBox5.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox3.Controls.Add(this.dataGridView_resultadosAvanzados);
            this.groupBox3.Location = new Point(6, 163);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(688, 334);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Resultados (Doble Click para Detalles)";
            // 
            // dataGridView_resultadosAvanzados
            // 
            this.dataGridView_resultadosAvanzados.AllowUserToAddRows = false;
            this.dataGridView_resultadosAvanzados.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridView_resultadosAvanzados.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView_resultadosAvanzados.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            this.dataGridView_resultadosAvanzados.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_resultadosAvanzados.Location = new Point(7, 20);
            this.dataGridView_resultadosAvanzados.Name = "dataGridView_resultadosAvanzados";
            this.dataGridView_resultadosAvanzados.ReadOnly = true;
            this.dataGridView_resultadosAvanzados.RowHeadersWidth = 15;
            this.dataGridView_resultadosAvanzados.Size = new Size(675, 306);
            this.dataGridView_resultadosAvanzados.StandardTab = true;
            this.dataGridView_resultadosAvanzados.TabIndex = 0;
            this.dataGridView_resultadosAvanzados.DoubleClick += new EventHandler(this.dataGridView_resultadosAvanzados_DoubleClick);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox2.Controls.Add(this.tableLayoutPanel2);
            this.groupBox2.Location = new Point(6, 6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(688, 151);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel2.Location = new Point(6, 7);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel2.Size = new Size(676, 136);
            this.tableLayoutPanel2.TabIndex = 14;
            // 
            // panel2
            // 
            this.panel2.Anchor = AnchorStyles.None;
            this.panel2.Controls.Add(this.checkBox_200Resultados2);
            this.panel2.Controls.Add(this.comboBox_operador3);
            this.panel2.Controls.Add(this.comboBox_operador2);
            this.panel2.Controls.Add(this.comboBox_operador1);
            this.panel2.Controls.Add(this.dateTimePicker_hasta);
            this.panel2.Controls.Add(this.label14);
            this.panel2.Controls.Add(this.dateTimePicker_desde);
            this.panel2.Controls.Add(this.label13);
            this.panel2.Controls.Add(this.comboBox_fechas);
            this.panel2.Controls.Add(this.checkBox_habilitarFechas);
            this.panel2.Controls.Add(this.textBox_buscar3);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.comboBox_buscar3);
            this.panel2.Controls.Add(this.textBox_buscar2);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.comboBox_buscar2);
            this.panel2.Controls.Add(this.button_buscarAvanzado);
            this.panel2.Controls.Add(this.textBox_buscar1);
            this.panel2.Controls.Add(this.comboBox_buscar1);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Location = new Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(670, 130);
            this.panel2.TabIndex = 12;
            this.toolTip1.SetToolTip(this.panel2, "Seleccione lo que desea buscar, el operador que desea\r\naplicar con el filtro y finalmente el valor o palabra a filtrar.");
            // 
            // checkBox_200Resultados2
            // 
            this.checkBox_200Resultados2.AutoSize = true;
            this.checkBox_200Resultados2.CheckAlign = ContentAlignment.MiddleRight;
            this.checkBox_200Resultados2.Checked = true;
            this.checkBox_200Resultados2.CheckState = CheckState.Checked;
            this.checkBox_200Resultados2.Location = new Point(454, 110);
            this.checkBox_200Resultados2.Name = "checkBox_200Resultados2";
            this.checkBox_200Resultados2.Size = new Size(213, 17);
            this.checkBox_200Resultados2.TabIndex = 15;
            this.checkBox_200Resultados2.Text = "Mostrar sólo los primeros 200 resultados";
            this.checkBox_200Resultados2.UseVisualStyleBackColor = true;
            // 
            // comboBox_operador3
            // 
            this.comboBox_operador3.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_operador3.FormattingEnabled = true;
            this.comboBox_operador3.Items.AddRange(new object[] {
            "Contiene",
            "Igual a",
            "Mayor que",
            "Mayor o igual que",
            "Menor que",
            "Menor o igual que",
            "Distinto de"});
            this.comboBox_operador3.Location = new Point(226, 61);
            this.comboBox_operador3.Name = "comboBox_operador3";
            this.comboBox_operador3.Size = new Size(100, 21);
            this.comboBox_operador3.TabIndex = 33;
            // 
            // comboBox_operador2
            // 
            this.comboBox_operador2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_operador2.FormattingEnabled = true;
            this.comboBox_operador2.Items.AddRange(new object[] {
            "Contiene",
            "Igual a",
            "Mayor que",
            "Mayor o igual que",
            "Menor que",
            "Menor o igual que",
            "Distinto de"});
            this.comboBox_operador2.Location = new Point(228, 33);
            this.comboBox_operador2.Name = "comboBox_operador2";
            this.comboBox_operador2.Size = new Size(100, 21);
            this.comboBox_operador2.TabIndex = 32;
            // 
            // comboBox_operador1
            // 
            this.comboBox_operador1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_operador1.FormattingEnabled = true;
            this.comboBox_operador1.Items.AddRange(new object[] {
            "Contiene",
            "Igual a",
            "Mayor que",
            "Mayor o igual que",
            "Menor que",
            "Menor o igual que",
            "Distinto de"});
            this.comboBox_operador1.Location = new Point(228, 5);
            this.comboBox_operador1.Name = "comboBox_operador1";
            this.comboBox_operador1.Size = new Size(100, 21);
            this.comboBox_operador1.TabIndex = 31;
            // 
            // dateTimePicker_hasta
            // 
            this.dateTimePicker_hasta.Format = DateTimePickerFormat.Short;
            this.dateTimePicker_hasta.Location = new Point(376, 88);
            this.dateTimePicker_hasta.Name = "dateTimePicker_hasta";
            this.dateTimePicker_hasta.Size = new Size(101, 20);
            this.dateTimePicker_hasta.TabIndex = 9;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new Point(334, 91);
            this.label14.Name = "label14";
            this.label14.Size = new Size(36, 13);
            this.label14.TabIndex = 30;
            this.label14.Text = "hasta:";
            // 
            // dateTimePicker_desde
            // 
            this.dateTimePicker_desde.Format = DateTimePickerFormat.Short;
            this.dateTimePicker_desde.Location = new Point(228, 88);
            this.dateTimePicker_desde.Name = "dateTimePicker_desde";
            this.dateTimePicker_desde.Size = new Size(100, 20);
            this.dateTimePicker_desde.TabIndex = 8;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new Point(183, 92);
            this.label13.Name = "label13";
            this.label13.Size = new Size(39, 13);
            this.label13.TabIndex = 28;
            this.label13.Text = "desde:";
            // 
            // comboBox_fechas
            // 
            this.comboBox_fechas.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_fechas.FormattingEnabled = true;
            this.comboBox_fechas.Location = new Point(56, 88);
            this.comboBox_fechas.Name = "comboBox_fechas";
            this.comboBox_fechas.Size = new Size(121, 21);
            this.comboBox_fechas.TabIndex = 7;
            // 
            // checkBox_habilitarFechas
            // 
            this.checkBox_habilitarFechas.AutoSize = true;
            this.checkBox_habilitarFechas.Location = new Point(35, 91);
            this.checkBox_habilitarFechas.Name = "checkBox_habilitarFechas";
            this.checkBox_habilitarFechas.Size = new Size(15, 14);
            this.checkBox_habilitarFechas.TabIndex = 6;
            this.checkBox_habilitarFechas.UseVisualStyleBackColor = true;
            this.checkBox_habilitarFechas.CheckedChanged += new EventHandler(this.checkBox_habilitarFechas_CheckedChanged);
            // 
            // textBox_buscar3
            // 
            this.textBox_buscar3.Location = new Point(337, 61);
            this.textBox_buscar3.Name = "textBox_buscar3";
            this.textBox_buscar3.Size = new Size(202, 20);
            this.textBox_buscar3.TabIndex = 5;
            this.toolTip1.SetToolTip(this.textBox_buscar3, resources.GetString("textBox_buscar3.ToolTip"));
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(38, 64);
            this.label5.Name = "label5";
            this.label5.Size = new Size(12, 13);
            this.label5.TabIndex = 24;
            this.label5.Text = "y";
            // 
            // comboBox_buscar3
            // 
            this.comboBox_buscar3.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_buscar3.FormattingEnabled = true;
            this.comboBox_buscar3.Location = new Point(56, 61);
            this.comboBox_buscar3.Name = "comboBox_buscar3";
            this.comboBox_buscar3.Size = new Size(164, 21);
            this.comboBox_buscar3.TabIndex = 4;
            // 
            // textBox_buscar2
            // 
            this.textBox_buscar2.Location = new Point(337, 33);
            this.textBox_buscar2.Name = "textBox_buscar2";
            this.textBox_buscar2.Size = new Size(202, 20);
            this.textBox_buscar2.TabIndex = 3;
            this.toolTip1.SetToolTip(this.textBox_buscar2, resources.GetString("textBox_buscar2.ToolTip"));
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(38, 36);
            this.label3.Name = "label3";
            this.label3.Size = new Size(12, 13);
            this.label3.TabIndex = 22;
            this.label3.Text = "y";
            // 
            // comboBox_buscar2
            // 
            this.comboBox_buscar2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_buscar2.FormattingEnabled = true;
            this.comboBox_buscar2.Location = new Point(56, 33);
            this.comboBox_buscar2.Name = "comboBox_buscar2";
            this.comboBox_buscar2.Size = new Size(164, 21);
            this.comboBox_buscar2.TabIndex = 2;
            // 
            // button_buscarAvanzado
            // 
            this.button_buscarAvanzado.ImageAlign = ContentAlignment.MiddleLeft;
            this.button_buscarAvanzado.Location = new Point(592, 87);
            this.button_buscarAvanzado.Name = "button_buscarAvanzado";
            this.button_buscarAvanzado.Size = new Size(75, 23);
            this.button_buscarAvanzado.TabIndex = 10;
            this.button_buscarAvanzado.Text = "Buscar    ";
            this.button_buscarAvanzado.TextAlign = ContentAlignment.MiddleRight;
            this.button_buscarAvanzado.UseVisualStyleBackColor = true;
            this.button_buscarAvanzado.Click += new EventHandler(this.button_filtrar_Click);
            // 
            // textBox_buscar1
            // 
            this.textBox_buscar1.Location = new Point(337, 5);
            this.textBox_buscar1.Name = "textBox_buscar1";
            this.textBox_buscar1.Size = new Size(202, 20);
            this.textBox_buscar1.TabIndex = 1;
            this.toolTip1.SetToolTip(this.textBox_buscar1, resources.GetString("textBox_buscar1.ToolTip"));
            // 
            // comboBox_buscar1
            // 
            this.comboBox_buscar1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_buscar1.FormattingEnabled = true;
            this.comboBox_buscar1.Location = new Point(56, 5);
            this.comboBox_buscar1.Name = "comboBox_buscar1";
            this.comboBox_buscar1.Size = new Size(164, 21);
            this.comboBox_buscar1.TabIndex = 0;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new Point(7, 8);
            this.label7.Name = "label7";
            this.label7.Size = new Size(43, 13);
            this.label7.TabIndex = 13;
            this.label7.Text = "Buscar ";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Location = new Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(712, 563);
            this.tabControl1.TabIndex = 1;
            this.tabControl1.TabStop = false;
            this.tabControl1.SelectedIndexChanged += new EventHandler(this.tabControl1_SelectedIndexChanged);
            this.tabControl1.SizeChanged += new EventHandler(this.G_Buscador_SizeChanged);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.panel5);
            this.tabPage2.Controls.Add(this.groupBox4);
            this.tabPage2.Controls.Add(this.groupBox5);
            this.tabPage2.Location = new Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(704, 537);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Búsqueda Rápida";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.button_exportarRapido);
            this.panel5.Dock = DockStyle.Bottom;
            this.panel5.Location = new Point(3, 503);
            this.panel5.Name = "panel5";
            this.panel5.Size = new Size(698, 31);
            this.panel5.TabIndex = 4;
            // 
            // button_exportarRapido
            // 
            this.button_exportarRapido.Image = Mercaderia.Properties.Resources.Excel;
            this.button_exportarRapido.ImageAlign = ContentAlignment.MiddleLeft;
            this.button_exportarRapido.Location = new Point(10, 3);
            this.button_exportarRapido.Name = "button_exportarRapido";
            this.button_exportarRapido.Size = new Size(75, 23);
            this.button_exportarRapido.TabIndex = 0;
            this.button_exportarRapido.Text = "Exportar";
            this.button_exportarRapido.TextAlign = ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.button_exportarRapido, "Haga click aquí si desea obtener el listado de resultados en una planilla de cálculo.");
            this.button_exportarRapido.UseVisualStyleBackColor = true;
            this.button_exportarRapido.Click += new EventHandler(this.button_exportarRapido_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox4.Controls.Add(this.dataGridView_resultadosRapidos);
            this.groupBox4.Location = new Point(6, 76);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(692, 421);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            // 
            // dataGridView_resultadosRapidos
            // 
            this.dataGridView_resultadosRapidos.AllowUserToAddRows = false;
            this.dataGridView_resultadosRapidos.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridView_resultadosRapidos.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView_resultadosRapidos.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            this.dataGridView_resultadosRapidos.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_resultadosRapidos.Location = new Point(6, 19);
            this.dataGridView_resultadosRapidos.Name = "dataGridView_resultadosRapidos";
            this.dataGridView_resultadosRapidos.ReadOnly = true;
            this.dataGridView_resultadosRapidos.RowHeadersWidth = 15;
            this.dataGridView_resultadosRapidos.Size = new Size(680, 396);
            this.dataGridView_resultadosRapidos.StandardTab = true;
            this.dataGridView_resultadosRapidos.TabIndex = 0;
            this.dataGridView_resultadosRapidos.DoubleClick += new EventHandler(this.dataGridView_resultadosRapidos_DoubleClick);
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox5.Controls.Add(this.tableLayoutPanel1);
            this.groupBox5.Location = new Point(6, 6);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new Size(692, 64);
            this.groupBox5.TabIndex = 2;
            this.groupBox5.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.panel4, 0, 0);
            this.tableLayoutPanel1.Location = new Point(6, 10);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new Size(680, 44);
            this.tableLayoutPanel1.TabIndex = 6;
            // 
            // panel4
            // 
            this.panel4.Anchor = AnchorStyles.None;
            this.panel4.Controls.Add(this.checkBox_200Resultados);
            this.panel4.Controls.Add(this.label8);
            this.panel4.Controls.Add(this.button_buscarRapido);
            this.panel4.Controls.Add(this.textBox_buscarRapido);
            this.panel4.Location = new Point(46, 4);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(588, 36);
            this.panel4.TabIndex = 4;
            // 
            // checkBox_200Resultados
            // 
            this.checkBox_200Resultados.AutoSize = true;
            this.checkBox_200Resultados.Checked = true;
            this.checkBox_200Resultados.CheckState = CheckState.Checked;
            this.checkBox_200Resultados.Location = new Point(377, 10);
            this.checkBox_200Resultados.Name = "checkBox_200Resultados";
            this.checkBox_200Resultados.Size = new Size(213, 17);
            this.checkBox_200Resultados.TabIndex = 15;
            this.checkBox_200Resultados.Text = "Mostrar sólo los primeros 200 resultados";
            this.checkBox_200Resultados.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(16, 11);
            this.label8.Name = "label8";
            this.label8.Size = new Size(75, 13);
            this.label8.TabIndex = 1;
            this.label8.Text = "Palabra clave:";
            // 
            // button_buscarRapido
            // 
            this.button_buscarRapido.ImageAlign = ContentAlignment.MiddleLeft;
            this.button_buscarRapido.Location = new Point(296, 6);
            this.button_buscarRapido.Name = "button_buscarRapido";
            this.button_buscarRapido.Size = new Size(75, 23);
            this.button_buscarRapido.TabIndex = 1;
            this.button_buscarRapido.Text = "Buscar  ";
            this.button_buscarRapido.TextAlign = ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.button_buscarRapido, "Haga click en este botón para encontrar las coincidencias.");
            this.button_buscarRapido.UseVisualStyleBackColor = true;
            this.button_buscarRapido.Click += new EventHandler(this.button_buscarRapido_Click);
            // 
            // textBox_buscarRapido
            // 
            this.textBox_buscarRapido.Location = new Point(101, 8);
            this.textBox_buscarRapido.Name = "textBox_buscarRapido";
            this.textBox_buscarRapido.Size = new Size(189, 20);
            this.textBox_buscarRapido.TabIndex = 0;
            this.toolTip1.SetToolTip(this.textBox_buscarRapido, resources.GetString("textBox_buscarRapido.ToolTip"));
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.panel3);
            this.tabPage1.Controls.Add(this.groupBox3);
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(704, 537);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Búsqueda Avanzada";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.button_exportarAvanzado);
            this.panel3.Dock = DockStyle.Bottom;
            this.panel3.Location = new Point(3, 503);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(698, 31);
            this.panel3.TabIndex = 3;
            // 
            // button_exportarAvanzado
            // 
            this.button_exportarAvanzado.Image = Mercaderia.Properties.Resources.Excel;
            this.button_exportarAvanzado.ImageAlign = ContentAlignment.MiddleLeft;
            this.button_exportarAvanzado.Location = new Point(10, 3);
            this.button_exportarAvanzado.Name = "button_exportarAvanzado";
            this.button_exportarAvanzado.Size = new Size(75, 23);
            this.button_exportarAvanzado.TabIndex = 0;
            this.button_exportarAvanzado.Text = "Exportar";
            this.button_exportarAvanzado.TextAlign = ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.button_exportarAvanzado, "Haga click aquí si desea obtener el listado de resultados en una planilla de cálculo.");
            this.button_exportarAvanzado.UseVisualStyleBackColor = true;
            this.button_exportarAvanzado.Click += new EventHandler(this.button_exportarAvanzado_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 50000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ReshowDelay = 100;
            // 
            // button_cerrar
            // 
            this.button_cerrar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_cerrar.DialogResult = DialogResult.Cancel;
            this.button_cerrar.Image = Mercaderia.Properties.Resources.cross;
            this.button_cerrar.ImageAlign = ContentAlignment.MiddleLeft;
            this.button_cerrar.Location = new Point(650, 581);
            this.button_cerrar.Name = "button_cerrar";
            this.button_cerrar.Size = new Size(75, 23);
            this.button_cerrar.TabIndex = 2;
            this.button_cerrar.Text = "Cerrar   ";
            this.button_cerrar.TextAlign = ContentAlignment.MiddleRight;
            this.button_cerrar.UseVisualStyleBackColor = true;
            this.button_cerrar.Click += new EventHandler(this.button_cerrar_Click);
            // 
            // button_elegir
            // 
            this.button_elegir.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.button_elegir.Image = Mercaderia.Properties.Resources.hand_point;
            this.button_elegir.ImageAlign = ContentAlignment.MiddleLeft;
            this.button_elegir.Location = new Point(12, 581);
            this.button_elegir.Name = "button_elegir";
            this.button_elegir.Size = new Size(75, 23);
            this.button_elegir.TabIndex = 4;
            this.button_elegir.Text = "Elegir  ";
            this.button_elegir.TextAlign = ContentAlignment.MiddleRight;
            this.button_elegir.UseVisualStyleBackColor = true;
            this.button_elegir.Click += new EventHandler(this.button_elegir_Click);
            // 
            // G_Buscador4
            // 
            this.AcceptButton = this.button_buscarRapido;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.button_cerrar;
            this.ClientSize = new Size(737, 607);
            this.Controls.Add(this.button_elegir);
            this.Controls.Add(this.button_cerrar);
            this.Controls.Add(this.tabControl1);
            this.HelpButton = true;
            this.Name = "G_Buscador4";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Centro de Búsquedas";
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Shown += new EventHandler(this.G_Buscador4_Shown);
            this.SizeChanged += new EventHandler(this.G_Buscador_SizeChanged);
            this.groupBox3.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridView_resultadosAvanzados)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridView_resultadosRapidos)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
