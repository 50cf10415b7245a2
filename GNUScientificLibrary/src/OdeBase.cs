/*
 * Solves an initial-value ODE system on an even grid through GSL's odeiv2 driver, calling
 * worksheet functions for the derivatives and, if given, the Jacobian. Calculate fills static
 * fields that the callbacks read, such as the context, the J entry and whether y is a matrix. So
 * one solve must finish before another begins. The driver is freed both before returning and
 * before throwing.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using gsl;
using gsl32;

namespace GNUScientificLibrary.Functions
{
    public partial class OdeBase
    {
        // Mathcad's rkfixed form (ics, xmin, xmax, steps, D(x,y)[, J(x,y)]), ics being y(xmin): the (steps+1)×(n+1) matrix
        // whose rows are x, y1 … yn at steps equal intervals, by the GSL step type that the function's name gives.
        public unsafe bool Calculate(Entry value, Store context, ref Entry result)
        {
            store = context;
            TNumber ics = ToTNumber(value.Items[0]);
            isMatrix = ics.obj is TMatrix;
            // A column of initial conditions flattens to y1 … yn in order, and a scalar gives a
            // one-equation system.
            double[] y = isMatrix ? ((TMatrix)ics).unit.Cast<TNumber>().Select(v => v.obj.ToDouble()).ToArray() : new[] { ics.obj.ToDouble() };
            double xmin = ToDouble(value.Items[1]), xmax = ToDouble(value.Items[2]);
            // The (int) cast truncates steps, so 10.7 gives 10 intervals.
            int steps = (int)ToDouble(value.Items[3]), n = y.Length;
            system = FuncPreprocessing(value.Items[4], context);
            jacused = value.ArgsCount == 6;
            if (jacused)
                jacob = JacPreprocessing(value.Items[5], context);

            // These local delegates back the native function pointers; the GC.KeepAlive calls
            // below keep them reachable through the whole loop.
            odeiv2_function f = func;
            odeiv2_jacobian j = jacobian;
            // @params points at the local n, so it is valid only during this call. The jacobian
            // pointer is filled even when no J was given.
            gsl_odeiv2_system sys = new gsl_odeiv2_system { function = Marshal.GetFunctionPointerForDelegate(f), jacobian = Marshal.GetFunctionPointerForDelegate(j), dimension = (UIntPtr)n, @params = &n };
            // For example, "gslrkf45" gives "rkf45" and so gsl_odeiv2_step_rkf45; "gslmsdbf" maps
            // to "msbdf", the name GSL exports.
            string step = value.Text == "gslmsdbf" ? "msbdf" : value.Text.Substring("gsl".Length);
            // xmin 0, xmax 1 and steps 4 give h = 0.25, which is also the driver's first step
            // size.
            double h = (xmax - xmin) / steps, t = xmin;
            IntPtr driver = Module1.gsl_odeiv2_driver_alloc_y_new(&sys, Module1.symbol("gsl_odeiv2_step_" + step), h, DefaultAbsTol, DefaultRelTol);
            TNumber[,] rows = new TNumber[steps + 1, n + 1];
            for (int i = 0; i <= steps; i++)
            {
                // Row 0 records the initial values without calling the driver. Each later target
                // is xmin + i·h rather than a running sum, so rounding does not build up: i = 3
                // aims at 0.75.
                int status = i > 0 ? Module1.gsl_odeiv2_driver_apply(driver, &t, xmin + i * h, y) : 0;
                if (status != 0)
                {
                    Module1.gsl_odeiv2_driver_free(driver);
                    throw new Exception(value.Text + ": " + Marshal.PtrToStringAnsi(Module1.gsl_strerror(status)) + " at t = " + t + ".");
                }
                // t is the time the driver reached, which on success equals the target.
                rows[i, 0] = t;
                for (int k = 0; k < n; k++)
                    rows[i, k + 1] = y[k];
            }
            Module1.gsl_odeiv2_driver_free(driver);
            GC.KeepAlive(f);
            GC.KeepAlive(j);
            result = Entry.Create(new TMatrix(rows).ToTerms());
            return true;
        }

        // J(t, y): an n×(n+1) matrix, first column ∂f/∂t, then ∂f/∂y (Mathcad's form), into dfdt and dfdy by rows.
        protected unsafe static int jacobian_sym(int dim, double t, double* y, double* dfdy, double* dfdt)
        {
            TNumber[,] vals = new TNumber[dim, 1];
            for (int i = 0; i < dim; i++)
                vals[i, 0] = y[i];
            // The J entry's two arguments are overwritten in place on every call before it is
            // computed.
            jacob.Items[0] = Entry.Create(new TDouble(t).ToTerms());
            jacob.Items[1] = Entry.Create(isMatrix ? new TMatrix(vals).ToTerms() : new TDouble(*y).ToTerms());
            // J must compute to a matrix with at least dim rows and dim + 1 columns.
            TMatrix calc = (TMatrix)Computation.NumericCalculation(jacob, store);
            for (int i = 0; i < dim; i++)
            {
                dfdt[i] = calc.unit[i, 0].obj.ToDouble();
                for (int k = 0; k < dim; k++)
                    dfdy[i * dim + k] = calc.unit[i, k + 1].obj.ToDouble();
            }
            // Returning 0 tells GSL the callback succeeded.
            return 0;
        }

        // The same by forward differences of the system, for the methods that need a Jacobian when none is given.
        protected unsafe static int jacobian_num(int dim, double t, double* y, double* dfdy, double* dfdt)
        {
            double* f0 = stackalloc double[dim];
            double* f1 = stackalloc double[dim];
            double* yh = stackalloc double[dim];
            // The square root is about 1.49e-8, the relative step used below.
            double eps = Math.Sqrt(2.220446049250313e-16);
            // f0 = f(t, y) is computed once and reused for every column and for dfdt.
            func(t, y, f0, &dim);
            for (int k = 0; k < dim; k++)
            {
                // yh is reset each time, so only component k is perturbed.
                for (int i = 0; i < dim; i++)
                    yh[i] = y[i];
                // The step grows with |y_k| but never falls below eps: y_k = 100 gives h ≈
                // 1.49e-6, and y_k = 0.001 gives about 1.49e-8.
                double h = eps * Math.Max(Math.Abs(y[k]), 1.0);
                yh[k] += h;
                func(t, yh, f1, &dim);
                for (int i = 0; i < dim; i++)
                    dfdy[i * dim + k] = (f1[i] - f0[i]) / h;
            }
            double ht = eps * Math.Max(Math.Abs(t), 1.0);
            // Here t is perturbed while y stays as given.
            func(t + ht, y, f1, &dim);
            for (int i = 0; i < dim; i++)
                dfdt[i] = (f1[i] - f0[i]) / ht;
            return 0;
        }
    }
}
