/*
 * Each test gets its own plug-in and a fresh store, which constructors and tests fill with
 * definitions.
 */
using System;
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;

// A worksheet with the plug-in loaded as the host loads it: calls are evaluated as SMath Studio evaluates them.
public abstract class Worksheet
{
    protected readonly IPluginHandleEvaluation plugin = Host.Load();
    protected readonly Store store = new Store();

    protected TNumber Evaluate(string name, params Term[][] args) => Host.Evaluate(plugin, store, Host.Call(name, args));

    protected double Value(string name, params Term[][] args) => Evaluate(name, args).obj.ToDouble();

    /// <summary>
    /// The cast to TDouble throws for a matrix result.
    /// </summary>
    protected string Answer(string name, params Term[][] args) => ((TDouble)Evaluate(name, args).obj).Text;

    protected static double[] Values(TNumber number)
    {
        // A plain number becomes a 1×1 matrix, so it gives a one-element array; only column 0 is
        // read.
        TNumber[,] unit = ((TMatrix)number).unit;
        var values = new double[unit.GetLength(0)];
        for (int i = 0; i < values.Length; i++)
            values[i] = unit[i, 0].obj.ToDouble();
        return values;
    }

    /// <summary>
    /// ("a", "b") gives a quoted text with a and b separated by a newline, the form of the help
    /// answers.
    /// </summary>
    protected static string Lines(params string[] lines) => "\"" + string.Join(Environment.NewLine, lines) + "\"";
}
