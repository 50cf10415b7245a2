/*
 * Zero-argument operand gsl_version, registered with count 0. Its help text is the description
 * keyed by term.ToString(), with no argument prefix.
 */
using System;
using SMath.Math;
using SMath.Math.Numeric;
using SMath.Manager;

namespace GNUScientificLibrary.Operands
{
	[Computable("gsl_version", new System.Int32[] { 0 })]
	public partial class gsl_version : IComputable
	{
		public TermInfo GetTermInfo(Term term, String lang)
		{
			String text = gsl_descriptions.get (term.ToString());
		  	// An empty argument array matches the count of 0 in the attribute.
		  	ArgumentInfo[] arguments = new ArgumentInfo[0];
		  	return new TermInfo(term.Text, term.Type, text, FunctionSections.None, true, arguments);
		}
		public bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			return true;
		}
	}
}
