/*
 * Holds the two product queries that BD_Util.buscar wraps in an outer select with filters, plus
 * the public methods that run them by key. The aliases defined here are the column names that
 * filtering and BD_Util.getNombreColumnas see.
 */
using System.Data;
using System.Data.SqlClient;

namespace Mercaderia
{
    public class BD_Producto
    {
        #region consultas
        /// <summary>
        /// The subquery counts OFRECE rows per product, so a product with no offers shows 0 in
        /// [Proveedores].
        /// </summary>
        internal const string consultaProductos =
            "select p.COD_PRODUCTO as [Código Producto], p.NOMBRE as [Producto], p.DESCRIPCION as [Descripción], " +
            "p.TAMANO as [Tamaño], p.UNIDAD_MEDIDA as [Unidad de Medida], " +
            "(select count(*) from OFRECE o where o.COD_PRODUCTO = p.COD_PRODUCTO) as [Proveedores] " +
            "from PRODUCTO p";

        /// <summary>
        /// Los productos con la oferta de cada proveedor, y los que ningún proveedor ofrece.
        /// </summary>
        internal static string getConsultaOfrecidos(SqlCommand comando)
        {
            // The left join gives one row per offer, plus one row with null provider columns for
            // each product nobody offers. For those rows the packaging case matches no "when", so
            // [Embalaje] is null.
            return "select p.COD_PRODUCTO as [Código Producto], p.NOMBRE as [Producto], p.DESCRIPCION as [Descripción], " +
                "p.TAMANO as [Tamaño], p.UNIDAD_MEDIDA as [Unidad Medida], o.PROVEEDOR as [Proveedor], " +
                "o.RUT_PROVEEDOR as [Rut Proveedor], " + BD_Util.getEmbalaje("o.EMBALAJE", comando) + " as [Embalaje], " +
                "o.UNIDADES_EMBALAJE as [Unidades x Embalaje] " +
                "from PRODUCTO p left join OFRECE o on o.COD_PRODUCTO = p.COD_PRODUCTO";
        }
        #endregion

        #region metodos
        public DataTable getProductos(string filtro, string tipoFiltro, bool todos, string filtro_adicional, bool primeros200)
        {
            return new BD_Util().buscar("getProductos", filtro, tipoFiltro, filtro_adicional, primeros200);
        }

        public DataTable getProductosOfrecidosNoOfrecidos(string filtro, string tipoFiltro, string filtro_adicional)
        {
            // primeros200 is fixed to false, so every matching row is returned.
            return new BD_Util().buscar("getProductosOfrecidosNoOfrecidos", filtro, tipoFiltro, filtro_adicional, false);
        }
        #endregion
    }
}
