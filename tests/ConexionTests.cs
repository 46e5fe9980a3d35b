/*
 * Checks how S_ConexionBD and StaticHelper handle logins. A correct login opens the connection,
 * and a wrong password throws and leaves no connection. After Desconectar, a newly set login is
 * also used for the second connection.
 */
using System;
using System.Data;
using Util;
using Xunit;

namespace Mercaderia.Tests
{
    public class ConexionTests
    {
        [Fact]
        public void Con_el_login_correcto_la_conexion_abre()
        {
            Ayuda.Conectar();
            S_ConexionBD.getConexion().Open();
            Assert.Equal(ConnectionState.Open, S_ConexionBD.getConexion().State);
            S_ConexionBD.getConexion().Close();
        }

        [Fact]
        public void Una_contrasena_mala_da_el_mensaje_y_limpia_la_conexion()
        {
            S_ConexionBD.Desconectar();
            // Ayuda.Datos given another value supplies the bad password. The call must throw a
            // plain Exception whose message starts with the login hint.
            Exception e = Assert.Throws<Exception>(() => StaticHelper.setConexion(Ayuda.Datos("otra")));
            Assert.StartsWith("Error al conectar, verifique su nombre de usuario y contraseña.", e.Message);
            Assert.Null(S_ConexionBD.getConexion());
        }

        [Fact]
        public void Tras_desconectar_la_segunda_conexion_toma_el_nuevo_login()
        {
            Ayuda.Conectar();
            // Creating the second connection before disconnecting shows that Desconectar discards
            // it, because the next getConexion2 reports the database from the new builder.
            S_ConexionBD.getConexion2();
            S_ConexionBD.Desconectar();
            Obj_Conectar otra = Ayuda.Datos();
            otra.Base_Datos = "Otra";
            S_ConexionBD.setConnectionStringBuilder(otra);
            Assert.Equal("Otra", S_ConexionBD.getConexion2().Database);
            S_ConexionBD.Desconectar();
        }
    }
}
