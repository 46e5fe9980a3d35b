/*
 * Builds the SQL for dispatch headers and dispatch lines, runs searches over them through
 * BD_Util.buscar, reads the header and products of one dispatch, and saves a new dispatch with its
 * lines. BD_Util.getConsulta wraps consultaDespachos and getConsultaDetalle as inner queries in
 * "select ... from (...) t". Their column aliases are therefore the names that filters, grouping
 * and callers work with. getConsultaDetalle registers packaging parameters on the command it is
 * given, so that same command must run the text. guardarDespacho writes the header and every line
 * in one transaction on a connection it opens and closes itself.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Obj_Compras;
using Util;

namespace Mercaderia
{
    public class BD_Despacho
    {
        #region consultas
        /// <summary>
        /// Inner joins to EMPRESA and BODEGA, so a dispatch whose company or warehouse row is
        /// missing does not appear. The bracketed aliases are the names getDespacho filters on and
        /// the labels G_DetalleEgreso shows.
        /// </summary>
        internal const string consultaDespachos =
            "select d.COD_DESPACHO as [Código Egreso], d.FECHA_EGRESO as [Fecha Egreso], d.MOTIVO as [Motivo], " +
            "d.SOLICITANTE as [Solicitante], d.DESTINATARIO as [Destinatario], d.RUT_DESTINATARIO as [Rut Destinatario], " +
            "d.DIRECCION as [Dirección], d.COMUNA as [Comuna], d.CHOFER as [Chofer], d.RUT_CHOFER as [Rut Chofer], " +
            "d.PATENTE as [Patente], e.NOMBRE_FANTASIA as [Empresa], b.DESCRIPCION as [Bodega] " +
            "from DESPACHO d join EMPRESA e on e.RUT_EMPRESA = d.RUT_EMPRESA join BODEGA b on b.COD_BODEGA = d.COD_BODEGA";

        internal static string getConsultaDetalle(SqlCommand comando)
        {
            return "select dd.COD_DESPACHO as [Código Despacho], d.FECHA_EGRESO as [Fecha Egreso], " +
                "dd.COD_PRODUCTO as [Código Producto], p.NOMBRE as [Producto], dd.DESCRIPCION as [Descripción], " +
                "dd.CANTIDAD as [Cantidad], p.TAMANO as [Tamaño], p.UNIDAD_MEDIDA as [Unidad Medida], " +
                BD_Util.getEmbalaje("dd.EMBALAJE", comando) + " as [Embalaje], dd.UNIDADES_EMBALAJE as [Unidades x Embalaje], " +
                "dd.CANTIDAD * dd.UNIDADES_EMBALAJE as [Total Producto] " +
                "from DETALLE_DESPACHO dd join DESPACHO d on d.COD_DESPACHO = dd.COD_DESPACHO " +
                "join PRODUCTO p on p.COD_PRODUCTO = dd.COD_PRODUCTO";
        }
        #endregion

        #region busquedas
        public DataTable getDespachos(string filtro, string tipoFiltro, string filtro_adicional, string estado, bool anulados, bool primeros200)
        {
            // buscar wraps the header query and adds "top 200" when primeros200 is set.
            return new BD_Util().buscar("getDespachos", filtro, tipoFiltro, filtro_adicional, primeros200);
        }

        public DataTable getDetalleDespacho(string filtro, string tipoFiltro, string filtro_adicional, bool primeros200)
        {
            return new BD_Util().buscar("getDetalleDespacho", filtro, tipoFiltro, filtro_adicional, primeros200);
        }

        /// <summary>
        /// Suma por producto las cantidades despachadas, después de los mismos filtros que getDetalleDespacho.
        /// </summary>
        public DataTable getDetalleDespachoConsolidado(string filtro, string tipoFiltro, string filtro_adicional, bool primeros200)
        {
            // The select list replaces the "*" of buscar, and the group by goes after all filters.
            // Two lines of product 5 with Cantidad 2 and 3 and totals 24 and 36 become one row
            // with Cantidad 5 and Total Producto 60. "top 200" then limits grouped rows, not
            // lines.
            return new BD_Util().buscar("getDetalleDespacho", filtro, tipoFiltro, filtro_adicional, primeros200,
                "[Código Producto], [Producto], [Tamaño], [Unidad Medida], sum([Cantidad]) as [Cantidad], sum([Total Producto]) as [Total Producto]",
                " group by [Código Producto], [Producto], [Tamaño], [Unidad Medida]");
        }
        #endregion

        #region egreso
        /// <summary>
        /// Encabezado del despacho de ese número (ninguna fila si no existe).
        /// </summary>
        public DataTable getDespacho(int cod_despacho)
        {
            // Wrapping the query lets the where clause use the alias [Código Egreso]. The number
            // goes in as a parameter.
            SqlCommand comando = new SqlCommand("select * from (" + consultaDespachos + ") t where [Código Egreso] = @cod", S_ConexionBD.getConexion());
            comando.Parameters.AddWithValue("@cod", cod_despacho);
            return ConsultaBD.GetTabla(comando);
        }

        public DataTable getProductosDespacho(int cod_despacho)
        {
            // The command must exist before its text is built, because getConsultaDetalle adds its
            // parameters to it.
            SqlCommand comando = new SqlCommand();
            comando.Connection = S_ConexionBD.getConexion();
            // [Código Despacho] and [Fecha Egreso] are left out of this list.
            comando.CommandText = "select [Código Producto], [Producto], [Descripción], [Cantidad], [Tamaño], [Unidad Medida], " +
                "[Embalaje], [Unidades x Embalaje], [Total Producto] from (" + getConsultaDetalle(comando) + ") t where [Código Despacho] = @cod";
            comando.Parameters.AddWithValue("@cod", cod_despacho);
            return ConsultaBD.GetTabla(comando);
        }

        /// <summary>
        /// Guarda la solicitud como un despacho con su detalle, en una transacción, y devuelve su número.
        /// productos tiene las columnas de PG_SolicitarMercaderia.getDTProductos.
        /// </summary>
        public int guardarDespacho(Obj_Mercaderia m, Obj_Despacho d, Obj_Bodega b, Obj_Empresa em, DataTable productos)
        {
            SqlConnection conexion = S_ConexionBD.getConexion();
            // The transaction needs an open connection. The finally block closes it whether the
            // save succeeds or throws.
            conexion.Open();
            try
            {
                // If anything throws before Commit, disposing the uncommitted transaction rolls
                // back the header and any lines already inserted.
                using (SqlTransaction transaccion = conexion.BeginTransaction())
                {
                    // scope_identity in the same batch returns the key generated by this insert.
                    SqlCommand comando = new SqlCommand(
                        "insert into DESPACHO (FECHA_EGRESO, MOTIVO, SOLICITANTE, DESTINATARIO, RUT_DESTINATARIO, DIRECCION, " +
                        "COMUNA, CHOFER, RUT_CHOFER, PATENTE, RUT_EMPRESA, COD_BODEGA) values (@fecha, @motivo, @solicitante, " +
                        "@destinatario, @rutDestinatario, @direccion, @comuna, @chofer, @rutChofer, @patente, @rutEmpresa, @bodega); " +
                        "select scope_identity();", conexion, transaccion);
                    comando.Parameters.AddWithValue("@fecha", d.FechaEgreso);
                    comando.Parameters.AddWithValue("@motivo", d.Motivo);
                    comando.Parameters.AddWithValue("@solicitante", m.NombreSolicitante);
                    comando.Parameters.AddWithValue("@destinatario", m.Destinatario);
                    comando.Parameters.AddWithValue("@rutDestinatario", m.RutDestinatario);
                    comando.Parameters.AddWithValue("@direccion", m.DireccionDestinatario);
                    comando.Parameters.AddWithValue("@comuna", m.ComunaDestinatario);
                    // A null or empty driver name is stored as NULL. The other fields go in as
                    // given.
                    comando.Parameters.AddWithValue("@chofer", string.IsNullOrEmpty(m.Chofer) ? (object)DBNull.Value : m.Chofer);
                    comando.Parameters.AddWithValue("@rutChofer", m.RutChofer);
                    comando.Parameters.AddWithValue("@patente", m.PatenteChofer);
                    comando.Parameters.AddWithValue("@rutEmpresa", em.RutCompleto);
                    comando.Parameters.AddWithValue("@bodega", b.Cod_Bodega);
                    // ExecuteScalar returns the identity as a decimal, which is converted to int.
                    // It is stored on d, so the caller's object also carries the new number, and
                    // every line below uses it.
                    d.Cod_Despacho = Convert.ToInt32(comando.ExecuteScalar());

                    // Each row gets its own command on the same connection and transaction.
                    foreach (DataRow p in productos.Rows)
                    {
                        comando = new SqlCommand(
                            "insert into DETALLE_DESPACHO (COD_DESPACHO, COD_PRODUCTO, DESCRIPCION, CANTIDAD, EMBALAJE, UNIDADES_EMBALAJE) " +
                            "values (@despacho, @producto, @descripcion, @cantidad, @embalaje, @unidades)", conexion, transaccion);
                        comando.Parameters.AddWithValue("@despacho", d.Cod_Despacho);
                        comando.Parameters.AddWithValue("@producto", Convert.ToInt32(p["Código Producto"]));
                        comando.Parameters.AddWithValue("@descripcion", p["Descripción"].ToString());
                        comando.Parameters.AddWithValue("@cantidad", Convert.ToDecimal(p["Cantidad"]));
                        // Stores the enum's integer value, found from the text shown in the grid.
                        // Text with no matching description throws and rolls back the whole
                        // dispatch.
                        comando.Parameters.AddWithValue("@embalaje", (int)getTipoEmbalaje(p["Embalaje"].ToString()));
                        comando.Parameters.AddWithValue("@unidades", Convert.ToDecimal(p["Unidades x Embalaje"]));
                        comando.ExecuteNonQuery();
                    }
                    // Commits only after the header and all lines have been inserted.
                    transaccion.Commit();
                }
            }
            finally
            {
                conexion.Close();
            }
            return d.Cod_Despacho;
        }

        /// <summary>
        /// El TiposEmbalaje cuya descripción es el texto mostrado.
        /// </summary>
        private S_Enumerador.TiposEmbalaje getTipoEmbalaje(string descripcion)
        {
            // Reverse of BD_Util.getEmbalaje: returns the first value whose description equals the
            // text exactly, case included.
            foreach (S_Enumerador.TiposEmbalaje tipo in Enum.GetValues(typeof(S_Enumerador.TiposEmbalaje)))
                if (tipo.GetDescription().Equals(descripcion))
                    return tipo;
            throw new ArgumentException("Embalaje desconocido: " + descripcion);
        }
        #endregion
    }
}
