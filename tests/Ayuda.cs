/*
 * Helpers that the xUnit tests share: they set up the program's connection from the server named
 * in its settings file, under the es-CL culture, run SQL directly with numbered parameters, add
 * rows tagged with unique words, find controls by name, pump the message loop until a condition
 * holds, and answer modal dialogs from a timer while a test's action blocks. The assembly
 * attribute turns off parallel test runs.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Mercaderia;
using Util;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Mercaderia.Tests
{
    /// <summary>
    /// What the tests share: the login of the stand-in (server from the program's own settings file),
    /// rows of their own, the forms' controls by name, and the modal dialogs that a user would answer.
    /// </summary>
    static class Ayuda
    {
        /// <summary>
        /// Only the server comes from the settings; the user is fixed, and the password has a
        /// default that a caller can override.
        /// </summary>
        public static Obj_Conectar Datos(string contrasena = "compras2026")
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(typeof(G_Principal).Assembly.Location);
            return new Obj_Conectar { Servidor = config.AppSettings.Settings["Servidor"].Value, Nombre_Usuario = "compras", Contrasena = contrasena };
        }

        public static void Conectar()
        {
            // Sets es-CL on the calling thread only, so numbers formatted by the code under test
            // use that culture's separators, e.g. 1.234,5.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("es-CL");
            StaticHelper.setConexion(Datos());
        }

        /// <summary>A word that only this test's rows hold.</summary>
        public static string Palabra() { return "prueba" + Guid.NewGuid().ToString("N").Substring(0, 8); }

        public static object Ejecutar(string sql, params object[] valores)
        {
            SqlConnection con = S_ConexionBD.getConexion();
            con.Open();
            try
            {
                SqlCommand comando = new SqlCommand(sql, con);
                for (int i = 0; i < valores.Length; i++)
                    comando.Parameters.AddWithValue("@p" + i, valores[i]);
                return comando.ExecuteScalar();
            }
            finally { con.Close(); }
        }

        public static int NuevoProducto(string nombre)
        {
            // The batch inserts and then selects the new key; Convert.ToInt32 takes whatever
            // numeric type the scalar comes back as.
            return Convert.ToInt32(Ejecutar("insert into PRODUCTO (NOMBRE, TAMANO, UNIDAD_MEDIDA) values (@p0, 1.5, 'KG'); select scope_identity();", nombre));
        }

        public static T Control<T>(Control padre, string nombre) where T : Control
        {
            // Searches every level below padre; Single throws when no control or more than one
            // control has that name.
            return (T)padre.Controls.Find(nombre, true).Single();
        }

        public static void Esperar(Func<bool> condicion, int segundos = 10)
        {
            DateTime fin = DateTime.Now.AddSeconds(segundos);
            // On timeout this just returns, so the caller must check the condition itself;
            // DoEvents lets timers and form events run on this thread.
            while (!condicion() && DateTime.Now < fin)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Runs the action while answering each message box (its text is kept), accepting the print dialog
        /// and, when a file is asked for, giving it this file.
        /// </summary>
        public static List<string> Responder(Action accion, string archivo = null)
        {
            List<string> mensajes = new List<string>();
            // A Windows Forms timer ticks on this thread's message loop, which keeps running
            // inside the modal loops that accion opens, so the handler can answer their dialogs
            // while accion is blocked.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // The list is copied because closing a form changes OpenForms during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // These are private members of the Windows Forms implementation; where one is
                    // absent, GetField gives null and the next step throws.
                    BindingFlags privado = BindingFlags.NonPublic | BindingFlags.Instance;
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        mensajes.Add((string)f.GetType().GetField("msgbox_text", privado).GetValue(f));
                        f.Close();
                    }
                    else if (f.GetType().Name == "DialogForm")
                    {
                        object dialogo = f.GetType().GetField("owner", privado).GetValue(f);
                        if (dialogo is PrintDialog)
                            ((Button)typeof(PrintDialog).GetField("accept_button", privado).GetValue(dialogo)).PerformClick();
                        else if (archivo != null)
                        {
                            ComboBox nombre = (ComboBox)typeof(FileDialog).GetField("fileNameComboBox", privado).GetValue(dialogo);
                            nombre.Text = archivo;
                            typeof(FileDialog).GetMethod("OnClickOpenSaveButton", privado).Invoke(dialogo, new object[] { null, EventArgs.Empty });
                        }
                    }
                }
            };
            timer.Start();
            // The timer is disposed even when accion throws, so it stops answering dialogs once
            // the action ends.
            try { accion(); }
            finally { timer.Dispose(); }
            return mensajes;
        }
    }
}
