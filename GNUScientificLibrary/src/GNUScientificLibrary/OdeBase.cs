/*
 * Shared plumbing for the ODE solver functions. GetTermInfo builds the argument list and help text
 * for each supported argument count. Evaluate passes the short (ode, y(x), xmax[, steps]) forms to
 * a solver class that it finds by reflection in another loaded assembly. Init and Functions
 * connect a numeric integrator to a worksheet expression. Init must run before Functions, because
 * Functions reads only the static fields that Init sets. Those fields are static, so every caller
 * shares one system, Jacobian and store until the next Init replaces them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SMath.Manager;
using SMath.Math.Numeric;
using System.Reflection;
using System.Runtime.InteropServices;
using SMath.Math;

namespace GNUScientificLibrary
{
    public class OdeBase 
    {   
        /// <summary>
        /// Caches the result of the assembly search in Evaluate. It stays null while no matching
        /// assembly is loaded, so the search runs again on the next call.
        /// </summary>
        static Type ODEBaseType = null;
        
        public static TermInfo GetTermInfo(Term term, string lang, string info)
        {
            var args = new List<ArgumentInfo> { };
            // Subtracting 3 maps argument counts 3 to 6 onto cases 0 to 3. For example, five
            // arguments give case 2, the (ics,xmin,xmax,steps,D(x,y)) form. Any other count,
            // including 1, falls through to the single-string (cmd) form.
            switch (term.ArgsCount - 3)
            {
                case 0:
                    info = "(ode,y(x),xmax) " + info;
                    args.AddRange(new[] { new ArgumentInfo(ArgumentSections.Matrix, true),
                       new ArgumentInfo(ArgumentSections.Matrix, true),
                       new ArgumentInfo(ArgumentSections.RealNumber)});
                    break;
                case 1:
                    info = "(ode,y(x),xmax,steps) " + info;
                    args.AddRange(new ArgumentInfo[] {new ArgumentInfo(ArgumentSections.Matrix, true),
                        new ArgumentInfo(ArgumentSections.Matrix, true),
                        new ArgumentInfo(ArgumentSections.RealNumber),
                        new ArgumentInfo(ArgumentSections.RealNumber)});
                    break;
                case 2:
                    info = "(ics,xmin,xmax,steps,D(x,y)) " + info;
                    args.AddRange(new ArgumentInfo[] {new ArgumentInfo(ArgumentSections.ColumnVector),
                       new ArgumentInfo(ArgumentSections.RealNumber),
                      new ArgumentInfo(ArgumentSections.RealNumber),
                       new ArgumentInfo(ArgumentSections.RealNumber),
                       new ArgumentInfo(ArgumentSections.Matrix, true)});
                    break;
                case 3:
                    info = "(ics,xmin,xmax,steps,D(x,y),J(x,y)) " + info;
                    args.AddRange(new ArgumentInfo[] {new ArgumentInfo(ArgumentSections.ColumnVector),
                     new ArgumentInfo(ArgumentSections.RealNumber),
                    new ArgumentInfo(ArgumentSections.RealNumber),
                        new ArgumentInfo(ArgumentSections.RealNumber),
                        new ArgumentInfo(ArgumentSections.Matrix, true),
                        new ArgumentInfo(ArgumentSections.Matrix, true)});
                    break;
                default:
                    info = "(cmd) " + info;
                    args.AddRange(new ArgumentInfo[] { new ArgumentInfo(ArgumentSections.String, true) });
                    break;
            }
            return new TermInfo(term.Text,  term.Type, info, FunctionSections.Unknown, true, args.ToArray());
        }

        /// <summary>
        /// U1 marshals the bool as a single byte for callers on the other side of the interop
        /// boundary.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool Evaluate(Entry value, Store context, ref Entry result)
        {
            if (ODEBaseType == null)
            {
                // Scans every loaded assembly for the one whose GuidAttribute matches, then takes
                // the solver type from it by its full name.
                var asms = AppDomain.CurrentDomain.GetAssemblies();

                for (var n = 0; n < asms.Length ; n++)
                {
                    var asm = asms[n];
                    var info = asm.GetCustomAttributes(false).OfType<GuidAttribute>().FirstOrDefault();
                    if (info != null && info.Value == "ddc09821-49f1-4c21-a829-6499de0a8f06")
                    {
                        ODEBaseType = asm.GetType("MathcadToolbox.Functions.ODEBase");
                        break;
                    }
                }
                // Returning false tells the caller that the expression was not evaluated, so the
                // short forms give no result when that assembly is not loaded.
                if (ODEBaseType == null) return false;
            }

            bool toReturn = false;
            // The arguments go through an array because InvokeMember writes a ref parameter's new
            // value back into its array slot. That is why result is read from args[2] after the
            // call.
            object[] args = new object[] { value, context, result };
            try
            {
                toReturn = (bool)ODEBaseType.InvokeMember("Evaluate",
                  BindingFlags.InvokeMethod | BindingFlags.Static | BindingFlags.Public, null, null, args);
                result = (Entry)args[2];
            }
            catch (Exception ex)
            {
                // Reflection wraps an exception thrown by the target method in an outer one, so
                // the inner message is preferred. It is rethrown as a plain Exception that carries
                // only that text.
                string msg;
                if (ex.InnerException == null) msg = ex.Message;
                else msg = ex.InnerException.Message;
                throw new Exception(msg);
            }           

            return toReturn;
        }
        
        /// <summary>
        /// Functions reads this state. isMatrix chooses column-vector or scalar state, system is
        /// the expression evaluated on each call, and store is its evaluation context. jacused and
        /// jacob hold the Jacobian and are not read in this class.
        /// </summary>
        public static bool isMatrix;
        public static bool jacused;
        public static Entry system,jacob;
        public static Store store;
        
        /// <summary>
        /// Sets up a run without a Jacobian and clears any Jacobian left by an earlier Init.
        /// </summary>
        public static void Init([MarshalAs(UnmanagedType.U1)]bool isMatrix, Entry system, ref Store store)
        {
            OdeBase.isMatrix = isMatrix;
            OdeBase.system = system;
            OdeBase.jacused = false;
            OdeBase.jacob = null;
            OdeBase.store = store;
        }
        
        /// <summary>
        /// Sets up a run that also carries a Jacobian expression and a flag for whether it is used.
        /// </summary>
        public static void Init([MarshalAs(UnmanagedType.U1)]bool isMatrix, Entry system, [MarshalAs(UnmanagedType.U1)]bool jacused, Entry jacob, ref Store store)
        {
            OdeBase.isMatrix = isMatrix;
            OdeBase.system = system;
            OdeBase.jacused = jacused;
            OdeBase.jacob = jacob;
            OdeBase.store = store;
        }
        
        /// <summary>
        /// Right-hand-side callback. Given n state values y at time t, it fills dy with n
        /// derivatives by putting t and y into the first two items of system and evaluating it
        /// numerically. y and dy must each point to at least n doubles.
        /// </summary>
        public unsafe static void Functions(int n, double t, double*y, double*dy)
        {
            Entry udf = system;

            var time = Entry.Create(new TDouble(t).ToTerms());
            // Items[0] receives the time and Items[1] the state, so the system expression must
            // keep its arguments in that order.
            udf.Items[0] = time;
             
            if (isMatrix) {
                // The matrix is n rows by one column, so the state reaches the expression as a
                // column vector. For example, n = 2 and y = {1, 0} give the matrix [1; 0].
                var matr = new TNumber[n,1];
                
                for (int i = 0; i < n; i++) {
                    matr[i, 0] = y[i];
                }
                Entry state = Entry.Create(new TMatrix(matr).ToTerms());
                udf.Items[1] = state;
            } else {
                // In scalar mode only y[0] is passed on, whatever n is.
                Entry state = Entry.Create(new TDouble(*y).ToTerms());
                udf.Items[1] = state;
            }
            
            // The result is cast to TMatrix in both modes, and the first n rows of its first
            // column become the derivatives, in row order.
            var result = (TMatrix)Computation.NumericCalculation(udf, store);
            
            for (int i = 0; i < n; i++) {
                dy[i] = result.unit[i, 0].obj.ToDouble();
            }
    	}
    }
}
