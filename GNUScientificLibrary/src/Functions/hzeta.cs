/*
 * Registers gsl_sf_hzeta for exactly two arguments, named s and q in its help, and declines
 * symbolic evaluation.
 */
using System;
using SMath.Math;
using SMath.Manager;

namespace GNUScientificLibrary.Functions
{
	[Computable("gsl_sf_hzeta", new System.Int32[] { 2 })]
	public partial class gsl_sf_hzeta : IComputable
	{
		// Builds "(s,q) " plus the stored description. The two slots, in that order, agree with
		// the attribute count of 2.
		public TermInfo GetTermInfo(Term term, String lang)
		{
			String description = gsl_descriptions.get (term.ToString());
			String text = "(s,q) " + description;
		  	ArgumentInfo[] arguments = new ArgumentInfo[2];
		  	ArgumentInfo s = new ArgumentInfo(ArgumentSections.Normal);
		  	arguments[0] = s;
		  	ArgumentInfo q = new ArgumentInfo(ArgumentSections.Normal);
		  	arguments[1] = q;
		  	return new TermInfo(term.Text, term.Type, text, FunctionSections.None, true, arguments);
		}
		// Returning false lets Manager try the next match.
		public bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}
	}
}
