/*
 * Registers gsl_sf_ellint_RD for exactly three arguments and supplies SMath with its help entry;
 * symbolic evaluation is declined.
 */
using System;
using SMath.Math;
using SMath.Math.Numeric;
using SMath.Manager;

namespace GNUScientificLibrary.Functions
{
	[Computable("gsl_sf_ellint_RD", new System.Int32[] { 3 })]
	public partial class gsl_sf_ellint_RD : IComputable
	{
		// Help text is "(x,y,z) " plus the description keyed by term.ToString(). The three slots,
		// filled in order x, y, z, must match the count 3 in the attribute.
		public TermInfo GetTermInfo(Term term, String lang)
		{
			String description = gsl_descriptions.get (term.ToString());
			String text = "(x,y,z) " + description;
		  	ArgumentInfo[] arguments = new ArgumentInfo[3];
		  	ArgumentInfo x = new ArgumentInfo(ArgumentSections.Normal);
		  	arguments[0] = x;
		  	ArgumentInfo y = new ArgumentInfo(ArgumentSections.Normal);
		  	arguments[1] = y;
		  	ArgumentInfo z = new ArgumentInfo(ArgumentSections.Normal);
		  	arguments[2] = z;
		  	return new TermInfo(term.Text, term.Type, text, FunctionSections.None, true, arguments);
		}
		// False makes Manager go on to the next function registered for this name and count.
		public bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}
	}
}
