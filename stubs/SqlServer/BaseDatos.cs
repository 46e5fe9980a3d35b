// Stand-in for SQL Server, not the real product: runs the T-SQL that the Mercaderia program sends on a
// SQLite file (Microsoft.Data.Sqlite), translating only what the two dialects write differently.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServer;

/// <summary>The rows and the count of rows changed of one statement.</summary>
class Resultado
{
    public List<string> Columnas;
    public List<string> Tipos;
    public List<object[]> Filas = new();
    public int Cambiadas = -1;
}

static class BaseDatos
{
    const RegexOptions Op = RegexOptions.IgnoreCase;

    public static SqliteConnection Abrir(string archivo)
    {
        var con = new SqliteConnection("Data Source=" + archivo);
        con.Open();
        // Text compares without regard to case, as SQL Server's default collation does.
        con.CreateCollation("NOCASE", (a, b) => string.Compare(a, b, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase));
        con.CreateFunction("like", (object patron, object valor) => Like(patron, valor));
        con.CreateFunction("todatetime", (object valor, long estilo) => AFecha(valor));
        con.CreateFunction("getdate", () => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        using (var c = con.CreateCommand()) { c.CommandText = "pragma journal_mode=wal; pragma foreign_keys=on"; c.ExecuteNonQuery(); }
        return con;
    }

    static object Like(object patron, object valor)
    {
        if (patron == null || valor == null) return null;
        string re = "^" + Regex.Escape(Convert.ToString(patron, CultureInfo.InvariantCulture)).Replace("%", ".*").Replace("_", ".") + "$";
        return Regex.IsMatch(Convert.ToString(valor, CultureInfo.InvariantCulture), re, RegexOptions.IgnoreCase | RegexOptions.Singleline) ? 1 : 0;
    }

    static readonly string[] Formatos = { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm:ss.fff", "yyyy-MM-dd", "dd-MM-yyyy", "dd-MM-yyyy H:mm:ss" };

    /// <summary>convert(datetime, x, 105): a date written day-month-year, or one already stored.</summary>
    static object AFecha(object valor)
    {
        if (valor == null) return null;
        return DateTime.TryParseExact(valor.ToString(), Formatos, CultureInfo.InvariantCulture, DateTimeStyles.None, out var f)
            ? f.ToString("yyyy-MM-dd HH:mm:ss") : null;
    }

    /// <summary>The T-SQL that the program writes, in SQLite's words.</summary>
    public static string Traducir(string sql)
    {
        var top = Regex.Match(sql, @"^\s*select\s+top\s+(\d+)\s+", Op);
        if (top.Success)
            sql = "select " + sql.Substring(top.Length) + " limit " + top.Groups[1].Value;
        sql = Regex.Replace(sql, @"\bconvert\s*\(\s*datetime\s*,", "todatetime(", Op);
        sql = Regex.Replace(sql, @"\bscope_identity\s*\(\s*\)", "last_insert_rowid()", Op);
        sql = Regex.Replace(sql, @"\bisnull\s*\(", "ifnull(", Op);
        sql = Regex.Replace(sql, @"\b0x([0-9a-f]+)\b", "X'$1'", Op);
        // Dates are read day-month-year, as for a Spanish-language login.
        sql = Regex.Replace(sql, @"'(\d{2})-(\d{2})-(\d{4})(?: (\d{1,2}):(\d{2}):(\d{2}))?'",
            m => "'" + m.Groups[3].Value + "-" + m.Groups[2].Value + "-" + m.Groups[1].Value + " " +
                 (m.Groups[4].Success ? m.Groups[4].Value.PadLeft(2, '0') + ":" + m.Groups[5].Value + ":" + m.Groups[6].Value : "00:00:00") + "'");
        if (Regex.IsMatch(sql, @"^\s*create\s+table", Op))
        {
            sql = Regex.Replace(sql, @"\bint\s+identity\s*\(\s*\d+\s*,\s*\d+\s*\)", "integer", Op);
            sql = Regex.Replace(sql, @"\b(n?(?:var)?char|n?text)\b(\s*\(\s*(?:\d+|max)\s*\))?", "$0 collate nocase", Op);
            sql = Regex.Replace(sql, @"\(\s*max\s*\)", "", Op);
        }
        else
            // A text literal compares without regard to case, even against a value with no collation.
            sql = Regex.Replace(sql, @"(?<![xX])'(?:[^']|'')*'", "$0 collate nocase");
        return sql;
    }

    /// <summary>A batch split into its statements, at semicolons outside quotes, brackets and comments.</summary>
    public static List<string> Separar(string lote)
    {
        var sentencias = new List<string>();
        var actual = new StringBuilder();
        char cierre = '\0';
        for (int i = 0; i < lote.Length; i++)
        {
            char c = lote[i];
            if (cierre == '\0' && c == '-' && i + 1 < lote.Length && lote[i + 1] == '-')
            {
                while (i < lote.Length && lote[i] != '\n') i++;
                actual.Append('\n');
                continue;
            }
            if (cierre != '\0') { if (c == cierre) cierre = '\0'; }
            else if (c == '\'') cierre = '\'';
            else if (c == '[') cierre = ']';
            else if (c == ';') { Agregar(sentencias, actual); continue; }
            actual.Append(c);
        }
        Agregar(sentencias, actual);
        return sentencias;
    }

    static void Agregar(List<string> sentencias, StringBuilder actual)
    {
        if (actual.ToString().Trim().Length > 0) sentencias.Add(actual.ToString());
        actual.Clear();
    }

    /// <summary>Runs one statement; an SQLite failure comes out as a SqliteException.</summary>
    public static Resultado Ejecutar(SqliteConnection con, string sentencia, Dictionary<string, object> parametros)
    {
        using var cmd = con.CreateCommand();
        cmd.CommandText = Traducir(sentencia);
        foreach (var p in parametros)
            cmd.Parameters.AddWithValue(p.Key, p.Value switch
            {
                null => DBNull.Value,
                DateTime f => f.ToString("yyyy-MM-dd HH:mm:ss"),
                decimal d => (double)d,
                bool b => b ? 1 : 0,
                var v => v
            });
        using var lector = cmd.ExecuteReader();
        var r = new Resultado();
        if (lector.FieldCount == 0)
        {
            r.Cambiadas = lector.RecordsAffected;
            return r;
        }
        r.Columnas = Enumerable.Range(0, lector.FieldCount).Select(lector.GetName).ToList();
        // The declared type whole, with its scale (the reader's GetDataTypeName drops what is in brackets).
        raw.sqlite3_prepare_v2(con.Handle, cmd.CommandText, out sqlite3_stmt stmt);
        string[] declarados;
        using (stmt)
            declarados = Enumerable.Range(0, lector.FieldCount).Select(i => raw.sqlite3_column_decltype(stmt, i).utf8_to_string()).ToArray();
        while (lector.Read())
        {
            var fila = new object[lector.FieldCount];
            for (int i = 0; i < fila.Length; i++)
                fila[i] = lector.IsDBNull(i) ? null : lector.GetValue(i);
            r.Filas.Add(fila);
        }
        r.Tipos = Enumerable.Range(0, lector.FieldCount).Select(i => Tipo(declarados[i], r.Filas.Select(f => f[i]))).ToList();
        return r;
    }

    /// <summary>
    /// The SQL Server type of a column: its declared type where SQLite knows it, else the type of
    /// its values ("int", "bigint", "float", "decimal,S", "datetime", "bit", "binary", "nvarchar").
    /// </summary>
    static string Tipo(string declarado, IEnumerable<object> valores)
    {
        string d = (declarado ?? "").ToLowerInvariant();
        var dec = Regex.Match(d, @"^(decimal|numeric)\s*\(\s*\d+\s*(?:,\s*(\d+)\s*)?\)");
        if (dec.Success) return "decimal," + (dec.Groups[2].Success ? dec.Groups[2].Value : "0");
        if (d.StartsWith("datetime") || d == "date") return "datetime";
        if (d == "bit") return "bit";
        if (d.Contains("binary") || d == "image") return "binary";
        if (d.Contains("char") || d.Contains("text") && d != "text") return "nvarchar";
        var v = valores.Where(x => x != null).ToList();
        if (v.Any(x => x is string)) return "nvarchar";
        if (v.Any(x => x is byte[])) return "binary";
        if (v.Any(x => x is double)) return "float";
        if (v.Count == 0) return d.Contains("int") ? "int" : "nvarchar";
        return v.All(x => (long)x >= int.MinValue && (long)x <= int.MaxValue) ? "int" : "bigint";
    }

    /// <summary>A new data file gets the schema and the sample data from the scripts.</summary>
    public static void Crear(string archivo, IEnumerable<string> scripts)
    {
        using var con = Abrir(archivo);
        foreach (var script in scripts)
            foreach (var sentencia in Separar(File.ReadAllText(script)))
                Ejecutar(con, sentencia, new());
    }
}
