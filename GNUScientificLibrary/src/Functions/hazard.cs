/*
 * Registers gsl_sf_hazard for one argument, gives SMath its help entry and declines symbolic
 * evaluation.
 */
using System;
using SMath.Math;
using SMath.Manager;

namespace GNUScientificLibrary.Functions
{
	[Computable("gsl_sf_hazard", new System.Int32[] { 1 })]
	public partial class gsl_sf_hazard : IComputable
	{
		// Help text is "(x) " plus the description keyed by term.ToString(). One slot matches the
		// attribute count of 1.
		public TermInfo GetTermInfo(Term term, String lang)
		{
			String description = gsl_descriptions.get (term.ToString());
			String text = "(x) " + description;
		  	ArgumentInfo[] arguments = new ArgumentInfo[1];
		  	ArgumentInfo x = new ArgumentInfo(ArgumentSections.Normal);
		  	arguments[0] = x;
		  	return new TermInfo(term.Text, term.Type, text, FunctionSections.None, true, arguments);
		}
		// False passes the request on to the other functions Manager matched.
		public bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}
	}
}
