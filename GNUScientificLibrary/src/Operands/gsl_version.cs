/*
 * Reads the library's exported gsl_version pointer and returns its text wrapped in double quotes,
 * which makes the result a text entry.
 */
using System;
using System.Runtime.InteropServices;
using SMath.Math;
using SMath.Manager;
using gsl;

namespace GNUScientificLibrary.Operands
{
	public partial class gsl_version
	{
		// GSL's own gsl_version string, as a quoted text.
		public bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			String quote = "\"";
			result = new Entry (quote + Marshal.PtrToStringAnsi(Module1.symbol("gsl_version")) + quote);
			return true;
		}
	}
}
