// The host's part: loads the plug-in, defines f(x) and an ODE right side D(t,y) in a worksheet,
// and evaluates a few calls as SMath Studio does, printing each result.
using System;
using System.Globalization;
using System.Linq;
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using static Host;

class Program
{
    static void Main()
    {
        // Load also loads the Mathcad Toolbox assembly before it creates the GSL plug-in.
        IPluginHandleEvaluation plugin = Load();
        Console.WriteLine("functions handled: " + plugin.TermsHandled.Length);

        // The store holds the worksheet's definitions, and calls find these functions by name, so
        // f and D must be added before any call is evaluated.
        var store = new Store();
        // f(x) = x³
        store.Add(new Definition("f", new[] { "x" }, a => Math.Pow(a[0].obj.ToDouble(), 3)));
        // y″ = −y as D(t,y) = (y2, −y1)
        store.Add(new Definition("D", new[] { "t", "y" }, a =>
        {
            // The second argument is the state y as a column matrix, so y[0,0] is y1 and y[1,0] is
            // y2.
            TNumber[,] y = ((TMatrix)a[1]).unit;
            // For the start value (0,1) this gives the column (1, −0).
            return new TNumber(new TMatrix(new TNumber[,] { { y[1, 0] }, { -y[0, 0].obj.ToDouble() } }));
        }));

        Print(plugin, store, "gsl_version()", Call("gsl_version"));
        Print(plugin, store, "gsl_sf_erf(0.5)", Call("gsl_sf_erf", Number(0.5)));
        Print(plugin, store, "gsl_sf_bessel(\"J0\", 1)", Call("gsl_sf_bessel", Text("J0"), Number(1)));
        Print(plugin, store, "gsl_sf(\"airy|ai\", 0)", Call("gsl_sf", Text("airy|ai"), Number(0)));
        Print(plugin, store, "gsl_interp(\"cspline\", (0,1,2,3), (0,1,8,27), 1.5)",
            Call("gsl_interp", Text("cspline"), Column(0, 1, 2, 3), Column(0, 1, 8, 27), Number(1.5)));
        Print(plugin, store, "gsl_deriv_central(f(x), 2, 0.001)", Call("gsl_deriv_central", Call("f", Name("x")), Number(2), Number(0.001)));
        // The start column (0,1) is integrated from 0 to π/2 in 4 steps, with D passed by name and
        // not as a value.
        Print(plugin, store, "gslrk4((0,1), 0, π/2, 4, D)", Call("gslrk4", Column(0, 1), Number(0), Number(Math.PI / 2), Number(4), Name("D")));
    }

    static void Print(IPluginHandleEvaluation plugin, Store store, string call, Term[] terms)
    {
        // Evaluate returns null when the plug-in does not evaluate the call.
        Console.WriteLine(call + " = " + Show(Evaluate(plugin, store, terms)));
    }

    static string Show(TNumber number)
    {
        if (number == null)
            return "(not evaluated)";
        // A matrix prints one row per line, each element with nine decimals and a '.' decimal
        // point.
        if (number.obj is TMatrix matrix)
            return Environment.NewLine + string.Join(Environment.NewLine, Enumerable.Range(0, matrix.unit.GetLength(0)).Select(i =>
                "  " + string.Join("  ", Enumerable.Range(0, matrix.unit.GetLength(1)).Select(j => matrix.unit[i, j].obj.ToDouble().ToString("F9", CultureInfo.InvariantCulture)))));
        // Any other result is expected to hold a TDouble, and its text is shown as it is.
        return ((TDouble)number.obj).Text;
    }
}
