/*
 * Base IComputable that describes every term as taking no arguments and declines both symbolic and
 * numeric evaluation, for subclasses to override.
 */
using SMath.Manager;
using SMath.Math.Numeric;
public class Computable : IComputable
    {
        public Computable()
        {
        }

        public virtual TermInfo GetTermInfo(Term term, string lang)
        {
            ArgumentInfo[] args = new ArgumentInfo[0];
            return new TermInfo(term.Text, term.Type, string.Empty, FunctionSections.Unknown, true, args);
        }

        public virtual bool TryEvaluateExpression(Entry value, SMath.Math.Store context, ref Entry result)
        {
            // Returning false reports the expression as unhandled and leaves result unchanged.
            return false;
        }

        public virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
        {
            return false;
        }

    }
