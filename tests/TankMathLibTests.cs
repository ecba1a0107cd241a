namespace TankMath.Tests {
  using MathWorks.MATLAB.NET.Arrays;
  using System;
  using Xunit;

  /// <summary>
  /// Calls pr1 and pr2 through TankMathLib, as a caller does.
  /// </summary>
  public class TankMathLibTests {
    private static readonly MWArray t = new MWNumericArray(0);
    private static readonly MWArray x = new MWNumericArray(1.5, 0.4);
    private static double Outflow(double opening, double level) => opening * Math.Sqrt(2 * 9.81 * level);

    private static void AssertColumn(double[] expected, MWArray actual) {
      double[,] values = actual.ToArray();
      Assert.Equal(expected.Length, values.GetLength(0));
      Assert.Equal(1, values.GetLength(1));
      for (int row = 0; row < expected.Length; row++)
        Assert.Equal(expected[row], values[row, 0], 12);
    }

    /// <summary>
    /// pr1 gives each level's rate by Torricelli's law.
    /// </summary>
    [Fact]
    public void Pr1GivesTheRateOfEachLevel() {
      using (var tank = new TankMathLib()) {
        AssertColumn(new[] { 0.05 - Outflow(0.01, 1.5), 0.05 - Outflow(0.01, 0.4) }, tank.pr1(t, x));
      }
    }

    /// <summary>
    /// pr2 gives the rates of the upper and the lower tank.
    /// </summary>
    [Fact]
    public void Pr2GivesTheRatesOfBothTanks() {
      using (var tank = new TankMathLib()) {
        AssertColumn(new[] { 0.05 - Outflow(0.01, 1.5), (Outflow(0.01, 1.5) - Outflow(0.008, 0.4)) / 0.5 },
          tank.pr2(t, x));
      }
    }

    /// <summary>
    /// The numArgsOut and ref forms of pr1 give what the single output form gives.
    /// </summary>
    [Fact]
    public void Pr1CallFormsAgree() {
      using (var tank = new TankMathLib()) {
        string expected = tank.pr1(t, x).ToString();
        MWArray[] outputs = tank.pr1(1, t, x);
        Assert.Single(outputs);
        Assert.Equal(expected, outputs[0].ToString());
        MWArray[] argsOut = null;
        tank.pr1(1, ref argsOut, new MWArray[] { t, x });
        Assert.Single(argsOut);
        Assert.Equal(expected, argsOut[0].ToString());
      }
    }

    /// <summary>
    /// A missing input fails with Octave's error, and the next call still works.
    /// </summary>
    [Fact]
    public void Pr1WithoutLevelsFailsAndTheNextCallWorks() {
      using (var tank = new TankMathLib()) {
        Exception error = Assert.ThrowsAny<Exception>(() => tank.pr1(t));
        Assert.Contains("'x' undefined", error.Message);
        Assert.Equal(2, tank.pr1(t, x).ToArray().Length);
      }
    }
  }
}
