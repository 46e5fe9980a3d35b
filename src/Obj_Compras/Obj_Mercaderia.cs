namespace Obj_Compras
{
    /// <summary>
    /// Encabezado de una solicitud de mercadería: quién la pide, a quién va y quién la lleva.
    /// </summary>
    public class Obj_Mercaderia
    {
        public string NombreSolicitante { get; set; }
        public string Destinatario { get; set; }
        public string RutDestinatario { get; set; }
        public string DireccionDestinatario { get; set; }
        public string ComunaDestinatario { get; set; }
        public string Chofer { get; set; }
        public string RutChofer { get; set; }
        public string PatenteChofer { get; set; }
    }
}
