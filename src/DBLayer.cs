using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;

public static class DatabaseBootstrap
{
    public static void EnsureDatabase()
    {
        // Para attach por ruta, el DataDirectory debe ser una carpeta con permiso de escritura (normalmente NO Program Files)
        string dataDir = AppDomain.CurrentDomain.GetData("DataDirectory").ToString();
        // CreateDirectory does nothing if the folder already exists, so this is safe on every run.
        Directory.CreateDirectory(dataDir);

        string mdfDest = Path.Combine(dataDir, "BalanceApp.mdf");
        string ldfDest = Path.Combine(dataDir, "BalanceApp_log.ldf");

        // Si ya existe, listo
        if (File.Exists(mdfDest) && File.Exists(ldfDest))
            return;

        // Si existe solo uno, lo borra para evitar [file not found] / 5120
        if (File.Exists(mdfDest) && !File.Exists(ldfDest))
            File.Delete(mdfDest);
        // An orphaned .mdf or .ldf on its own cannot be attached, so either stray file is removed
        // and the pair is copied fresh from the seed files.
        if (!File.Exists(mdfDest) && File.Exists(ldfDest))
            File.Delete(ldfDest);

        // Dónde están los archivos "semilla" (vienen con la instalación)
        string baseDir = AppDomain.CurrentDomain.BaseDirectory;
        string mdfSrc = Path.Combine(baseDir, "Assets", "BalanceApp.mdf");
        string ldfSrc = Path.Combine(baseDir, "Assets", "BalanceApp_log.ldf");

        // Both seed files are checked before anything is copied, so a missing source never leaves
        // a half-copied pair behind.
        if (!File.Exists(mdfSrc))
            throw new FileNotFoundException("No se encontró BalanceApp.mdf", mdfSrc);
        if (!File.Exists(ldfSrc))
            throw new FileNotFoundException("No se encontró BalanceApp_log.ldf", ldfSrc);

        // Copiar
        // overwrite is false, so if a file appears here between the checks and the copy, this
        // throws instead of replacing a live database.
        File.Copy(mdfSrc, mdfDest, overwrite: false);
        File.Copy(ldfSrc, ldfDest, overwrite: false);

        // Quita "solo lectura" de las copias (las semillas instaladas pueden serlo y no se tocan)
        File.SetAttributes(mdfDest, FileAttributes.Normal);
        File.SetAttributes(ldfDest, FileAttributes.Normal);
    }
}


public static class Db
{
    /// <summary>
    /// AttachDbFilename resolves |DataDirectory| at connect time, so EnsureDatabase must run before
    /// the first Open.
    /// </summary>
    private static readonly string _cs =
        @"Data Source=(LocalDB)\MSSQLLocalDB;AttachDbFilename=|DataDirectory|\BalanceApp.mdf;Integrated Security=True;Connect Timeout=30;";

    /// <summary>
    /// The caller owns the returned open connection and must dispose it.
    /// </summary>
    public static SqlConnection Open()
    {
        var cn = new SqlConnection(_cs);
        cn.Open();
        return cn;
    }

    public static DataTable Query(string sql, params SqlParameter[] parameters)
    {
        using (var cn = Open())
        using (var cmd = new SqlCommand(sql, cn))
        {
            if (parameters != null && parameters.Length > 0)
                cmd.Parameters.AddRange(parameters);

            using (var da = new SqlDataAdapter(cmd))
            {
                var dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
        }
    }

    public static int Execute(string sql, params SqlParameter[] parameters)
    {
        using (var cn = Open())
        using (var cmd = new SqlCommand(sql, cn))
        {
            if (parameters != null && parameters.Length > 0)
                cmd.Parameters.AddRange(parameters);

            return cmd.ExecuteNonQuery();
        }
    }

    public static T Scalar<T>(string sql, params SqlParameter[] parameters)
    {
        using (var cn = Open())
        using (var cmd = new SqlCommand(sql, cn))
        {
            if (parameters != null && parameters.Length > 0)
                cmd.Parameters.AddRange(parameters);

            object result = cmd.ExecuteScalar();
            // An empty result or a NULL column yields default(T), for example 0 for int, instead
            // of throwing.
            if (result == null || result == DBNull.Value) return default(T);
            // This is an unboxing cast, so T must match the SQL type exactly; a bigint read as int
            // throws InvalidCastException.
            return (T)result;
        }
    }

    
}
