/*
 * Shows one month of income and expense records in a grid, with the month's totals below it, and
 * lets the user add, edit, delete and export them. MovimientosService turns each action into
 * parameterized SQL through Db, and MovementsForm calls it with the month chosen in cmbMes. Every
 * change that succeeds ends in CargarMes, which re-reads the month's rows and totals. Reads use a
 * date range from DateUtils.GetMonthRange, so each query covers whole days from the first to the
 * last of the month.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ValroTo.Forms;
using ValroTo.Models;

/// <summary>
/// Combo box entry for one month; the combo shows Texto through ToString, and InicioMes is the
/// value passed to the month queries.
/// </summary>
public class MesItem
{
    public DateTime InicioMes { get; set; } // siempre el día 1 del mes
    public string Texto { get; set; }

    public override string ToString() => Texto;
}
public static class MovimientosService
{
    /// <summary>
    /// Returns the month's rows in ascending date order for CSV export, with Tipo already turned
    /// into text by the SQL, so ExportarCsv needs no lookup.
    /// </summary>
    public static DataTable GetMovimientosMesParaExportar(DateTime anyDateInMonth)
    {
        DateTime inicio, fin;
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

        // Both parameters are SqlDbType.Date, so the inclusive Fecha <= @Fin comparison takes in
        // the whole last day of the month.
        return Db.Query(sql,
            new SqlParameter("@Inicio", SqlDbType.Date) { Value = inicio },
            new SqlParameter("@Fin", SqlDbType.Date) { Value = fin });
    }
    /// <summary>
    /// Deletes all the given ids in one statement inside a transaction and returns the number of
    /// rows removed; ids that no longer exist add nothing to the count, and a null or empty list
    /// returns 0 without opening a connection.
    /// </summary>
    public static int DeleteMovimientosBatch(System.Collections.Generic.List<int> ids)
    {
        if (ids == null || ids.Count == 0) return 0;

        // Construye IN (@id0,@id1,@id2...) con parámetros (anti SQL injection)
        var paramNames = ids.Select((x, i) => "@id" + i).ToArray();
        // For ids 5, 9 and 12 this gives "@id0,@id1,@id2", and the loop below binds each name to
        // the id at the same index.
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

            try
            {
                int affected = cmd.ExecuteNonQuery();
                tx.Commit();
                return affected;
            }
            catch
            {
                // On any failure the transaction is rolled back, so none of the selected rows are
                // deleted, and the exception still reaches the caller.
                tx.Rollback();
                throw;
            }
        }
    }
    /// <summary>
    /// Returns null when no row has that id. The reader uses column positions, so the order in the
    /// SELECT must match the Get calls below.
    /// </summary>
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
    /// Tipo is not part of the update, so an edit never turns income into expense. The result is
    /// the affected row count, which is 0 when the id is gone.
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
    /// <summary>
    /// Returns only active categories of the given type, sorted by Orden and then by name.
    /// </summary>
    public static DataTable GetCategorias(byte tipo)
    {
        const string sql = @"
            SELECT CategoriaId, Nombre
            FROM dbo.Categorias
            WHERE Tipo = @Tipo AND Activa = 1
            ORDER BY Orden ASC, Nombre ASC;";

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

        // A null category, method or note is sent as DBNull, and the sizes 50, 30 and 255 set how
        // long each text parameter is declared.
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
    /// <summary>
    /// Feeds the grid: newest first, with MovimientoId included so edit and delete can find the
    /// row.
    /// </summary>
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
    /// <summary>
    /// Computes income, expenses and balance for the month in one aggregate query. Rows whose Tipo
    /// is neither 1 nor 2 count toward none of the three.
    /// </summary>
    public static ResumenMes GetResumenMes(DateTime anyDateInMonth)
    {
        DateTime inicio, fin;
        DateUtils.GetMonthRange(anyDateInMonth, out inicio, out fin);

        // Abrimos una sola conexión y ejecutamos 1 query
        var resumen = new ResumenMes();

        // An aggregate without GROUP BY always returns one row, and ISNULL turns an empty month
        // into zeros. For 1000 of income and 300 of expenses, Balance is 1000 - 300 = 700.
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

/// <summary>
/// Totals for one month, as returned by GetResumenMes.
/// </summary>
public class ResumenMes
{
    public decimal Ingresos { get; set; }
    public decimal Egresos { get; set; }
    public decimal Balance { get; set; }
}

public class MovementsForm : Form
{
    /// <summary>
    /// Mexican Spanish culture, used for the month names in the combo and for currency in the grid
    /// and the totals.
    /// </summary>
    private static readonly CultureInfo Cultura = new CultureInfo("es-MX");
    private Panel pnlBotones;
    private Panel pnlTotales;
    private ComboBox cmbMes;
    private Button btnNuevoIngreso;
    private Button btnNuevoEgreso;
    private Button btnEditar;
    private Button btnEliminar;
    private Button btnExportar;
    private DataGridView dgvMovimientos;
    private Label lblIngresos;
    private Label lblEgresos;
    private Label lblBalance;
    private Label lblVersion;

    public MovementsForm()
    {
        InitializeComponent();
        lblVersion.Text = "Versión " + AppVersion.GetInstalledVersion();
        // Starts at day 1 so that AddMonths always lands on a valid day. The twelve items run from
        // the current month back through the eleven before it, and index 0 is the current month.
        DateTime mesActual = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        for (int i = 0; i < 12; i++)
        {
            DateTime inicio = mesActual.AddMonths(-i);
            cmbMes.Items.Add(new MesItem { InicioMes = inicio, Texto = inicio.ToString("MMMM yyyy", Cultura) });
        }
    }

    private void MovementsForm_Load(object sender, EventArgs e)
    {
        // Elegir el mes carga la lista y los totales.
        cmbMes.SelectedIndex = 0;
    }

    /// <summary>
    /// Casts the selected item, so it can be read only once a month is selected, which Load sets
    /// up.
    /// </summary>
    private DateTime MesSeleccionado => ((MesItem)cmbMes.SelectedItem).InicioMes;

    /// <summary>
    /// Rebinds the grid to a fresh table, then reapplies the column settings by name. These names
    /// must match the aliases in GetMovimientosMes, or the indexer throws.
    /// </summary>
    private void CargarMes()
    {
        dgvMovimientos.DataSource = MovimientosService.GetMovimientosMes(MesSeleccionado);
        dgvMovimientos.Columns["MovimientoId"].Visible = false;
        dgvMovimientos.Columns["Fecha"].DefaultCellStyle.Format = "dd/MM/yyyy";
        dgvMovimientos.Columns["Monto"].DefaultCellStyle.Format = "C2";
        dgvMovimientos.Columns["Monto"].DefaultCellStyle.FormatProvider = Cultura;

        ResumenMes resumen = MovimientosService.GetResumenMes(MesSeleccionado);
        lblIngresos.Text = "Ingresos: " + resumen.Ingresos.ToString("C2", Cultura);
        lblEgresos.Text = "Egresos: " + resumen.Egresos.ToString("C2", Cultura);
        lblBalance.Text = "Balance: " + resumen.Balance.ToString("C2", Cultura);
    }

    /// <summary>
    /// Disposes the dialog when it closes, and reloads the month only if the user confirmed with
    /// OK.
    /// </summary>
    private void AbrirFormulario(FormMovimiento frm)
    {
        using (frm)
        {
            if (frm.ShowDialog(this) == DialogResult.OK)
                CargarMes();
        }
    }

    private void cmbMes_SelectedIndexChanged(object sender, EventArgs e)
    {
        CargarMes();
    }

    private void btnNuevoIngreso_Click(object sender, EventArgs e)
    {
        AbrirFormulario(new FormMovimiento(1));
    }

    private void btnNuevoEgreso_Click(object sender, EventArgs e)
    {
        AbrirFormulario(new FormMovimiento(2));
    }

    private void btnEditar_Click(object sender, EventArgs e)
    {
        if (dgvMovimientos.CurrentRow == null)
        {
            MessageBox.Show("Selecciona un movimiento.", "Editar", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }
        // Reads the record again from the database instead of from the grid. A null result means
        // it was deleted elsewhere, so the grid is reloaded without opening the editor.
        Movimiento mov = MovimientosService.GetMovimientoById(Convert.ToInt32(dgvMovimientos.CurrentRow.Cells["MovimientoId"].Value));
        if (mov == null)
            CargarMes();
        else
            AbrirFormulario(new FormMovimiento(mov));
    }

    private void dgvMovimientos_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
        // RowIndex is -1 for a header double-click, which is ignored.
        if (e.RowIndex >= 0)
            btnEditar_Click(sender, e);
    }

    private void btnEliminar_Click(object sender, EventArgs e)
    {
        if (dgvMovimientos.SelectedRows.Count == 0)
        {
            MessageBox.Show("Selecciona al menos un movimiento.", "Eliminar", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }
        if (MessageBox.Show("¿Eliminar " + dgvMovimientos.SelectedRows.Count + " movimiento(s)?", "Eliminar", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            return;
        // SelectedRows holds whole rows because of FullRowSelect, and with MultiSelect there may
        // be several. All of them are deleted in one batch.
        var ids = new List<int>();
        foreach (DataGridViewRow fila in dgvMovimientos.SelectedRows)
            ids.Add(Convert.ToInt32(fila.Cells["MovimientoId"].Value));
        MovimientosService.DeleteMovimientosBatch(ids);
        CargarMes();
    }

    private void btnExportar_Click(object sender, EventArgs e)
    {
        using (var dlg = new SaveFileDialog())
        {
            dlg.Filter = "Archivo CSV (*.csv)|*.csv";
            // Suggests a name built from the selected month as year-month, for example
            // Movimientos_yyyy-MM.csv.
            dlg.FileName = "Movimientos_" + MesSeleccionado.ToString("yyyy-MM") + ".csv";
            if (dlg.ShowDialog(this) != DialogResult.OK)
                return;
            try
            {
                ExportarCsv(MovimientosService.GetMovimientosMesParaExportar(MesSeleccionado), dlg.FileName);
                MessageBox.Show("Exportación completada.", "Exportar", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Errors from the query or from writing the file are shown to the user instead of
                // escaping the click handler.
                MessageBox.Show("No se pudo exportar el mes.\n\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }

    /// <summary>
    /// Escribe la tabla como CSV en UTF-8: encabezado con los nombres de columna, fechas yyyy-MM-dd,
    /// números con punto decimal, y entre comillas los campos con coma, comillas o salto de línea.
    /// </summary>
    public static void ExportarCsv(DataTable tabla, string ruta)
    {
        // The first line holds the column names, escaped the same way as the data fields.
        var lineas = new List<string> { string.Join(",", tabla.Columns.Cast<DataColumn>().Select(c => CampoCsv(c.ColumnName))) };
        foreach (DataRow fila in tabla.Rows)
            lineas.Add(string.Join(",", fila.ItemArray.Select(v => CampoCsv(v is DateTime fecha
                ? fecha.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
                : Convert.ToString(v, CultureInfo.InvariantCulture)))));
        // UTF8Encoding(true) writes a byte order mark, which lets spreadsheet programs detect
        // UTF-8 for accented text.
        File.WriteAllLines(ruta, lineas, new UTF8Encoding(true));
    }

    private static string CampoCsv(string texto)
    {
        // A field without a comma, quote or line break is written unchanged.
        if (texto.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
            return texto;
        // Inner quotes are doubled and the field is wrapped in quotes, so a field holding a,"b" is
        // written as "a,""b""".
        return "\"" + texto.Replace("\"", "\"\"") + "\"";
    }

    private void dgvMovimientos_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
        // Only byte values in the Tipo column are replaced: 1 becomes Ingreso and any other byte
        // becomes Egreso. Any other value keeps its default formatting.
        if (dgvMovimientos.Columns[e.ColumnIndex].Name == "Tipo" && e.Value is byte tipo)
        {
            e.Value = tipo == 1 ? "Ingreso" : "Egreso";
            e.FormattingApplied = true;
        }
    }

    /// <summary>
    /// Builds the controls in code. The grid is added before the two panels because WinForms docks
    /// the controls added last first, so the top and bottom panels take their space and the grid
    /// fills what remains.
    /// </summary>
    private void InitializeComponent()
    {
        pnlBotones = new Panel();
        pnlTotales = new Panel();
        cmbMes = new ComboBox();
        btnNuevoIngreso = new Button();
        btnNuevoEgreso = new Button();
        btnEditar = new Button();
        btnEliminar = new Button();
        btnExportar = new Button();
        dgvMovimientos = new DataGridView();
        lblIngresos = new Label();
        lblEgresos = new Label();
        lblBalance = new Label();
        lblVersion = new Label();
        ((ISupportInitialize)dgvMovimientos).BeginInit();
        pnlBotones.SuspendLayout();
        pnlTotales.SuspendLayout();
        SuspendLayout();
        // cmbMes
        cmbMes.DropDownStyle = ComboBoxStyle.DropDownList;
        cmbMes.Location = new Point(12, 14);
        cmbMes.Name = "cmbMes";
        cmbMes.Size = new Size(170, 28);
        cmbMes.TabIndex = 0;
        cmbMes.SelectedIndexChanged += cmbMes_SelectedIndexChanged;
        // btnNuevoIngreso
        btnNuevoIngreso.BackColor = Color.FromArgb(39, 174, 96);
        btnNuevoIngreso.ForeColor = Color.White;
        btnNuevoIngreso.Location = new Point(200, 10);
        btnNuevoIngreso.Name = "btnNuevoIngreso";
        btnNuevoIngreso.Size = new Size(130, 34);
        btnNuevoIngreso.TabIndex = 1;
        btnNuevoIngreso.Text = "Nuevo &Ingreso";
        btnNuevoIngreso.UseVisualStyleBackColor = false;
        btnNuevoIngreso.Click += btnNuevoIngreso_Click;
        // btnNuevoEgreso
        btnNuevoEgreso.BackColor = Color.FromArgb(192, 57, 43);
        btnNuevoEgreso.ForeColor = Color.White;
        btnNuevoEgreso.Location = new Point(336, 10);
        btnNuevoEgreso.Name = "btnNuevoEgreso";
        btnNuevoEgreso.Size = new Size(130, 34);
        btnNuevoEgreso.TabIndex = 2;
        btnNuevoEgreso.Text = "Nuevo E&greso";
        btnNuevoEgreso.UseVisualStyleBackColor = false;
        btnNuevoEgreso.Click += btnNuevoEgreso_Click;
        // btnEditar
        btnEditar.Location = new Point(472, 10);
        btnEditar.Name = "btnEditar";
        btnEditar.Size = new Size(90, 34);
        btnEditar.TabIndex = 3;
        btnEditar.Text = "&Editar";
        btnEditar.Click += btnEditar_Click;
        // btnEliminar
        btnEliminar.Location = new Point(568, 10);
        btnEliminar.Name = "btnEliminar";
        btnEliminar.Size = new Size(90, 34);
        btnEliminar.TabIndex = 4;
        btnEliminar.Text = "E&liminar";
        btnEliminar.Click += btnEliminar_Click;
        // btnExportar
        btnExportar.Location = new Point(664, 10);
        btnExportar.Name = "btnExportar";
        btnExportar.Size = new Size(90, 34);
        btnExportar.TabIndex = 5;
        btnExportar.Text = "E&xportar";
        btnExportar.Click += btnExportar_Click;
        // pnlBotones
        pnlBotones.Controls.Add(cmbMes);
        pnlBotones.Controls.Add(btnNuevoIngreso);
        pnlBotones.Controls.Add(btnNuevoEgreso);
        pnlBotones.Controls.Add(btnEditar);
        pnlBotones.Controls.Add(btnEliminar);
        pnlBotones.Controls.Add(btnExportar);
        pnlBotones.Dock = DockStyle.Top;
        pnlBotones.Name = "pnlBotones";
        pnlBotones.Size = new Size(770, 54);
        // dgvMovimientos
        dgvMovimientos.AllowUserToAddRows = false;
        dgvMovimientos.AllowUserToDeleteRows = false;
        dgvMovimientos.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        dgvMovimientos.BackgroundColor = Color.White;
        dgvMovimientos.Dock = DockStyle.Fill;
        dgvMovimientos.MultiSelect = true;
        dgvMovimientos.Name = "dgvMovimientos";
        dgvMovimientos.ReadOnly = true;
        dgvMovimientos.RowHeadersVisible = false;
        dgvMovimientos.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        dgvMovimientos.TabIndex = 6;
        dgvMovimientos.CellDoubleClick += dgvMovimientos_CellDoubleClick;
        dgvMovimientos.CellFormatting += dgvMovimientos_CellFormatting;
        // lblIngresos
        lblIngresos.AutoSize = true;
        lblIngresos.ForeColor = Color.FromArgb(39, 174, 96);
        lblIngresos.Location = new Point(12, 12);
        lblIngresos.Name = "lblIngresos";
        // lblEgresos
        lblEgresos.AutoSize = true;
        lblEgresos.ForeColor = Color.FromArgb(192, 57, 43);
        lblEgresos.Location = new Point(210, 12);
        lblEgresos.Name = "lblEgresos";
        // lblBalance
        lblBalance.AutoSize = true;
        lblBalance.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
        lblBalance.Location = new Point(408, 12);
        lblBalance.Name = "lblBalance";
        // lblVersion
        lblVersion.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        lblVersion.ForeColor = Color.FromArgb(127, 140, 141);
        lblVersion.Location = new Point(630, 12);
        lblVersion.Name = "lblVersion";
        lblVersion.Size = new Size(128, 20);
        lblVersion.TextAlign = ContentAlignment.TopRight;
        // pnlTotales
        pnlTotales.Controls.Add(lblIngresos);
        pnlTotales.Controls.Add(lblEgresos);
        pnlTotales.Controls.Add(lblBalance);
        pnlTotales.Controls.Add(lblVersion);
        pnlTotales.Dock = DockStyle.Bottom;
        pnlTotales.Name = "pnlTotales";
        pnlTotales.Size = new Size(770, 42);
        // MovementsForm
        BackColor = Color.White;
        ClientSize = new Size(770, 520);
        Controls.Add(dgvMovimientos);
        Controls.Add(pnlTotales);
        Controls.Add(pnlBotones);
        Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
        Name = "MovementsForm";
        StartPosition = FormStartPosition.CenterScreen;
        Text = "ValroTo - Ingresos y egresos";
        Load += MovementsForm_Load;
        ((ISupportInitialize)dgvMovimientos).EndInit();
        pnlBotones.ResumeLayout(false);
        pnlTotales.ResumeLayout(false);
        pnlTotales.PerformLayout();
        ResumeLayout(false);
    }
}
