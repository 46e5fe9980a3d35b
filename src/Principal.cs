/*
 * Starts the application: sets the es-CL culture on the main thread and shows a splash window on
 * its own thread. It waits until the splash has been up for a minimum time, then runs the main
 * form G_Principal. The splash thread has its own message loop, and SplashForm counts its uptime
 * with a timer that Main polls through GetUpMilliseconds. CloseSplash closes the splash from
 * another thread by invoking KillMe on the splash's thread.
 */
#region Bibliotecas
using System;
using System.ComponentModel;
using System.Deployment.Application;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Util;
using Obj_Compras;
#endregion

namespace Mercaderia
{
    #region Programa
    static class Program
    {

        [STAThread]
        static void Main()
        {
            // Number and date parsing and formatting on this thread follow this culture, for
            // example a comma as decimal separator.
            CultureInfo ci = new CultureInfo("es-CL", false);
            Thread.CurrentThread.CurrentUICulture = ci;
            Thread.CurrentThread.CurrentCulture = ci;

            #region splash screen
            try
            {
                Thread thread = new Thread(new ThreadStart(Program.StartSplash));
                thread.Start();

                // Gives the splash thread time to create splash before it is polled. If splash is
                // still null, the call below throws and the empty catch lets startup continue
                // without further waiting.
                Thread.Sleep(1250);

                // Waits for at least 2500 ms of counted timer ticks: at 200 ms per tick that takes
                // 13 ticks (2600 ms), since 12 give only 2400.
                while (splash.GetUpMilliseconds() < kMinAmountOfSplashTime_ms)
                {
                    Thread.Sleep(50);
                }
            }
            catch
            {
            }
            #endregion

            #region Inicio Interfaz
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            
            Application.Run(new G_Principal());
            #endregion
        }

        #region splash cosas
        private static SplashForm splash = null;
        private const int kSplashUpdateInterval_ms = 200;
        private const int kMinAmountOfSplashTime_ms = 2500;

        /// <summary>
        /// Runs on the splash thread; Application.Run keeps that thread in the splash's message
        /// loop until the form closes.
        /// </summary>
        public static void StartSplash()
        {
            splash = new SplashForm(kSplashUpdateInterval_ms);
            Application.Run(splash);
        }

        /// <summary>
        /// Invoke runs KillMe on the thread that owns the form, which must do the closing. The
        /// field is then cleared, so a second call returns at once.
        /// </summary>
        public static void CloseSplash()
        {
            if (splash == null) return;
            splash.Invoke(new EventHandler(splash.KillMe));
            splash.Dispose();
            splash = null;
        }
        #endregion
    }
    #endregion

    #region Splash
    public class SplashForm : Form
    {
        #region propiedades
        private const int kNumAnimationCells = 8;
        private Rectangle animPos = new Rectangle(0, 0, 0, 0);
        private Rectangle splashRegion = new Rectangle(0, 0, 0, 0);
        private Rectangle splashSrc = new Rectangle(0, 0, 0, 0);
        private ImageAttributes attr = new ImageAttributes();
        private System.Threading.Timer splashTimer = null;
        private Rectangle redrawSrc = new Rectangle(0, 0, 0, 0);
        private System.ComponentModel.IContainer components = null;

        // Tracking Variables
        private int numUpdates = 0;
        private int timerInterval_ms = 0;
        private Label labelCopyright;
        private Label labelVersion;
        #endregion

        /// <summary>
        /// The interval must equal the timer period set in SplashForm_Load, since GetUpMilliseconds
        /// multiplies the tick count by it.
        /// </summary>
        public SplashForm(int timerInterval)
        {
            timerInterval_ms = timerInterval;
            InitializeComponent();

            this.labelVersion.Text = string.Format("Versión {0}", Assembly.GetExecutingAssembly().GetName().Version.ToString()); ;
            this.labelCopyright.Text = AssemblyCopyright;
        }

        public string AssemblyCopyright
        {
            get
            {
                // Get all Copyright attributes on this assembly
                object[] attributes =
                Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                // If there aren't any Copyright attributes, return an empty string
                if (attributes.Length == 0)
                {
                    return "";
                }
                // Otherwise, the entry contains the copyright
                return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }


        /// <summary>
        /// Uptime is estimated from timer ticks, not read from a clock. It stays 0 until the form
        /// has loaded and the first period has passed.
        /// </summary>
        public int GetUpMilliseconds()
        {
            return numUpdates * timerInterval_ms;
        }

        #region metodos
        private void SplashForm_Load(object sender, System.EventArgs e)
        {
            TimerCallback timerDelegate = new TimerCallback(Draw);
            // The threading timer calls Draw on a thread-pool thread after one interval and every
            // interval after that; Draw only counts ticks and paints nothing.
            this.splashTimer = new System.Threading.Timer(timerDelegate, null, timerInterval_ms, timerInterval_ms);
        }

        public void KillMe(object o, EventArgs e)
        {
            this.Close();
        }

        protected void Draw(object state)
        {
            numUpdates++;
        }
        #endregion

        #region Win Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The timer is disposed with the form, so Draw stops firing once the splash is gone.
            if (disposing && (splashTimer != null))
                splashTimer.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Because TransparencyKey equals BackColor, AntiqueWhite pixels become transparent,
        /// leaving the background image and labels visible.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashForm));
            this.labelCopyright = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelCopyright
            // 
            this.labelCopyright.AutoSize = true;
            this.labelCopyright.BackColor = System.Drawing.Color.Transparent;
            this.labelCopyright.Location = new System.Drawing.Point(160, 261);
            this.labelCopyright.Name = "labelCopyright";
            this.labelCopyright.Size = new System.Drawing.Size(178, 13);
            this.labelCopyright.TabIndex = 0;
            this.labelCopyright.Text = "Copyright ° @Ejemplo Comercial s.a. 2010";
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.BackColor = System.Drawing.Color.Transparent;
            this.labelVersion.Location = new System.Drawing.Point(272, 180);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(77, 13);
            this.labelVersion.TabIndex = 1;
            this.labelVersion.Text = "Versión  x.x.x.x";
            // 
            // SplashForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.AntiqueWhite;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(500, 300);
            this.ControlBox = false;
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.labelCopyright);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SplashForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TransparencyKey = System.Drawing.Color.AntiqueWhite;
            this.Load += new System.EventHandler(this.SplashForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
    #endregion
}
