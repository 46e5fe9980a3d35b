/*
 * A form that shows one dispatch. The user types a number and presses Ver (or Enter), or opens
 * G_Buscador4 for dispatches. setCodEntrega then loads the header and products through
 * BD_Despacho. The header area is built at run time as one label and one read-only text box per
 * column of the header query. The panel has four columns, so the pairs fill it two per row.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Util;

namespace Mercaderia
{
    public class G_DetalleEgreso : Form
    {
        #region Constructor
        public G_DetalleEgreso()
        {
            this.InitializeComponent();
        }
        #endregion

        #region Metodos
        /// <summary>
        /// Muestra el encabezado y los productos del despacho de ese número. Un número que no es
        /// un despacho muestra un mensaje y limpia el formulario.
        /// </summary>
        public void setCodEntrega(string cod_entrega)
        {
            int numero;
            DataTable encabezado = null;
            // Text that is not a number leaves encabezado null, and it is handled like a dispatch
            // that does not exist.
            if (int.TryParse(cod_entrega.Trim(), out numero))
                encabezado = new BD_Despacho().getDespacho(numero);

            // Clears before the check, so a failed lookup does not leave the previous dispatch on
            // screen.
            this.tableLayoutPanel_encabezado.Controls.Clear();
            this.dataGridView_productos.DataSource = null;
            if (encabezado == null || encabezado.Rows.Count == 0)
            {
                this.textBox_codEgreso.Clear();
                // Reports the missing dispatch through S_Excepcion and returns with the form
                // empty.
                new S_Excepcion("E", "No existe el egreso N° " + cod_entrega + ".");
                return;
            }

            // Writes back the parsed number, so " 12 " shows as "12".
            this.textBox_codEgreso.Text = numero.ToString();
            foreach (DataColumn columna in encabezado.Columns)
            {
                object valor = encabezado.Rows[0][columna];
                // The label and the text box are added in order and fill the four-column panel
                // left to right: label, value, label, value.
                this.tableLayoutPanel_encabezado.Controls.Add(new Label { Text = columna.ColumnName + ":", AutoSize = true, Anchor = AnchorStyles.Left });
                // The text box is named after its column. Dates show in short date form. A DBNull
                // shows as an empty string, because its ToString is empty.
                this.tableLayoutPanel_encabezado.Controls.Add(new TextBox
                {
                    Name = columna.ColumnName,
                    ReadOnly = true,
                    Dock = DockStyle.Fill,
                    Text = valor is DateTime ? ((DateTime)valor).ToShortDateString() : valor.ToString()
                });
            }
            // The product grid gets its own query for the same number.
            this.dataGridView_productos.DataSource = new BD_Despacho().getProductosDespacho(numero);
            new S_Convertir().FillAllCells(this.dataGridView_productos, false);
        }
        #endregion

        #region Eventos
        private void button_ver_Click(object sender, EventArgs e)
        {
            this.setCodEntrega(this.textBox_codEgreso.Text);
        }

        private void button_buscar_Click(object sender, EventArgs e)
        {
            // Opens the dispatch search owned by this form and passes this form to it.
            new G_Buscador4("G_DetalleEgreso", this, S_BusquedaEnum.Tipo.Despacho, true, "", true).Show(this);
        }

        private void button_cerrar_Click(object sender, EventArgs e)
        {
            // Dispose closes the form and releases its controls.
            this.Dispose();
        }
        #endregion

        #region Diseñador
        private System.ComponentModel.IContainer components = null;
        private Label label_codEgreso;
        private TextBox textBox_codEgreso;
        private Button button_ver;
        private Button button_buscar;
        private TableLayoutPanel tableLayoutPanel_encabezado;
        private DataGridView dataGridView_productos;
        private Button button_cerrar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label_codEgreso = new Label();
            this.textBox_codEgreso = new TextBox();
            this.button_ver = new Button();
            this.button_buscar = new Button();
            this.tableLayoutPanel_encabezado = new TableLayoutPanel();
            this.dataGridView_productos = new DataGridView();
            this.button_cerrar = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_productos)).BeginInit();
            this.SuspendLayout();
            // 
            // label_codEgreso
            // 
            this.label_codEgreso.AutoSize = true;
            this.label_codEgreso.Location = new System.Drawing.Point(12, 15);
            this.label_codEgreso.Name = "label_codEgreso";
            this.label_codEgreso.Text = "N° Egreso:";
            // 
            // textBox_codEgreso
            // 
            this.textBox_codEgreso.Location = new System.Drawing.Point(90, 12);
            this.textBox_codEgreso.Name = "textBox_codEgreso";
            this.textBox_codEgreso.Size = new System.Drawing.Size(100, 20);
            this.textBox_codEgreso.TabIndex = 0;
            // 
            // button_ver
            // 
            this.button_ver.Location = new System.Drawing.Point(196, 10);
            this.button_ver.Name = "button_ver";
            this.button_ver.Size = new System.Drawing.Size(75, 23);
            this.button_ver.TabIndex = 1;
            this.button_ver.Text = "Ver";
            this.button_ver.Click += new EventHandler(this.button_ver_Click);
            // 
            // button_buscar
            // 
            this.button_buscar.Image = Mercaderia.Properties.Resources.hand_point;
            this.button_buscar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_buscar.Location = new System.Drawing.Point(277, 10);
            this.button_buscar.Name = "button_buscar";
            this.button_buscar.Size = new System.Drawing.Size(90, 23);
            this.button_buscar.TabIndex = 2;
            this.button_buscar.Text = "Buscar...";
            this.button_buscar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_buscar.Click += new EventHandler(this.button_buscar_Click);
            // 
            // tableLayoutPanel_encabezado: etiqueta y campo, dos pares por fila
            // 
            this.tableLayoutPanel_encabezado.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel_encabezado.ColumnCount = 4;
            this.tableLayoutPanel_encabezado.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tableLayoutPanel_encabezado.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel_encabezado.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tableLayoutPanel_encabezado.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel_encabezado.Location = new System.Drawing.Point(12, 45);
            this.tableLayoutPanel_encabezado.Name = "tableLayoutPanel_encabezado";
            this.tableLayoutPanel_encabezado.Size = new System.Drawing.Size(760, 200);
            // 
            // dataGridView_productos
            // 
            this.dataGridView_productos.AllowUserToAddRows = false;
            this.dataGridView_productos.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridView_productos.Location = new System.Drawing.Point(12, 255);
            this.dataGridView_productos.Name = "dataGridView_productos";
            this.dataGridView_productos.ReadOnly = true;
            this.dataGridView_productos.RowHeadersWidth = 15;
            this.dataGridView_productos.Size = new System.Drawing.Size(760, 250);
            // 
            // button_cerrar
            // 
            this.button_cerrar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_cerrar.Image = Mercaderia.Properties.Resources.cross;
            this.button_cerrar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_cerrar.Location = new System.Drawing.Point(697, 515);
            this.button_cerrar.Name = "button_cerrar";
            this.button_cerrar.Size = new System.Drawing.Size(75, 23);
            this.button_cerrar.Text = "Cerrar   ";
            this.button_cerrar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_cerrar.Click += new EventHandler(this.button_cerrar_Click);
            // 
            // G_DetalleEgreso
            // 
            this.AcceptButton = this.button_ver;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 550);
            this.Controls.Add(this.label_codEgreso);
            this.Controls.Add(this.textBox_codEgreso);
            this.Controls.Add(this.button_ver);
            this.Controls.Add(this.button_buscar);
            this.Controls.Add(this.tableLayoutPanel_encabezado);
            this.Controls.Add(this.dataGridView_productos);
            this.Controls.Add(this.button_cerrar);
            this.Name = "G_DetalleEgreso";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Detalle de Egreso";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_productos)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
