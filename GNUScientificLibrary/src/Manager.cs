/*
 * Gathers every class of this assembly that carries ComputableAttribute into term and function
 * pairs, then routes SMath's requests through them. TermsHandled asks each pair for its help
 * entry. Both evaluation methods pick the pairs whose name and argument count fit the request and
 * stop at the first function that reports success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;

namespace GNUScientificLibrary
{
    public class Manager : IPluginHandleEvaluation
    {
        public List<KeyValuePair<Term, IComputable>> Functions = new List<KeyValuePair<Term, IComputable>>();

        // One pair for each [Computable] class of the assembly and each count of its attribute (-1: any count).
        public Manager()
        {
            foreach (Type type in typeof(Manager).Assembly.GetTypes())
                foreach (ComputableAttribute attribute in type.GetCustomAttributes(typeof(ComputableAttribute), false))
                {
                    // Each type is created once through its parameterless constructor, and that
                    // one instance is shared by every count its attribute lists.
                    IComputable function = (IComputable)Activator.CreateInstance(type);
                    foreach (int count in attribute.Arguments)
                        Functions.Add(new KeyValuePair<Term, IComputable>(new Term(attribute.Text, TermType.Function, count), function));
                }
        }

        public TermInfo[] TermsHandled
        {
            get
            {
                SessionOptions options;
                AppSettings.Load(out options);
                // Settings are loaded on every read, so the current three-letter language code
                // reaches each GetTermInfo call.
                return Functions.Select(f => f.Value.GetTermInfo(f.Key, options.Lang3Letter)).ToArray();
            }
        }

        private IEnumerable<IComputable> Matching(string name, int count)
        {
            // Example: gsl_sf_ellint_RC is registered with count 2, so a call with two arguments
            // matches it and a call with three does not. The query is lazy and re-runs on each
            // call.
            return Functions.Where(f => f.Key.Text == name && (f.Key.ArgsCount == -1 || f.Key.ArgsCount == count)).Select(f => f.Value);
        }

        public bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
        {
            // Candidates come in the list's registration order. A false result moves on to the
            // next one; true ends the search with result set by that function.
            foreach (IComputable function in Matching(value.Text, value.ArgsCount))
                if (function.TryEvaluateExpression(value, context, ref result))
                    return true;
            return false;
        }

        public bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
        {
            // Numeric calls match on the number of values actually supplied.
            foreach (IComputable function in Matching(value.Text, args.Length))
                if (function.NumericEvaluation(value, args, ref result))
                    return true;
            return false;
        }
    }
}
