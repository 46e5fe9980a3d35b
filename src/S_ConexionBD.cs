/*
 * Holds the program's SQL Server connection string and two shared connections built from it. A
 * string is set first, either from connection data or from an existing string with a new password.
 * getConexion and getConexion2 each create their connection once, check it by opening and closing
 * it, and return that same closed instance afterwards. A failed check drops the cached connection
 * and, except for error 18488, the string too, so a login must be set again. setConexion and
 * setConexion2 replace the cached connections directly, and Desconectar clears everything.
 */
using System;
using System.Data.SqlClient;
using Util;

namespace Mercaderia
{
    public static class S_ConexionBD
    {
        /// <summary>
        /// Null means no string is set; the getters then return whatever connection is already
        /// cached, possibly null.
        /// </summary>
        private static string StringConexion = null;
        private static SqlConnection ConexionSQL = null;
        private static SqlConnection ConexionSQL2 = null;
        private static Obj_Conectar _DatosConexion;

        /// <summary>
        /// Datos de conexion enviados por la dll
        /// </summary>
        public static Obj_Conectar DatosConexion
        {
            get { return S_ConexionBD._DatosConexion; }
        }

        #region conexion
        /// <summary>
        /// modifica la cadena de conexion <para></para>
        /// IMPORTANTE: este metodo es el que usa la dll
        /// </summary>
        /// <param name="datosCon">objeto Obj_conectar a generar</param>
        public static string setConnectionStringBuilder(Obj_Conectar datosCon)
        {
            // Stores both the built string and the source data, which DatosConexion exposes
            // afterwards.
            SqlConnectionStringBuilder b = new SqlConnectionStringBuilder();
            b.DataSource = datosCon.Servidor;
            b.InitialCatalog = datosCon.Base_Datos;
            b.UserID = datosCon.Nombre_Usuario;
            b.Password = datosCon.Contrasena;

            StringConexion = b.ConnectionString;
            _DatosConexion = datosCon;

            return StringConexion;
        }

        /// <summary>
        /// Replaces only the password of an existing string. DatosConexion is not updated, and
        /// cached connections are kept, so the new string takes effect only for a getter whose
        /// field is still null.
        /// </summary>
        public static void setConnectionString(string cadena, string password)
        {
            SqlConnectionStringBuilder b = new SqlConnectionStringBuilder();
            b.ConnectionString = cadena;
            b.Password = password;
            StringConexion = b.ConnectionString;
        }

        /// <summary>
        /// otorga la conexion a traves de ConexionSQL
        /// </summary>
        /// <returns>objeto tipo conexion a la BD</returns>
        public static SqlConnection getConexion()
        {
            // The connection is returned closed, and callers open it. After the first successful
            // check, later calls skip the test and return the cached instance.
            if (StringConexion != null)
            {
                if (ConexionSQL == null)
                {
                    try
                    {
                        // A malformed connection string throws a non-SQL exception here, which the
                        // last catch handles.
                        ConexionSQL = new SqlConnection(StringConexion);
                        ConexionSQL.Open();
                        ConexionSQL.Close();
                    }
                    catch (SqlException e)
                    {
                        // Error number 18488 is rethrown unchanged and keeps the connection
                        // string, so a new password can be set on it; the failed connection is
                        // dropped. Every other failure clears both fields, so the next call returns
                        // null until a new string is set.
                        if (e.Number == 18488)
                        {
                            ConexionSQL = null;
                            throw e;
                        }
                        else
                        {
                            // error de conexion
                            ConexionSQL = null;
                            StringConexion = null;
                            throw new Exception("Error al conectar, verifique su nombre de usuario y contraseña." +
                                "\n\nRecuerde que el punto del teclado numérico es reemplazado por el separador decimal.");
                        }
                    }
                    catch
                    {
                        // error de conexion
                        ConexionSQL = null;
                        StringConexion = null;
                        throw new Exception("Error al conectar, verifique su nombre de usuario y contraseña." +
                                "\n\nRecuerde que el punto del teclado numérico es reemplazado por el separador decimal.");
                    }
                }

            }
            else if (ConexionSQL == null)
            {
                // Reached only when no string is set and nothing is cached, so null is returned.
                ConexionSQL = null;
            }
            return ConexionSQL;
        }

        /// <summary>
        /// Uses the same check-once pattern as getConexion for a second connection from the same
        /// string. Its failures also clear the shared string, so getConexion then returns only what
        /// it already cached.
        /// </summary>
        public static SqlConnection getConexion2()
        {
            if (StringConexion != null)
            {
                if (ConexionSQL2 == null)
                {
                    try
                    {
                        ConexionSQL2 = new SqlConnection(StringConexion);
                        ConexionSQL2.Open();
                        ConexionSQL2.Close();
                    }
                    catch (SqlException e)
                    {
                        // Same split as in getConexion: 18488 is rethrown with the string kept,
                        // and any other error clears the string.
                        if (e.Number == 18488)
                        {
                            ConexionSQL2 = null;
                            throw e;
                        }
                        else
                        {
                            // error de conexion
                            ConexionSQL2 = null;
                            StringConexion = null;
                            throw new Exception("Error al conectar, verifique su nombre de usuario y contraseña." +
                                "\n\nRecuerde que el punto del teclado numérico es reemplazado por el separador decimal.");
                        }
                    }
                    catch
                    {
                        // error de conexion
                        ConexionSQL2 = null;
                        StringConexion = null;
                        throw new Exception("Error al conectar, verifique su nombre de usuario y contraseña." +
                                "\n\nRecuerde que el punto del teclado numérico es reemplazado por el separador decimal.");
                    }
                }
            }
            else if (ConexionSQL2 == null)
            {
                ConexionSQL2 = null;
            }
            return ConexionSQL2;
        }

        /// <summary>
        /// Replaces the cached connection without testing it; getConexion returns it as long as the
        /// field stays non-null.
        /// </summary>
        public static void setConexion(SqlConnection con)
        {
            ConexionSQL = con;
        }

        public static void setConexion2(SqlConnection con)
        {
            ConexionSQL2 = con;
        }

        /// <summary>
        /// Clears the string and disposes both connections.
        /// </summary>
        public static void Desconectar()
        {
            // The string is cleared first, so no new connection can be built until one is set
            // again. Disposal errors are not rethrown; a new S_Excepcion is created with the
            // message instead.
            try
            {
                StringConexion = null;
                if (ConexionSQL != null)
                    ConexionSQL.Dispose();
                ConexionSQL = null;
                if (ConexionSQL2 != null)
                    ConexionSQL2.Dispose();
                ConexionSQL2 = null;
            }
            catch
            {
                new S_Excepcion("E", "Error al desconectar del servidor");
            }
        }
        #endregion
    }
}
