/*
 * Exposes an ODE solver function routed by argument count. Three or four arguments reach the
 * inherited Evaluate, and exactly five reach Calculate, with no Jacobian argument. A single text
 * argument "?" or "help" returns four usage lines, and any other call returns false.
 */
using System;
using SMath.Math;
using SMath.Manager;
using SMath.Math.Numeric;
using GNUScientificLibrary;

namespace GNUScientificLibrary.Functions
{
    /// <summary>
    /// Counts 1, 3, 4 and 5 match the three branches below.
    /// </summary>
    [Computable("gslrkck", 1, 3, 4, 5)]
    public class gslrkck : OdeBase, IComputable
    {
        public TermInfo GetTermInfo(Term term, string lang)
        {
            return base.GetTermInfo(term, lang, gsl_descriptions.get(term.ToString()));
        }

        public bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
        {
            if (value.ArgsCount == 3 || value.ArgsCount == 4) {
                return Evaluate(value, context, ref result);
            } else if (value.ArgsCount == 5) {
                return Calculate(value, context, ref result);
            } else if (value.ArgsCount == 1) {
                var term = value.Items[0].ToTerm();
                if (term.Type != TermType.Text)
                    return false;
                // Quotes, spaces and case are normalised, so "\"He lp\"" matches "help".
                var argument = TermsConverter.DecodeText(term.Text).Trim('\"').Replace(" ", "").ToLower();
                if (argument.Equals("?") || argument.Equals("help")) {
                    var descriptions = new string[] {
                        value.Text + "(cmd)", value.Text + "(ode,y(x),xmax)",
                        value.Text + "(ode,y(x),xmax,steps)",
                        value.Text + "(ics,xmin,xmax,steps,D(x,y))"};
                    // The usage lines are quoted so that the result is text.
                    result = Entry.Create(new TDouble("\"" + String.Join(Environment.NewLine, descriptions) + "\"").ToTerms());
                    return true;
                }
            }
            return false;
        }

        public bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
        {
            return true;
        }
    }
}
