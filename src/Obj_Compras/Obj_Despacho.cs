/*
 * Dispatch number, exit date and reason for a saved goods request.
 */
using System;

namespace Obj_Compras
{
    public class Obj_Despacho
    {
        public int Cod_Despacho { get; set; }
        public DateTime FechaEgreso { get; set; }
        public string Motivo { get; set; }
    }
}
