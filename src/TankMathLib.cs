namespace TankMath {
  using MathWorks.MATLAB.NET.Arrays;
  using MathWorks.MATLAB.NET.Utility;
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Reflection;

  /// <summary>
  /// The TankMathLib class provides a CLS compliant interface to the MATLAB
  /// functions contained in the files:
  /// <newpara></newpara>
  /// pr1.m
  /// <newpara></newpara>
  /// pr2.m
  /// <newpara></newpara>
  /// </summary>
  /// <remarks>
  /// @Version 0.0.0.0
  /// </remarks>
  public class TankMathLib : IDisposable {
    /// <summary>
    /// The static constructor instantiates and initializes the MATLAB Runtime
    /// instance.
    /// </summary>
    static TankMathLib() {
      // A static constructor runs once per application domain. If it throws here, the type cannot
      // be used again: every later use raises TypeInitializationException.
      if (MWMCR.MCRAppInitialized) {
        Assembly assembly = Assembly.GetExecutingAssembly();
        string ctfFilePath = assembly.Location;
        // Keeps only the directory of the loaded assembly. For example, C:\libs\TankMath.dll
        // becomes C:\libs.
        int lastDelimiter = ctfFilePath.LastIndexOf(Path.DirectorySeparatorChar);
        ctfFilePath = ctfFilePath.Remove(lastDelimiter, (ctfFilePath.Length - lastDelimiter));
        string ctfFileName = @"TankMath.ctf";
        Stream embeddedCtfStream = null;
        foreach (String name in assembly.GetManifestResourceNames()) {
          // Resource names carry a namespace prefix, so the match is by substring. The first name
          // containing TankMath.ctf wins. If none matches, the stream stays null.
          if (name.Contains(ctfFileName)) {
            embeddedCtfStream = assembly.GetManifestResourceStream(name);
            break;
          }
        }
        // The single runtime instance is stored statically and shared by every TankMathLib object
        // and every call below.
        mcr = new MWMCR("", ctfFilePath, embeddedCtfStream, true);
      }
      else {
        throw new System.ApplicationException("MWArray assembly could not be initialized");
      }
    }

    /// <summary>
    /// Constructs a new instance of the TankMathLib class.
    /// </summary>
    public TankMathLib() {
    }

    /// <summary>
    /// Finalizes an instance of the TankMathLib class.
    /// </summary>
    ~TankMathLib() {
      // The finalizer passes false because other managed objects may already have been finalized
      // by then.
      Dispose(false);
    }

    /// <summary>
    /// Frees the native resources associated with this object
    /// </summary>
    public void Dispose() {
      Dispose(true);
      // After an explicit Dispose the finalizer has nothing left to do, so it is suppressed.
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Internal dispose function
    /// </summary>
    protected virtual void Dispose(bool disposing) {
      // Only the flag is set. The runtime in mcr is static and is not released here, so disposing
      // one instance leaves it running for all others.
      if (!disposed)
        disposed = true;
    }

    /// <summary>
    /// Provides a single output, 0-input interface to the pr1 MATLAB function.
    /// </summary>
    /// <returns>An MWArray containing the first output to the pr1 MATLAB function.</returns>
    public MWArray pr1() {
      // An explicit empty array calls pr1 with no inputs and returns only its first output.
      return mcr.EvaluateFunction("pr1", new MWArray[]{});
    }

    /// <summary>
    /// Provides a single output, 1-input interface to the pr1 MATLAB function.
    /// </summary>
    /// <param name="t">Input argument #1</param>
    /// <returns>An MWArray containing the first output to the pr1 MATLAB function.</returns>
    public MWArray pr1(MWArray t) {
      return mcr.EvaluateFunction("pr1", t);
    }

    /// <summary>
    /// Provides a single output, 2-input interface to the pr1 MATLAB function.
    /// </summary>
    /// <param name="t">Input argument #1</param>
    /// <param name="x">Input argument #2</param>
    /// <returns>An MWArray containing the first output to the pr1 MATLAB function.</returns>
    public MWArray pr1(MWArray t, MWArray x) {
      return mcr.EvaluateFunction("pr1", t, x);
    }

    /// <summary>
    /// Provides a variable return, 0-input interface to the pr1 MATLAB function.
    /// </summary>
    /// <returns>An array of length "numArgsOut" containing the output to the pr1 MATLAB function.</returns>
    public MWArray[] pr1(int numArgsOut) {
      // numArgsOut sets how many outputs pr1 is asked for, and so the length of the returned
      // array.
      return mcr.EvaluateFunction(numArgsOut, "pr1", new MWArray[]{});
    }

    /// <summary>
    /// Provides a variable return, 1-input interface to the pr1 MATLAB function.
    /// </summary>
    /// <param name="t">Input argument #1</param>
    /// <returns>An array of length "numArgsOut" containing the output to the pr1 MATLAB function.</returns>
    public MWArray[] pr1(int numArgsOut, MWArray t) {
      return mcr.EvaluateFunction(numArgsOut, "pr1", t);
    }

    /// <summary>
    /// Provides a variable return, 2-input interface to the pr1 MATLAB function.
    /// </summary>
    /// <param name="t">Input argument #1</param>
    /// <param name="x">Input argument #2</param>
    /// <returns>An array of length "numArgsOut" containing the output to the pr1 MATLAB function.</returns>
    public MWArray[] pr1(int numArgsOut, MWArray t, MWArray x) {
      return mcr.EvaluateFunction(numArgsOut, "pr1", t, x);
    }

    /// <summary>
    /// Provides the standard 2-input, N-output interface to the pr1 MATLAB function.
    /// </summary>
    /// <remarks>
    /// This method will allocate and return by reference the output argument
    /// array.
    /// </remarks>
    /// <param name="numArgsOut">The number of output arguments to return.</param>
    public void pr1(int numArgsOut, ref MWArray[] argsOut, MWArray[] argsIn) {
      // argsOut is replaced through the reference with an array holding numArgsOut results. argsIn
      // supplies all inputs as one array.
      mcr.EvaluateFunction("pr1", numArgsOut, ref argsOut, argsIn);
    }

    /// <summary>
    /// Provides a single output, 0-input interface to the pr2 MATLAB function.
    /// </summary>
    /// <returns>An MWArray containing the first output to the pr2 MATLAB function.</returns>
    public MWArray pr2() {
      // An explicit empty array calls pr2 with no inputs and returns only its first output.
      return mcr.EvaluateFunction("pr2", new MWArray[]{});
    }

    /// <summary>
    /// Provides a single output, 1-input interface to the pr2 MATLAB function.
    /// </summary>
    /// <param name="t">Input argument #1</param>
    /// <returns>An MWArray containing the first output to the pr2 MATLAB function.</returns>
    public MWArray pr2(MWArray t) {
      return mcr.EvaluateFunction("pr2", t);
    }

    /// <summary>
    /// Provides a single output, 2-input interface to the pr2 MATLAB function.
    /// </summary>
    /// <param name="t">Input argument #1</param>
    /// <param name="x">Input argument #2</param>
    /// <returns>An MWArray containing the first output to the pr2 MATLAB function.</returns>
    public MWArray pr2(MWArray t, MWArray x) {
      return mcr.EvaluateFunction("pr2", t, x);
    }

    /// <summary>
    /// Provides a variable return, 0-input interface to the pr2 MATLAB function.
    /// </summary>
    /// <returns>An array of length "numArgsOut" containing the output to the pr2 MATLAB function.</returns>
    public MWArray[] pr2(int numArgsOut) {
      // numArgsOut sets how many outputs pr2 is asked for, and so the length of the returned
      // array.
      return mcr.EvaluateFunction(numArgsOut, "pr2", new MWArray[]{});
    }

    /// <summary>
    /// Provides a variable return, 1-input interface to the pr2 MATLAB function.
    /// </summary>
    /// <param name="t">Input argument #1</param>
    /// <returns>An array of length "numArgsOut" containing the output to the pr2 MATLAB function.</returns>
    public MWArray[] pr2(int numArgsOut, MWArray t) {
      return mcr.EvaluateFunction(numArgsOut, "pr2", t);
    }

    /// <summary>
    /// Provides a variable return, 2-input interface to the pr2 MATLAB function.
    /// </summary>
    /// <param name="t">Input argument #1</param>
    /// <param name="x">Input argument #2</param>
    /// <returns>An array of length "numArgsOut" containing the output to the pr2 MATLAB function.</returns>
    public MWArray[] pr2(int numArgsOut, MWArray t, MWArray x) {
      return mcr.EvaluateFunction(numArgsOut, "pr2", t, x);
    }

    /// <summary>
    /// Provides the standard 2-input, N-output interface to the pr2 MATLAB function.
    /// </summary>
    /// <remarks>
    /// This method will allocate and return by reference the output argument
    /// array.
    /// </remarks>
    /// <param name="numArgsOut">The number of output arguments to return.</param>
    public void pr2(int numArgsOut, ref MWArray[] argsOut, MWArray[] argsIn) {
      // argsOut is replaced through the reference with an array holding numArgsOut results. argsIn
      // supplies all inputs as one array.
      mcr.EvaluateFunction("pr2", numArgsOut, ref argsOut, argsIn);
    }

    /// <summary>
    /// Waits for all figures to close before returning.
    /// </summary>
    public void WaitForFiguresToDie() {
      // Blocks the calling thread until every figure window opened by the runtime has been closed.
      mcr.WaitForFiguresToDie();
    }

    #region Class Data
    /// <summary>
    /// A flag indicating whether this instance has been disposed. Set when the first dispose occurs.
    /// </summary>
    private bool disposed;

    /// <summary>
    /// A static MWMCR instance to use to call the MATLAB functions.
    /// </summary>
    private static MWMCR mcr;
    #endregion
  }
}
