using System.Runtime.InteropServices;
using SMath.Math;
using SMath.Math.Numeric;
using SMath.Manager;

namespace GNUScientificLibrary{
  //Context passed to functions to solve calculations in double precision.

  public class SolveContext
  {
    public static bool isMatrix = false;
    public static bool jacused = false;
    public static Entry system = null;
    public static Entry jacob = null;
    public static Store store;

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
      Entry exo;
      Entry sys;
      Entry tal;
      Store store1;

      store1 = SolveContext.store;
      TMatrix tm;

      exo = SolveContext.system;

      tal = Entry.Create(new TDouble(t).ToTerms());
      exo.Items[0] = tal;

      if(SolveContext.isMatrix){
        TNumber[,] tn;
        tn = new TNumber[n,1];
        for(i=0;i<n;i++){
          tn[i,0] = (TNumber)y[i];
        }
        sys = Entry.Create(new TMatrix(tn).ToTerms());
        exo.Items[1] = sys;
      } else {
        sys = Entry.Create(new TDouble(*y).ToTerms());
        exo.Items[1] = sys;
      }

      tm = (TMatrix) Computation.NumericCalculation(exo, store1);

      for(i=0;i<n;i++){
        dy[i] = tm.unit[i,0].obj.ToDouble();
      }

      return;
    }

  }
}
