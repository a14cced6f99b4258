-- Stand-in for the SQL Server LocalDB database BalanceApp.mdf: its schema for SQLite, with only the
-- columns that the SQL in src/ uses, and a few categories of each Tipo (1 = Ingreso, 2 = Egreso).
-- stubs/Assets/BalanceApp.mdf is made from it (see README.md):
--   sqlite3 :memory: "ATTACH 'stubs/Assets/BalanceApp.mdf' AS dbo" ".read stubs/BalanceApp.sql"

CREATE TABLE dbo.Categorias (
    CategoriaId INTEGER PRIMARY KEY AUTOINCREMENT,
    Tipo TINYINT NOT NULL,
    Nombre NVARCHAR(50) NOT NULL,
    Activa BIT NOT NULL DEFAULT 1,
    Orden INT NOT NULL DEFAULT 0
);

CREATE TABLE dbo.Movimientos (
    MovimientoId INTEGER PRIMARY KEY AUTOINCREMENT,
    Tipo TINYINT NOT NULL,
    Monto DECIMAL(18,2) NOT NULL,
    Fecha DATE NOT NULL,
    CategoriaId INT NULL REFERENCES Categorias (CategoriaId),
    CategoriaTexto NVARCHAR(50) NULL,
    Metodo NVARCHAR(30) NULL,
    Nota NVARCHAR(255) NULL,
    FechaActualizacion DATETIME2 NULL
);

CREATE VIEW dbo.vMovimientos AS
SELECT MovimientoId, Fecha, Tipo, CategoriaTexto AS Categoria, Monto, Metodo, Nota
FROM Movimientos;

INSERT INTO dbo.Categorias (Tipo, Nombre, Orden) VALUES
    (1, 'Sueldo', 1), (1, 'Ventas', 2), (1, 'Otros ingresos', 3),
    (2, 'Comida', 1), (2, 'Transporte', 2), (2, 'Servicios', 3), (2, 'Otros gastos', 4);
