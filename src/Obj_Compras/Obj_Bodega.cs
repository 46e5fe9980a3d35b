/*
 * Warehouse code and description, taken from the selected warehouse for a request.
 */
namespace Obj_Compras
{
    public class Obj_Bodega
    {
        public int Cod_Bodega { get; set; }
        public string Descripcion { get; set; }
    }
}
