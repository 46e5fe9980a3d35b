/*
 * Starts the splash screen on its own thread, then shows G_Principal and expects the splash to
 * close once the main window is up. After the main window closes, the shared connection must be
 * null.
 */
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Mercaderia.Tests
{
    public class InicioTests
    {
        [Fact]
        public void La_ventana_principal_cierra_el_splash_y_al_cerrarse_desconecta()
        {
            new Thread(Program.StartSplash).Start();
            Ayuda.Esperar(() => Application.OpenForms.OfType<SplashForm>().Any());
            Assert.True(Application.OpenForms.OfType<SplashForm>().Any());

            Ayuda.Conectar();
            G_Principal principal = new G_Principal();
            principal.Show();
            Ayuda.Esperar(() => !Application.OpenForms.OfType<SplashForm>().Any());
            Assert.False(Application.OpenForms.OfType<SplashForm>().Any());

            principal.Close();
            Assert.Null(S_ConexionBD.getConexion());
        }
    }
}
