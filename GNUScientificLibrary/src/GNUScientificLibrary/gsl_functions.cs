/*
 * Exposes GNU Scientific Library routines as SMath functions; each class carries
 * ComputableAttribute with its name and allowed argument counts, and implements IComputable.
 * GetTermInfo builds the hint for a call by prefixing a parameter list to the text from
 * gsl_descriptions.get and giving each parameter an argument section. TryEvaluateExpression
 * handles unevaluated calls, used here for the numeric-derivative callbacks and for text help
 * commands. NumericEvaluation converts evaluated arguments to double and passes them to Module1
 * wrappers. The two derivative classes keep the function entry and store in static fields that
 * their callback reads, so those fields must be set before gsl_deriv.Evaluate runs.
 */
using System;
using System.Linq;
using SMath.Math.Numeric;
using TTerm = SMath.Manager.Term;
using TEntry = SMath.Manager.Entry;
using TTermInfo = SMath.Manager.TermInfo;
using TMarshal = System.Runtime.InteropServices.MarshalAsAttribute;
using TComputable = ComputableAttribute;
using TCalc = SMath.Math.Computation;
using TStore = SMath.Math.Store;
using TUnmanagedType = System.Runtime.InteropServices.UnmanagedType;
using TArgumentSections = SMath.Manager.ArgumentSections;
using TFunctionSections = SMath.Manager.FunctionSections;
using TArgumentInfo = SMath.Manager.ArgumentInfo;
using TTermType = SMath.Manager.TermType;
using TTermsConverter = SMath.Manager.TermsConverter;
using gsl;

namespace GNUScientificLibrary.Functions
{
	/// <summary>
	/// Registered for exactly three arguments, shown in the hint as (f,x,h).
	/// </summary>
	[TComputable("gsl_deriv_central", 3)]
	public class gsl_deriv_central : IComputable
	{
		/// <summary>
		/// Function entry taken from the call; being static, one value is shared by every instance
		/// and every call of this class, and fun reads whatever TryEvaluateExpression stored last.
		/// </summary>
		static SMath.Manager.Entry _func;
		/// <summary>
		/// Store captured together with _func so fun can evaluate the entry in the caller's
		/// context.
		/// </summary>
		static SMath.Math.Store _store;
		/// <summary>
		/// Callback handed to gsl_deriv.Evaluate in the shape of a GSL function; the params pointer
		/// is ignored and the point comes only from x.
		/// </summary>
		public static unsafe double fun(double x, void *@params){
			// Wraps x in a new entry built from the terms of a TDouble.
			SMath.Manager.Entry e = SMath.Manager.Entry.Create(new TDouble(x).ToTerms());
			// Overwrites the first child of the stored entry in place; the same entry is reused on
			// every call, so each evaluation sees only the newest x.
			_func.Items[0]=e;
			// Evaluates the modified entry numerically in _store and converts the answer to double
			// for the library.
			return SMath.Math.Computation.NumericCalculation(_func, _store).obj.ToDouble();
		}
		public virtual SMath.Manager.TermInfo GetTermInfo(SMath.Manager.Term term, string lang)
        {
            // Description text is looked up by the term's string form and then prefixed with the
            // parameter list.
            string whole=gsl_descriptions.get(term.ToString());
            whole="(f,x,h) "+whole;
            SMath.Manager.ArgumentInfo[] array=new SMath.Manager.ArgumentInfo[3];
			
			// f gets the Hide section with the flag set, while x and h below are Typed; entries
			// stay in parameter order.
			SMath.Manager.ArgumentInfo item=new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Hide, true);
            array[0]=item;
			
            item=new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Typed);
            array[1]=item;
			
            item=new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Typed);
            array[2]=item;

            return new SMath.Manager.TermInfo(term.Text, term.Type, whole, SMath.Manager.FunctionSections.Default, true, array);
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual unsafe bool TryEvaluateExpression(TEntry value, TStore context, ref TEntry result)
        {
            // Both statics must be assigned before Evaluate, because fun reads them while the
            // library samples the function.
            _func=value.Items[0];
            _store=context;
            // Passes the central-difference routine and fun; the whole call entry and context are
            // handed on as well.
            result=gsl_deriv.Evaluate(Module1.gsl_deriv_central, fun, value, context);
            // Success is reported unconditionally once Evaluate returns.
            return true;
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual bool NumericEvaluation(TTerm value, TNumber[] args, ref TNumber result)
        {
            return true;
        }
	}

	/// <summary>
	/// Same structure as gsl_deriv_central, with its own static fields, differing only in the
	/// routine passed to gsl_deriv.Evaluate.
	/// </summary>
	[TComputable("gsl_deriv_forward", 3)]
	public class gsl_deriv_forward : IComputable
	{
		/// <summary>
		/// Separate from the central class's field, so the two functions do not overwrite each
		/// other's stored entry.
		/// </summary>
		static SMath.Manager.Entry _func;
		static SMath.Math.Store _store;
		public static unsafe double fun(double x, void *@params){
			SMath.Manager.Entry e = SMath.Manager.Entry.Create(new TDouble(x).ToTerms());
			_func.Items[0]=e;
			return SMath.Math.Computation.NumericCalculation(_func, _store).obj.ToDouble();
		}
		public virtual SMath.Manager.TermInfo GetTermInfo(SMath.Manager.Term term, string lang)
        {
            string whole=gsl_descriptions.get(term.ToString());
            whole="(f,x,h) "+whole;
            SMath.Manager.ArgumentInfo[] array=new SMath.Manager.ArgumentInfo[3];
			
			SMath.Manager.ArgumentInfo item=new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Hide, true);
            array[0]=item;
			
            item=new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Typed);
            array[1]=item;
			
            item=new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Typed);
            array[2]=item;

            return new SMath.Manager.TermInfo(term.Text, term.Type, whole, SMath.Manager.FunctionSections.Default, true, array);
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual unsafe bool TryEvaluateExpression(TEntry value, TStore context, ref TEntry result)
        {
            _func=value.Items[0];
            _store=context;
            // Only the routine differs from the central version; fun and the statics work the same
            // way.
            result=gsl_deriv.Evaluate(Module1.gsl_deriv_forward, fun, value, context);
            return true;
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual bool NumericEvaluation(TTerm value, TNumber[] args, ref TNumber result)
        {
			return true;
        }
	}

    [TComputable("gsl_interp", 1, 4)]
    public partial class gsl_interp : IComputable
    {
        /// <summary>
        /// The hint layout depends on the argument count: any count other than four gets the single
        /// hidden (cmd) form, four gets (type,vx,vy,x).
        /// </summary>
        public virtual SMath.Manager.TermInfo GetTermInfo(SMath.Manager.Term term, string lang)
        {
            string whole=gsl_descriptions.get(term.ToString());
            System.Collections.Generic.List<SMath.Manager.ArgumentInfo> list=new System.Collections.Generic.List<SMath.Manager.ArgumentInfo>();
            if(term.ArgsCount!=4){
                whole="(cmd) "+whole;
                list.Add(new TArgumentInfo(TArgumentSections.Hide, true));
            }
            else{
                whole="(type,vx,vy,x) "+whole;
                TArgumentInfo[] array=new TArgumentInfo[4];
                
                // type is a String section, vx and vy are ColumnVector sections and x is Typed, in
                // parameter order.
                TArgumentInfo item=new TArgumentInfo(TArgumentSections.String);
                array[0]=item;
                
                item=new TArgumentInfo(TArgumentSections.ColumnVector);
                array[1]=item;
                
                item=new TArgumentInfo(TArgumentSections.ColumnVector);
                array[2]=item;
                
                item=new TArgumentInfo(TArgumentSections.Typed);
                array[3]=item;
                
                list.AddRange(array);
            }
            
            // Building a list lets the two branches supply different numbers of argument
            // descriptions.
            return new SMath.Manager.TermInfo(term.Text, term.Type, whole, SMath.Manager.FunctionSections.Default, true, list.ToArray());
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual bool TryEvaluateExpression(TEntry value, TStore context, ref TEntry result)
        {
            // Only the one-argument help form is answered here; four-argument calls return false
            // from this method.
            if(value.ArgsCount!=1)return false;
            TTerm term=value.Items[0].ToTerm();
            // The command must be a text term; a number or expression is rejected.
            if(term.Type!=TTermType.Text)return false;
            // Decodes the text and strips surrounding quote characters; spaces are then removed
            // and case folded, so " Types " and "TYPES" both match.
            string helper=TTermsConverter.DecodeText(term.Text).Trim(new char[]{'"'});
            string type=helper.Replace(" ", "").ToLower(),doc;
            if(type=="?" || type=="help"){
                // Help lists both call forms, one per line, using the function name as written in
                // the call.
                doc=value.Text+"(cmd)"+Environment.NewLine+value.Text+"(type,vx,vy,x)";
            }else if(type=="types"){
                doc="linear|polynomial|cspline|akima|steffen|periodic";
            }else{
                // Unknown commands return false and leave result unset.
                return false;
            }
            // The answer is encoded back to text and wrapped in quotes so it comes back as a
            // string term.
            string text = TTermsConverter.EncodeText(doc);
            result=TEntry.Create(new TDouble("\""+text+"\"").ToTerms());
            return true;
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual bool NumericEvaluation(TTerm value, TNumber[] args, ref TNumber result)
        {
            // Only the four-argument form is computed, via Calculate; any other count, or a false
            // from Calculate, reports failure.
            if(args.Length==4 && Calculate(args, ref result))return true;
            return false;
        }
    }

    [TComputable("gsl_sf_airy", 1, 2)]
    public partial class gsl_sf_airy : IComputable
    {
        public virtual SMath.Manager.TermInfo GetTermInfo(SMath.Manager.Term term, string lang)
        {
            string whole=gsl_descriptions.get(term.ToString());
            System.Collections.Generic.List<SMath.Manager.ArgumentInfo> list=new System.Collections.Generic.List<SMath.Manager.ArgumentInfo>();
            // Unlike gsl_interp, the two-argument form also hides its first argument, the flags,
            // and leaves x Typed.
            if(term.ArgsCount!=2){
                whole="(cmd) "+whole;
                list.Add(new TArgumentInfo(TArgumentSections.Hide, true));
            }
            else{
                whole="(flags,x) "+whole;
                TArgumentInfo[] array=new TArgumentInfo[2];
                
                TArgumentInfo item=new TArgumentInfo(TArgumentSections.Hide, true);
                array[0]=item;
                
                item=new TArgumentInfo(TArgumentSections.Typed);
                array[1]=item;
                
                list.AddRange(array);
            }
            
            return new SMath.Manager.TermInfo(term.Text, term.Type, whole, SMath.Manager.FunctionSections.Default, true, list.ToArray());
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual bool TryEvaluateExpression(TEntry value, TStore context, ref TEntry result)
        {
            if(value.ArgsCount!=1)return false;
            TTerm term=value.Items[0].ToTerm();
            if(term.Type!=TTermType.Text)return false;
            string helper=TTermsConverter.DecodeText(term.Text).Trim(new char[]{'"'});
            // Same normalisation as gsl_interp: quotes trimmed, spaces removed, lowercased.
            string type=helper.Replace(" ", "").ToLower(),doc;
            if(type=="?" || type=="help"){
                doc=value.Text+"(cmd)"+Environment.NewLine+value.Text+"(flags,x)";
            }else if(type=="flags"){
                // Flag names returned for the flags command.
                doc="ai|bi|deriv|scaled|zero";
            }else{
                return false;
            }
            string text = TTermsConverter.EncodeText(doc);
            result=TEntry.Create(new TDouble("\""+text+"\"").ToTerms());
            return true;
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual bool NumericEvaluation(TTerm value, TNumber[] args, ref TNumber result)
        {
            // Only (flags,x) is computed; Calculate must succeed for the call to succeed.
            if(args.Length==2 && Calculate(args, ref result))return true;
            return false;
        }
    }

    /// <summary>
    /// Accepts one, two or three arguments; the count picks the hint layout and, in
    /// NumericEvaluation, which parameters follow the flags.
    /// </summary>
    [TComputable("gsl_sf_bessel", 1, 2, 3)]
    public class gsl_sf_bessel : IComputable
    {
        public virtual SMath.Manager.TermInfo GetTermInfo(SMath.Manager.Term term, string lang)
        {
            string whole=gsl_descriptions.get(term.ToString());
            System.Collections.Generic.List<SMath.Manager.ArgumentInfo> list=new System.Collections.Generic.List<SMath.Manager.ArgumentInfo>();
            // Flags get a String section in both numeric forms, the order argument is hidden in
            // the three-argument form, and any other count falls back to the (cmd) layout.
            switch(term.ArgsCount){
                case 2:
                    whole="(flags,x) "+whole;
                    TArgumentInfo[] array=new TArgumentInfo[2];
                    
                    TArgumentInfo item=new TArgumentInfo(TArgumentSections.String);
                    array[0]=item;
                    
                    item=new TArgumentInfo(TArgumentSections.Typed);
                    array[1]=item;
                    
                    list.AddRange(array);
                    break;
                case 3:
                    whole="(flags,n|nu|l,x) "+whole;
                    array=new TArgumentInfo[3];
                    
                    item=new TArgumentInfo(TArgumentSections.String);
                    array[0]=item;
                    
                    item=new TArgumentInfo(TArgumentSections.Hide, true);
                    array[1]=item;
                    
                    item=new TArgumentInfo(TArgumentSections.Typed);
                    array[2]=item;
                    
                    list.AddRange(array);
                    break;
                default:
                    whole="(cmd) "+whole;
                    list.Add(new TArgumentInfo(TArgumentSections.Hide, true));
                    break;
            }
            return new SMath.Manager.TermInfo(term.Text, term.Type, whole, SMath.Manager.FunctionSections.Default, true, list.ToArray());
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual bool TryEvaluateExpression(TEntry value, TStore context, ref TEntry result)
        {
            // Only a single text argument is answered here; two- and three-argument calls return
            // false from this method.
            if(value.ArgsCount!=1)return false;
            TTerm term=value.Items[0].ToTerm();
            if(term.Type!=TTermType.Text)return false;
            string helper=TTermsConverter.DecodeText(term.Text).Trim(new char[]{'"'});
            // Case is kept here: help and flags compare lowercased, but the family queries such as
            // I? and i? differ only in case and must stay distinct.
            string type=helper.Replace(" ", ""),doc;
            if(type=="?" || type.ToLower()=="help"){
                doc=value.Text+"(cmd)"+Environment.NewLine+value.Text+"(flags,x)"+Environment.NewLine+value.Text+"(flags,n|nu|l,x)";
            }else if(type.ToLower()=="flags"){
                doc="Ix|Jx|Yx|Kx|ix|jx|yx|kx|scaled|sequence|zero|steed|e10|ln";
            }else if(type=="I?"){
                doc="I0|I1|In|Iν|scaled";
            }else if(type=="J?"){
                doc="J0|J1|Jn|Jν|sequence|zero";
            }else if(type=="Y?"){
                doc="Y0|Y1|Yn|Yν";
            }else if(type=="K?"){
                doc="K0|K1|Kn|Kν|scaled|e10|ln";
            }else if(type=="i?"){
                doc="i0|i1|i2|il|scaled";
            }else if(type=="j?"){
                doc="j0|j1|j2|jl|steed";
            }else if(type=="y?"){
                doc="y0|y1|y2|yl";
            }else if(type=="k?"){
                doc="k0|k1|k2|kl|scaled";
            }else{
                // Any other text, including a family letter in the wrong case, returns false.
                return false;
            }
            // Encoded and quoted the same way as the other help answers.
            string text = TTermsConverter.EncodeText(doc);
            result=TEntry.Create(new TDouble("\""+text+"\"").ToTerms());
            return true;
        }
        // (flags, x) and (flags, n|nu|l, x): the first word names gsl_sf_bessel_<name>, case-sensitive as the help lists it
        // (ν read as nu); GSL holds i and k only scaled: unscaled, i_l(x) = e^|x|·scaled and k_l(x) = e^-x·scaled.
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual bool NumericEvaluation(TTerm value, TNumber[] args, ref TNumber result)
        {
            if(args.Length<2)return false;
            // Example: the text "K ν | e10" becomes "Kν|e10" and splits into Kν and e10; only
            // flags[0] names the function, the rest are matched with Contains anywhere in the
            // list.
            string[] flags=TTermsConverter.DecodeText(((TDouble)args[0].obj).Text).Trim(new char[]{'"'}).Replace(" ", "").Split('|');
            // The first flag must be one capital family letter followed by 0, 1, n or ν, or one
            // small letter followed by 0, 1, 2 or l; anything else, including a typed "Knu",
            // fails.
            if(!System.Text.RegularExpressions.Regex.IsMatch(flags[0], "^([IJYK][01nν]|[ijyk][012l])$"))return false;
            // Kν becomes Knu, the spelling used in the routine names built below.
            string name=flags[0].Replace("ν", "nu");
            // x is always the last argument, so it sits at index 1 or 2 depending on the form.
            double x=args[args.Length-1].obj.ToDouble(),number;
            // Three special forms are handled before the generic lookup, each needing three
            // arguments and a particular name and flag; with e10 the scaled e10 routine is called
            // whether or not scaled is listed.
            if(args.Length==3 && name=="Knu" && flags.Contains("e10")){
                gsl32.gsl_sf_result_e10 e10;
                Module1.gsl_sf_bessel_Knu_scaled_e10_e(args[1].obj.ToDouble(), x, out e10);
                // Returns a two-row column holding the value and its base-10 exponent.
                result=column(new double[]{e10.val, e10.e10});
                return true;
            }
            // For a Jnu sequence the third argument is read as a matrix of values; the library
            // overwrites the array in place, and any non-zero status makes the call fail.
            if(args.Length==3 && name=="Jnu" && flags.Contains("sequence")){
                double[] v=((TMatrix)args[2]).unit.Cast<TNumber>().Select(n => n.obj.ToDouble()).ToArray();
                if(Module1.gsl_sf_bessel_sequence_Jnu_e(args[1].obj.ToDouble(), Module1.GSL_PREC_DOUBLE, (UIntPtr)v.Length, v)!=0)return false;
                result=column(v);
                return true;
            }
            if(args.Length==3 && name=="jl" && flags.Contains("steed")){
                // The order argument is truncated to int; l = 3 gives four entries, j_0 to j_3,
                // filled by the Steed routine and returned as a column.
                double[] jl=new double[(int)args[1].obj.ToDouble()+1];
                if(Module1.gsl_sf_bessel_jl_steed_array(jl.Length-1, x, jl)!=0)return false;
                result=column(jl);
                return true;
            }
            // spherical forces the _scaled suffix below even when the scaled flag is absent.
            bool spherical=name[0]=='i' || name[0]=='k';
            // Examples: "J0|zero" gives gsl_sf_bessel_zero_J0, "Kν|ln" gives gsl_sf_bessel_lnKnu,
            // "Kν|scaled" gives gsl_sf_bessel_Knu_scaled and "i1" gives gsl_sf_bessel_i1_scaled;
            // zero wins over ln when both are present.
            string function="gsl_sf_bessel_"+(flags.Contains("zero") ? "zero_" : flags.Contains("ln") ? "ln" : "")+name+(flags.Contains("scaled") || spherical ? "_scaled" : "");
            // Every argument after the flags is converted to double and passed in order, so
            // (flags,n,x) sends n then x; a false from Module1.call fails the evaluation.
            if(!Module1.call(function, out number, args.Skip(1).Select(a => a.obj.ToDouble()).ToArray()))return false;
            // Skipped when scaled was asked for, so the user then gets the library's scaled value
            // unchanged.
            if(spherical && !flags.Contains("scaled"))number*=Math.Exp(name[0]=='i' ? Math.Abs(x) : -x);
            // Assigned through the implicit conversion from double to TNumber.
            result=number;
            return true;
        }
        /// <summary>
        /// Builds a matrix with one row per value and a single column, each cell converted from
        /// double.
        /// </summary>
        static TNumber column(double[] values)
        {
            TNumber[,] unit=new TNumber[values.Length, 1];
            for(int i=0;i<values.Length;i++)unit[i, 0]=values[i];
            return new TNumber(new TMatrix(unit));
        }
    }

    /// <summary>
    /// Single-argument wrappers like this one answer only numerically: TryEvaluateExpression always
    /// returns false.
    /// </summary>
    [TComputable("gsl_sf_clausen", 1)]
    public class gsl_sf_clausen : IComputable
    {
        public virtual SMath.Manager.TermInfo GetTermInfo(SMath.Manager.Term term, string lang)
        {
            string whole=gsl_descriptions.get(term.ToString());
            whole="(x) "+whole;
            SMath.Manager.ArgumentInfo[] array=new SMath.Manager.ArgumentInfo[1];
			
            SMath.Manager.ArgumentInfo item=new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Typed);
            array[0]=item;

            return new SMath.Manager.TermInfo(term.Text, term.Type, whole, SMath.Manager.FunctionSections.Default, true, array);
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual bool TryEvaluateExpression(TEntry value, TStore context, ref TEntry result)
        {
        	return false;
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual bool NumericEvaluation(TTerm value, TNumber[] args, ref TNumber result)
        {
            // Relies on the registered count of one argument; args[0] is converted to double and
            // the library value assigned through the implicit conversion.
            result=Module1.gsl_sf_clausen(args[0].obj.ToDouble());
            return true;
        }
    }

    [TComputable("gsl_sf_dawson", 1)]
    public class gsl_sf_dawson : IComputable
    {
        public virtual SMath.Manager.TermInfo GetTermInfo(SMath.Manager.Term term, string lang)
        {
            string whole=gsl_descriptions.get(term.ToString());
            whole="(x) "+whole;
            SMath.Manager.ArgumentInfo[] array=new SMath.Manager.ArgumentInfo[1];
			
            SMath.Manager.ArgumentInfo item=new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Typed);
            array[0]=item;

            return new SMath.Manager.TermInfo(term.Text, term.Type, whole, SMath.Manager.FunctionSections.Default, true, array);
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual bool TryEvaluateExpression(TEntry value, TStore context, ref TEntry result)
        {
        	return false;
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual bool NumericEvaluation(TTerm value, TNumber[] args, ref TNumber result)
        {
            // Same single-argument pattern as gsl_sf_clausen.
            result=Module1.gsl_sf_dawson(args[0].obj.ToDouble());
            return true;
        }
    }

    [TComputable("gsl_sf_debye", 2)]
    public class gsl_sf_debye : IComputable
    {
        public virtual SMath.Manager.TermInfo GetTermInfo(SMath.Manager.Term term, string lang)
        {
            string whole=gsl_descriptions.get(term.ToString());
            whole="(n,x) "+whole;
            SMath.Manager.ArgumentInfo[] array=new SMath.Manager.ArgumentInfo[2];
			
            SMath.Manager.ArgumentInfo item=new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Typed);
            array[0]=item;
			
            item=new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Typed);
            array[1]=item;

            return new SMath.Manager.TermInfo(term.Text, term.Type, whole, SMath.Manager.FunctionSections.Default, true, array);
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual bool TryEvaluateExpression(TEntry value, TStore context, ref TEntry result)
        {
        	return false;
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual bool NumericEvaluation(TTerm value, TNumber[] args, ref TNumber result)
        {
            // x is the second argument; the first selects the order.
            double x=args[1].obj.ToDouble();
            // The order is truncated toward zero, so 2.7 selects debye_2; orders outside 1 to 6
            // return false with result untouched.
            switch((int)args[0].obj.ToDouble()){
                case 1: result=Module1.gsl_sf_debye_1(x); return true;
                case 2: result=Module1.gsl_sf_debye_2(x); return true;
                case 3: result=Module1.gsl_sf_debye_3(x); return true;
                case 4: result=Module1.gsl_sf_debye_4(x); return true;
                case 5: result=Module1.gsl_sf_debye_5(x); return true;
                case 6: result=Module1.gsl_sf_debye_6(x); return true;
                default: return false;
            }
        }
    }

    [TComputable("gsl_sf_dilog", 1)]
    public class gsl_sf_dilog : IComputable
    {
        public virtual SMath.Manager.TermInfo GetTermInfo(SMath.Manager.Term term, string lang)
        {
            string whole=gsl_descriptions.get(term.ToString());
            whole="(x) "+whole;
            SMath.Manager.ArgumentInfo[] array=new SMath.Manager.ArgumentInfo[1];
			
            // Unlike the other one-argument functions here, x uses the Spaced section rather than
            // Typed.
            SMath.Manager.ArgumentInfo item=new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Spaced);
            array[0]=item;

            return new SMath.Manager.TermInfo(term.Text, term.Type, whole, SMath.Manager.FunctionSections.Default, true, array);
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual bool TryEvaluateExpression(TEntry value, TStore context, ref TEntry result)
        {
        	return false;
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual bool NumericEvaluation(TTerm value, TNumber[] args, ref TNumber result)
        {
            result=Module1.gsl_sf_dilog(args[0].obj.ToDouble());
            return true;
        }
    }

    [TComputable("gsl_sf_ellint_D", 2)]
    public class gsl_sf_ellint_D : IComputable
    {
        public virtual SMath.Manager.TermInfo GetTermInfo(SMath.Manager.Term term, string lang)
        {
            string whole=gsl_descriptions.get(term.ToString());
            // ϕ and k are passed to the library in the order they appear in the hint.
            whole="(ϕ,k) "+whole;
            SMath.Manager.ArgumentInfo[] array=new SMath.Manager.ArgumentInfo[2];
			
            SMath.Manager.ArgumentInfo item=new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Typed);
            array[0]=item;
			
            item=new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Typed);
            array[1]=item;

            return new SMath.Manager.TermInfo(term.Text, term.Type, whole, SMath.Manager.FunctionSections.Default, true, array);
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual bool TryEvaluateExpression(TEntry value, TStore context, ref TEntry result)
        {
        	return false;
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual bool NumericEvaluation(TTerm value, TNumber[] args, ref TNumber result)
        {
            // GSL_PREC_DOUBLE requests full double precision; every elliptic wrapper below uses
            // the same mode.
            result=Module1.gsl_sf_ellint_D(args[0].obj.ToDouble(), args[1].obj.ToDouble(), Module1.GSL_PREC_DOUBLE);
            return true;
        }
    }

    [TComputable("gsl_sf_ellint_Dcomp", 1)]
    public class gsl_sf_ellint_Dcomp : IComputable
    {
        public virtual SMath.Manager.TermInfo GetTermInfo(SMath.Manager.Term term, string lang)
        {
            string whole=gsl_descriptions.get(term.ToString());
            whole="(k) "+whole;
            SMath.Manager.ArgumentInfo[] array=new SMath.Manager.ArgumentInfo[1];
			
            SMath.Manager.ArgumentInfo item=new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Typed);
            array[0]=item;

            return new SMath.Manager.TermInfo(term.Text, term.Type, whole, SMath.Manager.FunctionSections.Default, true, array);
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual bool TryEvaluateExpression(TEntry value, TStore context, ref TEntry result)
        {
        	return false;
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual bool NumericEvaluation(TTerm value, TNumber[] args, ref TNumber result)
        {
            // The complete form takes only k.
            result=Module1.gsl_sf_ellint_Dcomp(args[0].obj.ToDouble(), Module1.GSL_PREC_DOUBLE);
            return true;
        }
    }

    [TComputable("gsl_sf_ellint_E", 2)]
    public class gsl_sf_ellint_E : IComputable
    {
        public virtual SMath.Manager.TermInfo GetTermInfo(SMath.Manager.Term term, string lang)
        {
            string whole=gsl_descriptions.get(term.ToString());
            whole="(ϕ,k) "+whole;
            SMath.Manager.ArgumentInfo[] array=new SMath.Manager.ArgumentInfo[2];
			
            SMath.Manager.ArgumentInfo item=new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Typed);
            array[0]=item;
			
            item=new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Typed);
            array[1]=item;

            return new SMath.Manager.TermInfo(term.Text, term.Type, whole, SMath.Manager.FunctionSections.Default, true, array);
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual bool TryEvaluateExpression(TEntry value, TStore context, ref TEntry result)
        {
        	return false;
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual bool NumericEvaluation(TTerm value, TNumber[] args, ref TNumber result)
        {
            // Same (ϕ,k) order and precision mode as gsl_sf_ellint_D.
            result=Module1.gsl_sf_ellint_E(args[0].obj.ToDouble(), args[1].obj.ToDouble(), Module1.GSL_PREC_DOUBLE);
            return true;
        }
    }

    [TComputable("gsl_sf_ellint_Ecomp", 1)]
    public class gsl_sf_ellint_Ecomp : IComputable
    {
        public virtual SMath.Manager.TermInfo GetTermInfo(SMath.Manager.Term term, string lang)
        {
            string whole=gsl_descriptions.get(term.ToString());
            whole="(k) "+whole;
            SMath.Manager.ArgumentInfo[] array=new SMath.Manager.ArgumentInfo[1];
			
            SMath.Manager.ArgumentInfo item=new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Typed);
            array[0]=item;

            return new SMath.Manager.TermInfo(term.Text, term.Type, whole, SMath.Manager.FunctionSections.Default, true, array);
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual bool TryEvaluateExpression(TEntry value, TStore context, ref TEntry result)
        {
        	return false;
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual bool NumericEvaluation(TTerm value, TNumber[] args, ref TNumber result)
        {
            result=Module1.gsl_sf_ellint_Ecomp(args[0].obj.ToDouble(), Module1.GSL_PREC_DOUBLE);
            return true;
        }
    }

    [TComputable("gsl_sf_ellint_F", 2)]
    public class gsl_sf_ellint_F : IComputable
    {
        public virtual SMath.Manager.TermInfo GetTermInfo(SMath.Manager.Term term, string lang)
        {
            string whole=gsl_descriptions.get(term.ToString());
            whole="(ϕ,k) "+whole;
            SMath.Manager.ArgumentInfo[] array=new SMath.Manager.ArgumentInfo[2];
			
            SMath.Manager.ArgumentInfo item=new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Typed);
            array[0]=item;
			
            item=new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Typed);
            array[1]=item;

            return new SMath.Manager.TermInfo(term.Text, term.Type, whole, SMath.Manager.FunctionSections.Default, true, array);
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual bool TryEvaluateExpression(TEntry value, TStore context, ref TEntry result)
        {
        	return false;
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual bool NumericEvaluation(TTerm value, TNumber[] args, ref TNumber result)
        {
            // Same calling pattern as gsl_sf_ellint_E, with the F routine.
            result=Module1.gsl_sf_ellint_F(args[0].obj.ToDouble(), args[1].obj.ToDouble(), Module1.GSL_PREC_DOUBLE);
            return true;
        }
    }

    [TComputable("gsl_sf_ellint_Kcomp", 1)]
    public class gsl_sf_ellint_Kcomp : IComputable
    {
        public virtual SMath.Manager.TermInfo GetTermInfo(SMath.Manager.Term term, string lang)
        {
            string whole=gsl_descriptions.get(term.ToString());
            whole="(k) "+whole;
            SMath.Manager.ArgumentInfo[] array=new SMath.Manager.ArgumentInfo[1];
			
            SMath.Manager.ArgumentInfo item=new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Typed);
            array[0]=item;

            return new SMath.Manager.TermInfo(term.Text, term.Type, whole, SMath.Manager.FunctionSections.Default, true, array);
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual bool TryEvaluateExpression(TEntry value, TStore context, ref TEntry result)
        {
        	return false;
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual bool NumericEvaluation(TTerm value, TNumber[] args, ref TNumber result)
        {
            // Only k is passed, like the other complete forms.
            result=Module1.gsl_sf_ellint_Kcomp(args[0].obj.ToDouble(), Module1.GSL_PREC_DOUBLE);
            return true;
        }
    }

    [TComputable("gsl_sf_ellint_P", 3)]
    public class gsl_sf_ellint_P : IComputable
    {
        public virtual SMath.Manager.TermInfo GetTermInfo(SMath.Manager.Term term, string lang)
        {
            string whole=gsl_descriptions.get(term.ToString());
            // n is the third parameter here, after ϕ and k, and is passed in that position.
            whole="(ϕ,k,n) "+whole;
            SMath.Manager.ArgumentInfo[] array=new SMath.Manager.ArgumentInfo[3];
			
            SMath.Manager.ArgumentInfo item=new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Typed);
            array[0]=item;
			
            item=new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Typed);
            array[1]=item;
			
            item=new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Typed);
            array[2]=item;

            return new SMath.Manager.TermInfo(term.Text, term.Type, whole, SMath.Manager.FunctionSections.Default, true, array);
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual bool TryEvaluateExpression(TEntry value, TStore context, ref TEntry result)
        {
        	return false;
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual bool NumericEvaluation(TTerm value, TNumber[] args, ref TNumber result)
        {
            result=Module1.gsl_sf_ellint_P(args[0].obj.ToDouble(), args[1].obj.ToDouble(), args[2].obj.ToDouble(), Module1.GSL_PREC_DOUBLE);
            return true;
        }
    }

    [TComputable("gsl_sf_ellint_Pcomp", 2)]
    public class gsl_sf_ellint_Pcomp : IComputable
    {
        public virtual SMath.Manager.TermInfo GetTermInfo(SMath.Manager.Term term, string lang)
        {
            string whole=gsl_descriptions.get(term.ToString());
            // The complete form drops ϕ, so k and n take the first two positions.
            whole="(k,n) "+whole;
            SMath.Manager.ArgumentInfo[] array=new SMath.Manager.ArgumentInfo[2];
			
            SMath.Manager.ArgumentInfo item=new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Typed);
            array[0]=item;
			
            item=new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Typed);
            array[1]=item;

            return new SMath.Manager.TermInfo(term.Text, term.Type, whole, SMath.Manager.FunctionSections.Default, true, array);
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual bool TryEvaluateExpression(TEntry value, TStore context, ref TEntry result)
        {
        	return false;
        }
        [return: TMarshal(TUnmanagedType.U1)]
        public virtual bool NumericEvaluation(TTerm value, TNumber[] args, ref TNumber result)
        {
            // Arguments go straight through in hint order with the shared precision mode.
            result=Module1.gsl_sf_ellint_Pcomp(args[0].obj.ToDouble(), args[1].obj.ToDouble(), Module1.GSL_PREC_DOUBLE);
            return true;
        }
    }
}
