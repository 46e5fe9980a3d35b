/*
 * A Windows Forms screen for building and saving a goods request (solicitud de mercadería).
 * Products picked in G_Buscador4 come back through setProducto and are listed in the grid, where
 * the user types quantities. Guardar checks that each quantity is positive, then copies the header
 * fields into m, d, b and em and passes them with the grid rows to BD_Despacho.guardarDespacho.
 * After a successful save the grid is locked, and Vista Previa and Imprimir reuse those same
 * objects.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Obj_Compras;
using Util;

namespace Mercaderia
{
    public class G_SolicitarMercaderia : Form
    {
        #region Atributos
        /// <summary>
        /// Supplies the product table layout that defines the grid columns, and adds picked
        /// products to the grid.
        /// </summary>
        private PG_SolicitarMercaderia pg = new PG_SolicitarMercaderia();
        /// <summary>
        /// Set by setEncabezado during a save; preview and print read these four objects, and their
        /// buttons are only enabled after a successful save.
        /// </summary>
        private Obj_Mercaderia m;
        private Obj_Despacho d;
        private Obj_Bodega b;
        private Obj_Empresa em;
        #endregion

        #region Constructor
        public G_SolicitarMercaderia()
        {
            this.InitializeComponent();
            // Each grid column takes the name of a table column, which is why cells are later
            // looked up by names such as "Cantidad" or "Unidades x Embalaje".
            foreach (DataColumn columna in this.pg.getDTProductos().Columns)
                this.dataGridView_productos.Columns.Add(columna.ColumnName, columna.ColumnName);
            foreach (DataGridViewColumn columna in this.dataGridView_productos.Columns)
                columna.ReadOnly = !(columna.Name.Equals("Cantidad") || columna.Name.Equals("Descripción"));

            // The warehouse members are set before the company list is bound, because binding that
            // list can fire comboBox_empresa_SelectedIndexChanged, which fills comboBox_bodega.
            this.comboBox_empresa.DisplayMember = "NOMBRE_FANTASIA";
            this.comboBox_empresa.ValueMember = "RUT_EMPRESA";
            this.comboBox_bodega.DisplayMember = "DESCRIPCION";
            this.comboBox_bodega.ValueMember = "COD_BODEGA";
            this.comboBox_empresa.DataSource = new BD_Empresa().getEmpresas();
            this.comboBox_chofer.DisplayMember = "Chofer";
            this.comboBox_chofer.DataSource = StaticHelper.getChoferesYpatentes();
            // The driver combo starts with no selection, so the driver RUT and plate boxes stay
            // empty until a driver is chosen.
            this.comboBox_chofer.SelectedIndex = -1;
        }
        #endregion

        #region Metodos
        /// <summary>
        /// Producto elegido en G_Buscador4: se agrega a la grilla por PG_SolicitarMercaderia.
        /// </summary>
        public void setProducto(string codigo, string producto, string tamano, string unidad, string descripcion,
            string embalaje, string unidadesEmbalaje)
        {
            // The values fill the table's columns by position; the two empty strings take the
            // fourth and the last positions.
            DataTable productos = this.pg.getDTProductos();
            productos.Rows.Add(codigo, producto, descripcion, "", tamano, unidad, embalaje, unidadesEmbalaje, "");
            this.pg.agregarProducto(productos, this.dataGridView_productos);
        }

        /// <summary>
        /// Llena con las filas de la grilla una tabla cuyas columnas son columnas de la grilla.
        /// </summary>
        private DataTable getProductos(DataTable productos)
        {
            // Each cell is matched to a table column by name; a null cell value is stored as
            // DBNull so the row can still be added.
            foreach (DataGridViewRow fila in this.dataGridView_productos.Rows)
            {
                DataRow p = productos.NewRow();
                foreach (DataColumn columna in productos.Columns)
                    p[columna] = fila.Cells[columna.ColumnName].Value ?? DBNull.Value;
                productos.Rows.Add(p);
            }
            return productos;
        }

        private void setEncabezado()
        {
            this.m = new Obj_Mercaderia();
            this.m.NombreSolicitante = this.textBox_solicitante.Text.Trim();
            this.m.Destinatario = this.textBox_destinatario.Text.Trim();
            // The dots are stripped from the RUT, so "12.345.678-9" becomes "12345678-9"; the
            // driver RUT below is handled the same way.
            this.m.RutDestinatario = this.textBox_rutDestinatario.Text.Replace(".", "").Trim();
            this.m.DireccionDestinatario = this.textBox_direccion.Text.Trim();
            this.m.ComunaDestinatario = this.textBox_comuna.Text.Trim();
            // The name comes from the combo's Text, so a driver name typed into the box is also
            // saved.
            this.m.Chofer = this.comboBox_chofer.Text.Trim();
            this.m.RutChofer = this.textBox_rutChofer.Text.Replace(".", "").Trim();
            this.m.PatenteChofer = this.textBox_patente.Text.Trim();
            this.d = new Obj_Despacho();
            this.d.FechaEgreso = this.dateTimePicker_fecha.Value.Date;
            this.d.Motivo = this.textBox_motivo.Text.Trim();
            this.b = new Obj_Bodega();
            // When no warehouse is selected, SelectedValue is null and Convert.ToInt32 gives 0.
            this.b.Cod_Bodega = Convert.ToInt32(this.comboBox_bodega.SelectedValue);
            this.b.Descripcion = this.comboBox_bodega.Text;
            this.em = new Obj_Empresa();
            this.em.RutCompleto = this.comboBox_empresa.SelectedValue.ToString();
            this.em.Nombre_Fantasia = this.comboBox_empresa.Text;
        }
        #endregion

        #region Eventos
        private void comboBox_empresa_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The "as" cast yields null whenever the selected value is not a string, and in that
            // case the warehouse list is left unchanged.
            string rut = this.comboBox_empresa.SelectedValue as string;
            if (rut != null)
                this.comboBox_bodega.DataSource = new BD_Empresa().getBodegas(rut);
        }

        private void comboBox_chofer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when SelectedIndex is -1, as it is after the constructor runs.
            DataRowView chofer = this.comboBox_chofer.SelectedItem as DataRowView;
            if (chofer == null)
                return;
            this.textBox_rutChofer.Text = chofer["Rut Chofer"].ToString();
            this.textBox_patente.Text = chofer["Patente"].ToString();
        }

        private void button_agregarProducto_Click(object sender, EventArgs e)
        {
            // The form passes itself to G_Buscador4 so the chosen product can come back through
            // setProducto; Ofrece below opens the same search for offered products.
            new G_Buscador4("G_SolicitarMercaderia", this, S_BusquedaEnum.Tipo.Producto, true, "", false).Show(this);
        }

        private void button_agregarOfrecido_Click(object sender, EventArgs e)
        {
            new G_Buscador4("G_SolicitarMercaderia", this, S_BusquedaEnum.Tipo.Ofrece, true, "", false).Show(this);
        }

        /// <summary>
        /// Total Producto es la cantidad por las unidades de cada embalaje.
        /// </summary>
        private void dataGridView_productos_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only edits to Cantidad in real rows are handled; header cells have a RowIndex of -1.
            if (e.RowIndex < 0 || !this.dataGridView_productos.Columns[e.ColumnIndex].Name.Equals("Cantidad"))
                return;
            DataGridViewRow fila = this.dataGridView_productos.Rows[e.RowIndex];
            // For example, Cantidad 3 and Unidades x Embalaje 12 give a Total Producto of 36. A
            // value that is not a decimal leaves the total unchanged.
            if (fila.Cells["Cantidad"].Value is decimal)
                fila.Cells["Total Producto"].Value = (decimal)fila.Cells["Cantidad"].Value * Convert.ToDecimal(fila.Cells["Unidades x Embalaje"].Value);
        }

        private void button_guardar_Click(object sender, EventArgs e)
        {
            // Commits the cell still being edited, so the checks below see the quantity the user
            // just typed.
            this.dataGridView_productos.EndEdit();
            if (this.dataGridView_productos.Rows.Count == 0)
            {
                new S_Excepcion("E", "Debe agregar al menos un producto a la solicitud.");
                return;
            }
            // Validation stops at the first row whose quantity is missing, not a decimal, or zero
            // or less, and nothing is saved.
            foreach (DataGridViewRow fila in this.dataGridView_productos.Rows)
                if (!(fila.Cells["Cantidad"].Value is decimal) || (decimal)fila.Cells["Cantidad"].Value <= 0)
                {
                    new S_Excepcion("E", "Falta la cantidad del producto " + fila.Cells["Producto"].Value + ".");
                    return;
                }
            try
            {
                // Runs inside the try block, so an error while reading the header combos is
                // reported in the same way as a failed save.
                this.setEncabezado();
                new BD_Despacho().guardarDespacho(this.m, this.d, this.b, this.em, this.getProductos(this.pg.getDTProductos()));
                // Reads Cod_Despacho from d after guardarDespacho returns.
                this.label_numero.Text = "Solicitud N° " + this.d.Cod_Despacho;
                // The save button is disabled after success, so each form saves at most once; if
                // the save fails, the form stays editable.
                this.button_guardar.Enabled = false;
                this.dataGridView_productos.ReadOnly = true;
                this.button_vistaPrevia.Enabled = true;
                this.button_imprimir.Enabled = true;
                new S_Excepcion("I", "Solicitud guardada con el N° " + this.d.Cod_Despacho + ".");
            }
            catch (Exception ex)
            {
                new S_Excepcion("E", "No se pudo guardar la solicitud.\n\n" + ex.Message);
            }
        }

        private void button_vistaPrevia_Click(object sender, EventArgs e)
        {
            P_Solicitud p = new P_Solicitud();
            // Fills P_Solicitud's own product table from the grid, together with the header
            // objects from the last save.
            p.Preliminar(this.getProductos(p.getDTProductos()), this, this.m, this.d, this.b, this.em);
        }

        private void button_imprimir_Click(object sender, EventArgs e)
        {
            try
            {
                P_Solicitud p = new P_Solicitud();
                p.Imprimir(this.getProductos(p.getDTProductos()), this.m, this.d, this.b, this.em);
            }
            catch (Exception ex)
            {
                new S_Excepcion("E", ex.Message + "\n\n" + ex.InnerException.Message);
            }
        }

        private void button_cerrar_Click(object sender, EventArgs e)
        {
            // Disposing the form also closes its window.
            this.Dispose();
        }
        #endregion

        #region Diseñador
        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel_encabezado;
        private TextBox textBox_solicitante;
        private DateTimePicker dateTimePicker_fecha;
        private TextBox textBox_destinatario;
        private TextBox textBox_rutDestinatario;
        private TextBox textBox_direccion;
        private TextBox textBox_comuna;
        private ComboBox comboBox_empresa;
        private ComboBox comboBox_bodega;
        private ComboBox comboBox_chofer;
        private TextBox textBox_rutChofer;
        private TextBox textBox_patente;
        private TextBox textBox_motivo;
        private Button button_agregarProducto;
        private Button button_agregarOfrecido;
        private DataGridView dataGridView_productos;
        private Button button_guardar;
        private Button button_vistaPrevia;
        private Button button_imprimir;
        private Button button_cerrar;
        private Label label_numero;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The header loop places field i in row i / 3, with its label in column (i % 3) * 2 and
        /// the field in the next column; for example, textBox_comuna (i = 7) goes in row 2, label
        /// in column 2, field in column 3. Null entries leave their cells empty.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel_encabezado = new TableLayoutPanel();
            this.textBox_solicitante = new TextBox();
            this.dateTimePicker_fecha = new DateTimePicker();
            this.textBox_destinatario = new TextBox();
            this.textBox_rutDestinatario = new TextBox();
            this.textBox_direccion = new TextBox();
            this.textBox_comuna = new TextBox();
            this.comboBox_empresa = new ComboBox();
            this.comboBox_bodega = new ComboBox();
            this.comboBox_chofer = new ComboBox();
            this.textBox_rutChofer = new TextBox();
            this.textBox_patente = new TextBox();
            this.textBox_motivo = new TextBox();
            this.button_agregarProducto = new Button();
            this.button_agregarOfrecido = new Button();
            this.dataGridView_productos = new DataGridView();
            this.button_guardar = new Button();
            this.button_vistaPrevia = new Button();
            this.button_imprimir = new Button();
            this.button_cerrar = new Button();
            this.label_numero = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_productos)).BeginInit();
            this.tableLayoutPanel_encabezado.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel_encabezado: etiqueta y campo, tres pares por fila
            // 
            this.tableLayoutPanel_encabezado.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel_encabezado.ColumnCount = 6;
            this.tableLayoutPanel_encabezado.RowCount = 6;
            this.tableLayoutPanel_encabezado.Location = new System.Drawing.Point(12, 12);
            this.tableLayoutPanel_encabezado.Name = "tableLayoutPanel_encabezado";
            this.tableLayoutPanel_encabezado.Size = new System.Drawing.Size(860, 150);
            Control[] campos = new Control[] {
                this.textBox_solicitante, this.dateTimePicker_fecha, null,
                this.textBox_destinatario, this.textBox_rutDestinatario, null,
                this.textBox_direccion, this.textBox_comuna, null,
                this.comboBox_empresa, this.comboBox_bodega, null,
                this.comboBox_chofer, this.textBox_rutChofer, this.textBox_patente };
            string[] etiquetas = new string[] {
                "Solicitante:", "Fecha:", null,
                "Destinatario:", "Rut Destinatario:", null,
                "Dirección:", "Comuna:", null,
                "Empresa Origen:", "Bodega Origen:", null,
                "Chofer:", "Rut Chofer:", "Patente:" };
            for (int i = 0; i < campos.Length; i++)
            {
                if (campos[i] == null)
                    continue;
                this.tableLayoutPanel_encabezado.Controls.Add(new Label { Text = etiquetas[i], AutoSize = true, Anchor = AnchorStyles.Left }, (i % 3) * 2, i / 3);
                campos[i].Dock = DockStyle.Fill;
                this.tableLayoutPanel_encabezado.Controls.Add(campos[i], (i % 3) * 2 + 1, i / 3);
            }
            this.textBox_solicitante.Name = "textBox_solicitante";
            this.dateTimePicker_fecha.Format = DateTimePickerFormat.Short;
            this.dateTimePicker_fecha.Name = "dateTimePicker_fecha";
            this.textBox_destinatario.Name = "textBox_destinatario";
            this.textBox_rutDestinatario.Name = "textBox_rutDestinatario";
            this.textBox_direccion.Name = "textBox_direccion";
            this.textBox_comuna.Name = "textBox_comuna";
            this.comboBox_empresa.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_empresa.Name = "comboBox_empresa";
            this.comboBox_empresa.SelectedIndexChanged += new EventHandler(this.comboBox_empresa_SelectedIndexChanged);
            this.comboBox_bodega.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_bodega.Name = "comboBox_bodega";
            this.comboBox_chofer.Name = "comboBox_chofer";
            this.comboBox_chofer.SelectedIndexChanged += new EventHandler(this.comboBox_chofer_SelectedIndexChanged);
            this.textBox_rutChofer.Name = "textBox_rutChofer";
            this.textBox_patente.Name = "textBox_patente";
            // 
            // textBox_motivo
            // 
            this.tableLayoutPanel_encabezado.Controls.Add(new Label { Text = "Motivo:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 5);
            this.tableLayoutPanel_encabezado.Controls.Add(this.textBox_motivo, 1, 5);
            this.tableLayoutPanel_encabezado.SetColumnSpan(this.textBox_motivo, 5);
            this.textBox_motivo.Dock = DockStyle.Fill;
            this.textBox_motivo.Name = "textBox_motivo";
            // 
            // button_agregarProducto
            // 
            this.button_agregarProducto.Location = new System.Drawing.Point(12, 175);
            this.button_agregarProducto.Name = "button_agregarProducto";
            this.button_agregarProducto.Size = new System.Drawing.Size(150, 23);
            this.button_agregarProducto.Text = "Agregar Producto";
            this.button_agregarProducto.Click += new EventHandler(this.button_agregarProducto_Click);
            // 
            // button_agregarOfrecido
            // 
            this.button_agregarOfrecido.Location = new System.Drawing.Point(170, 175);
            this.button_agregarOfrecido.Name = "button_agregarOfrecido";
            this.button_agregarOfrecido.Size = new System.Drawing.Size(180, 23);
            this.button_agregarOfrecido.Text = "Agregar Producto Ofrecido";
            this.button_agregarOfrecido.Click += new EventHandler(this.button_agregarOfrecido_Click);
            // 
            // label_numero
            // 
            this.label_numero.AutoSize = true;
            this.label_numero.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.label_numero.Location = new System.Drawing.Point(600, 178);
            this.label_numero.Name = "label_numero";
            this.label_numero.Text = "Solicitud sin guardar";
            // 
            // dataGridView_productos
            // 
            this.dataGridView_productos.AllowUserToAddRows = false;
            this.dataGridView_productos.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridView_productos.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView_productos.Location = new System.Drawing.Point(12, 205);
            this.dataGridView_productos.Name = "dataGridView_productos";
            this.dataGridView_productos.RowHeadersWidth = 15;
            this.dataGridView_productos.Size = new System.Drawing.Size(860, 300);
            this.dataGridView_productos.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridView_productos_CellValueChanged);
            // 
            // botones
            // 
            this.button_guardar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.button_guardar.Location = new System.Drawing.Point(12, 515);
            this.button_guardar.Name = "button_guardar";
            this.button_guardar.Size = new System.Drawing.Size(90, 23);
            this.button_guardar.Text = "Guardar";
            this.button_guardar.Click += new EventHandler(this.button_guardar_Click);
            this.button_vistaPrevia.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.button_vistaPrevia.Enabled = false;
            this.button_vistaPrevia.Location = new System.Drawing.Point(110, 515);
            this.button_vistaPrevia.Name = "button_vistaPrevia";
            this.button_vistaPrevia.Size = new System.Drawing.Size(90, 23);
            this.button_vistaPrevia.Text = "Vista Previa";
            this.button_vistaPrevia.Click += new EventHandler(this.button_vistaPrevia_Click);
            this.button_imprimir.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.button_imprimir.Enabled = false;
            this.button_imprimir.Location = new System.Drawing.Point(208, 515);
            this.button_imprimir.Name = "button_imprimir";
            this.button_imprimir.Size = new System.Drawing.Size(90, 23);
            this.button_imprimir.Text = "Imprimir";
            this.button_imprimir.Click += new EventHandler(this.button_imprimir_Click);
            this.button_cerrar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_cerrar.Image = Mercaderia.Properties.Resources.cross;
            this.button_cerrar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_cerrar.Location = new System.Drawing.Point(797, 515);
            this.button_cerrar.Name = "button_cerrar";
            this.button_cerrar.Size = new System.Drawing.Size(75, 23);
            this.button_cerrar.Text = "Cerrar   ";
            this.button_cerrar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_cerrar.Click += new EventHandler(this.button_cerrar_Click);
            // 
            // G_SolicitarMercaderia
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 550);
            this.Controls.Add(this.tableLayoutPanel_encabezado);
            this.Controls.Add(this.button_agregarProducto);
            this.Controls.Add(this.button_agregarOfrecido);
            this.Controls.Add(this.label_numero);
            this.Controls.Add(this.dataGridView_productos);
            this.Controls.Add(this.button_guardar);
            this.Controls.Add(this.button_vistaPrevia);
            this.Controls.Add(this.button_imprimir);
            this.Controls.Add(this.button_cerrar);
            this.Name = "G_SolicitarMercaderia";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Solicitud de Mercadería";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_productos)).EndInit();
            this.tableLayoutPanel_encabezado.ResumeLayout(false);
            this.tableLayoutPanel_encabezado.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
