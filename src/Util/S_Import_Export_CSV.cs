/*
 * Exports a DataGridView to a CSV file. The save dialog and all reading of the grid run inside
 * grilla.Invoke, on the grid's own thread, and are collected into a list of lines. The file is
 * written only after Invoke returns and only if a file name was chosen. The private unir method
 * builds each line from its fields.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Util
{
    public class S_Import_Export_CSV
    {
        /// <summary>
        /// Pide el archivo en el hilo de la grilla y escribe encabezado y filas en Windows-1252, cada
        /// campo entre el delimitador de texto y separado por el separador. Si se cancela, no escribe.
        /// </summary>
        public void ExportarCSV(DataGridView grilla, string separador, string delimitador)
        {
            string archivo = null;
            List<string> lineas = new List<string>();

            // Invoke is synchronous, so archivo and lineas are fully filled when it returns. This
            // lets the method be called from a thread other than the grid's.
            grilla.Invoke((MethodInvoker)delegate
            {
                SaveFileDialog dialogo = new SaveFileDialog();
                dialogo.Filter = "Archivo CSV (*.csv)|*.csv";
                if (dialogo.ShowDialog(grilla.FindForm()) != DialogResult.OK)
                    return;
                archivo = dialogo.FileName;

                List<DataGridViewColumn> columnas = new List<DataGridViewColumn>();
                foreach (DataGridViewColumn columna in grilla.Columns)
                    if (columna.Visible)
                        columnas.Add(columna);
                // Hidden columns are skipped, and sorting by DisplayIndex writes the columns in
                // on-screen order rather than in collection order.
                columnas.Sort((a, b) => a.DisplayIndex.CompareTo(b.DisplayIndex));

                List<string> campos = new List<string>();
                foreach (DataGridViewColumn columna in columnas)
                    campos.Add(columna.HeaderText);
                // The header line is written even when the grid has no rows.
                lineas.Add(unir(campos, separador, delimitador));

                foreach (DataGridViewRow fila in grilla.Rows)
                {
                    campos.Clear();
                    foreach (DataGridViewColumn columna in columnas)
                        campos.Add(System.Convert.ToString(fila.Cells[columna.Index].FormattedValue));
                    lineas.Add(unir(campos, separador, delimitador));
                }
            });

            // A cancelled dialog leaves archivo null, so no file is created.
            if (archivo != null)
                File.WriteAllLines(archivo, lineas, Encoding.GetEncoding(1252));
        }

        private string unir(List<string> campos, string separador, string delimitador)
        {
            StringBuilder linea = new StringBuilder();
            for (int i = 0; i < campos.Count; i++)
            {
                if (i > 0)
                    linea.Append(separador);
                // Every field is wrapped in the delimiter, and any delimiter inside it is doubled;
                // with separator ";" and delimiter "\"", the fields a and b"c become "a";"b""c".
                linea.Append(delimitador).Append(campos[i].Replace(delimitador, delimitador + delimitador)).Append(delimitador);
            }
            return linea.ToString();
        }
    }
}
