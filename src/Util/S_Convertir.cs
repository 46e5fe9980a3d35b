using System.Windows.Forms;

namespace Util
{
    public class S_Convertir
    {
        /// <summary>
        /// Las columnas llenan el ancho de la grilla cuando su contenido deja espacio; si no, cada
        /// una conserva el ancho de su contenido.
        /// </summary>
        public void FillAllCells(DataGridView grilla, bool ajustarFilas)
        {
            grilla.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            int ancho = 0;
            foreach (DataGridViewColumn columna in grilla.Columns)
                if (columna.Visible)
                    ancho += columna.Width;

            int disponible = grilla.ClientSize.Width - grilla.RowHeadersWidth - SystemInformation.VerticalScrollBarWidth;
            if (ancho > 0 && ancho < disponible)
            {
                // El espacio que sobra se reparte en proporción al ancho de cada columna.
                grilla.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
                foreach (DataGridViewColumn columna in grilla.Columns)
                    if (columna.Visible)
                        columna.Width = columna.Width * disponible / ancho;
            }
        }
    }
}
