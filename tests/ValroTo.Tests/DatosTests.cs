/*
 * Tests of the data layer and CSV export, each run against a fresh database. The base class gives
 * every test its own temporary DataDirectory, runs the same bootstrap as Program, and deletes the
 * folder afterwards. DataDirectory is process-wide AppDomain data, so tests run one at a time; two
 * tests in parallel would point each other at the wrong folder. Rows are added through the service
 * and read back through it, so each test checks one operation against the ones it relies on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ValroTo.Tests
{
    /// <summary>Each test gets its own DataDirectory, filled the way Program fills it.</summary>
    public abstract class ConBaseNueva : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, and the new GUID gives each instance its own
        /// folder, so no test sees rows left by another.
        /// </summary>
        protected readonly string Carpeta = Path.Combine(Path.GetTempPath(), "ValroTo.Tests", Guid.NewGuid().ToString("N"));

        protected ConBaseNueva()
        {
            // This must come before EnsureDatabase, which places the database files in whatever
            // folder DataDirectory names at that moment.
            AppDomain.CurrentDomain.SetData("DataDirectory", Carpeta);
            DatabaseBootstrap.EnsureDatabase();
        }

        /// <summary>
        /// Income rows get category 1 "Sueldo" and expense rows get category 4 "Comida", all paid
        /// "Efectivo", so a test only chooses the type, amount, date and note.
        /// </summary>
        protected static void Insertar(byte tipo, decimal monto, DateTime fecha, string nota = null) =>
            MovimientosService.InsertMovimiento(tipo, monto, fecha, tipo == 1 ? 1 : 4, tipo == 1 ? "Sueldo" : "Comida", "Efectivo", nota);

        /// <summary>
        /// Ids come back in the order GetMovimientosMes lists them, which the leap-month test shows
        /// is newest date first.
        /// </summary>
        protected static List<int> Ids(DateTime mes) =>
            MovimientosService.GetMovimientosMes(mes).Rows.Cast<DataRow>().Select(r => (int)r["MovimientoId"]).ToList();

        /// <summary>
        /// The recursive delete also removes the database files that the bootstrap copied into the
        /// folder.
        /// </summary>
        public void Dispose() => Directory.Delete(Carpeta, true);
    }

    public class DatosTests : ConBaseNueva
    {
        [Fact]
        public void EnsureDatabase_CopiaElParYReemplazaUnMdfSuelto()
        {
            string mdf = Path.Combine(Carpeta, "BalanceApp.mdf");
            string semilla = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Assets", "BalanceApp.mdf");
            // After the constructor runs, both the data file and its log are present, and the data
            // file equals the seed byte for byte.
            Assert.True(File.Exists(Path.Combine(Carpeta, "BalanceApp_log.ldf")));
            Assert.Equal(File.ReadAllBytes(semilla), File.ReadAllBytes(mdf));

            // A data file without its log counts as stray, so the next bootstrap replaces it with
            // the seed and puts the log back.
            File.Delete(Path.Combine(Carpeta, "BalanceApp_log.ldf"));
            File.WriteAllText(mdf, "suelto");
            DatabaseBootstrap.EnsureDatabase();

            Assert.Equal(File.ReadAllBytes(semilla), File.ReadAllBytes(mdf));
            Assert.True(File.Exists(Path.Combine(Carpeta, "BalanceApp_log.ldf")));

            // Semilla instalada como solo lectura: no se toca y la copia queda escribible.
            File.Delete(mdf);
            // The seed is made read-only to check that the copy comes out writable. The finally
            // block restores the seed so that later tests can copy it.
            File.SetAttributes(semilla, FileAttributes.ReadOnly);
            try
            {
                DatabaseBootstrap.EnsureDatabase();
                Assert.True(File.GetAttributes(semilla).HasFlag(FileAttributes.ReadOnly));
                Assert.False(File.GetAttributes(mdf).HasFlag(FileAttributes.ReadOnly));
            }
            finally { File.SetAttributes(semilla, FileAttributes.Normal); }
        }

        [Fact]
        public void MesBisiesto_ListaDelMasNuevoAlMasViejoYTotalizaSoloEseMes()
        {
            // Feb 29 and Feb 1 fall inside the month. Mar 1 and Jan 31 sit just outside it on each
            // side, and their 999 amounts would show up in the totals if the bounds leaked.
            Insertar(1, 1000.50m, new DateTime(2024, 2, 1));
            Insertar(2, 300.25m, new DateTime(2024, 2, 29));
            Insertar(2, 999m, new DateTime(2024, 3, 1));
            Insertar(1, 999m, new DateTime(2024, 1, 31));

            // Any day selects its whole month; the 17th is used here.
            DataTable dt = MovimientosService.GetMovimientosMes(new DateTime(2024, 2, 17));
            Assert.Equal(new[] { new DateTime(2024, 2, 29), new DateTime(2024, 2, 1) },
                dt.Rows.Cast<DataRow>().Select(r => (DateTime)r["Fecha"]));

            ResumenMes resumen = MovimientosService.GetResumenMes(new DateTime(2024, 2, 17));
            Assert.Equal(1000.50m, resumen.Ingresos);
            Assert.Equal(300.25m, resumen.Egresos);
            // The balance is income minus expense: 1000.50 - 300.25 = 700.25.
            Assert.Equal(700.25m, resumen.Balance);
        }

        [Fact]
        public void Actualizar_CambiaLosDatosPeroNoElTipo()
        {
            var fecha = new DateTime(2026, 3, 10);
            Insertar(2, 50m, fecha);
            int id = Ids(fecha).Single();

            // The return value is the number of rows changed, 1 here. Tipo is not an argument, so
            // the row stays an expense.
            Assert.Equal(1, MovimientosService.UpdateMovimiento(id, 75.5m, fecha.AddDays(1), 5, "Transporte", "Tarjeta", "taxi"));

            var mov = MovimientosService.GetMovimientoById(id);
            Assert.Equal(2, mov.Tipo);
            Assert.Equal(75.5m, mov.Monto);
            Assert.Equal(fecha.AddDays(1), mov.Fecha);
            Assert.Equal(5, mov.CategoriaId);
            Assert.Equal("Transporte", mov.CategoriaTexto);
            Assert.Equal("Tarjeta", mov.Metodo);
            Assert.Equal("taxi", mov.Nota);

            // There is only one row, so id + 1 matches nothing: no row is changed and the lookup
            // gives null.
            Assert.Equal(0, MovimientosService.UpdateMovimiento(id + 1, 1m, fecha, null, null, null, null));
            Assert.Null(MovimientosService.GetMovimientoById(id + 1));
        }

        [Fact]
        public void EliminarEnLote_BorraSoloLosListados()
        {
            var fecha = new DateTime(2026, 4, 1);
            Insertar(1, 1m, fecha);
            Insertar(1, 2m, fecha);
            Insertar(2, 3m, fecha);
            List<int> ids = Ids(fecha);

            // An empty list deletes nothing and returns 0.
            Assert.Equal(0, MovimientosService.DeleteMovimientosBatch(new List<int>()));
            // The first and third ids are deleted, giving 2; only the middle row must remain.
            Assert.Equal(2, MovimientosService.DeleteMovimientosBatch(new List<int> { ids[0], ids[2] }));
            Assert.Equal(new[] { ids[1] }, Ids(fecha));
        }

        [Fact]
        public void Categorias_SoloLasActivasDelTipo()
        {
            // This deactivates the income category with Orden 2 directly in the table, so the
            // service call below must filter on Activa as well as on Tipo.
            Db.Execute("UPDATE dbo.Categorias SET Activa = 0 WHERE Tipo = 1 AND Orden = 2;");

            DataTable dt = MovimientosService.GetCategorias(1);
            // The remaining active income categories are expected in exactly this order.
            Assert.Equal(new[] { "Sueldo", "Otros ingresos" }, dt.Rows.Cast<DataRow>().Select(r => (string)r["Nombre"]));
        }

        [Fact]
        public void Exportar_EscribeElMesEnCsvEnOrdenDeFecha()
        {
            // The note holds a comma and quotes. The export must wrap the field in quotes and
            // double each inner quote.
            Insertar(2, 200.5m, new DateTime(2026, 5, 20), "súper, \"mensual\"");
            Insertar(1, 1500m, new DateTime(2026, 5, 2));
            // This June row must not appear in the May export.
            Insertar(1, 9m, new DateTime(2026, 6, 1));
            string ruta = Path.Combine(Carpeta, "mayo.csv");

            MovementsForm.ExportarCsv(MovimientosService.GetMovimientosMesParaExportar(new DateTime(2026, 5, 1)), ruta);

            // Rows run oldest first, unlike the newest-first list. Amounts use a dot with no
            // trailing zeros, so 1500 and 200.5, and an empty note leaves the last field empty.
            Assert.Equal(new[]
            {
                "Fecha,Tipo,Categoria,Monto,Metodo,Nota",
                "2026-05-02,Ingreso,Sueldo,1500,Efectivo,",
                "2026-05-20,Egreso,Comida,200.5,Efectivo,\"súper, \"\"mensual\"\"\"",
            }, File.ReadAllLines(ruta));
        }
    }
}
