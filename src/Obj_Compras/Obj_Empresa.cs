/*
 * Company RUT and trade name taken from the origin company combo.
 */
namespace Obj_Compras
{
    public class Obj_Empresa
    {
        public string RutCompleto { get; set; }
        public string Nombre_Fantasia { get; set; }
    }
}
