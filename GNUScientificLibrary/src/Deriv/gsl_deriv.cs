using System;
using System.Runtime.InteropServices;
using SMath.Math;
using SMath.Math.Numeric;
using SMath.Manager;
using gsl;
using gsl32;

namespace GNUScientificLibrary.Functions
{
	// What gsl_deriv_central, gsl_deriv_forward and gsl_deriv_backward share: x = Items[1] and h = Items[2]
	// computed in the context, and the derivative by the GSL method of f, whose function is fun.
	static class gsl_deriv
	{
		internal static Entry Evaluate(Module1.deriv method, gsl_function_callback fun, Entry value, Store context)
		{
			double x = Computation.NumericCalculation(value.Items[1], context).obj.ToDouble();
			double h = Computation.NumericCalculation(value.Items[2], context).obj.ToDouble();
			gsl_function f = new gsl_function { function = Marshal.GetFunctionPointerForDelegate(fun) };
			double result, abserr;
			method(ref f, x, h, out result, out abserr);
			// GSL holds only the function pointer made from fun, which does not keep the delegate
			// alive, so fun must stay reachable until the native call has returned.
			GC.KeepAlive(fun);
			return Entry.Create(new TDouble(result).ToTerms());
		}
	}

	public partial class gsl_deriv_backward
	{
		// (f(x), x, h): fun puts each x that GSL asks for into f's first argument.
		public unsafe bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			// fun reads these statics when GSL calls it, so they have to be set before the call
			// below.
			_func = value.Items[0];
			_store = context;
			result = gsl_deriv.Evaluate(Module1.gsl_deriv_backward, fun, value, context);
			return true;
		}
	}
}
