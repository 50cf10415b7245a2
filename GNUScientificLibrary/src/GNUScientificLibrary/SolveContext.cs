/*
 * Evaluates a symbolic derivative function numerically, giving a solver dy from the time t and
 * state y. Init stores the system entry and store in static fields, and each Functions call reads
 * them. Functions writes t into item 0 and the state into item 1, evaluates the entry, and copies
 * the result column into dy. Init must run before Functions.
 */
using System.Runtime.InteropServices;
using SMath.Math;
using SMath.Math.Numeric;
using SMath.Manager;

namespace GNUScientificLibrary{
  //Context passed to functions to solve calculations in double precision.

  public class SolveContext
  {
    /// <summary>
    /// When true, the state is passed as an n-by-1 column matrix; otherwise only y[0] is passed, as
    /// a scalar.
    /// </summary>
    public static bool isMatrix = false;
    public static bool jacused = false;
    public static Entry system = null;
    public static Entry jacob = null;
    public static Store store;

    /// <summary>
    /// Clears the Jacobian fields, so a previous call's Jacobian is not kept.
    /// </summary>
    public static void Init([MarshalAs(UnmanagedType.U1)] bool isMatrix, Entry system, ref Store store)
    {
      SolveContext.isMatrix = isMatrix;
      SolveContext.system = system;
      SolveContext.jacused = false;
      SolveContext.jacob = null;
      SolveContext.store = store;
    }

    public static void Init([MarshalAs(UnmanagedType.U1)] bool isMatrix, Entry system, [MarshalAs(UnmanagedType.U1)] bool jacused, Entry jacob, ref Store store)
    {
      SolveContext.isMatrix = isMatrix;
      SolveContext.system = system;
      SolveContext.jacused = jacused;
      SolveContext.jacob = jacob;
      SolveContext.store = store;
    }

    public static unsafe void Functions(int n, double t, double* y, double* dy)
    {
      int i;
      Entry function;
      Entry state;
      Entry time;
      Store store1;

      store1 = SolveContext.store;
      TMatrix tm;

      function = SolveContext.system;

      time = Entry.Create(new TDouble(t).ToTerms());
      // The shared system entry is changed in place on every call.
      function.Items[0] = time;

      if(SolveContext.isMatrix){
        TNumber[,] tn;
        tn = new TNumber[n,1];
        for(i=0;i<n;i++){
          tn[i,0] = y[i];
        }
        state = Entry.Create(new TMatrix(tn).ToTerms());
        function.Items[1] = state;
      } else {
        state = Entry.Create(new TDouble(*y).ToTerms());
        function.Items[1] = state;
      }

      // The result is cast to TMatrix, so the evaluation must return a matrix with at least n
      // rows.
      tm = (TMatrix) Computation.NumericCalculation(function, store1);

      for(i=0;i<n;i++){
        dy[i] = tm.unit[i,0].obj.ToDouble();
      }

      return;
    }

  }
}
