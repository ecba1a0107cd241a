// Stand-in for the MATLAB Runtime's MWArray assembly, running functions with GNU Octave.
namespace MathWorks.MATLAB.NET.Utility {
  using MathWorks.MATLAB.NET.Arrays;
  using System;
  using System.Diagnostics;
  using System.Globalization;
  using System.IO;
  using System.IO.Compression;
  using System.Linq;

  /// <summary>
  /// Runs the functions of a component archive, each call in its own octave-cli process.
  /// </summary>
  public class MWMCR {
    private readonly string folder;

    /// <summary>
    /// True: the stand-in has nothing to start.
    /// </summary>
    public static bool MCRAppInitialized => true;

    /// <summary>
    /// Unpacks the archive (a zip of .m files) into a new temporary folder, where every call runs.
    /// </summary>
    public MWMCR(string componentId, string ctfFilePath, Stream embeddedCtfStream, bool isLibrary) {
      folder = Directory.CreateTempSubdirectory("TankMath").FullName;
      ZipFile.ExtractToDirectory(embeddedCtfStream, folder);
      AppDomain.CurrentDomain.ProcessExit += (sender, e) => Directory.Delete(folder, true);
    }

    /// <summary>
    /// Calls the function with numArgsOut outputs and returns them.
    /// </summary>
    public MWArray[] EvaluateFunction(int numArgsOut, string functionName, params MWArray[] argsIn) {
      var outputs = Enumerable.Range(1, numArgsOut).Select(i => "o" + i).ToArray();
      string script = "[" + string.Join(", ", outputs) + "] = " + functionName + "("
        + string.Join<MWArray>(", ", argsIn) + ");"
        + string.Concat(outputs.Select(o =>
          $" printf(\"%d %d\", size({o})); printf(\" %.17g\", {o}); printf(\"\\n\");"));
      var startInfo = new ProcessStartInfo("octave-cli") {
        WorkingDirectory = folder,
        RedirectStandardOutput = true,
        RedirectStandardError = true,
      };
      foreach (string argument in new[] { "--quiet", "--norc", "--eval", script })
        startInfo.ArgumentList.Add(argument);
      using (var process = Process.Start(startInfo)) {
        var error = process.StandardError.ReadToEndAsync();
        string[] lines = process.StandardOutput.ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        process.WaitForExit();
        if (process.ExitCode != 0)
          throw new ApplicationException(error.Result.Trim());
        // The last numArgsOut lines hold the outputs: rows, columns, then the values.
        return lines.Skip(lines.Length - numArgsOut).Select(line => {
          double[] numbers = line.Split(' ').Select(n => double.Parse(n, CultureInfo.InvariantCulture)).ToArray();
          return (MWArray)new MWNumericArray((int)numbers[0], (int)numbers[1], numbers.Skip(2).ToArray());
        }).ToArray();
      }
    }

    /// <summary>
    /// Calls the function with one output and returns it.
    /// </summary>
    public MWArray EvaluateFunction(string functionName, params MWArray[] argsIn) {
      return EvaluateFunction(1, functionName, argsIn)[0];
    }

    /// <summary>
    /// Calls the function with numArgsOut outputs and sets argsOut to them.
    /// </summary>
    public void EvaluateFunction(string functionName, int numArgsOut, ref MWArray[] argsOut, MWArray[] argsIn) {
      argsOut = EvaluateFunction(numArgsOut, functionName, argsIn);
    }

    /// <summary>
    /// Returns at once: each call's Octave process has ended, so no figure is open.
    /// </summary>
    public void WaitForFiguresToDie() {
    }
  }
}
