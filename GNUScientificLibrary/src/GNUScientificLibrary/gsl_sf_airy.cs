using System.Collections.Generic;
using System.Linq;
using SMath.Manager;
using SMath.Math.Numeric;
using gsl;

namespace GNUScientificLibrary.Functions
{
    public partial class gsl_sf_airy
    {
        // (flags, x): the '|'-separated words that the help lists.
        bool Calculate(TNumber[] args, ref TNumber result)
        {
            string flags = TermsConverter.DecodeText(((TDouble)args[0].obj).Text).Trim('"').Replace(" ", "").ToLower();
            return Calculate(flags.Split('|').ToList(), args, ref result);
        }

        // ai or bi, with deriv and/or scaled: gsl_sf_airy_{Ai,Bi}[_deriv][_scaled](x); with zero, x is the index s
        // of gsl_sf_airy_zero_{Ai,Bi}[_deriv](s). gsl_sf("airy|...", x) hands its words on to here.
        internal static bool Calculate(List<string> flags, TNumber[] args, ref TNumber result)
        {
            // When both "ai" and "bi" are given, Ai is used.
            bool ai = flags.Contains("ai"), zero = flags.Contains("zero");
            if (!ai && !flags.Contains("bi"))
                return false;
            // Example: "bi|deriv|scaled" gives gsl_sf_airy_Bi_deriv_scaled, and "ai|zero" gives
            // gsl_sf_airy_zero_Ai.
            string name = "gsl_sf_airy_" + (zero ? "zero_" : "") + (ai ? "Ai" : "Bi") + (flags.Contains("deriv") ? "_deriv" : "") + (flags.Contains("scaled") ? "_scaled" : "");
            double x = args[1].obj.ToDouble(), value;
            // Zero functions take only the index; the others also get the GSL_PREC_DOUBLE mode. On
            // failure result is untouched.
            if (!Module1.call(name, out value, zero ? new[] { x } : new[] { x, Module1.GSL_PREC_DOUBLE }))
                return false;
            result = value;
            return true;
        }
    }
}
