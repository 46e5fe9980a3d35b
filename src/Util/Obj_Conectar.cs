namespace Util
{
    /// <summary>
    /// Datos para conectarse a la base de datos.
    /// </summary>
    public class Obj_Conectar
    {
        public string Servidor { get; set; }
        public string Base_Datos { get; set; }
        public string Nombre_Usuario { get; set; }
        public string Contrasena { get; set; }
    }
}
