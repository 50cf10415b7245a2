/*
 * Checks the error, zeta, eta, elliptic, Clausen, Dawson, Debye and dilogarithm functions, mostly
 * at points where they reduce to elementary closed forms. Also checks the version texts, that a
 * domain error gives NaN without affecting later calls, and that Debye orders outside 1 to 6 give
 * no result.
 */
using System;
using Xunit;
using static Host;

public class SpecialFunctionTests : Worksheet
{
    [Fact]
    public void ErrorFunctions()
    {
        // z0 is the standard normal density at 0.
        double erf = 0.520499877813047, z0 = 1 / Math.Sqrt(2 * Math.PI);
        Assert.Equal(erf, Value("gsl_sf_erf", Number(0.5)), 14);
        Assert.Equal(1 - erf, Value("gsl_sf_erfc", Number(0.5)), 14);
        Assert.Equal(Math.Log(1 - erf), Value("gsl_sf_log_erfc", Number(0.5)), 13);
        Assert.Equal(z0, Value("gsl_sf_erf_Z", Number(0)), 14);
        // Q is the upper tail, which is one half at 0.
        Assert.Equal(0.5, Value("gsl_sf_erf_Q", Number(0)), 14);
        // The hazard is Z/Q, so at 0 it is z0/0.5 = 2·z0.
        Assert.Equal(2 * z0, Value("gsl_sf_hazard", Number(0)), 14);
    }

    [Fact]
    public void ZetaAndEta()
    {
        double zeta2 = Math.PI * Math.PI / 6;
        Assert.Equal(zeta2, Value("gsl_sf_zeta", Number(2)), 14);
        Assert.Equal(zeta2, Value("gsl_sf_zeta_int", Number(2)), 14);
        Assert.Equal(zeta2 - 1, Value("gsl_sf_zetam1", Number(2)), 14);
        Assert.Equal(zeta2 - 1, Value("gsl_sf_zetam1_int", Number(2)), 14);
        // The Hurwitz ζ(2, 2) sums from k = 2, so it drops the 1 term of ζ(2).
        Assert.Equal(zeta2 - 1, Value("gsl_sf_hzeta", Number(2), Number(2)), 14);
        // η(1) = 1 − ½ + ⅓ − … = ln 2.
        Assert.Equal(Math.Log(2), Value("gsl_sf_eta", Number(1)), 14);
        Assert.Equal(Math.Log(2), Value("gsl_sf_eta_int", Number(1)), 14);
    }

    [Fact]
    public void CarlsonEllipticIntegrals()
    {
        Assert.Equal(Math.PI / 2, Value("gsl_sf_ellint_RC", Number(0), Number(1)), 12);
        // RF(x, y, y) = RC(x, y), so this equals the RC line; likewise RJ(0, 1, 1, 1) = RD(0, 1,
        // 1).
        Assert.Equal(Math.PI / 2, Value("gsl_sf_ellint_RF", Number(0), Number(1), Number(1)), 12);
        Assert.Equal(3 * Math.PI / 4, Value("gsl_sf_ellint_RD", Number(0), Number(1), Number(1)), 12);
        Assert.Equal(3 * Math.PI / 4, Value("gsl_sf_ellint_RJ", Number(0), Number(1), Number(1), Number(1)), 12);
    }

    [Fact]
    public void LegendreEllipticIntegrals()
    {
        double phi = Math.PI / 3;
        Assert.Equal(Math.PI / 2, Value("gsl_sf_ellint_Kcomp", Number(0)), 12);
        // The argument is the modulus k: K(k = 0.5) ≈ 1.6858, whereas parameter m = 0.5 would give
        // ≈ 1.854.
        Assert.Equal(1.685750354812596, Value("gsl_sf_ellint_Kcomp", Number(0.5)), 12);
        Assert.Equal(Math.PI / 2, Value("gsl_sf_ellint_Ecomp", Number(0)), 12);
        // D(k) = (K − E)/k², which tends to π/4 as k → 0.
        Assert.Equal(Math.PI / 4, Value("gsl_sf_ellint_Dcomp", Number(0)), 12);
        Assert.Equal(Math.PI / 2, Value("gsl_sf_ellint_Pcomp", Number(0), Number(0)), 12);
        // With k = 0, the integrand is 1, so F and E reduce to φ.
        Assert.Equal(phi, Value("gsl_sf_ellint_F", Number(phi), Number(0)), 12);
        Assert.Equal(phi, Value("gsl_sf_ellint_E", Number(phi), Number(0)), 12);
        Assert.Equal(phi, Value("gsl_sf_ellint_P", Number(phi), Number(0), Number(0)), 12);
        // With k = 0, D(φ) = ∫sin²θ dθ from 0 to φ = φ/2 − sin(2φ)/4.
        Assert.Equal(phi / 2 - Math.Sin(2 * phi) / 4, Value("gsl_sf_ellint_D", Number(phi), Number(0)), 12);
    }

    [Fact]
    public void ClausenDawsonDebyeAndDilog()
    {
        // Clausen(π/2) is Catalan's constant, and dilog(1) below is π²/6.
        Assert.Equal(0.915965594177219, Value("gsl_sf_clausen", Number(Math.PI / 2)), 14);
        Assert.Equal(0.538079506912768, Value("gsl_sf_dawson", Number(1)), 14);
        Assert.Equal(0.777504634112248, Value("gsl_sf_debye", Number(1), Number(1)), 14);
        Assert.Equal(Math.PI * Math.PI / 6, Value("gsl_sf_dilog", Number(1)), 14);
    }

    [Fact]
    public void Version()
    {
        // The version comes back as a quoted text of the form 2.x or 2.x.y.
        Assert.Matches("^\"2\\.[0-9]+(\\.[0-9]+)?\"$", Answer("gsl_version"));
        // The compiler version texts are compared with fixed values, quotes included.
        Assert.Equal("\"1929\"", Answer("gsl_msc_ver"));
        Assert.Equal("\"192930145\"", Answer("gsl_msc_full_ver"));
    }

    [Fact]
    public void ADomainErrorGivesNaNAndLeavesTheHostRunning()
    {
        // ζ has a pole at 1; the next call checks that evaluation still works.
        Assert.True(double.IsNaN(Value("gsl_sf_zeta_int", Number(1))));
        Assert.Equal(0.5, Value("gsl_sf_erf_Q", Number(0)), 14);
    }

    [Fact]
    public void DebyeOrderOutsideOneToSixIsNotEvaluated()
    {
        // Orders 7 and 0 lie outside 1 to 6.
        Assert.Null(Evaluate("gsl_sf_debye", Number(7), Number(1)));
        Assert.Null(Evaluate("gsl_sf_debye", Number(0), Number(1)));
    }
}
