/*
 * One income or expense row as read back from the database, where Tipo is 1 or 2 and the category
 * id may be empty.
 */
using System;

namespace ValroTo.Models
{
    public class Movimiento
    {
        public int MovimientoId { get; set; }
        public byte Tipo { get; set; } // 1 = Ingreso, 2 = Egreso
        public decimal Monto { get; set; }
        public DateTime Fecha { get; set; }
        public int? CategoriaId { get; set; }
        public string CategoriaTexto { get; set; }
        public string Metodo { get; set; }
        public string Nota { get; set; }
    }
}
