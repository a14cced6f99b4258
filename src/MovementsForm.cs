using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

public class MesItem
{
    public DateTime InicioMes { get; set; } // siempre el día 1 del mes
    public string Texto { get; set; }

    public override string ToString() => Texto;
}
public static class MovimientosService
{
    public static DataTable GetMovimientosMesParaExportar(DateTime anyDateInMonth)
    {
        DateTime inicio, fin;
        // Any day selects its whole month; for example, 2024-02-17 gives 2024-02-01 through
        // 2024-02-29.
        DateUtils.GetMonthRange(anyDateInMonth, out inicio, out fin);

        const string sql = @"
        SELECT
            Fecha,
            CASE WHEN Tipo = 1 THEN 'Ingreso' ELSE 'Egreso' END AS Tipo,
            Categoria,
            Monto,
            Metodo,
            Nota
        FROM dbo.vMovimientos
        WHERE Fecha >= @Inicio AND Fecha <= @Fin
        ORDER BY Fecha ASC, Tipo ASC;";

        // @Inicio and @Fin are typed Date, so fin is the last calendar day of the month and the
        // inclusive <= covers that whole day.
        return Db.Query(sql,
            new SqlParameter("@Inicio", SqlDbType.Date) { Value = inicio },
            new SqlParameter("@Fin", SqlDbType.Date) { Value = fin });
    }
    public static int DeleteMovimientosBatch(System.Collections.Generic.List<int> ids)
    {
        // A null or empty list returns 0 without opening a connection, since an empty IN () list
        // is invalid SQL.
        if (ids == null || ids.Count == 0) return 0;

        // Construye IN (@id0,@id1,@id2...) con parámetros (anti SQL injection)
        var paramNames = ids.Select((x, i) => "@id" + i).ToArray();
        string inList = string.Join(",", paramNames);

        string sql = $"DELETE FROM dbo.Movimientos WHERE MovimientoId IN ({inList});";

        using (var cn = Db.Open())
        using (var tx = cn.BeginTransaction())
        using (var cmd = new SqlCommand(sql, cn, tx))
        {
            for (int i = 0; i < ids.Count; i++)
            {
                cmd.Parameters.Add(new SqlParameter(paramNames[i], SqlDbType.Int) { Value = ids[i] });
            }

            // The delete is a single statement, so the transaction wraps it as all-or-nothing. The
            // return value is the number of rows actually deleted, which may be fewer than
            // ids.Count.
            try
            {
                int affected = cmd.ExecuteNonQuery();
                tx.Commit();
                return affected;
            }
            catch
            {
                tx.Rollback();
                throw;
            }
        }
    }
    public static ValroTo.Models.Movimiento GetMovimientoById(int id)
    {
        const string sql = @"
        SELECT MovimientoId, Tipo, Monto, Fecha, CategoriaId, CategoriaTexto, Metodo, Nota
        FROM dbo.Movimientos
        WHERE MovimientoId = @Id;";

        using (var cn = Db.Open())
        using (var cmd = new SqlCommand(sql, cn))
        {
            cmd.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int) { Value = id });

            using (var rd = cmd.ExecuteReader())
            {
                // Returns null when the id does not exist.
                if (!rd.Read()) return null;

                return new ValroTo.Models.Movimiento
                {
                    MovimientoId = rd.GetInt32(0),
                    Tipo = rd.GetByte(1),
                    Monto = rd.GetDecimal(2),
                    Fecha = rd.GetDateTime(3),
                    CategoriaId = rd.IsDBNull(4) ? (int?)null : rd.GetInt32(4),
                    CategoriaTexto = rd.IsDBNull(5) ? null : rd.GetString(5),
                    Metodo = rd.IsDBNull(6) ? null : rd.GetString(6),
                    Nota = rd.IsDBNull(7) ? null : rd.GetString(7)
                };
            }
        }
    }
    /// <summary>
    /// Tipo is not updated, so an entry can never change between income and expense through this
    /// method.
    /// </summary>
    public static int UpdateMovimiento(int id,decimal monto, DateTime fecha,int? categoriaId, string categoriaTexto,string metodo, string nota)
    {
        const string sql = @"
        UPDATE dbo.Movimientos
        SET Monto = @Monto,
            Fecha = @Fecha,
            CategoriaId = @CategoriaId,
            CategoriaTexto = @CategoriaTexto,
            Metodo = @Metodo,
            Nota = @Nota,
            FechaActualizacion = SYSDATETIME()
        WHERE MovimientoId = @Id;";

        // Returns 0 when no row has that id.
        return Db.Execute(sql,
            new SqlParameter("@Monto", SqlDbType.Decimal) { Value = monto },
            new SqlParameter("@Fecha", SqlDbType.Date) { Value = fecha.Date },
            new SqlParameter("@CategoriaId", SqlDbType.Int) { Value = (object)categoriaId ?? DBNull.Value },
            new SqlParameter("@CategoriaTexto", SqlDbType.NVarChar, 50) { Value = (object)categoriaTexto ?? DBNull.Value },
            new SqlParameter("@Metodo", SqlDbType.NVarChar, 30) { Value = (object)metodo ?? DBNull.Value },
            new SqlParameter("@Nota", SqlDbType.NVarChar, 255) { Value = (object)nota ?? DBNull.Value },
            new SqlParameter("@Id", SqlDbType.Int) { Value = id }
        );
    }
    public static DataTable GetCategorias(byte tipo)
    {
        const string sql = @"
            SELECT CategoriaId, Nombre
            FROM dbo.Categorias
            WHERE Tipo = @Tipo AND Activa = 1
            ORDER BY Orden ASC, Nombre ASC;";

        // Only active categories are listed, so an entry that refers to an inactive category will
        // not find it in this list.
        return Db.Query(sql, new SqlParameter("@Tipo", System.Data.SqlDbType.TinyInt) { Value = tipo });
    }

    public static int InsertMovimiento(
        byte tipo,
        decimal monto,
        DateTime fecha,
        int? categoriaId,
        string categoriaTexto,
        string metodo,
        string nota)
    {
        const string sql = @"
            INSERT INTO dbo.Movimientos (Tipo, Monto, Fecha, CategoriaId, CategoriaTexto, Metodo, Nota)
            VALUES (@Tipo, @Monto, @Fecha, @CategoriaId, @CategoriaTexto, @Metodo, @Nota);";

        // Returns the affected row count, normally 1, not the new MovimientoId.
        return Db.Execute(sql,
            new SqlParameter("@Tipo", System.Data.SqlDbType.TinyInt) { Value = tipo },
            new SqlParameter("@Monto", System.Data.SqlDbType.Decimal) { Value = monto },
            new SqlParameter("@Fecha", System.Data.SqlDbType.Date) { Value = fecha.Date },
            new SqlParameter("@CategoriaId", System.Data.SqlDbType.Int) { Value = (object)categoriaId ?? DBNull.Value },
            new SqlParameter("@CategoriaTexto", System.Data.SqlDbType.NVarChar, 50) { Value = (object)categoriaTexto ?? DBNull.Value },
            new SqlParameter("@Metodo", System.Data.SqlDbType.NVarChar, 30) { Value = (object)metodo ?? DBNull.Value },
            new SqlParameter("@Nota", System.Data.SqlDbType.NVarChar, 255) { Value = (object)nota ?? DBNull.Value }
        );
    }
    public static DataTable GetMovimientosMes(DateTime anyDateInMonth)
    {
        DateTime inicio, fin;
        DateUtils.GetMonthRange(anyDateInMonth, out inicio, out fin);

        const string sql = @"
            SELECT
                MovimientoId,
                Fecha,
                Tipo,
                Categoria,
                Monto,
                Nota
            FROM dbo.vMovimientos
            WHERE Fecha >= @Inicio AND Fecha <= @Fin
            ORDER BY Fecha DESC, MovimientoId DESC;";

        return Db.Query(sql,
            new SqlParameter("@Inicio", System.Data.SqlDbType.Date) { Value = inicio.Date },
            new SqlParameter("@Fin", System.Data.SqlDbType.Date) { Value = fin.Date });
    }
    public static ResumenMes GetResumenMes(DateTime anyDateInMonth)
    {
        DateTime inicio, fin;
        DateUtils.GetMonthRange(anyDateInMonth, out inicio, out fin);

        // Abrimos una sola conexión y ejecutamos 1 query
        var resumen = new ResumenMes();

        const string sql = @"
            SELECT
                ISNULL(SUM(CASE WHEN Tipo = 1 THEN Monto END), 0) AS TotalIngresos,
                ISNULL(SUM(CASE WHEN Tipo = 2 THEN Monto END), 0) AS TotalEgresos,
                ISNULL(SUM(CASE WHEN Tipo = 1 THEN Monto WHEN Tipo = 2 THEN -Monto END), 0) AS Balance
            FROM dbo.Movimientos
            WHERE Fecha >= @Inicio AND Fecha <= @Fin;";

        using (var cn = Db.Open())
        using (var cmd = new SqlCommand(sql, cn))
        {
            cmd.Parameters.Add(new SqlParameter("@Inicio", System.Data.SqlDbType.Date) { Value = inicio.Date });
            cmd.Parameters.Add(new SqlParameter("@Fin", System.Data.SqlDbType.Date) { Value = fin.Date });

            using (var rd = cmd.ExecuteReader())
            {
                // An aggregate query always returns one row, and ISNULL turns an empty month into
                // zeros.
                if (!rd.Read())
                    return new ResumenMes { Ingresos = 0m, Egresos = 0m, Balance = 0m };

                resumen.Ingresos = rd.GetDecimal(0);
                resumen.Egresos = rd.GetDecimal(1);
                resumen.Balance = rd.GetDecimal(2);
                return resumen;
            }
        }
    }
}

public class ResumenMes
{
    public decimal Ingresos { get; set; }
    public decimal Egresos { get; set; }
    public decimal Balance { get; set; }
}
