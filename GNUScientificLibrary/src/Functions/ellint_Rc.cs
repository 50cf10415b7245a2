/*
 * Registers gsl_sf_ellint_RC for exactly two arguments, describes it to SMath and declines
 * symbolic evaluation.
 */
using System;
using SMath.Math;
using SMath.Math.Numeric;
using SMath.Manager;

namespace GNUScientificLibrary.Functions
{
	[Computable("gsl_sf_ellint_RC", new System.Int32[] { 2 })]
	public partial class gsl_sf_ellint_RC : IComputable
	{
		// Help text is "(x,y) " plus the description keyed by term.ToString(). The two slots
		// correspond to the count 2 in the attribute.
		public TermInfo GetTermInfo(Term term, String lang)
		{
			String description = gsl_descriptions.get (term.ToString());
			String text = "(x,y) " + description;
		  	ArgumentInfo[] arguments = new ArgumentInfo[2];
		  	ArgumentInfo x = new ArgumentInfo(ArgumentSections.Normal);
		  	arguments[0] = x;
		  	ArgumentInfo y = new ArgumentInfo(ArgumentSections.Normal);
		  	arguments[1] = y;
		  	return new TermInfo(term.Text, term.Type, text, FunctionSections.None, true, arguments);
		}
		// Returning false lets Manager go on with its search.
		public bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}
	}
}
