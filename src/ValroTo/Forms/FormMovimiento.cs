/*
 * A modal dialog for creating or editing one income or expense movement, where a type of 1 means
 * income and any other value means expense. Both constructors share one setup path, and the
 * editing constructor then overwrites the fields with the movement's stored values. The category
 * list is bound on Load from MovimientosService, and a saved category id is reapplied there. On
 * save the amount is parsed through several cultures and validated, then MovimientosService either
 * updates or inserts the movement, and the dialog closes with OK.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ValroTo.Models;

namespace ValroTo.Forms
{
    public class FormMovimiento : Form
    {
        /// <summary>
        /// Set only by the editing constructor; its presence makes saving update instead of insert.
        /// </summary>
        private readonly int? _movimientoId;
        /// <summary>
        /// Kept because the category combo has no data until Load, so the id must be applied again
        /// in CargarCategorias.
        /// </summary>
        private readonly int? _categoriaId;
        /// <summary>
        /// 1 selects the income title and color; every other value is treated as expense.
        /// </summary>
        private readonly byte _tipo;
        private IContainer components;
        private Label lblTitulo;
        private TextBox txtMonto;
        private DateTimePicker dtpFecha;
        private ComboBox cmbCategoria;
        private ComboBox cmbMetodo;
        private TextBox txtNota;
        private Button btnGuardar;
        private Button btnCancelar;
        private Panel pnlTitulo;
        private Panel pnlMonto;
        private Label lblMoneda;
        private Label lblFecha;
        private Label lblCategoria;
        private Label lblMetodo;
        private Label lblNota;
        private Color ColorIngreso = Color.FromArgb(39, 174, 96);
        private Color ColorEgreso = Color.FromArgb(192, 57, 43);
        public FormMovimiento(byte tipo)
        {
            InitializeComponent();
            _tipo = tipo;
            // Title, header and save button colors all follow _tipo, so both constructors get
            // them.
            lblTitulo.Text = _tipo == 1 ? "Nuevo Ingreso" : "Nuevo Egreso";
            lblTitulo.BackColor = (_tipo == 1 ? ColorIngreso : ColorEgreso);
            btnGuardar.BackColor = (_tipo == 1 ? ColorIngreso : ColorEgreso);
            Text = lblTitulo.Text;
            dtpFecha.Value = DateTime.Today;
            cmbMetodo.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbMetodo.Items.Clear();
            cmbMetodo.Items.Add("Efectivo");
            cmbMetodo.Items.Add("Transferencia");
            cmbMetodo.Items.Add("Tarjeta");
            cmbMetodo.Items.Add("Otro");
            cmbMetodo.SelectedIndex = 0;
            cmbCategoria.DropDownStyle = ComboBoxStyle.DropDownList;
            // Clears the designer's "0.00" placeholder so the user types over an empty box.
            txtMonto.Text = "";
            txtMonto.Select();
        }

        /// <summary>
        /// Runs the type-based setup first, so any later assignment here overrides it.
        /// </summary>
        public FormMovimiento(Movimiento mov) : this(mov.Tipo)
        {
            _movimientoId = mov.MovimientoId;
            _categoriaId = mov.CategoriaId;
            // "0.##" drops trailing zeros: 150.50 shows as "150.5" and 200 as "200".
            txtMonto.Text = mov.Monto.ToString("0.##");
            dtpFecha.Value = mov.Fecha;
            if (mov.CategoriaId.HasValue)
                cmbCategoria.SelectedValue = mov.CategoriaId.Value;
            if (!string.IsNullOrWhiteSpace(mov.Metodo))
                cmbMetodo.SelectedItem = mov.Metodo;
            txtNota.Text = mov.Nota ?? "";
            // Replaces the "Nuevo" title that was set by the chained constructor.
            lblTitulo.Text = _tipo == 1 ? "Editar Ingreso" : "Editar Egreso";
            Text = lblTitulo.Text;
            btnGuardar.Text = "Actualizar";
        }
        private void FormMovimiento_Load(object sender, EventArgs e)
        {
            CargarCategorias();
        }

        private void CargarCategorias()
        {
            DataTable dt = MovimientosService.GetCategorias(_tipo);
            cmbCategoria.DataSource = dt;
            cmbCategoria.DisplayMember = "Nombre";
            cmbCategoria.ValueMember = "CategoriaId";
            // With an empty table nothing is selected, and saving then stops at the category
            // check.
            if (dt.Rows.Count > 0) cmbCategoria.SelectedIndex = 0;
            // Overrides the default first row when editing.
            if (_categoriaId.HasValue && dt.Rows.Count > 0) cmbCategoria.SelectedValue = _categoriaId.Value;
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            decimal monto;
            // Zero and negative amounts are rejected, as is text that no culture can parse.
            if (!TryParseMonto(txtMonto.Text, out monto) || monto <= 0)
            {
                MessageBox.Show("Ingresa un monto válido mayor a 0.", "Validación", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtMonto.Focus();
                return;
            }
            if (cmbCategoria.SelectedValue == null)
            {
                MessageBox.Show("Selecciona una categoría.", "Validación", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cmbCategoria.Focus();
                return;
            }
            int cat = Convert.ToInt32(cmbCategoria.SelectedValue);
            // The displayed category name is passed along with its id to both service calls.
            string catNombre = cmbCategoria.Text;
            string metodo = cmbMetodo.SelectedItem?.ToString();
            // Blank notes are stored as null rather than as whitespace.
            string nota = string.IsNullOrWhiteSpace(txtNota.Text) ? null : txtNota.Text.Trim();
            
            try
            {
                if (_movimientoId.HasValue)
                {
                    MovimientosService.UpdateMovimiento(_movimientoId.Value, monto, dtpFecha.Value, cat, catNombre, metodo, nota);
                }
                else
                {
                    MovimientosService.InsertMovimiento(_tipo, monto, dtpFecha.Value, cat, catNombre, metodo, nota);
                }
                // Only reached when the service call returned without throwing; on an exception
                // the dialog stays open with its values.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("No se pudo guardar el movimiento.\n\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Cultures are tried in order and the first success wins. For example, "1,234.50" fails in
        /// a culture with a comma decimal separator, then parses under es-MX as 1234.50.
        /// </summary>
        private static bool TryParseMonto(string input, out decimal monto)
        {
            input = (input ?? "").Trim();
            if (decimal.TryParse(
                    input,
                    System.Globalization.NumberStyles.Number | System.Globalization.NumberStyles.AllowCurrencySymbol,
                    System.Globalization.CultureInfo.CurrentCulture,
                    out monto))
                return true;
            if (decimal.TryParse(
                    input,
                    System.Globalization.NumberStyles.Number | System.Globalization.NumberStyles.AllowCurrencySymbol,
                    new System.Globalization.CultureInfo("es-MX"),
                    out monto))
                return true;
            if (decimal.TryParse(
                    input,
                    System.Globalization.NumberStyles.Number | System.Globalization.NumberStyles.AllowCurrencySymbol,
                    System.Globalization.CultureInfo.InvariantCulture,
                    out monto))
                return true;
            // Resets monto so callers never see a partial value.
            monto = 0m;
            return false;
        }

        /// <summary>
        /// Only typed keys reach this filter. Digits, control keys such as Backspace, and the
        /// current culture's decimal and group separators pass through, and every other key is
        /// swallowed.
        /// </summary>
        private void txtMonto_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (char.IsControl(e.KeyChar))
                return;
            if (char.IsDigit(e.KeyChar))
                return;
            char sepDecimal = System.Convert.ToChar(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            if (e.KeyChar == sepDecimal)
                return;
            char sepGrupos = System.Convert.ToChar(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator);
            if (e.KeyChar == sepGrupos)
                return;
            e.Handled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Enter triggers btnGuardar through AcceptButton. Escape triggers btnCancelar, whose
        /// DialogResult of Cancel closes the dialog. Load is wired here to CargarCategorias.
        /// </summary>
        private void InitializeComponent()
        {
            lblTitulo = new Label();
            txtMonto = new TextBox();
            dtpFecha = new DateTimePicker();
            cmbCategoria = new ComboBox();
            cmbMetodo = new ComboBox();
            txtNota = new TextBox();
            btnGuardar = new Button();
            btnCancelar = new Button();
            pnlTitulo = new Panel();
            pnlMonto = new Panel();
            lblMoneda = new Label();
            lblFecha = new Label();
            lblCategoria = new Label();
            lblMetodo = new Label();
            lblNota = new Label();
            pnlTitulo.SuspendLayout();
            SuspendLayout();
            // lblTitulo
            lblTitulo.BackColor = Color.Black;
            lblTitulo.Dock = DockStyle.Fill;
            lblTitulo.Font = new Font("Segoe UI", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblTitulo.ForeColor = Color.White;
            lblTitulo.Location = new Point(0, 0);
            lblTitulo.Name = "lblTitulo";
            lblTitulo.Size = new Size(453, 60);
            lblTitulo.TabIndex = 0;
            lblTitulo.Text = "Ingreso";
            lblTitulo.TextAlign = ContentAlignment.MiddleCenter;
            // txtMonto
            txtMonto.BorderStyle = BorderStyle.None;
            txtMonto.Font = new Font("Microsoft Sans Serif", 24F, FontStyle.Bold, GraphicsUnit.Point, 0);
            txtMonto.ForeColor = Color.FromArgb(44, 62, 80);
            txtMonto.Location = new Point(68, 63);
            txtMonto.Name = "txtMonto";
            txtMonto.Size = new Size(328, 55);
            txtMonto.TabIndex = 1;
            txtMonto.Text = "0.00";
            txtMonto.TextAlign = HorizontalAlignment.Right;
            txtMonto.KeyPress += txtMonto_KeyPress;
            // dtpFecha
            dtpFecha.Font = new Font("Segoe UI", 11F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dtpFecha.Format = DateTimePickerFormat.Short;
            dtpFecha.Location = new Point(35, 165);
            dtpFecha.Name = "dtpFecha";
            dtpFecha.Size = new Size(360, 37);
            dtpFecha.TabIndex = 2;
            // cmbCategoria
            cmbCategoria.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbCategoria.FlatStyle = FlatStyle.Flat;
            cmbCategoria.Font = new Font("Segoe UI", 11F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmbCategoria.FormattingEnabled = true;
            cmbCategoria.Location = new Point(35, 243);
            cmbCategoria.Name = "cmbCategoria";
            cmbCategoria.Size = new Size(360, 38);
            cmbCategoria.TabIndex = 3;
            // cmbMetodo
            cmbMetodo.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbMetodo.FlatStyle = FlatStyle.Flat;
            cmbMetodo.Font = new Font("Segoe UI", 11F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmbMetodo.FormattingEnabled = true;
            cmbMetodo.Location = new Point(35, 322);
            cmbMetodo.Name = "cmbMetodo";
            cmbMetodo.Size = new Size(360, 38);
            cmbMetodo.TabIndex = 4;
            // txtNota
            txtNota.Location = new Point(35, 401);
            txtNota.Margin = new Padding(40, 3, 40, 3);
            txtNota.Multiline = true;
            txtNota.Name = "txtNota";
            txtNota.ScrollBars = ScrollBars.Vertical;
            txtNota.Size = new Size(360, 60);
            txtNota.TabIndex = 5;
            // btnGuardar
            btnGuardar.BackColor = Color.FromArgb(27, 174, 96);
            btnGuardar.FlatAppearance.BorderSize = 0;
            btnGuardar.FlatStyle = FlatStyle.Flat;
            btnGuardar.Font = new Font("Segoe UI", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnGuardar.ForeColor = Color.White;
            btnGuardar.Location = new Point(35, 467);
            btnGuardar.Name = "btnGuardar";
            btnGuardar.Size = new Size(206, 40);
            btnGuardar.TabIndex = 6;
            btnGuardar.Text = "&Guardar";
            btnGuardar.UseVisualStyleBackColor = false;
            btnGuardar.Click += btnGuardar_Click;
            // btnCancelar
            btnCancelar.BackColor = Color.White;
            btnCancelar.DialogResult = DialogResult.Cancel;
            btnCancelar.FlatAppearance.BorderSize = 0;
            btnCancelar.FlatStyle = FlatStyle.Flat;
            btnCancelar.Font = new Font("Segoe UI", 11F, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, 0);
            btnCancelar.ForeColor = Color.FromArgb(127, 140, 141);
            btnCancelar.Location = new Point(264, 468);
            btnCancelar.Name = "btnCancelar";
            btnCancelar.Size = new Size(132, 40);
            btnCancelar.TabIndex = 7;
            btnCancelar.Text = "&Cancelar";
            btnCancelar.UseVisualStyleBackColor = false;
            // pnlTitulo
            pnlTitulo.Controls.Add(lblTitulo);
            pnlTitulo.Dock = DockStyle.Top;
            pnlTitulo.Location = new Point(0, 0);
            pnlTitulo.Name = "pnlTitulo";
            pnlTitulo.Size = new Size(453, 60);
            pnlTitulo.TabIndex = 8;
            // pnlMonto
            pnlMonto.BorderStyle = BorderStyle.FixedSingle;
            pnlMonto.Location = new Point(35, 118);
            pnlMonto.Name = "pnlMonto";
            pnlMonto.Size = new Size(361, 2);
            pnlMonto.TabIndex = 9;
            // lblMoneda
            lblMoneda.AutoSize = true;
            lblMoneda.Font = new Font("Segoe UI", 24F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblMoneda.ForeColor = Color.FromArgb(44, 62, 80);
            lblMoneda.Location = new Point(29, 58);
            lblMoneda.Name = "lblMoneda";
            lblMoneda.Size = new Size(54, 65);
            lblMoneda.TabIndex = 10;
            lblMoneda.Text = "$";
            // lblFecha
            lblFecha.AutoSize = true;
            lblFecha.Font = new Font("Segoe UI", 10F);
            lblFecha.ForeColor = Color.FromArgb(127, 140, 141);
            lblFecha.Location = new Point(180, 130);
            lblFecha.Name = "lblFecha";
            lblFecha.Size = new Size(71, 28);
            lblFecha.TabIndex = 10;
            lblFecha.Text = "FECHA";
            // lblCategoria
            lblCategoria.AutoSize = true;
            lblCategoria.Font = new Font("Segoe UI", 10F);
            lblCategoria.ForeColor = Color.FromArgb(127, 140, 141);
            lblCategoria.Location = new Point(158, 208);
            lblCategoria.Name = "lblCategoria";
            lblCategoria.Size = new Size(115, 28);
            lblCategoria.TabIndex = 11;
            lblCategoria.Text = "CATEGORIA";
            // lblMetodo
            lblMetodo.AutoSize = true;
            lblMetodo.Font = new Font("Segoe UI", 10F);
            lblMetodo.ForeColor = Color.FromArgb(127, 140, 141);
            lblMetodo.Location = new Point(126, 287);
            lblMetodo.Name = "lblMetodo";
            lblMetodo.Size = new Size(179, 28);
            lblMetodo.TabIndex = 12;
            lblMetodo.Text = "MÉTODO DE PAGO";
            // lblNota
            lblNota.AutoSize = true;
            lblNota.Font = new Font("Segoe UI", 10F);
            lblNota.ForeColor = Color.FromArgb(127, 140, 141);
            lblNota.Location = new Point(112, 366);
            lblNota.Name = "lblNota";
            lblNota.Size = new Size(206, 28);
            lblNota.TabIndex = 13;
            lblNota.Text = "NOTA DE REFERENCIA";
            // FormMovimiento
            AcceptButton = btnGuardar;
            AutoScaleDimensions = new SizeF(10F, 20F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            CancelButton = btnCancelar;
            ClientSize = new Size(453, 523);
            Controls.Add(pnlMonto);
            Controls.Add(lblMoneda);
            Controls.Add(lblNota);
            Controls.Add(txtMonto);
            Controls.Add(lblMetodo);
            Controls.Add(lblCategoria);
            Controls.Add(lblFecha);
            Controls.Add(pnlTitulo);
            Controls.Add(btnCancelar);
            Controls.Add(btnGuardar);
            Controls.Add(txtNota);
            Controls.Add(cmbMetodo);
            Controls.Add(cmbCategoria);
            Controls.Add(dtpFecha);
            Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormMovimiento";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Movimientos";
            Load += FormMovimiento_Load;
            pnlTitulo.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }

}
