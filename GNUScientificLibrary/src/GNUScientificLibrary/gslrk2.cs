/*
 * Registers gslrk2, the worksheet function for the explicit embedded Runge-Kutta (2,3) solver. It
 * takes no Jacobian, so only argument counts 1, 3, 4 and 5 are registered and handled. The short
 * forms go to OdeBase.Evaluate, the five-argument form goes to Calculate, and one text argument
 * can ask for help.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using SMath.Manager;
using SMath.Math.Numeric;
using SMath.Math;

namespace GNUScientificLibrary
{
    [Computable("gslrk2", new[] { 1, 3, 4, 5 })]
    public partial class gslrk2 : IComputable
    {
        #region IComputable interface implementation

        public TermInfo GetTermInfo(Term term, string lang)
        {
            // The text follows its code in _description, so adding 1 to the code's index selects
            // it. For example, "RUS" at index 2 gives index 3. A missing code gives 0, which is
            // replaced by the English text at index 1.
            int loc = _description.IndexOf(lang) + 1;
            int i = (loc == 0 ? 1 : loc);
            var info = _description[i];
            return OdeBase.GetTermInfo(term, lang, info);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
        {
            if ((value.ArgsCount == 3) || (value.ArgsCount == 4)) {
                return OdeBase.Evaluate(value, context, ref result);
            } else if (value.ArgsCount == 5)
            {
                // A six-argument call is not routed here and ends in the final return false.
                return Calculate(value, context, ref result);
            }
            if (value.ArgsCount == 1)
            {
            Term term_cmd = value.Items[0].ToTerm();
            if ((term_cmd.Type) != TermType.Text) return false;
            // Quotes, spaces and case are normalised before the text is compared with "?" and
            // "help".
            string cmd = TermsConverter.DecodeText(term_cmd.Text).Trim(new[] { '"' }).Replace(" ", "").ToLower();
            if (cmd.Equals("?") || cmd.Equals("help"))
            {
                    string[] sinfo = new string[] { value.Text + "(cmd)",
				                value.Text + "(ode,y(x),xmax)", 
				                value.Text+ "(ode,y(x),xmax,steps)",
				                value.Text+ "(ics,xmin,xmax,steps,D(x,y))" };
                // Joins the four supported forms with line breaks inside double quotes so that
                // they are returned as text.
                result = Entry.Create(new TDouble("\"" + string.Join(Environment.NewLine, sinfo) + "\"").ToTerms());
                    return true;
				}
			}
            return false;

        }        


        [return: MarshalAs(UnmanagedType.U1)]
        public bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
        {
            return true;
        }
        #endregion
        static List<string> _description = new List<string> { "ENG", "explicit embedded Runge-Kutta (2,3) method.", "RUS", "явный вложенный метод Рунге-Кутты (2,3).", "BEL", "явный вложенный метод Рунге-Кутты (2,3).", "UKR", "явный вложенный метод Рунге-Кутты (2,3)." };
    }
}
