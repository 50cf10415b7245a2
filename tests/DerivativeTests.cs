/*
 * Differentiates f(x) = x³ at 2 by each method; the exact slope is 3·2² = 12, and the one-sided
 * methods are held to a looser bound.
 */
using System;
using SMath.Manager;
using Xunit;
using static Host;

public class DerivativeTests : Worksheet
{
    public DerivativeTests()
    {
        // f(x) = x³
        store.Add(new Definition("f", new[] { "x" }, a => Math.Pow(a[0].obj.ToDouble(), 3)));
    }

    [Theory]
    [InlineData("gsl_deriv_central", 1e-6)]
    [InlineData("gsl_deriv_forward", 1e-5)]
    [InlineData("gsl_deriv_backward", 1e-5)]
    public void DerivativeOfCubeAtTwoIsTwelve(string method, double accuracy)
    {
        Assert.Equal(12, Value(method, Call("f", Name("x")), Number(2), Number(1e-3)), accuracy);
    }
}
