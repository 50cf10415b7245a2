/*
 * Evaluates a stored expression numerically at a given x through the static fun callback, and
 * describes to the host a three-argument function (f, x, h). fun overwrites the first item of the
 * shared _func before each evaluation, so _func and _store must be set before fun is first called.
 */
using System;
using System.IO;
using SMath.Math;
using SMath.Math.Numeric;
using SMath.Manager;

namespace GNUScientificLibrary.Functions
{
	[Computable("gsl_deriv_backward", 3)]
	public partial class gsl_deriv_backward : IComputable
    {
		/// <summary>
		/// Expression to evaluate; its first item is replaced by the x of each fun call.
		/// </summary>
		private static Entry _func;

		/// <summary>
		/// Context used for every numeric evaluation of _func.
		/// </summary>
		private static Store _store;

        public static unsafe double fun(double x, void *@params)
		{
			double result;
			var term = new TDouble(x).ToTerms();
            var entry = Entry.Create(term);
			// Writing into Items[0] mutates the shared static entry.
			_func.Items [0] = entry;
			result = Computation.NumericCalculation(_func, _store).obj.ToDouble();
			return result;
		}

        public TermInfo GetTermInfo(Term term, string lang)
        {
            var helptxt = gsl_descriptions.get(term.ToString());
            var ht = "(f,x,h) " + helptxt;
			var argi = new ArgumentInfo[3];
            // Argument f may depend on both expressions and variables.
            argi [0] = new ArgumentInfo(ArgumentSections.ExpressionDependancy | ArgumentSections.VariableDependancy, true);
            argi [1] = new ArgumentInfo(ArgumentSections.ValueOnly);//x
            argi [2] = new ArgumentInfo(ArgumentSections.ValueOnly);//h
			return new TermInfo(term.Text, term.Type, ht, FunctionSections.Function, true, argi);
        }

        public bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
        {
            return true;
        }
    }
}
