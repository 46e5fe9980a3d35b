using System.Windows.Forms;

namespace Util
{
    /// <summary>
    /// Muestra un mensaje al usuario: tipo "E" es un error, "I" una información.
    /// </summary>
    public class S_Excepcion
    {
        public S_Excepcion(string tipo, string mensaje)
        {
            if (tipo == "E")
                MessageBox.Show(mensaje, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
                MessageBox.Show(mensaje, "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
