/*
 * Zero-argument operand gsl_msc_ver. Its help text is the stored description alone, and symbolic
 * evaluation always succeeds with a fixed number given as quoted text.
 */
using System;
using SMath.Math;
using SMath.Math.Numeric;
using SMath.Manager;

namespace GNUScientificLibrary.Operands
{
	[Computable("gsl_msc_ver", new System.Int32[] { 0 })]
	public class gsl_msc_ver : IComputable
	{
		public TermInfo GetTermInfo(Term term, String lang)
		{
			String text = gsl_descriptions.get (term.ToString());
		  	ArgumentInfo[] arguments = new ArgumentInfo[0];
		  	return new TermInfo(term.Text, term.Type, text, FunctionSections.None, true, arguments);
		}
		public bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			String quote = "\"";
			// The string concatenation produces entry text consisting of the digits between double
			// quotes.
			result = new Entry (quote + 1929 + quote);
			return true;
		}
		public bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			return true;
		}
	}
}
