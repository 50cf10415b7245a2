using System.Runtime.InteropServices;
using SMath.Manager;
using SMath.Math;

namespace GNUScientificLibrary
{
    public class SolveContext
    {
        public static void Init([MarshalAs(UnmanagedType.U1)]bool isMatrix, Entry system, ref Store store)
        {
            SolveContext.isMatrix = isMatrix;
            SolveContext.system = system;
            SolveContext.jacused = false;
            SolveContext.jacob = null;
            SolveContext.store = store;
        }

        public static void Init([MarshalAs(UnmanagedType.U1)]bool isMatrix, Entry system, [MarshalAs(UnmanagedType.U1)]bool jacused, Entry jacob, ref Store store)
        {
            SolveContext.isMatrix = isMatrix;
            SolveContext.system = system;
            SolveContext.jacused = jacused;
            SolveContext.jacob = jacob;
            SolveContext.store = store;
        }

        public static bool isMatrix;

        public static bool jacused;

        public static Entry system;

        public static Entry jacob;

        public static Store store;
    }
}
