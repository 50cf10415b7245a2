// The NumericEvaluation half of the partial classes beside this file: each computes the GSL function of its name.
using SMath.Manager;
using SMath.Math.Numeric;
using gsl;

namespace GNUScientificLibrary.Functions
{
	public partial class gsl_sf_erf
	{
		/// <summary>
		/// The host calls this once the arguments are numbers. The first argument is reduced to a
		/// double, and the double GSL returns becomes result through TNumber's implicit conversion.
		/// It returns true on every input, so a bad argument comes back from GSL as NaN or an
		/// infinity rather than being declined.
		/// </summary>
		public bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			// An empty args array makes this line throw IndexOutOfRangeException before GSL is
			// reached.
			result = Module1.gsl_sf_erf(args[0].obj.ToDouble());
			return true;
		}
	}

	public partial class gsl_sf_erfc
	{
		public bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			result = Module1.gsl_sf_erfc(args[0].obj.ToDouble());
			return true;
		}
	}

	public partial class gsl_sf_log_erfc
	{
		public bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			result = Module1.gsl_sf_log_erfc(args[0].obj.ToDouble());
			return true;
		}
	}

	public partial class gsl_sf_erf_Z
	{
		public bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			result = Module1.gsl_sf_erf_Z(args[0].obj.ToDouble());
			return true;
		}
	}

	public partial class gsl_sf_erf_Q
	{
		public bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			result = Module1.gsl_sf_erf_Q(args[0].obj.ToDouble());
			return true;
		}
	}

	public partial class gsl_sf_hazard
	{
		public bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			result = Module1.gsl_sf_hazard(args[0].obj.ToDouble());
			return true;
		}
	}

	public partial class gsl_sf_zeta
	{
		public bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			result = Module1.gsl_sf_zeta(args[0].obj.ToDouble());
			return true;
		}
	}

	public partial class gsl_sf_zeta_int
	{
		public bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			// The (int) cast drops the fraction toward zero, so 2.9 gives ζ(2) and -2.9 gives
			// ζ(-2). Module1.call rounds instead.
			result = Module1.gsl_sf_zeta_int((int)args[0].obj.ToDouble());
			return true;
		}
	}

	public partial class gsl_sf_zetam1
	{
		public bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			result = Module1.gsl_sf_zetam1(args[0].obj.ToDouble());
			return true;
		}
	}

	public partial class gsl_sf_zetam1_int
	{
		public bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			// This truncates the same way, so 3.7 is taken as 3.
			result = Module1.gsl_sf_zetam1_int((int)args[0].obj.ToDouble());
			return true;
		}
	}

	public partial class gsl_sf_hzeta
	{
		public bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			// Argument order follows the native call: args[0] is s and args[1] is q.
			result = Module1.gsl_sf_hzeta(args[0].obj.ToDouble(), args[1].obj.ToDouble());
			return true;
		}
	}

	public partial class gsl_sf_eta
	{
		public bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			result = Module1.gsl_sf_eta(args[0].obj.ToDouble());
			return true;
		}
	}

	public partial class gsl_sf_eta_int
	{
		public bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			// This uses the same truncation to int as the other _int forms.
			result = Module1.gsl_sf_eta_int((int)args[0].obj.ToDouble());
			return true;
		}
	}

	public partial class gsl_sf_ellint_RC
	{
		public bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			// Each Carlson integral gets GSL_PREC_DOUBLE as its mode, so the worksheet supplies
			// only the numeric arguments.
			result = Module1.gsl_sf_ellint_RC(args[0].obj.ToDouble(), args[1].obj.ToDouble(), Module1.GSL_PREC_DOUBLE);
			return true;
		}
	}

	public partial class gsl_sf_ellint_RD
	{
		public bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			// RD and RF each take three arguments, matched in order to x, y and z.
			result = Module1.gsl_sf_ellint_RD(args[0].obj.ToDouble(), args[1].obj.ToDouble(), args[2].obj.ToDouble(), Module1.GSL_PREC_DOUBLE);
			return true;
		}
	}

	public partial class gsl_sf_ellint_RF
	{
		public bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			result = Module1.gsl_sf_ellint_RF(args[0].obj.ToDouble(), args[1].obj.ToDouble(), args[2].obj.ToDouble(), Module1.GSL_PREC_DOUBLE);
			return true;
		}
	}

	public partial class gsl_sf_ellint_RJ
	{
		public bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			// RJ reads four arguments, args[0] to args[3], as x, y, z and p, with the mode
			// appended last.
			result = Module1.gsl_sf_ellint_RJ(args[0].obj.ToDouble(), args[1].obj.ToDouble(), args[2].obj.ToDouble(), args[3].obj.ToDouble(), Module1.GSL_PREC_DOUBLE);
			return true;
		}
	}
}
