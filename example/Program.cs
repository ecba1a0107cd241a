namespace TankMath {
  using MathWorks.MATLAB.NET.Arrays;
  using System;
  using System.Globalization;
  using System.Linq;

  /// <summary>
  /// Prints pr1 and pr2 at the time and levels given as arguments: t h1 [h2 ...].
  /// </summary>
  public static class Program {
    /// <summary>
    /// Reads t and the levels, then calls TankMathLib.
    /// </summary>
    public static void Main(string[] args) {
      double[] numbers = args.Select(arg => double.Parse(arg, CultureInfo.InvariantCulture)).ToArray();
      MWArray t = new MWNumericArray(numbers[0]);
      MWArray levels = new MWNumericArray(numbers.Skip(1).ToArray());
      using (var tank = new TankMathLib()) {
        Console.WriteLine("pr1: " + tank.pr1(t, levels));
        Console.WriteLine("pr2: " + tank.pr2(t, levels));
        tank.WaitForFiguresToDie();
      }
    }
  }
}
