// Stand-in for the Mathcad Toolbox plug-in, found by its Guid: solving symbolic ODE systems
// (ode, y(x), xmax[, steps]) is that plug-in's work, so this one declines.
using System.Runtime.InteropServices;
using SMath.Manager;
using SMath.Math;

[assembly: Guid("ddc09821-49f1-4c21-a829-6499de0a8f06")]

namespace MathcadToolbox.Functions
{
    public static class ODEBase
    {
        public static bool Evaluate(Entry value, Store context, ref Entry result)
        {
            return false;
        }
    }
}
