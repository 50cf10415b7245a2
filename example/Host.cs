// The host's part, as SMath Studio does it: loads the plug-ins, writes calls as terms in reverse Polish order,
// and evaluates a call: TryEvaluateExpression first, else the arguments computed to numbers and NumericEvaluation.
using System;
using System.Linq;
using System.Reflection;
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;

public static class Host
{
    // The GSL plug-in, created through IPluginHandleEvaluation; the Mathcad Toolbox plug-in is loaded beside it.
    public static IPluginHandleEvaluation Load()
    {
        Assembly.Load("MathcadToolbox");
        Type plugin = Assembly.Load("GNUScientificLibrary").GetTypes().First(t => typeof(IPluginHandleEvaluation).IsAssignableFrom(t));
        return (IPluginHandleEvaluation)Activator.CreateInstance(plugin);
    }

    public static Term[] Number(double value) => new TDouble(value).ToTerms();

    public static Term[] Text(string text) => new TDouble("\"" + text + "\"").ToTerms();

    public static Term[] Name(string name) => new[] { new Term(name, TermType.Operand, 0) };

    public static Term[] Column(params double[] values)
    {
        var unit = new TNumber[values.Length, 1];
        for (int i = 0; i < values.Length; i++)
            unit[i, 0] = values[i];
        return new TMatrix(unit).ToTerms();
    }

    public static Term[] Call(string name, params Term[][] args) =>
        args.SelectMany(a => a).Append(new Term(name, TermType.Function, args.Length)).ToArray();

    // The computed result, or null when the plug-in does not evaluate the call.
    public static TNumber Evaluate(IPluginHandleEvaluation plugin, Store store, Term[] call)
    {
        Entry value = Entry.Create(call), result = null;
        if (plugin.TryEvaluateExpression(value, store, ref result))
            return Computation.NumericCalculation(result, store);
        TNumber[] args = value.Items.Select(item => Computation.NumericCalculation(item, store)).ToArray();
        TNumber number = null;
        return plugin.NumericEvaluation(value.ToTerm(), args, ref number) ? number : null;
    }
}
