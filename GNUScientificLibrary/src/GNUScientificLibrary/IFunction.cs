/*
 * Declares the members a function implementation provides: its term, term info for a language,
 * expression evaluation and numeric evaluation.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;

namespace GNUScientificLibrary
{
	public interface IFunction
	{
		Term Info { get; }
		TermInfo GetTermInfo(string lang);
		bool TryEvaluateExpression(Entry entry, Store store, ref Entry result);
		bool NumericEvaluation(Term term, TNumber[] arguments, ref TNumber value);
	}
}
