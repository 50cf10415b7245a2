/*
 * Gives SMath a function accepting one, three, four, five or six arguments, dispatched in
 * TryEvaluateExpression by argument count. Three or four go to OdeBase.Evaluate, five or six,
 * which add D(x,y) and optionally J(x,y), to the class's Calculate. A single "?" or "help" text
 * returns the five usage forms. GetTermInfo takes its description from a static list of code and
 * text pairs and passes it to OdeBase.
 */
using System;
using System.Collections.Generic;

using SMath.Manager;
using SMath.Math.Numeric;

namespace GNUScientificLibrary
{
    [Computable("gslrk4imp", new int[] { 1, 3, 4, 5, 6 })]
    public partial class gslrk4imp : IComputable
    {
        private static List<string> _description;
        #region constructor
        static gslrk4imp()
        {
            // Each language code is directly followed by its description.
            _description = new List<string>(new string[] {
                "ENG", "implicit Gaussian second order Runge-Kutta (implicit mid-point) method.",
                "RUS", "неявный метод Рунге-Кутты второго порядка (неявный метод средней точки).",
                "BEL", "неявный метод Рунге-Кутты второго порядка (неявный метод средней точки).",
                "UKR", "неявный метод Рунге-Кутты второго порядка (неявный метод средней точки)."
            });
        }
        #endregion
        #region IComputable members
        public virtual TermInfo GetTermInfo(Term term, string lang)
        {
            int pos = _description.IndexOf(lang);
            // For "BEL" at index 4 this yields 5; if the code is absent, index 1, the English
            // text, is used.
            pos = (pos == -1 ? 1 : ++pos);
            string info = _description[pos];
            return OdeBase.GetTermInfo(term, lang, info);
        }
        public virtual bool TryEvaluateExpression(Entry value, SMath.Math.Store context, ref Entry result)
        {
            if((3 == value.ArgsCount) || (4 == value.ArgsCount))
                return OdeBase.Evaluate(value, context, ref result);
            else if((5 == value.ArgsCount) || ( 6 == value.ArgsCount))
                return Calculate(value, context, ref result);
            else if(1 == value.ArgsCount)
            {
                Term arg0 = value.Items[0].ToTerm();
                if(arg0.Type != TermType.Text)
                    return false;
                // Decodes the term's text and removes enclosing quotes so the match ignores them.
                string s = SMath.Manager.TermsConverter.DecodeText(arg0.Text).Trim(new char[] { '"' });
                // Removing spaces and lowering case lets " HELP" match.
                string t = s.Replace(" ", "").ToLower();
                if(t.Equals("?") || t.Equals("help"))
                {
                    // A quoted string: "text"
                    string[] topics = new string[5];
                    topics[0] = value.Text + "(cmd)";
                    topics[1] = value.Text + "(ode,y(x),xmax)";
                    topics[2] = value.Text + "(ode,y(x),xmax,steps)";
                    topics[3] = value.Text + "(ics,xmin,xmax,steps,D(x,y))";
                    topics[4] = value.Text + "(ics,xmin,xmax,steps,D(x,y),J(x,y))";
                    // Each call form becomes one line inside a single quoted value.
                    result = Entry.Create(new TDouble("\"" + String.Join(Environment.NewLine, topics) + "\"").ToTerms());
                    return true;
                }
            }
            return false;
        }
        public virtual bool NumericEvaluation(Term value, TNumber[] args, ref SMath.Math.Numeric.TNumber result)
        {
            // Reports success and leaves result unchanged.
            return true;
        }
        #endregion
    }
}
