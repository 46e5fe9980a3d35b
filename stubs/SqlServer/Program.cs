// Stand-in for SQL Server, not the real product. It speaks the TDS protocol (MS-TDS, version 7.4) on a
// loopback port, so that the unchanged System.Data.SqlClient code of the Mercaderia program talks to it,
// and keeps the data in a SQLite file (BaseDatos.cs). It does only what that client and program ask:
// PRELOGIN without encryption, LOGIN7 against its logins, SQL batches, sp_executesql calls, transactions.
//
//   dotnet SqlServer.dll PORT DATA_FILE LOGINS_FILE [SCRIPT ...]
//
// A new DATA_FILE is created from the SCRIPTs (the schema, then the sample data).
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServer;

/// <summary>
/// An attention message only gets its acknowledging DONE: each batch runs to its end before the
/// next message is read, so nothing is cancelled, while SQL Server stops the running request.
/// </summary>
static class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 3)
        {
            Console.Error.WriteLine("uso: SqlServer PUERTO ARCHIVO_DATOS ARCHIVO_LOGINS [SCRIPT ...]");
            return 2;
        }
        var logins = File.ReadAllLines(args[2])
            .Where(l => l.Contains(':') && !l.TrimStart().StartsWith("#"))
            .ToDictionary(l => l.Substring(0, l.IndexOf(':')).Trim(), l => l.Substring(l.IndexOf(':') + 1).Trim(), StringComparer.OrdinalIgnoreCase);
        if (!File.Exists(args[1]))
            BaseDatos.Crear(args[1], args.Skip(3));

        var servidor = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        servidor.Start();
        Console.WriteLine("SqlServer (reemplazo) escuchando en 127.0.0.1," + args[0] + ", datos en " + args[1]);
        while (true)
        {
            var cliente = servidor.AcceptTcpClient();
            new Thread(() => new Sesion(cliente, args[1], logins).Atender()) { IsBackground = true }.Start();
        }
    }
}

/// <summary>One client connection: its messages in, its token streams out.</summary>
class Sesion
{
    readonly TcpClient cliente;
    readonly NetworkStream red;
    readonly string archivo;
    readonly Dictionary<string, string> logins;
    SqliteConnection con;
    long transaccion;
    static long ultimaTransaccion;
    static readonly byte[] Intercalacion = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

    public Sesion(TcpClient cliente, string archivo, Dictionary<string, string> logins)
    {
        this.cliente = cliente;
        red = cliente.GetStream();
        this.archivo = archivo;
        this.logins = logins;
    }

    public void Atender()
    {
        try
        {
            while (Leer(out byte tipo, out byte[] datos))
            {
                var r = new Lector(datos);
                switch (tipo)
                {
                    case 0x12: PreLogin(); break;
                    case 0x10: if (!Login(r)) return; break;
                    case 0x01: r.SaltarEncabezados(); Lote(Encoding.Unicode.GetString(datos, r.Pos, datos.Length - r.Pos), new(), false); break;
                    case 0x03: r.SaltarEncabezados(); Rpc(r); break;
                    case 0x0E: r.SaltarEncabezados(); Transaccion(r); break;
                    case 0x06: Enviar(Done(0xFD, 0x20, 0, 0)); break;
                }
            }
        }
        catch (IOException) { }
        finally
        {
            con?.Dispose();
            cliente.Close();
        }
    }

    #region paquetes
    bool Leer(out byte tipo, out byte[] datos)
    {
        var mensaje = new MemoryStream();
        var encabezado = new byte[8];
        tipo = 0;
        while (true)
        {
            if (!LeerTodo(encabezado)) { datos = null; return false; }
            tipo = encabezado[0];
            var parte = new byte[(encabezado[2] << 8 | encabezado[3]) - 8];
            if (!LeerTodo(parte)) { datos = null; return false; }
            mensaje.Write(parte);
            if ((encabezado[1] & 0x01) != 0) break;
        }
        datos = mensaje.ToArray();
        return true;
    }

    bool LeerTodo(byte[] b)
    {
        for (int n = 0, leidos; n < b.Length; n += leidos)
            if ((leidos = red.Read(b, n, b.Length - n)) == 0) return false;
        return true;
    }

    /// <summary>A tabular response, in packets of at most 4096 bytes.</summary>
    void Enviar(byte[] datos, byte tipo = 0x04)
    {
        const int maximo = 4096 - 8;
        byte numero = 1;
        for (int inicio = 0; inicio < datos.Length || inicio == 0; inicio += maximo)
        {
            int largo = Math.Min(maximo, datos.Length - inicio);
            bool ultimo = inicio + largo >= datos.Length;
            var paquete = new byte[largo + 8];
            paquete[0] = tipo;
            paquete[1] = (byte)(ultimo ? 1 : 0);
            paquete[2] = (byte)((largo + 8) >> 8);
            paquete[3] = (byte)(largo + 8);
            paquete[6] = numero++;
            Array.Copy(datos, inicio, paquete, 8, largo);
            red.Write(paquete);
            if (ultimo) break;
        }
    }
    #endregion

    #region login
    void PreLogin()
    {
        // VERSION, ENCRYPTION (2: not supported, so nothing is encrypted), INSTOPT, MARS; then the terminator.
        byte[][] opciones = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
        var e = new Escritor();
        int posicion = opciones.Length * 5 + 1;
        for (int i = 0; i < opciones.Length; i++)
        {
            e.Byte((byte)(i == 3 ? 4 : i));
            e.Byte((byte)(posicion >> 8)).Byte((byte)posicion);
            e.Byte(0).Byte((byte)opciones[i].Length);
            posicion += opciones[i].Length;
        }
        e.Byte(0xFF);
        foreach (var o in opciones) e.Bytes(o);
        Enviar(e.ToArray());
    }

    bool Login(Lector r)
    {
        string Texto(int i) => Encoding.Unicode.GetString(r.Datos, r.U16(i), r.U16(i + 2) * 2);
        string usuario = Texto(40);
        // LOGIN7 sends the password with each byte's halves swapped and XORed with 0xA5.
        var clave = new byte[r.U16(46) * 2];
        for (int i = 0; i < clave.Length; i++)
        {
            int b = r.Datos[r.U16(44) + i] ^ 0xA5;
            clave[i] = (byte)((b << 4 | b >> 4) & 0xFF);
        }
        // Any database name is accepted and all of them share the one data file, with an empty
        // name reported as Compras; SQL Server refuses a login to a database that does not exist.
        string baseDatos = Texto(68);
        if (!logins.TryGetValue(usuario, out var esperada) || esperada != Encoding.Unicode.GetString(clave))
        {
            var e = new Escritor();
            Error(e, 18456, 14, "Login failed for user '" + usuario + "'.");
            e.Bytes(Done(0xFD, 0x02, 0, 0));
            Enviar(e.ToArray());
            return false;
        }
        con = BaseDatos.Abrir(archivo);
        var w = new Escritor();
        EnvChange(w, 1, Encoding.Unicode.GetBytes(baseDatos.Length > 0 ? baseDatos : "Compras"), Encoding.Unicode.GetBytes("master"), true);
        EnvChange(w, 7, Intercalacion, Array.Empty<byte>(), false);
        var nombre = Encoding.Unicode.GetBytes("SqlServer");
        w.Byte(0xAD).U16(1 + 4 + 1 + nombre.Length + 4).Byte(1).Bytes(new byte[] { 0x74, 0, 0, 0x04 })
            .Byte((byte)(nombre.Length / 2)).Bytes(nombre).Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
        w.Bytes(Done(0xFD, 0, 0, 0));
        Enviar(w.ToArray());
        return true;
    }

    static void EnvChange(Escritor w, byte tipo, byte[] nuevo, byte[] viejo, bool texto)
    {
        int div = texto ? 2 : 1;
        w.Byte(0xE3).U16(3 + nuevo.Length + viejo.Length).Byte(tipo)
            .Byte((byte)(nuevo.Length / div)).Bytes(nuevo).Byte((byte)(viejo.Length / div)).Bytes(viejo);
    }
    #endregion

    #region pedidos
    /// <summary>
    /// Only begin (5), commit (7) and rollback (8) act here; any other transaction request, such as
    /// a savepoint or an isolation level change, only gets a DONE, while SQL Server carries it out.
    /// </summary>
    void Transaccion(Lector r)
    {
        int pedido = r.U16();
        var w = new Escritor();
        var descriptor = BitConverter.GetBytes(transaccion);
        if (pedido == 5)
        {
            BaseDatos.Ejecutar(con, "begin", new());
            transaccion = Interlocked.Increment(ref ultimaTransaccion);
            EnvChange(w, 8, BitConverter.GetBytes(transaccion), Array.Empty<byte>(), false);
        }
        else if (pedido == 7 || pedido == 8)
        {
            BaseDatos.Ejecutar(con, pedido == 7 ? "commit" : "rollback", new());
            EnvChange(w, (byte)(pedido == 7 ? 9 : 10), Array.Empty<byte>(), descriptor, false);
            transaccion = 0;
        }
        w.Bytes(Done(0xFD, 0, 0, 0));
        Enviar(w.ToArray());
    }

    /// <summary>sp_executesql: the statement, the declarations (not needed here), then the values.</summary>
    void Rpc(Lector r)
    {
        // The procedure name or id is skipped, so every call runs as sp_executesql, while SQL
        // Server runs the procedure named; the second parameter, the declarations, is read and
        // dropped.
        int largo = r.U16();
        if (largo == 0xFFFF) r.U16(); else r.Pos += largo * 2;
        r.U16();
        string sql = null;
        var parametros = new Dictionary<string, object>();
        for (int i = 0; r.Pos < r.Datos.Length; i++)
        {
            string nombre = Encoding.Unicode.GetString(r.Datos, r.Pos + 1, r.Datos[r.Pos] * 2);
            r.Pos += 1 + nombre.Length * 2 + 1;
            object valor = r.Valor();
            if (i == 0) sql = (string)valor;
            else if (i > 1) parametros[nombre] = valor;
        }
        Lote(sql, parametros, true);
    }

    /// <summary>Runs each statement of a batch: its rows or its count, and an SQLite failure as a SQL error.</summary>
    void Lote(string sql, Dictionary<string, object> parametros, bool rpc)
    {
        var w = new Escritor();
        byte fin = rpc ? (byte)0xFF : (byte)0xFD;
        foreach (var sentencia in BaseDatos.Separar(sql))
        {
            try
            {
                var res = BaseDatos.Ejecutar(con, sentencia, parametros);
                if (res.Columnas != null)
                {
                    Filas(w, res);
                    w.Bytes(Done(fin, 0x11, 0xC1, res.Filas.Count));
                }
                else
                    w.Bytes(Done(fin, (ushort)(res.Cambiadas >= 0 ? 0x11 : 0x01), 0xC5, Math.Max(res.Cambiadas, 0)));
            }
            catch (SqliteException ex)
            {
                // Every SQLite failure goes out as error 50000, class 16, with SQLite's message,
                // and the rest of the batch is dropped; SQL Server gives each error its own
                // number, and many errors let the batch go on.
                Error(w, 50000, 16, ex.Message);
                w.Bytes(Done(0xFD, 0x02, 0, 0));
                Enviar(w.ToArray());
                return;
            }
        }
        if (rpc)
            w.Byte(0x79).Bytes(BitConverter.GetBytes(0)).Bytes(Done(0xFE, 0, 0xE0, 0));
        else
            w.Bytes(Done(0xFD, 0, 0, 0));
        Enviar(w.ToArray());
    }
    #endregion

    #region tokens
    static byte[] Done(byte token, ushort estado, ushort comando, long filas)
    {
        return new Escritor().Byte(token).U16(estado).U16(comando).Bytes(BitConverter.GetBytes(filas)).ToArray();
    }

    static void Error(Escritor w, int numero, byte clase, string mensaje)
    {
        var texto = Encoding.Unicode.GetBytes(mensaje);
        var servidor = Encoding.Unicode.GetBytes("SqlServer");
        w.Byte(0xAA).U16(4 + 1 + 1 + 2 + texto.Length + 1 + servidor.Length + 1 + 4)
            .Bytes(BitConverter.GetBytes(numero)).Byte(1).Byte(clase)
            .U16(mensaje.Length).Bytes(texto).Byte((byte)(servidor.Length / 2)).Bytes(servidor).Byte(0)
            .Bytes(BitConverter.GetBytes(1));
    }

    /// <summary>COLMETADATA and the ROWs of one result.</summary>
    static void Filas(Escritor w, Resultado res)
    {
        w.Byte(0x81).U16(res.Columnas.Count);
        for (int i = 0; i < res.Columnas.Count; i++)
        {
            // Every column is reported as nullable, whatever its declaration.
            w.Bytes(new byte[4]).U16(0x0001);
            string[] t = res.Tipos[i].Split(',');
            switch (t[0])
            {
                case "int": w.Byte(0x26).Byte(4); break;
                case "bigint": w.Byte(0x26).Byte(8); break;
                case "float": w.Byte(0x6D).Byte(8); break;
                // Every decimal column is reported with precision 38 and its scale, not its
                // declared precision.
                case "decimal": w.Byte(0x6A).Byte(17).Byte(38).Byte(byte.Parse(t[1])); break;
                case "datetime": w.Byte(0x6F).Byte(8); break;
                case "bit": w.Byte(0x68).Byte(1); break;
                case "binary": w.Byte(0xA5).U16(0xFFFF); break;
                // Every text column goes out as nvarchar(max) with one fixed collation, and binary
                // as varbinary(max), whatever length was declared.
                default: w.Byte(0xE7).U16(0xFFFF).Bytes(Intercalacion); break;
            }
            var nombre = Encoding.Unicode.GetBytes(res.Columnas[i]);
            w.Byte((byte)(nombre.Length / 2)).Bytes(nombre);
        }
        foreach (var fila in res.Filas)
        {
            w.Byte(0xD1);
            for (int i = 0; i < fila.Length; i++)
                Valor(w, res.Tipos[i], fila[i]);
        }
    }

    static void Valor(Escritor w, string tipo, object v)
    {
        string[] t = tipo.Split(',');
        bool plp = t[0] == "binary" || t[0] == "nvarchar";
        if (v == null)
        {
            if (plp) w.Bytes(BitConverter.GetBytes(ulong.MaxValue)); else w.Byte(0);
            return;
        }
        switch (t[0])
        {
            case "int": w.Byte(4).Bytes(BitConverter.GetBytes(Convert.ToInt32(v))); break;
            case "bigint": w.Byte(8).Bytes(BitConverter.GetBytes(Convert.ToInt64(v))); break;
            case "float": w.Byte(8).Bytes(BitConverter.GetBytes(Convert.ToDouble(v))); break;
            case "bit": w.Byte(1).Byte((byte)(Convert.ToInt64(v) != 0 ? 1 : 0)); break;
            case "decimal":
                {
                    int escala = int.Parse(t[1]);
                    decimal d = Math.Round(Convert.ToDecimal(v, System.Globalization.CultureInfo.InvariantCulture), escala);
                    decimal entero = decimal.Truncate(Math.Abs(d) * (decimal)Math.Pow(10, escala));
                    int[] bits = decimal.GetBits(entero);
                    w.Byte(17).Byte((byte)(d < 0 ? 0 : 1));
                    for (int i = 0; i < 3; i++) w.Bytes(BitConverter.GetBytes(bits[i]));
                    w.Bytes(new byte[4]);
                    break;
                }
            case "datetime":
                {
                    var f = DateTime.Parse(v.ToString(), System.Globalization.CultureInfo.InvariantCulture);
                    w.Byte(8).Bytes(BitConverter.GetBytes((int)(f.Date - new DateTime(1900, 1, 1)).TotalDays))
                        .Bytes(BitConverter.GetBytes((uint)Math.Round(f.TimeOfDay.TotalMilliseconds * 0.3)));
                    break;
                }
            default:
                {
                    byte[] b = v as byte[] ?? Encoding.Unicode.GetBytes(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
                    w.Bytes(BitConverter.GetBytes((ulong)b.Length));
                    if (b.Length > 0) w.Bytes(BitConverter.GetBytes(b.Length)).Bytes(b);
                    w.Bytes(new byte[4]);
                    break;
                }
        }
    }
    #endregion
}

/// <summary>Reads a client message: ALL_HEADERS and the typed values of RPC parameters.</summary>
class Lector
{
    public readonly byte[] Datos;
    public int Pos;
    public Lector(byte[] datos) { Datos = datos; }

    public int U16(int en) => Datos[en] | Datos[en + 1] << 8;
    public int U16() { Pos += 2; return U16(Pos - 2); }
    int I32() { Pos += 4; return BitConverter.ToInt32(Datos, Pos - 4); }
    byte[] Bytes(int n) { var b = Datos.AsSpan(Pos, n).ToArray(); Pos += n; return b; }

    public void SaltarEncabezados() { Pos += BitConverter.ToInt32(Datos, Pos); }

    /// <summary>TYPE_INFO then the value: the types that SqlClient sends for the program's parameters.</summary>
    public object Valor()
    {
        byte tipo = Datos[Pos++];
        switch (tipo)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6F: // INTN, BITN, FLTN, DATETIMN
                {
                    Pos++;
                    int n = Datos[Pos++];
                    if (n == 0) return null;
                    var b = Bytes(n);
                    if (tipo == 0x68) return b[0] != 0;
                    if (tipo == 0x6D) return n == 4 ? BitConverter.ToSingle(b) : BitConverter.ToDouble(b);
                    if (tipo == 0x6F)
                        return n == 4
                            ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b)).AddMinutes(BitConverter.ToUInt16(b, 2))
                            : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) / 0.3));
                    return n switch { 1 => b[0], 2 => BitConverter.ToInt16(b), 4 => BitConverter.ToInt32(b), _ => (object)BitConverter.ToInt64(b) };
                }
            case 0x6A: case 0x6C: // DECIMALN, NUMERICN
                {
                    Pos += 2;
                    byte escala = Datos[Pos++];
                    int n = Datos[Pos++];
                    if (n == 0) return null;
                    var b = Bytes(n);
                    var m = new byte[12];
                    Array.Copy(b, 1, m, 0, Math.Min(12, n - 1));
                    return new decimal(BitConverter.ToInt32(m, 0), BitConverter.ToInt32(m, 4), BitConverter.ToInt32(m, 8), b[0] == 0, escala);
                }
            case 0xE7: case 0xA7: case 0xEF: case 0xAF: case 0xA5: case 0xAD: // (N)VARCHAR, (N)CHAR, VARBINARY, BINARY
                {
                    int maximo = U16();
                    bool texto = tipo != 0xA5 && tipo != 0xAD;
                    if (texto) Pos += 5;
                    byte[] b;
                    if (maximo == 0xFFFF)
                    {
                        ulong total = BitConverter.ToUInt64(Datos, Pos);
                        Pos += 8;
                        if (total == ulong.MaxValue) return null;
                        var partes = new MemoryStream();
                        for (int n; (n = I32()) > 0;) partes.Write(Bytes(n));
                        b = partes.ToArray();
                    }
                    else
                    {
                        int n = U16();
                        if (n == 0xFFFF) return null;
                        b = Bytes(n);
                    }
                    if (!texto) return b;
                    return tipo == 0xE7 || tipo == 0xEF ? Encoding.Unicode.GetString(b) : Encoding.Latin1.GetString(b);
                }
            case 0x63: // NTEXT
                {
                    Pos += 4 + 5;
                    int n = I32();
                    return n < 0 ? null : Encoding.Unicode.GetString(Bytes(n));
                }
        }
        // A parameter of any other TDS type, such as uniqueidentifier or datetime2, throws here,
        // while SQL Server accepts it.
        throw new NotSupportedException("Tipo TDS no soportado: 0x" + tipo.ToString("X2"));
    }
}

/// <summary>Builds a token stream.</summary>
class Escritor
{
    readonly MemoryStream m = new();
    public Escritor Byte(byte b) { m.WriteByte(b); return this; }
    public Escritor U16(int v) { m.WriteByte((byte)v); m.WriteByte((byte)(v >> 8)); return this; }
    public Escritor Bytes(byte[] b) { m.Write(b); return this; }
    public byte[] ToArray() => m.ToArray();
}
