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

            if (grilla.Columns.Count > 0 && ancho < grilla.ClientSize.Width - grilla.RowHeadersWidth - SystemInformation.VerticalScrollBarWidth)
            {
                foreach (DataGridViewColumn columna in grilla.Columns)
                    columna.FillWeight = columna.Width;
                grilla.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            }
        }
    }
}
