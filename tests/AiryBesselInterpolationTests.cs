/*
 * Checks the Airy, Bessel and interpolation functions by evaluating calls and comparing them with
 * closed forms or known decimals. Value reads a scalar result, Values reads the first column of a
 * matrix result, and Answer reads the text of a text result. A null from Evaluate is the expected
 * outcome for unknown flags, wrong argument counts and badly ordered data.
 */
using System;
using Xunit;
using static Host;

public class AiryBesselInterpolationTests : Worksheet
{
    [Fact]
    public void Airy()
    {
        // Ai(0) ≈ 0.355; the flags are also accepted in mixed case ("Bi") and with spaces around
        // the bar, as the next line expects.
        Assert.Equal(0.355028053887817, Value("gsl_sf_airy", Text("ai"), Number(0)), 14);
        Assert.Equal(0.448288357353826, Value("gsl_sf_airy", Text("Bi | deriv"), Number(0)), 14);
        // With "zero", the number argument is the index of the zero, so 1 gives the first zero of
        // Ai, ≈ −2.338.
        Assert.Equal(-2.338107410459767, Value("gsl_sf_airy", Text("ai|zero"), Number(1)), 14);
        // The general gsl_sf entry takes the family as the first word of the flags, so "airy|ai"
        // gives the same value as gsl_sf_airy with "ai".
        Assert.Equal(0.355028053887817, Value("gsl_sf", Text("airy|ai"), Number(0)), 14);
        // "deriv" alone names neither Ai nor Bi, so no result is expected.
        Assert.Null(Evaluate("gsl_sf_airy", Text("deriv"), Number(0)));
        Assert.Equal(Lines("gsl_sf_airy(cmd)", "gsl_sf_airy(flags,x)"), Answer("gsl_sf_airy", Text("help")));
        Assert.Equal("\"ai|bi|deriv|scaled|zero\"", Answer("gsl_sf_airy", Text("flags")));
    }

    [Fact]
    public void BesselFunctionsByName()
    {
        // The argument order is flags, then n|nu|l, then x, as the help text below lists; J0 needs
        // no order, so only x is given.
        Assert.Equal(1, Value("gsl_sf_bessel", Text("J0"), Number(0)), 15);
        Assert.Equal(2.404825557695773, Value("gsl_sf_bessel", Text("J0|zero"), Number(1)), 14);
        // I½(x) = √(2/(πx))·sinh x, so I½(1) = √(2/π)·sinh 1.
        Assert.Equal(Math.Sqrt(2 / Math.PI) * Math.Sinh(1), Value("gsl_sf_bessel", Text("Iν"), Number(0.5), Number(1)), 14);
        // The "scaled" form multiplies by eˣ, so e·K0(1) with K0(1) ≈ 0.4210.
        Assert.Equal(Math.E * 0.421024438240708, Value("gsl_sf_bessel", Text("K0|scaled"), Number(1)), 13);
        // K½(2) = √(π/4)·e⁻², so its logarithm is ½·ln(π/4) − 2.
        Assert.Equal(0.5 * Math.Log(Math.PI / 4) - 2, Value("gsl_sf_bessel", Text("Kν|ln"), Number(0.5), Number(2)), 14);
        Assert.Null(Evaluate("gsl_sf_bessel", Text("J0|scaled"), Number(1)));
        // j0 takes x only, so a call with an extra order argument is rejected.
        Assert.Null(Evaluate("gsl_sf_bessel", Text("j0"), Number(1), Number(1)));
        // "J?" lists the flags that can follow J.
        Assert.Equal("\"J0|J1|Jn|Jν|sequence|zero\"", Answer("gsl_sf_bessel", Text("J?")));
        Assert.Equal(Lines("gsl_sf_bessel(cmd)", "gsl_sf_bessel(flags,x)", "gsl_sf_bessel(flags,n|nu|l,x)"), Answer("gsl_sf_bessel", Text("help")));
    }

    [Fact]
    public void SphericalBesselFunctionsUnscaled()
    {
        double x = 1.5;
        // The unscaled modified spherical forms are i0(x) = sinh x / x and k0(x) = π/(2x)·e⁻ˣ;
        // "scaled" multiplies i0 by e⁻ˣ.
        Assert.Equal(Math.Sinh(x) / x, Value("gsl_sf_bessel", Text("i0"), Number(x)), 14);
        Assert.Equal(Math.PI / (2 * x) * Math.Exp(-x), Value("gsl_sf_bessel", Text("k0"), Number(x)), 14);
        Assert.Equal(Math.Sinh(x) / x * Math.Exp(-x), Value("gsl_sf_bessel", Text("i0|scaled"), Number(x)), 14);
    }

    [Fact]
    public void BesselVectors()
    {
        double x = 1.5, s = Math.Sin(x), c = Math.Cos(x);
        // With lmax = 2, the Steed form returns j0, j1 and j2 as a column of three entries.
        Assert.Equal(new[] { s / x, s / (x * x) - c / x, (3 / (x * x) - 1) * s / x - 3 * c / (x * x) },
            Values(Evaluate("gsl_sf_bessel", Text("jl|steed"), Number(2), Number(x))), new Tolerance(1e-14));
        // J½(x) = √(2/(πx))·sin x, evaluated at each entry of the x column: x = 1 gives √(2/π)·sin
        // 1, and x = 2 gives √(1/π)·sin 2.
        Assert.Equal(new[] { Math.Sqrt(2 / Math.PI) * Math.Sin(1), Math.Sqrt(1 / Math.PI) * Math.Sin(2) },
            Values(Evaluate("gsl_sf_bessel", Text("Jν|sequence"), Number(0.5), Column(1, 2))), new Tolerance(1e-14));
        // The x column must be in increasing order; (2, 1) gives no result.
        Assert.Null(Evaluate("gsl_sf_bessel", Text("Jν|sequence"), Number(0.5), Column(2, 1)));
        Assert.Null(Evaluate("gsl_sf_bessel", Text("jl|steed"), Number(2), Number(-1)));
        // The expected first entry is the scaled value e²·K½(2) = √(π/4) ≈ 0.886, not K½(2) ≈
        // 0.120, and the second entry is 0.
        Assert.Equal(new[] { Math.Sqrt(Math.PI / 4), 0 },
            Values(Evaluate("gsl_sf_bessel", Text("Kν|e10"), Number(0.5), Number(2))), new Tolerance(1e-14));
    }

    [Fact]
    public void Interpolation()
    {
        // Linear interpolation at 0.5 between (0, 0) and (1, 10) gives 5.
        Assert.Equal(5, Value("gsl_interp", Text("linear"), Column(0, 1, 2), Column(0, 10, 30), Number(0.5)), 14);
        // At a knot, the spline returns the data value exactly: 2³ = 8.
        Assert.Equal(8, Value("gsl_interp", Text("cspline"), Column(0, 1, 2, 3), Column(0, 1, 8, 27), Number(2)), 14);
        // A periodic spline needs equal first and last y values, here 0 and 0.
        Assert.Equal(1, Value("gsl_interp", Text("cspline|periodic"), Column(0, 1, 2, 3), Column(0, 1, 0, 0), Number(1)), 14);
        // x = 3 lies outside [0, 2], which gives NaN rather than no result.
        Assert.True(double.IsNaN(Value("gsl_interp", Text("linear"), Column(0, 1, 2), Column(0, 10, 30), Number(3))));
        Assert.Null(Evaluate("gsl_interp", Text("bezier"), Column(0, 1, 2), Column(0, 10, 30), Number(0.5)));
        // The vectors vx and vy have different lengths.
        Assert.Null(Evaluate("gsl_interp", Text("linear"), Column(0, 1, 2), Column(0, 10), Number(1.5)));
        // vx repeats 1, so it is not strictly increasing.
        Assert.Null(Evaluate("gsl_interp", Text("linear"), Column(0, 1, 1), Column(0, 10, 30), Number(0.5)));
        Assert.Equal(Lines("gsl_interp(cmd)", "gsl_interp(type,vx,vy,x)"), Answer("gsl_interp", Text("help")));
        Assert.Equal("\"linear|polynomial|cspline|akima|steffen|periodic\"", Answer("gsl_interp", Text("types")));
    }

    /// <summary>
    /// Compares doubles within an absolute tolerance. GetHashCode gives 0 for every value, so
    /// values that count as equal never hash apart, and Equals alone decides.
    /// </summary>
    private class Tolerance : System.Collections.Generic.IEqualityComparer<double>
    {
        private readonly double tolerance;
        public Tolerance(double tolerance) => this.tolerance = tolerance;
        public bool Equals(double a, double b) => Math.Abs(a - b) <= tolerance;
        public int GetHashCode(double value) => 0;
    }
}
