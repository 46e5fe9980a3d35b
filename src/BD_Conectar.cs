using Util;

namespace Mercaderia
{
    public class BD_Conectar
    {
        /// <summary>
        /// Arma la cadena de conexión con los datos y la prueba; si falla, lanza el mensaje de
        /// S_ConexionBD.
        /// </summary>
        public void Conectar(Obj_Conectar datos)
        {
            S_ConexionBD.setConnectionStringBuilder(datos);
            S_ConexionBD.getConexion();
        }
    }
}
