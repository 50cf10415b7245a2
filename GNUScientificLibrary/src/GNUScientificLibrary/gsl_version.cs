/*
 * Registers a zero-argument "gsl_version" function whose numeric evaluation reports success
 * without changing result.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;

namespace GNUScientificLibrary
{
	[Computable("gsl_version", new int[] { 0 })]
	public class gsl_version : Computable
	{
		public override bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			return true;
		}
	}
}
