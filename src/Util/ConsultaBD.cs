using System.Data;
using System.Data.SqlClient;

namespace Util
{
    public static class ConsultaBD
    {
        /// <summary>
        /// Ejecuta el comando y devuelve sus filas en una tabla.
        /// </summary>
        public static DataTable GetTabla(SqlCommand comando)
        {
            DataTable tabla = new DataTable();
            using (SqlDataAdapter adaptador = new SqlDataAdapter(comando))
                adaptador.Fill(tabla);
            return tabla;
        }
    }
}
