/*
 * Routes a variable-argument "gsl_sf" call by the text in its first argument: names containing
 * "airy" go to AiryCalculation, and anything else returns false.
 */
using GNUScientificLibrary;
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace GNUScientificLibrary
{
	[Computable("gsl_sf", new int[] { -1 })]
	public partial class gsl_sf : Computable
	{
		public override bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			// Normalizes the name so matching ignores case and spacing; for example, "Airy | Ai"
			// becomes "airy|ai".
			string functionName = TermsConverter.DecodeText(((TDouble)args[0].obj).Text).Trim(new char[] { '"' }).Replace(" ", "").ToLower();
			List<string> module = functionName.Split(new char[] { '|' }).ToList();

			if (module.Contains("airy"))
			{
				// AiryCalculation receives only the remaining tokens.
				module.Remove("airy");
				return AiryCalculation(module, args, ref result);
			}

			return false;
		}

    }
}
