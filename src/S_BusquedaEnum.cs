/*
 * The kinds of search G_Buscador4 can run; the request form uses Producto and Ofrece.
 */
namespace Mercaderia
{
    public static class S_BusquedaEnum
    {
        /// <summary>
        /// Lo que busca G_Buscador4.
        /// </summary>
        public enum Tipo
        {
            Producto,
            Ofrece,
            Ofrece_Proveedor,
            Despacho,
            DetalleDespacho,
            DetalleDespachoTotalizado
        }
    }
}
