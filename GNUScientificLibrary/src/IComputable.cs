/*
 * The contract every plugin function fulfils: a help entry for a term, plus symbolic and numeric
 * evaluation, each returning a bool marshalled as one byte.
 */
using System.Runtime.InteropServices;
using SMath.Math;
using SMath.Math.Numeric;
using SMath.Manager;

public interface IComputable
{
	TermInfo GetTermInfo(Term term, string lang);

	[return: MarshalAs(UnmanagedType.U1)]
	bool TryEvaluateExpression(Entry value, Store context, ref Entry result);
	[return: MarshalAs(UnmanagedType.U1)]
	bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result);
}
