/*
 * Reads the company list, the warehouses of one company and one company's logo. Each query runs
 * through ConsultaBD.GetTabla on the connection from S_ConexionBD, with the RUT passed as a
 * parameter.
 */
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using Util;

namespace Mercaderia
{
    public class BD_Empresa
    {
        #region metodos
        public DataTable getEmpresas()
        {
            // Sorted by trade name for display.
            return ConsultaBD.GetTabla(new SqlCommand(
                "select RUT_EMPRESA, NOMBRE_FANTASIA from EMPRESA order by NOMBRE_FANTASIA", S_ConexionBD.getConexion()));
        }

        public DataTable getBodegas(string rut_empresa)
        {
            SqlCommand comando = new SqlCommand(
                "select COD_BODEGA, DESCRIPCION from BODEGA where RUT_EMPRESA = @rut order by DESCRIPCION", S_ConexionBD.getConexion());
            comando.Parameters.AddWithValue("@rut", rut_empresa);
            return ConsultaBD.GetTabla(comando);
        }

        /// <summary>
        /// El logo de la empresa; una empresa sin logo recibe una imagen en blanco.
        /// </summary>
        public Image getRecursoLogo(string rut_empresa)
        {
            SqlCommand comando = new SqlCommand("select LOGO from EMPRESA where RUT_EMPRESA = @rut", S_ConexionBD.getConexion());
            comando.Parameters.AddWithValue("@rut", rut_empresa);
            DataTable tabla = ConsultaBD.GetTabla(comando);
            // An unknown RUT (no row) and a NULL logo both give a blank 120x64 bitmap, so callers
            // always receive an Image.
            if (tabla.Rows.Count == 0 || tabla.Rows[0]["LOGO"] is System.DBNull)
                return new Bitmap(120, 64);
            // The LOGO bytes are decoded as an image. Bytes that are not in a format GDI+ reads
            // make FromStream throw.
            return Image.FromStream(new MemoryStream((byte[])tabla.Rows[0]["LOGO"]));
        }
        #endregion
    }
}
