/*
 * Runs the plug-in's ODE solvers on systems defined as functions in the worksheet store. Solve
 * starts y″ = −y from y = 0, y′ = 1 over [0, π/2] in 4 steps, so the result has 5 rows of t, y and
 * y′, and the exact y is sin t. J counts its calls in jacobianEvaluations, which shows whether the
 * solver used the given Jacobian.
 */
using System;
using SMath.Manager;
using SMath.Math.Numeric;
using Xunit;
using static Host;

public class OdeTests : Worksheet
{
    private int jacobianEvaluations;

    public OdeTests()
    {
        // y″ = −y as D(t,y) = (y2, −y1), and its Jacobian J(t,y) = ((0, 0, 1), (0, −1, 0)): ∂f/∂t, then ∂f/∂y
        store.Add(new Definition("D", new[] { "t", "y" }, a =>
        {
            // The state arrives as a column: y[0,0] is y, and y[1,0] is y′.
            TNumber[,] y = ((TMatrix)a[1]).unit;
            return new TNumber(new TMatrix(new TNumber[,] { { y[1, 0] }, { -y[0, 0].obj.ToDouble() } }));
        }));
        store.Add(new Definition("J", new[] { "t", "y" }, a =>
        {
            jacobianEvaluations++;
            return new TNumber(new TMatrix(new TNumber[,] { { 0, 0, 1 }, { 0, -1, 0 } }));
        }));
    }

    private TNumber[,] Solve(string method, params Term[][] functions)
    {
        // The arguments are the initial values (y, y′) = (0, 1), the start t = 0, the end t = π/2
        // and 4 steps; the function names are appended after them.
        var args = new[] { Column(0, 1), Number(0), Number(Math.PI / 2), Number(4) };
        return ((TMatrix)Evaluate(method, [.. args, .. functions])).unit;
    }

    [Theory]
    [InlineData("gslrk4")]
    [InlineData("gslrk2imp")]
    public void SineFromZeroToHalfPi(string method)
    {
        TNumber[,] rows = Solve(method, Name("D"));
        Assert.Equal(5, rows.GetLength(0));
        Assert.Equal(3, rows.GetLength(1));
        // The first row is the starting point itself: t = 0, y = 0, y′ = 1.
        Assert.Equal(new[] { 0.0, 0, 1 }, new[] { rows[0, 0].obj.ToDouble(), rows[0, 1].obj.ToDouble(), rows[0, 2].obj.ToDouble() });
        Assert.Equal(Math.PI / 2, rows[4, 0].obj.ToDouble(), 12);
        // y(π/2) = sin(π/2) = 1.
        Assert.Equal(1, rows[4, 1].obj.ToDouble(), 1e-5);
    }

    [Fact]
    public void SineWithTheGivenJacobian()
    {
        TNumber[,] rows = Solve("gslbsimp", Name("D"), Name("J"));
        Assert.True(jacobianEvaluations > 0);
        Assert.Equal(1, rows[4, 1].obj.ToDouble(), 1e-5);
        // Row 2 is t = π/4, where sin t = √0.5.
        Assert.Equal(Math.Sqrt(0.5), rows[2, 1].obj.ToDouble(), 1e-5);
    }

    [Fact]
    public void OneEquationWithIcsAsANumber()
    {
        // y′ = −y as E(t,y) = −y
        store.Add(new Definition("E", new[] { "t", "y" }, a => -a[1].obj.ToDouble()));
        // The initial value is a plain number rather than a column, so each row holds only t and
        // y: row i is at t = i/4 with y = e^(−i/4).
        TNumber[,] rows = ((TMatrix)Evaluate("gslrkf45", Number(1), Number(0), Number(1), Number(4), Name("E"))).unit;
        Assert.Equal(5, rows.GetLength(0));
        Assert.Equal(2, rows.GetLength(1));
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(i / 4.0, rows[i, 0].obj.ToDouble(), 12);
            Assert.Equal(Math.Exp(-i / 4.0), rows[i, 1].obj.ToDouble(), 1e-5);
        }
    }

    [Fact]
    public void AFailedStepIsAnError()
    {
        // y′ = y², y(0) = 1: y = 1/(1 − t) has no value at t = 1
        store.Add(new Definition("E", new[] { "t", "y" }, a => Math.Pow(a[1].obj.ToDouble(), 2)));
        // The solution 1/(1 − t) blows up at t = 1, before the end at 2, and the error message
        // starts with the method name and that t.
        Exception error = Assert.Throws<Exception>(() => Evaluate("gslrkf45", Number(1), Number(0), Number(2), Number(2), Name("E")));
        Assert.StartsWith("gslrkf45: failure at t = 1.", error.Message);
    }

    [Fact]
    public void AnUndefinedSystemIsNamed()
    {
        Exception error = Assert.Throws<Exception>(() => Solve("gslrk4", Name("Q")));
        // The expected text has the form Computation.NumericCalculation gives for a name missing
        // from the store.
        Assert.Equal("Q not defined.", error.Message);
    }

    [Fact]
    public void Help()
    {
        string[] lines = { "(cmd)", "(ode,y(x),xmax)", "(ode,y(x),xmax,steps)", "(ics,xmin,xmax,steps,D(x,y))", "(ics,xmin,xmax,steps,D(x,y),J(x,y))" };
        // gslrk2 lists only the first four forms, without the Jacobian form; gslbsimp lists all
        // five.
        Assert.Equal(Lines(Array.ConvertAll(lines[..4], l => "gslrk2" + l)), Answer("gslrk2", Text("help")));
        Assert.Equal(Lines(Array.ConvertAll(lines, l => "gslbsimp" + l)), Answer("gslbsimp", Text("help")));
    }

    [Fact]
    public void TheSymbolicFormGoesToMathcadToolboxWhichDeclines()
    {
        Entry result = null;
        Entry call = Entry.Create(Call("gslrk4", Name("ode"), Call("y", Name("x")), Number(1)));
        // The symbolic (ode, y(x), xmax) form returns false and leaves result null.
        Assert.False(plugin.TryEvaluateExpression(call, store, ref result));
        Assert.Null(result);
    }
}
