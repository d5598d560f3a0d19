// Working replacement of the outside geoid library, which cannot be had here. It reads its own plain-text grid,
// .ggf: line 1 the model name; line 2 the datum that the model is based on; line 3 "south west latitudeStep
// longitudeStep rows columns" in degrees; then rows lines of columns undulations in metres, the southmost row
// first, each from west to east; invariant culture, separated by white space.
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Brimeto.ITRF
{
    public class GeoidTransformer : IDisposable
    {
        // The header (line 3) and then the grid's rows.
        double[][] m_rows;
        string m_datum;

        public string GeoidModelName { get; private set; }

        public static void ValidateFileExtension(string fileName)
        {
            if (!string.Equals(Path.GetExtension(fileName), ".ggf", StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Not a .ggf geoid grid: " + fileName);
        }

        public static void ValidateFileExists(string fileName)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException("No geoid grid file: " + fileName, fileName);
        }

        public int Initialize(string fileName)
        {
            if (!File.Exists(fileName))
                return 1;
            var lines = File.ReadAllLines(fileName);
            double[][] rows;
            try
            {
                rows = lines.Skip(2).Where(l => l.Trim().Length > 0)
                    .Select(l => l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray())
                    .ToArray();
            }
            catch (FormatException)
            {
                return 2;
            }
            if (rows.Length == 0 || rows[0].Length != 6 || rows.Length != rows[0][4] + 1 || rows.Skip(1).Any(r => r.Length != rows[0][5]))
                return 2;
            GeoidModelName = lines[0].Trim();
            m_datum = lines[1].Trim();
            m_rows = rows;
            return 0;
        }

        public bool IsGeoidModelWGS84Based()
        {
            return m_datum == "WGS84";
        }

        public int CalculateGeoidUndulation(double latitude, double longitude, double height, out double undulation)
        {
            undulation = double.NaN;
            if (m_rows == null)
                return 3;
            var h = m_rows[0];
            double i = (latitude - h[0]) / h[2], j = (longitude - h[1]) / h[3];
            if (!(i >= 0 && j >= 0 && i <= h[4] - 1 && j <= h[5] - 1))
                return 3;
            int i0 = (int)i, j0 = (int)j, i1 = Math.Min(i0 + 1, (int)h[4] - 1), j1 = Math.Min(j0 + 1, (int)h[5] - 1);
            double fi = i - i0, fj = j - j0;
            undulation = (1 - fi) * ((1 - fj) * m_rows[1 + i0][j0] + fj * m_rows[1 + i0][j1]) + fi * ((1 - fj) * m_rows[1 + i1][j0] + fj * m_rows[1 + i1][j1]);
            return 0;
        }

        public void Dispose()
        {
            m_rows = null;
        }
    }
}
