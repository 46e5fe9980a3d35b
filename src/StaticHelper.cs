using System.Data;
using System.Data.SqlClient;
using Util;

namespace Mercaderia
{
    public static class StaticHelper
    {
        static DataTable choferesPatentes;

        #region manipular listas
        // Metodos que son de uso comun entre varios formularios
        // se dejaron estáticos para mejor uso de memoria

        #region choferes
        internal static DataTable getChoferesYpatentes()
        {
            // The query runs once per process; later calls return the cached table. Each name and
            // RUT pair gives one row, with the highest plate value of that driver.
            if(choferesPatentes == null)
            {
                SqlCommand comando = new SqlCommand(
                "select d.CHOFER as [Chofer], d.RUT_CHOFER as [Rut Chofer], max(d.PATENTE) as [Patente] "+
                    "from DESPACHO d "+
                    "where d.CHOFER is not null "+
                    "group by CHOFER,RUT_CHOFER "+
                    "order by [Chofer]",
                S_ConexionBD.getConexion());
                choferesPatentes = ConsultaBD.GetTabla(comando);
            }
            return choferesPatentes;
        }
        #endregion
        #endregion

        #region conexion a B.D.
        public static void setConexion(System.Data.SqlClient.SqlConnection con)
        {
            Mercaderia.S_ConexionBD.setConexion(con);
        }

        public static void setConexion(Obj_Conectar con)
        {
            // This overwrites Base_Datos on the caller's object before connecting.
            con.Base_Datos = "Compras"; // el cs es para la base de datos de compras
            new BD_Conectar().Conectar(con);
        }

        static Obj_Conectar datosConexion;

        /// <summary>
        /// Datos de conexion enviados por la dll
        /// </summary>
        public static Obj_Conectar DatosConexion
        {
            get { return StaticHelper.datosConexion; }
            set { StaticHelper.datosConexion = value; }
        }
        #endregion
    }
}
