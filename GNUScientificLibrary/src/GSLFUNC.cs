/*
 * Provides string-marshaling helpers, a function-name attribute, localized description lookup and
 * the shared core of an ODE solver function for a host math engine. The wide string node copies a
 * managed string into an unmanaged buffer that lives until Dispose, and marshal_context disposes
 * the IDisposable entries of its clean-up list. OdeBase keeps the system entry, Jacobian entry,
 * store and two flags in static fields, so these must be set before an integrator calls func or
 * jacobian. gslbsimp routes calls by argument count: one argument can return help text, three or
 * four go to Evaluate, which forwards through reflection to another loaded assembly, and five or
 * six go to Calculate.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using gsl;
using gsl32;
using msclr.interop;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Reflection;

namespace msclr
{
    namespace interop
    {
        internal class context_node_base
        {
            public static bool _Needs_Context = true;
        }
        internal class ansi_string_node : context_node_base, IDisposable
        {
            /// <summary>
            /// Unmanaged buffer released through Module1.free when the node is disposed.
            /// </summary>
            unsafe sbyte* _ptr;
            unsafe void free_pointer()
            {
                Module1.free((void*)_ptr);
                GC.KeepAlive(this);
            }
            /// <summary>
            /// Both branches free _ptr; GC.KeepAlive keeps this instance reachable until the native
            /// free has returned.
            /// </summary>
            [HandleProcessCorruptedStateExceptions]
            unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    Module1.free((void*)_ptr);
                    GC.KeepAlive(this);
                }
                else
                    free_pointer();
            }
            unsafe public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        };

        internal class wide_string_node : context_node_base, IDisposable
        {
            IntPtr _ip;

            /// <summary>
            /// Copies the string into a UTF-16 HGlobal buffer and writes its address through
            /// _to_object, so the caller gets a char* that stays valid until Dispose; a null string
            /// yields IntPtr.Zero.
            /// </summary>
            unsafe
               public wide_string_node
               (
                  char** _to_object,
                  String _from_object
               )
            {
                IntPtr t = Marshal.StringToHGlobalUni(_from_object);
                _ip = t;
                *_to_object = (char*)_ip.ToPointer();
            }

            void free_string()
            {// Unmanaged allocated memory must be explicitly freed.
                // The zero check covers a node built from a null string, whose handle was never
                // allocated.
                if (_ip != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(_ip);
                }
            }

            [HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose
            (
                [MarshalAs(UnmanagedType.U1)] bool disposing
            )
            {
                // Either way the buffer is released, so a node that is disposed explicitly and one
                // reached through the false path end in the same state.
                if (disposing)
                {
                    free_string();
                }
                else
                    free_string();
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        };

        // Managed type that holds all the cleanup pointers.        
        internal class marshal_context : IDisposable
        {
            // List of all clean up nodes.
            internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();
            public marshal_context()
            {
            }

            /// <summary>
            /// Walks the list in insertion order and disposes each entry that implements
            /// IDisposable; other objects in the list are skipped.
            /// </summary>
            void clean_up()
            {
                foreach (var i in _clean_up_list)
                {
                    var disposable = i as IDisposable; if (disposable != null)
                        disposable.Dispose();
                }
            }
            /// <summary>
            /// Dispose(false) does nothing here, so the nodes are freed only through the public
            /// Dispose.
            /// </summary>
            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    clean_up();
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

        };
    }
};

/// <summary>
/// Carries a function's text and the argument counts it accepts; gslbsimp uses ("gslbsimp", 1, 3,
/// 4, 5, 6), which matches the counts its TryEvaluateExpression handles.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class ComputableAttribute : Attribute
{
    private int[] _arguments;

    private string _text = string.Empty;

    public string Text
    {
        get
        {
            return this._text;
        }
    }

    public int[] Arguments
    {
        get
        {
            return this._arguments;
        }
    }

    public ComputableAttribute(string text, params int[] arguments)
    {
        _text = text;
        _arguments = arguments;
    }
}

public class gsl_descriptions
{
    private static string _no_description;

    /// <summary>
    /// Reads the session's three-letter language code and looks for an embedded resource with
    /// exactly that name, e.g. code DEU gives "descriptions.DEU.json"; if none exists it tries
    /// "descriptions.ENG.json", and if that is absent too it returns an empty dictionary, so every
    /// lookup falls back to the no-description text.
    /// </summary>
    static Dictionary<string, string> _initializer()
    {
        SMath.Manager.SessionOptions options = null;
        new SMath.Manager.AppSettings();
        SMath.Manager.AppSettings.Load(out options);

        var names = Assembly.GetExecutingAssembly().GetManifestResourceNames();
        var lang = options.Lang3Letter;
        var file = string.Format("descriptions.{0}.json", lang);
        System.IO.Stream stream = null;
        if (names.Contains(file))
        {
            stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(file);
        }
        else
        {
            file = "descriptions.ENG.json";
            if (names.Contains(file))
                stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(file);
        }

        if (stream == null)
            return new Dictionary<string, string>();
        // The JSON must be a flat object of string keys to string values to parse into this
        // dictionary.
        using (var reader = new System.IO.StreamReader(stream))
            return TinyJson.JSONParser.FromJson<Dictionary<string, string>>(reader.ReadToEnd());
    }

    /// <summary>
    /// Built by the static initializer on first use of the class; an exception inside _initializer
    /// surfaces as a TypeInitializationException from get.
    /// </summary>
    static Dictionary<string, string> items = _initializer();

    /// <summary>
    /// The first call caches the "no_description" entry, or "" when it is absent; any key not in
    /// the map returns that cached text, so get never returns null for a loaded map.
    /// </summary>
    public static string get(string key)
    {
        if (_no_description == null)
        {
            string value;
            if (items.ContainsKey("no_description"))
            {
                value = items["no_description"];
            }
            else
            {
                value = "";
            }
            _no_description = value;
        }

        string description;
        if (items.Count > 0 && items.ContainsKey(key))
        {
            description = items[key];
        }
        else
        {
            description = _no_description;
        }
        return description;
    }
}


namespace GNUScientificLibrary.Functions
{
    public partial class OdeBase
    {

        /// <summary>
        /// Selects whether func passes the state as a dim×1 column matrix or as a single scalar
        /// taken from y[0].
        /// </summary>
        protected static bool isMatrix;

        /// <summary>
        /// Selects the symbolic or numeric Jacobian path in jacobian.
        /// </summary>
        protected static bool jacused;

        /// <summary>
        /// Right-hand-side entry whose first two arguments are overwritten with t and the state on
        /// every func call.
        /// </summary>
        protected static SMath.Manager.Entry system = null;

        protected static SMath.Manager.Entry jacob = null;

        protected static SMath.Math.Store store = null;

        protected unsafe static int func(double t, double* y, double* dy, void* @params)
        {
            int i;
            int dim = *(int*)@params;
            var time = SMath.Manager.Entry.Create(new SMath.Math.Numeric.TDouble(t).ToTerms());
            system.Items[0] = time;
            if (isMatrix)
            {
                SMath.Math.Numeric.TNumber[,] vals = new SMath.Math.Numeric.TNumber[dim, 1];
                for (i = 0; i < dim; i++)
                {
                    vals[i, 0] = y[i];
                }
                var state = SMath.Manager.Entry.Create(new SMath.Math.Numeric.TMatrix(vals).ToTerms());
                system.Items[1] = state;
            }
            else
            {
                var state = SMath.Manager.Entry.Create(new SMath.Math.Numeric.TDouble(*y).ToTerms());
                system.Items[1] = state;
            }
            // The evaluated result is cast to a matrix, so the system must return one with at
            // least dim rows in column 0.
            var calc = (SMath.Math.Numeric.TMatrix)SMath.Math.Computation.NumericCalculation(system, store);
            for (i = 0; i < dim; i++)
            {
                dy[i] = calc.unit[i, 0].obj.ToDouble();
            }
            // Zero signals success to the integrator; failures inside evaluation propagate as
            // exceptions instead of an error code.
            return 0;
        }

        protected unsafe static int jacobian(double t, double* y, double* dfdy, double* dfdt, void* @params)
        {
            int dim = *(int*)@params;
            int result;
            if (jacused)
            {
                result = jacobian_sym(dim, t, y, dfdy, dfdt);
            }
            else
            {
                result = jacobian_num(dim, t, y, dfdy, dfdt);
            }
            return result;
        }

        /// <summary>
        /// Evaluates against the shared static store, so store must be set before these helpers are
        /// used.
        /// </summary>
        protected static double ToDouble(SMath.Manager.Entry value)
        {
            return SMath.Math.Computation.NumericCalculation(value, store).obj.ToDouble();
        }

        protected static SMath.Math.Numeric.TNumber ToTNumber(SMath.Manager.Entry value)
        {
            return SMath.Math.Computation.NumericCalculation(value, store);
        }

        /// <summary>
        /// A definition such as D(t,x):=... (an operator with text ":") is first preprocessed into
        /// the context and then replaced by its left side; a bare name is resolved to the first
        /// function definition with that name in the context, whatever its arity. The result must
        /// take at least two arguments, time and state, or an exception is thrown.
        /// </summary>
        protected SMath.Manager.Entry FuncPreprocessing(SMath.Manager.Entry sysfunc, SMath.Math.Store context)
        {
            if (sysfunc.Type == SMath.Manager.TermType.Operator)
                if (sysfunc.Text == ":")
                {
                    SMath.Manager.Entry left = sysfunc.Items[0];
                    SMath.Math.Computation.Preprocessing(sysfunc, context);
                    sysfunc = left;
                }
            if (sysfunc.Type == SMath.Manager.TermType.Operand)
            {
                SMath.Manager.Definition found = null;
                foreach (var i in context)
                {
                    if (i.IsFunction)
                        if (i.Name.Equals(sysfunc.Text))
                        {
                            found = i;
                            break;
                        }
                }
                if (found == null)
                    throw new Exception(sysfunc.ToString() + " not defined.");
                sysfunc = found.ToEntry();
            }
            if (sysfunc.ArgsCount < 2)
                throw new Exception(sysfunc.ToString() + " - required form is D(t,x[,...]).");
            return sysfunc;
        }

        /// <summary>
        /// Same resolution as FuncPreprocessing, applied to the Jacobian argument with its own
        /// error text.
        /// </summary>
        protected SMath.Manager.Entry JacPreprocessing(SMath.Manager.Entry jacfunc, SMath.Math.Store context)
        {
            if (jacfunc.Type == SMath.Manager.TermType.Operator)
                if (jacfunc.Text == ":")
                {
                    SMath.Manager.Entry left = jacfunc.Items[0];
                    SMath.Math.Computation.Preprocessing(jacfunc, context);
                    jacfunc = left;
                }
            if (jacfunc.Type == SMath.Manager.TermType.Operand)
            {
                SMath.Manager.Definition found = null;
                foreach (var i in context)
                    if (i.IsFunction)
                        if (i.Name.Equals(jacfunc.Text))
                        {
                            found = i;
                            break;
                        }
                if (found == null)
                    throw new Exception(jacfunc.ToString() + " not defined.");
                jacfunc = found.ToEntry();
            }
            if (jacfunc.ArgsCount < 2)
                throw new Exception(jacfunc.ToString() + " - required form is J(t,x[,...]).");
            return jacfunc;
        }

        protected SMath.Manager.TermInfo GetTermInfo(SMath.Manager.Term term, string lang, string info)
        {
            List<SMath.Manager.ArgumentInfo> args = new List<SMath.Manager.ArgumentInfo>();

            // The case is the argument count minus three: a term with 5 arguments gives case 2,
            // signature "(ics,xmin,xmax,steps,D(x,y))", with a matrix, three list sections and one
            // variable. Any count outside 3 to 6, including 1, falls to the single custom "(cmd)"
            // argument.
            switch (term.ArgsCount - 3)
            {
                case 0:
                    info = "(ode,y(x),xmax) " + info;
                    args.AddRange(new SMath.Manager.ArgumentInfo[3]
					{
						new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Variable, true),
						new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Variable, true),
						new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.List)
					});
                    break;
                case 1:
                    info = "(ode,y(x),xmax,steps) " + info;
                    args.AddRange(new SMath.Manager.ArgumentInfo[4]
					{
						new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Variable, true),
						new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Variable, true),
						new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.List),
						new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.List)
					});
                    break;
                case 2:
                    info = "(ics,xmin,xmax,steps,D(x,y)) " + info;
                    args.AddRange(new SMath.Manager.ArgumentInfo[5]
					{
						new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Matrix),
						new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.List),
						new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.List),
						new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.List),
						new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Variable, true)
					});
                    break;
                case 3:
                    info = "(ics,xmin,xmax,steps,D(x,y),J(x,y)) " + info;
                    args.AddRange(new SMath.Manager.ArgumentInfo[6]
					{
						new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Matrix),
						new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.List),
						new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.List),
						new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.List),
						new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Variable, true),
						new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Variable, true)
					});
                    break;
                default:
                    info = "(cmd) " + info;
                    args.Add(new SMath.Manager.ArgumentInfo(SMath.Manager.ArgumentSections.Custom, true));
                    break;
            }

            return new SMath.Manager.TermInfo(term.Text, term.Type, info, SMath.Manager.FunctionSections.None, true, args.ToArray());
        }

        /// <summary>
        /// Cached after the first successful lookup; while it stays null, every Evaluate call scans
        /// the loaded assemblies again.
        /// </summary>
        private static Type ODEBaseType = null;

        /// <summary>
        /// Finds a loaded assembly carrying a specific GuidAttribute value and takes a type from it
        /// by name; if none is loaded it returns false and the expression is left unevaluated.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool Evaluate(SMath.Manager.Entry value, SMath.Math.Store context, ref SMath.Manager.Entry result)
        {
            if (ODEBaseType == null)
            {
                Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
                for (int i = 0; i < assemblies.Length; i++)
                {
                    Assembly assembly = assemblies[i];
                    GuidAttribute guidAttribute = assembly.GetCustomAttributes(false).OfType<GuidAttribute>().FirstOrDefault();
                    if (guidAttribute != null && guidAttribute.Value.Equals("ddc09821-49f1-4c21-a829-6499de0a8f06"))
                    {
                        ODEBaseType = assembly.GetType("MathcadToolbox.Functions.ODEBase");
                        break;
                    }
                }
                if (ODEBaseType == null)
                {
                    return false;
                }
            }
            bool evaluated = false;
            object[] parameters = new object[]
			{
				value,
				context,
				result
			};
            try
            {
                // Reflection writes the by-ref result back into the parameters array, so it has to
                // be read from parameters[2] after the call.
                evaluated = (bool)ODEBaseType.InvokeMember("Evaluate", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static, null, null, parameters);
                result = (SMath.Manager.Entry)parameters[2];
            }
            catch (Exception ex)
            {
                string message;
                // Invocation failures arrive wrapped, so the inner exception's message is
                // preferred; only the message text is rethrown.
                if (ex.InnerException == null)
                {
                    message = ex.Message;
                }
                else
                {
                    message = ex.InnerException.Message;
                }
                throw new Exception(message);
            }
            return evaluated;
        }

        protected double DefaultAbsTol = 0.0000001;

        protected double DefaultRelTol = 0.0001;
    }

    [Computable("gslbsimp", 1, 3, 4, 5, 6)]
    public partial class gslbsimp : OdeBase, IComputable
    {

        /// <summary>
        /// The description key is the term's string form, looked up in the localized table.
        /// </summary>
        public virtual SMath.Manager.TermInfo GetTermInfo(SMath.Manager.Term term, string lang)
        {
            return base.GetTermInfo(term, lang, gsl_descriptions.get(term.ToString()));
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool TryEvaluateExpression(SMath.Manager.Entry value, SMath.Math.Store context, ref SMath.Manager.Entry result)
        {
            // Three or four arguments go to Evaluate, five or six to Calculate, and one may be a
            // help request; every other count returns false.
            if (value.ArgsCount != 3 && value.ArgsCount != 4)
            {
                if (value.ArgsCount != 5 && value.ArgsCount != 6)
                {
                    if (value.ArgsCount == 1)
                    {
                        SMath.Manager.Term term = value.Items[0].ToTerm();
                        if (term.Type != SMath.Manager.TermType.Operand)
                        {
                            return false;
                        }
                        // The operand text is decoded, stripped of surrounding double quotes and
                        // of every space, then lowercased, so "Help", "? " and "he lp" all match.
                        string text = ((SMath.Manager.TermsConverter.DecodeText(term.Text)).Trim(new char[]
						{
							'"'
						})).Replace(" ", "").ToLower();
                        if (text.Equals("?") || text.Equals("help"))
                        {
                            string[] array = new string[]
							{
								value.Text + "(cmd)",
								value.Text + "(ode,y(x),xmax)",
								value.Text + "(ode,y(x),xmax,steps)",
								value.Text + "(ics,xmin,xmax,steps,D(x,y))",
								value.Text + "(ics,xmin,xmax,steps,D(x,y),J(x,y))"
							};
                            // Returns the five call signatures joined by newlines as one quoted
                            // string value.
                            result = SMath.Manager.Entry.Create(new SMath.Math.Numeric.TDouble("\"" + string.Join(Environment.NewLine, array) + "\"").ToTerms());
                            return true;
                        }
                    }
                    return false;
                }
                return this.Calculate(value, context, ref result);
            }
            return this.Evaluate(value, context, ref result);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool NumericEvaluation(SMath.Manager.Term value, SMath.Math.Numeric.TNumber[] args, ref SMath.Math.Numeric.TNumber result)
        {
            return true;
        }
    }
}
