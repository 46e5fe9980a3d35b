/*
 * The main window. It connects with the typed user and password plus the server from the app
 * settings. It enables the menu only after the connection succeeds, and disables it again after a
 * failure. The menu opens the request form, the dispatch detail and six searches. Each search item
 * carries its S_BusquedaEnum.Tipo in Tag, and all of them share one click handler. Closing the
 * window calls S_ConexionBD.Desconectar.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using Util;

namespace Mercaderia
{
    public class G_Principal : Form
    {
        #region Constructor
        public G_Principal()
        {
            this.InitializeComponent();
            // Keeps every form closed until button_conectar_Click succeeds.
            this.menuStrip1.Enabled = false;
            // toolStripMenuItem_buscar_Click casts Tag to the search type. Every item wired to
            // that handler needs its Tag set here, or the unboxing fails.
            this.toolStripMenuItem_productos.Tag = S_BusquedaEnum.Tipo.Producto;
            this.toolStripMenuItem_ofrece.Tag = S_BusquedaEnum.Tipo.Ofrece;
            this.toolStripMenuItem_ofreceProveedor.Tag = S_BusquedaEnum.Tipo.Ofrece_Proveedor;
            this.toolStripMenuItem_egresos.Tag = S_BusquedaEnum.Tipo.Despacho;
            this.toolStripMenuItem_despachados.Tag = S_BusquedaEnum.Tipo.DetalleDespacho;
            this.toolStripMenuItem_totalizados.Tag = S_BusquedaEnum.Tipo.DetalleDespachoTotalizado;
        }
        #endregion

        #region Eventos
        private void G_Principal_Shown(object sender, EventArgs e)
        {
            // Closes the splash screen once the window is first shown, then brings the window to
            // the front.
            Program.CloseSplash();
            this.Activate();
        }

        private void G_Principal_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Releases the shared connection when the main window closes.
            S_ConexionBD.Desconectar();
        }

        private void button_conectar_Click(object sender, EventArgs e)
        {
            Obj_Conectar datos = new Obj_Conectar();
            // The server comes from the "Servidor" app setting. The user name is trimmed, but the
            // password is not, so its spaces count.
            datos.Servidor = ConfigurationManager.AppSettings["Servidor"];
            datos.Nombre_Usuario = this.textBox_usuario.Text.Trim();
            datos.Contrasena = this.textBox_contrasena.Text;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Throws if the connection cannot be built or tested. The catch below shows the
                // message.
                StaticHelper.setConexion(datos);
                this.label_estado.Text = "Conectado a " + datos.Servidor + " como " + datos.Nombre_Usuario;
                this.menuStrip1.Enabled = true;
            }
            catch (Exception ex)
            {
                this.label_estado.Text = "Sin conexión";
                // Disables the menu even if an earlier connection had worked.
                this.menuStrip1.Enabled = false;
                new S_Excepcion("E", ex.Message);
            }
            finally
            {
                // Restores the cursor on both success and failure.
                this.Cursor = Cursors.Default;
            }
        }

        private void toolStripMenuItem_solicitar_Click(object sender, EventArgs e)
        {
            new G_SolicitarMercaderia().Show(this);
        }

        private void toolStripMenuItem_detalleEgreso_Click(object sender, EventArgs e)
        {
            new G_DetalleEgreso().Show(this);
        }

        private void toolStripMenuItem_buscar_Click(object sender, EventArgs e)
        {
            // sender is the clicked item, and its Tag holds the search type set in the
            // constructor.
            S_BusquedaEnum.Tipo tipo = (S_BusquedaEnum.Tipo)((ToolStripMenuItem)sender).Tag;
            new G_Buscador4("G_Principal", this, tipo, false, "", false).Show(this);
        }
        #endregion

        #region Diseñador
        private System.ComponentModel.IContainer components = null;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem toolStripMenuItem_solicitudes;
        private ToolStripMenuItem toolStripMenuItem_solicitar;
        private ToolStripMenuItem toolStripMenuItem_detalleEgreso;
        private ToolStripMenuItem toolStripMenuItem_busquedas;
        private ToolStripMenuItem toolStripMenuItem_productos;
        private ToolStripMenuItem toolStripMenuItem_ofrece;
        private ToolStripMenuItem toolStripMenuItem_ofreceProveedor;
        private ToolStripMenuItem toolStripMenuItem_egresos;
        private ToolStripMenuItem toolStripMenuItem_despachados;
        private ToolStripMenuItem toolStripMenuItem_totalizados;
        private GroupBox groupBox_conexion;
        private Label label_usuario;
        private TextBox textBox_usuario;
        private Label label_contrasena;
        private TextBox textBox_contrasena;
        private Button button_conectar;
        private Label label_estado;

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
            this.menuStrip1 = new MenuStrip();
            this.toolStripMenuItem_solicitudes = new ToolStripMenuItem();
            this.toolStripMenuItem_solicitar = new ToolStripMenuItem();
            this.toolStripMenuItem_detalleEgreso = new ToolStripMenuItem();
            this.toolStripMenuItem_busquedas = new ToolStripMenuItem();
            this.toolStripMenuItem_productos = new ToolStripMenuItem();
            this.toolStripMenuItem_ofrece = new ToolStripMenuItem();
            this.toolStripMenuItem_ofreceProveedor = new ToolStripMenuItem();
            this.toolStripMenuItem_egresos = new ToolStripMenuItem();
            this.toolStripMenuItem_despachados = new ToolStripMenuItem();
            this.toolStripMenuItem_totalizados = new ToolStripMenuItem();
            this.groupBox_conexion = new GroupBox();
            this.label_usuario = new Label();
            this.textBox_usuario = new TextBox();
            this.label_contrasena = new Label();
            this.textBox_contrasena = new TextBox();
            this.button_conectar = new Button();
            this.label_estado = new Label();
            this.menuStrip1.SuspendLayout();
            this.groupBox_conexion.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripMenuItem_solicitudes,
            this.toolStripMenuItem_busquedas});
            this.menuStrip1.Name = "menuStrip1";
            // 
            // toolStripMenuItem_solicitudes
            // 
            this.toolStripMenuItem_solicitudes.DropDownItems.AddRange(new ToolStripItem[] {
            this.toolStripMenuItem_solicitar,
            this.toolStripMenuItem_detalleEgreso});
            this.toolStripMenuItem_solicitudes.Name = "toolStripMenuItem_solicitudes";
            this.toolStripMenuItem_solicitudes.Text = "&Solicitudes";
            this.toolStripMenuItem_solicitar.Name = "toolStripMenuItem_solicitar";
            this.toolStripMenuItem_solicitar.Text = "Solicitar Mercadería";
            this.toolStripMenuItem_solicitar.Click += new EventHandler(this.toolStripMenuItem_solicitar_Click);
            this.toolStripMenuItem_detalleEgreso.Name = "toolStripMenuItem_detalleEgreso";
            this.toolStripMenuItem_detalleEgreso.Text = "Detalle de Egreso";
            this.toolStripMenuItem_detalleEgreso.Click += new EventHandler(this.toolStripMenuItem_detalleEgreso_Click);
            // 
            // toolStripMenuItem_busquedas
            // 
            this.toolStripMenuItem_busquedas.DropDownItems.AddRange(new ToolStripItem[] {
            this.toolStripMenuItem_productos,
            this.toolStripMenuItem_ofrece,
            this.toolStripMenuItem_ofreceProveedor,
            this.toolStripMenuItem_egresos,
            this.toolStripMenuItem_despachados,
            this.toolStripMenuItem_totalizados});
            this.toolStripMenuItem_busquedas.Name = "toolStripMenuItem_busquedas";
            this.toolStripMenuItem_busquedas.Text = "&Búsquedas";
            this.toolStripMenuItem_productos.Name = "toolStripMenuItem_productos";
            this.toolStripMenuItem_productos.Text = "Productos";
            this.toolStripMenuItem_productos.Click += new EventHandler(this.toolStripMenuItem_buscar_Click);
            this.toolStripMenuItem_ofrece.Name = "toolStripMenuItem_ofrece";
            this.toolStripMenuItem_ofrece.Text = "Productos ofrecidos";
            this.toolStripMenuItem_ofrece.Click += new EventHandler(this.toolStripMenuItem_buscar_Click);
            this.toolStripMenuItem_ofreceProveedor.Name = "toolStripMenuItem_ofreceProveedor";
            this.toolStripMenuItem_ofreceProveedor.Text = "Productos ofrecidos por proveedor";
            this.toolStripMenuItem_ofreceProveedor.Click += new EventHandler(this.toolStripMenuItem_buscar_Click);
            this.toolStripMenuItem_egresos.Name = "toolStripMenuItem_egresos";
            this.toolStripMenuItem_egresos.Text = "Egresos";
            this.toolStripMenuItem_egresos.Click += new EventHandler(this.toolStripMenuItem_buscar_Click);
            this.toolStripMenuItem_despachados.Name = "toolStripMenuItem_despachados";
            this.toolStripMenuItem_despachados.Text = "Productos despachados";
            this.toolStripMenuItem_despachados.Click += new EventHandler(this.toolStripMenuItem_buscar_Click);
            this.toolStripMenuItem_totalizados.Name = "toolStripMenuItem_totalizados";
            this.toolStripMenuItem_totalizados.Text = "Productos despachados totalizados";
            this.toolStripMenuItem_totalizados.Click += new EventHandler(this.toolStripMenuItem_buscar_Click);
            // 
            // groupBox_conexion
            // 
            this.groupBox_conexion.Controls.Add(this.label_usuario);
            this.groupBox_conexion.Controls.Add(this.textBox_usuario);
            this.groupBox_conexion.Controls.Add(this.label_contrasena);
            this.groupBox_conexion.Controls.Add(this.textBox_contrasena);
            this.groupBox_conexion.Controls.Add(this.button_conectar);
            this.groupBox_conexion.Controls.Add(this.label_estado);
            this.groupBox_conexion.Location = new System.Drawing.Point(12, 40);
            this.groupBox_conexion.Name = "groupBox_conexion";
            this.groupBox_conexion.Size = new System.Drawing.Size(360, 140);
            this.groupBox_conexion.Text = "Conexión";
            this.label_usuario.AutoSize = true;
            this.label_usuario.Location = new System.Drawing.Point(15, 28);
            this.label_usuario.Text = "Usuario:";
            this.textBox_usuario.Location = new System.Drawing.Point(100, 25);
            this.textBox_usuario.Name = "textBox_usuario";
            this.textBox_usuario.Size = new System.Drawing.Size(240, 20);
            this.textBox_usuario.TabIndex = 0;
            this.label_contrasena.AutoSize = true;
            this.label_contrasena.Location = new System.Drawing.Point(15, 58);
            this.label_contrasena.Text = "Contraseña:";
            this.textBox_contrasena.Location = new System.Drawing.Point(100, 55);
            this.textBox_contrasena.Name = "textBox_contrasena";
            this.textBox_contrasena.PasswordChar = '*';
            this.textBox_contrasena.Size = new System.Drawing.Size(240, 20);
            this.textBox_contrasena.TabIndex = 1;
            this.button_conectar.Location = new System.Drawing.Point(265, 85);
            this.button_conectar.Name = "button_conectar";
            this.button_conectar.Size = new System.Drawing.Size(75, 23);
            this.button_conectar.TabIndex = 2;
            this.button_conectar.Text = "Conectar";
            this.button_conectar.UseVisualStyleBackColor = true;
            this.button_conectar.Click += new EventHandler(this.button_conectar_Click);
            this.label_estado.AutoSize = true;
            this.label_estado.Location = new System.Drawing.Point(15, 115);
            this.label_estado.Name = "label_estado";
            this.label_estado.Text = "Sin conexión";
            // 
            // G_Principal
            // 
            this.AcceptButton = this.button_conectar;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 195);
            this.Controls.Add(this.groupBox_conexion);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "G_Principal";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Solicitud de Mercadería";
            this.Shown += new EventHandler(this.G_Principal_Shown);
            this.FormClosed += new FormClosedEventHandler(this.G_Principal_FormClosed);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.groupBox_conexion.ResumeLayout(false);
            this.groupBox_conexion.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
