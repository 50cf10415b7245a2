/*
 * Checks the plug-in's list of handled terms: its distinct names must match the 50 expected names,
 * in any order, and sample entries must have the expected argument counts and description.
 */
using System.Linq;
using Xunit;

public class StartTests : Worksheet
{
    [Fact]
    public void TheHostListsEveryDeclaredFunctionWithItsCountsAndDescription()
    {
        var handled = plugin.TermsHandled;
        string[] names =
        {
            "gsl_sf_erf", "gsl_sf_erfc", "gsl_sf_log_erfc", "gsl_sf_erf_Z", "gsl_sf_erf_Q", "gsl_sf_hazard",
            "gsl_sf_zeta", "gsl_sf_zeta_int", "gsl_sf_zetam1", "gsl_sf_zetam1_int", "gsl_sf_hzeta", "gsl_sf_eta", "gsl_sf_eta_int",
            "gsl_sf_ellint_RC", "gsl_sf_ellint_RD", "gsl_sf_ellint_RF", "gsl_sf_ellint_RJ",
            "gsl_sf_ellint_D", "gsl_sf_ellint_Dcomp", "gsl_sf_ellint_E", "gsl_sf_ellint_Ecomp", "gsl_sf_ellint_F",
            "gsl_sf_ellint_Kcomp", "gsl_sf_ellint_P", "gsl_sf_ellint_Pcomp",
            "gsl_sf_clausen", "gsl_sf_dawson", "gsl_sf_debye", "gsl_sf_dilog", "gsl_sf_airy", "gsl_sf", "gsl_sf_bessel",
            "gsl_interp", "gsl_deriv_central", "gsl_deriv_forward", "gsl_deriv_backward",
            "gslrk2", "gslrk4", "gslrkf45", "gslrkck", "gslrk8pd", "gslrk1imp", "gslrk2imp", "gslrk4imp", "gslbsimp",
            "gslmsadams", "gslmsdbf", "gsl_version", "gsl_msc_ver", "gsl_msc_full_ver"
        };
        // A name appears once for each argument count, so duplicates are removed; both sides are
        // sorted so order does not matter.
        Assert.Equal(names.OrderBy(n => n), handled.Select(t => t.Text).Distinct().OrderBy(n => n));

        var erf = Assert.Single(handled, t => t.Text == "gsl_sf_erf");
        Assert.Single(erf.Arguments);
        Assert.Equal("(x) Error function erf(x).", erf.Description);
        // These counts match gslbsimp's help forms: cmd; ode, y(x), xmax; the same with steps; and
        // the ics forms with D, and with D and J.
        Assert.Equal(new[] { 1, 3, 4, 5, 6 }, handled.Where(t => t.Text == "gslbsimp").Select(t => t.Arguments.Length).Distinct().OrderBy(n => n));
        // gsl_sf_ellint_E has exactly one entry, taking φ and k.
        Assert.Equal(new[] { 2 }, handled.Where(t => t.Text == "gsl_sf_ellint_E").Select(t => t.Arguments.Length));
    }
}
