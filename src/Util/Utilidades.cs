namespace Util
{
    public static class Utilidades
    {
        /// <summary>
        /// Un número con los separadores de miles de la cultura (12345678 -> 12.345.678).
        /// Un texto que no es número se devuelve tal cual.
        /// </summary>
        public static string ConvertirAMoneda(string numero)
        {
            decimal valor;
            if (decimal.TryParse(numero, out valor))
                return valor.ToString("#,##0.##");
            return numero;
        }
    }
}
