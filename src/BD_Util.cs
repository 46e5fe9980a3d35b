using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Util;

namespace Mercaderia
{
    public class BD_Util
    {
        #region metodos
        /// <summary>
        /// Nombres de las columnas de la consulta del método BD_ que se nombra, leídos de la
        /// consulta misma sin filas.
        /// </summary>
        public ArrayList getNombreColumnas(string metodo)
        {
            SqlCommand comando = new SqlCommand();
            comando.Connection = S_ConexionBD.getConexion();
            comando.CommandText = "select * from (" + getConsulta(metodo, comando) + ") t where 1=0";
            ArrayList columnas = new ArrayList();
            foreach (DataColumn columna in ConsultaBD.GetTabla(comando).Columns)
                columnas.Add(columna.ColumnName);
            return columnas;
        }

        /// <summary>
        /// Ejecuta la consulta del método BD_ que se nombra con los filtros de G_Buscador4.
        /// "Cualquiera": filas donde alguna columna contiene la palabra (vacía, todas las filas).
        /// "Avanzado": el filtro es el trozo SQL de G_Buscador4 y se agrega tal cual al where.
        /// </summary>
        internal DataTable buscar(string metodo, string filtro, string tipoFiltro, string filtro_adicional,
            bool primeros200, string seleccion = "*", string agrupar = "")
        {
            SqlCommand comando = new SqlCommand();
            comando.Connection = S_ConexionBD.getConexion();
            string condicion = "";
            if (tipoFiltro.Equals("Avanzado"))
                condicion = filtro;
            else if (!filtro.Equals(""))
            {
                comando.Parameters.AddWithValue("@palabra", "%" + filtro + "%");
                foreach (string columna in getNombreColumnas(metodo))
                    condicion += (condicion.Equals("") ? " and ([" : " or [") + columna + "] like @palabra";
                condicion += ")";
            }
            comando.CommandText = "select " + (primeros200 ? "top 200 " : "") + seleccion +
                " from (" + getConsulta(metodo, comando) + ") t where 1=1" + condicion + " " + filtro_adicional + agrupar;
            return ConsultaBD.GetTabla(comando);
        }

        /// <summary>
        /// Muestra un embalaje guardado como valor de TiposEmbalaje con su descripción.
        /// </summary>
        internal static string getEmbalaje(string columna, SqlCommand comando)
        {
            string caso = "case " + columna;
            foreach (S_Enumerador.TiposEmbalaje tipo in Enum.GetValues(typeof(S_Enumerador.TiposEmbalaje)))
            {
                string nombre = "@embalaje" + (int)tipo;
                if (!comando.Parameters.Contains(nombre))
                    comando.Parameters.AddWithValue(nombre, tipo.GetDescription());
                caso += " when " + (int)tipo + " then " + nombre;
            }
            return caso + " end";
        }

        private string getConsulta(string metodo, SqlCommand comando)
        {
            switch (metodo)
            {
                case "getProductos": return BD_Producto.consultaProductos;
                case "getProductosOfrecidosNoOfrecidos": return BD_Producto.getConsultaOfrecidos(comando);
                case "getDespachos": return BD_Despacho.consultaDespachos;
                case "getDetalleDespacho": return BD_Despacho.getConsultaDetalle(comando);
            }
            throw new ArgumentException("Consulta desconocida: " + metodo);
        }
        #endregion
    }
}
