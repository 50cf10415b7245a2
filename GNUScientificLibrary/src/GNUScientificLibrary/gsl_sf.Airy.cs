using System.Collections.Generic;
using SMath.Math.Numeric;

namespace GNUScientificLibrary
{
	public partial class gsl_sf
	{
		// gsl_sf("airy|...", x): the words left after "airy" go on to gsl_sf_airy's calculation.
		bool AiryCalculation(List<string> module, TNumber[] args, ref TNumber result)
		{
			// The word list is passed on unchanged; words the airy code does not test for are
			// ignored.
			return Functions.gsl_sf_airy.Calculate(module, args, ref result);
		}
	}
}
