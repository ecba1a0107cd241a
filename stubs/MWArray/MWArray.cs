// Stand-in for the MATLAB Runtime's MWArray assembly, running functions with GNU Octave.
namespace MathWorks.MATLAB.NET.Arrays {
  using System.Globalization;
  using System.Text;

  /// <summary>
  /// A real matrix of doubles, stored in column order.
  /// </summary>
  public abstract class MWArray {
    private readonly int rows;
    private readonly int columns;
    private readonly double[] values;

    internal MWArray(int rows, int columns, double[] values) {
      this.rows = rows;
      this.columns = columns;
      this.values = values;
    }

    /// <summary>
    /// Writes the matrix in MATLAB's bracket syntax, for example [1.5;0.4].
    /// </summary>
    public override string ToString() {
      var text = new StringBuilder("[");
      for (int row = 0; row < rows; row++) {
        if (row > 0) text.Append(';');
        for (int column = 0; column < columns; column++) {
          if (column > 0) text.Append(' ');
          text.Append(values[column * rows + row].ToString("R", CultureInfo.InvariantCulture));
        }
      }
      return text.Append(']').ToString();
    }

    /// <summary>
    /// Gives the values with their shape.
    /// </summary>
    public double[,] ToArray() {
      var array = new double[rows, columns];
      for (int row = 0; row < rows; row++)
        for (int column = 0; column < columns; column++)
          array[row, column] = values[column * rows + row];
      return array;
    }
  }

  /// <summary>
  /// A numeric array, built by a caller or returned by a function.
  /// </summary>
  public class MWNumericArray : MWArray {
    /// <summary>
    /// Builds a column vector of the values; one value gives a scalar.
    /// </summary>
    public MWNumericArray(params double[] values) : base(values.Length, 1, values) {
    }

    internal MWNumericArray(int rows, int columns, double[] values) : base(rows, columns, values) {
    }
  }
}
