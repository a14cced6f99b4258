/*
 * Drives the real windows through their named controls, on the fresh per-test database from the
 * base class. One test opens the main window on the current month and checks its rows and total
 * labels. The other saves a new expense from typed text and then reopens it for editing, reading
 * each result back through the service.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ValroTo.Forms;
using ValroTo.Models;
using Xunit;

namespace ValroTo.Tests
{
    public class VentanasTests : ConBaseNueva
    {
        /// <summary>
        /// With searchAllChildren set, Find also looks inside nested containers; Single fails the
        /// test if the name is missing or repeated.
        /// </summary>
        private static T Buscar<T>(Form form, string nombre) where T : Control => (T)form.Controls.Find(nombre, true).Single();

        [Fact]
        public void VentanaPrincipal_MuestraElMesActualConSusTotales()
        {
            // Dating rows today puts them in the month the window opens on; last month's 999
            // expense must stay out, leaving 1500.50 - 200 = 1300.50.
            Insertar(1, 1500.50m, DateTime.Today);
            Insertar(2, 200m, DateTime.Today);
            Insertar(2, 999m, DateTime.Today.AddMonths(-1));

            using (var form = new MovementsForm())
            {
                form.Show();
                DataGridView grid = Buscar<DataGridView>(form, "dgvMovimientos");
                // Both rows share today's date, and the expense, inserted second, is expected
                // first.
                Assert.Equal(new[] { "Egreso", "Ingreso" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Tipo"].FormattedValue));
                // These texts assume a current culture whose currency format writes $1,500.50.
                Assert.Equal("Ingresos: $1,500.50", Buscar<Label>(form, "lblIngresos").Text);
                Assert.Equal("Egresos: $200.00", Buscar<Label>(form, "lblEgresos").Text);
                Assert.Equal("Balance: $1,300.50", Buscar<Label>(form, "lblBalance").Text);
            }
        }

        [Fact]
        public void FormMovimiento_GuardaUnEgresoNuevoYLuegoLoEdita()
        {
            using (var form = new FormMovimiento(2))
            {
                form.Show();
                // The amount is typed with a currency sign and a thousands separator and must be
                // saved as 1500.50; the spaces around the note must be trimmed.
                Buscar<TextBox>(form, "txtMonto").Text = "$1,500.50";
                Buscar<ComboBox>(form, "cmbCategoria").SelectedIndex = 1;
                Buscar<TextBox>(form, "txtNota").Text = "  cena con amigos  ";
                Buscar<Button>(form, "btnGuardar").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            Movimiento mov = MovimientosService.GetMovimientoById(Ids(DateTime.Today).Single());
            Assert.Equal(1500.50m, mov.Monto);
            Assert.Equal(5, mov.CategoriaId);
            Assert.Equal("Transporte", mov.CategoriaTexto);
            Assert.Equal("cena con amigos", mov.Nota);

            using (var form = new FormMovimiento(mov))
            {
                form.Show();
                // The edit form must preselect the saved category 5; only the amount changes, and
                // the type and note stay as they were.
                Assert.Equal(5, Buscar<ComboBox>(form, "cmbCategoria").SelectedValue);
                Buscar<TextBox>(form, "txtMonto").Text = "99.90";
                Buscar<Button>(form, "btnGuardar").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            mov = MovimientosService.GetMovimientoById(mov.MovimientoId);
            Assert.Equal(2, mov.Tipo);
            Assert.Equal(99.90m, mov.Monto);
            Assert.Equal(5, mov.CategoriaId);
            Assert.Equal("cena con amigos", mov.Nota);
        }
    }
}
