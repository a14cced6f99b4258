/*
 * Supplies the version text shown by the form and the month date range used by the queries.
 */
using System;
using System.Reflection;

public static class AppVersion
{
    // "Versión instalada" = la del ensamblado del EXE
    public static string GetInstalledVersion()
    {
        Version v = Assembly.GetExecutingAssembly().GetName().Version;
        if (v == null) return "1.0.0.0";
        return $"{v.Major}.{v.Minor}.{v.Build}";
    }
}

public static class DateUtils
{
    public static void GetMonthRange(DateTime anyDate, out DateTime inicio, out DateTime fin)
    {
        inicio = new DateTime(anyDate.Year, anyDate.Month, 1);
        // The range ends on the month's last day, for example day 29 in a leap-year February.
        fin = new DateTime(anyDate.Year, anyDate.Month, DateTime.DaysInMonth(anyDate.Year, anyDate.Month));
    }
}
