/*
 * Registers gslbsimp, the worksheet function for the implicit Bulirsch-Stoer solver. Three or four
 * arguments go to OdeBase.Evaluate and five or six go to Calculate. A single text argument of "?"
 * or "help" returns the list of call forms. The Computable attribute lists the same argument
 * counts: 1 and 3 to 6.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using SMath;

namespace GNUScientificLibrary
{
    [Computable("gslbsimp", new[] { 1, 3, 4, 5, 6 })]
    public partial class gslbsimp : IComputable
    {
        #region IComputable interface implementation

        public TermInfo GetTermInfo(Term term, string lang)
        {
            // _description alternates language codes and texts, so each text sits just after its
            // code. For example, "RUS" at index 2 gives index 3. An unknown code makes IndexOf
            // return -1, so loc is 0 and the English text at index 1 is used.
            int loc = _description.IndexOf(lang) + 1;
            int i = (loc == 0 ? 1 : loc);
            var info = _description[i];
            return OdeBase.GetTermInfo(term, lang, info);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
        {
            if ((value.ArgsCount == 3) || (value.ArgsCount == 4))
            {
                return OdeBase.Evaluate(value, context, ref result);
            }
            else if ((value.ArgsCount == 5) || (value.ArgsCount == 6))
            {
                return Calculate(value, context, ref result);
            }
            if (value.ArgsCount == 1)
            {
            Term term_cmd = value.Items[0].ToTerm();
            if ((term_cmd.Type) != TermType.Text) return false;
            // Quotes, all spaces and letter case are removed, so " Help " and "HELP" both match.
            string cmd = TermsConverter.DecodeText(term_cmd.Text).Trim(new[] { '"' }).Replace(" ", "").ToLower();
            if (cmd.Equals("?") || cmd.Equals("help"))
            {
                    string[] sinfo = new string[] { value.Text + "(cmd)",
				                value.Text + "(ode,y(x),xmax)", 
				                value.Text+ "(ode,y(x),xmax,steps)",
				                value.Text+ "(ics,xmin,xmax,steps,D(x,y))",
				                value.Text + "(ics,xmin,xmax,steps,D(x,y),J(x,y))"};
                // The five forms are joined with line breaks and wrapped in double quotes so that
                // the result is a text value.
                result = Entry.Create(new TDouble("\"" + string.Join(Environment.NewLine, sinfo) + "\"").ToTerms());
                    return true;
				}
			}
            // Any other argument count, or a one-argument call that is not text or not a help
            // request, reports the expression as not evaluated.
            return false;

        }        


        [return: MarshalAs(UnmanagedType.U1)]
        public bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
        {
            return true;
        }
        #endregion
        static List<string> _description = new List<string> { "ENG", "implicit Bulirsch-Stoer method of Bader and Deuflhard.", "RUS", "неявный метод Булирша–Штёра, модицицированный методом Бадера-Дойфлхарда.", "BEL", "неявный метод Булирша–Штёра, модицицированный методом Бадера-Дойфлхарда.", "UKR", "неявный метод Булирша–Штёра, модицицированный методом Бадера-Дойфлхарда." };
    }
}
