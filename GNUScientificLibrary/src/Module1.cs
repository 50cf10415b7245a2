// The native module: the GNU Scientific Library (libgsl from Debian's libgsl-dev) bound through DllImport.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using gsl32;

namespace gsl
{
    /// <summary>
    /// Holds the P/Invoke bindings plus helpers that reach GSL by name. Because the class has a
    /// static constructor, the type initializer runs before the first use of any static member; it
    /// loads the library and turns the error handler off. If the load fails, that first use throws
    /// a TypeInitializationException.
    /// </summary>
    public static unsafe class Module1
    {
        /// <summary>
        /// One library name serves both the DllImport attributes and NativeLibrary.Load. Both try
        /// the platform's usual prefixes and suffixes, so "gsl" can resolve to a file such as
        /// libgsl.so.
        /// </summary>
        const string GSL = "gsl";

        /// <summary>
        /// This is GSL's gsl_mode_t value for double precision, passed as the last argument of the
        /// ellint and airy calls. Module1.call passes it as the double 0.0 and converts it back to
        /// uint.
        /// </summary>
        public const uint GSL_PREC_DOUBLE = 0;

        /// <summary>
        /// DllImport resolves functions by itself; this handle is used by symbol to read data
        /// exports.
        /// </summary>
        static readonly IntPtr library = NativeLibrary.Load(GSL, typeof(Module1).Assembly, null);

        // GSL's default error handler aborts the whole host on a domain error; with it off the functions return NaN.
        static Module1()
        {
            // The previous handler that this call returns is dropped. The setting holds for every
            // later call into this library.
            gsl_set_error_handler_off();
        }

        [DllImport(GSL)] static extern IntPtr gsl_set_error_handler_off();

        // Frees native memory.
        public static void free(void* pointer)
        {
            // NativeMemory.Free wraps the C runtime's free, so the pointer must come from a
            // malloc-style allocation; a null pointer does nothing.
            NativeMemory.Free(pointer);
        }

        // The pointer that a GSL data symbol holds: a step or interpolation type, gsl_version.
        public static IntPtr symbol(string name)
        {
            // GetExport gives the address of the exported variable, and ReadIntPtr reads the
            // pointer stored there. For example, symbol("gsl_interp_cspline") yields the type
            // pointer that gsl_interp_alloc takes. A name the library does not export makes
            // GetExport throw EntryPointNotFoundException.
            return Marshal.ReadIntPtr(NativeLibrary.GetExport(library, name));
        }

        // Calls the GSL function bound below under that name, each argument converted to its parameter's type;
        // false where none of that name takes that many arguments.
        public static bool call(string name, out double result, params double[] args)
        {
            // GetMethod looks up a public method of Module1 by its exact C name, so the extern
            // declarations below are the set of names call can reach.
            MethodInfo method = typeof(Module1).GetMethod(name);
            ParameterInfo[] parameters = method == null ? new ParameterInfo[0] : method.GetParameters();
            // result is NaN on every false return, so a caller that ignores the flag still reads a
            // number.
            result = double.NaN;
            if (method == null || parameters.Length != args.Length)
                return false;
            // Convert.ChangeType rounds a double to the nearest int or uint, ties to even: an
            // index of 2.5 becomes 2 and 3.5 becomes 4, and a negative value for a uint parameter
            // throws OverflowException. The boxed return is then unboxed as double, which fits the
            // functions declared with a double return.
            result = (double)method.Invoke(null, args.Select((arg, i) => Convert.ChangeType(arg, parameters[i].ParameterType)).ToArray());
            return true;
        }

        // The form of gsl_deriv_central, gsl_deriv_forward and gsl_deriv_backward.
        public delegate int deriv(ref gsl_function f, double x, double h, out double result, out double abserr);

        /// <summary>
        /// The error-function family takes one double and returns one double, with no mode.
        /// </summary>
        [DllImport(GSL)] public static extern double gsl_sf_erf(double x);
        [DllImport(GSL)] public static extern double gsl_sf_erfc(double x);
        [DllImport(GSL)] public static extern double gsl_sf_log_erfc(double x);
        [DllImport(GSL)] public static extern double gsl_sf_erf_Z(double x);
        [DllImport(GSL)] public static extern double gsl_sf_erf_Q(double x);
        [DllImport(GSL)] public static extern double gsl_sf_hazard(double x);

        /// <summary>
        /// The _int forms take an int, so callers truncate their argument before calling.
        /// </summary>
        [DllImport(GSL)] public static extern double gsl_sf_zeta(double s);
        [DllImport(GSL)] public static extern double gsl_sf_zeta_int(int n);
        [DllImport(GSL)] public static extern double gsl_sf_zetam1(double s);
        [DllImport(GSL)] public static extern double gsl_sf_zetam1_int(int n);
        [DllImport(GSL)] public static extern double gsl_sf_hzeta(double s, double q);
        [DllImport(GSL)] public static extern double gsl_sf_eta(double s);
        [DllImport(GSL)] public static extern double gsl_sf_eta_int(int n);

        /// <summary>
        /// These are the Carlson symmetric forms. Every ellint function here ends with a uint mode,
        /// and the callers shown pass GSL_PREC_DOUBLE.
        /// </summary>
        [DllImport(GSL)] public static extern double gsl_sf_ellint_RC(double x, double y, uint mode);
        [DllImport(GSL)] public static extern double gsl_sf_ellint_RD(double x, double y, double z, uint mode);
        [DllImport(GSL)] public static extern double gsl_sf_ellint_RF(double x, double y, double z, uint mode);
        [DllImport(GSL)] public static extern double gsl_sf_ellint_RJ(double x, double y, double z, double p, uint mode);
        /// <summary>
        /// Legendre forms take the amplitude phi and the modulus k; the comp variants drop phi.
        /// </summary>
        [DllImport(GSL)] public static extern double gsl_sf_ellint_D(double phi, double k, uint mode);
        [DllImport(GSL)] public static extern double gsl_sf_ellint_Dcomp(double k, uint mode);
        [DllImport(GSL)] public static extern double gsl_sf_ellint_E(double phi, double k, uint mode);
        [DllImport(GSL)] public static extern double gsl_sf_ellint_Ecomp(double k, uint mode);
        [DllImport(GSL)] public static extern double gsl_sf_ellint_F(double phi, double k, uint mode);
        [DllImport(GSL)] public static extern double gsl_sf_ellint_Kcomp(double k, uint mode);
        [DllImport(GSL)] public static extern double gsl_sf_ellint_P(double phi, double k, double n, uint mode);
        [DllImport(GSL)] public static extern double gsl_sf_ellint_Pcomp(double k, double n, uint mode);

        [DllImport(GSL)] public static extern double gsl_sf_clausen(double x);
        [DllImport(GSL)] public static extern double gsl_sf_dawson(double x);
        [DllImport(GSL)] public static extern double gsl_sf_debye_1(double x);
        [DllImport(GSL)] public static extern double gsl_sf_debye_2(double x);
        [DllImport(GSL)] public static extern double gsl_sf_debye_3(double x);
        [DllImport(GSL)] public static extern double gsl_sf_debye_4(double x);
        [DllImport(GSL)] public static extern double gsl_sf_debye_5(double x);
        [DllImport(GSL)] public static extern double gsl_sf_debye_6(double x);
        [DllImport(GSL)] public static extern double gsl_sf_dilog(double x);

        /// <summary>
        /// Each Ai and Bi function takes x and a mode, so call reaches them with two arguments.
        /// </summary>
        [DllImport(GSL)] public static extern double gsl_sf_airy_Ai(double x, uint mode);
        [DllImport(GSL)] public static extern double gsl_sf_airy_Ai_scaled(double x, uint mode);
        [DllImport(GSL)] public static extern double gsl_sf_airy_Ai_deriv(double x, uint mode);
        [DllImport(GSL)] public static extern double gsl_sf_airy_Ai_deriv_scaled(double x, uint mode);
        [DllImport(GSL)] public static extern double gsl_sf_airy_Bi(double x, uint mode);
        [DllImport(GSL)] public static extern double gsl_sf_airy_Bi_scaled(double x, uint mode);
        [DllImport(GSL)] public static extern double gsl_sf_airy_Bi_deriv(double x, uint mode);
        [DllImport(GSL)] public static extern double gsl_sf_airy_Bi_deriv_scaled(double x, uint mode);
        /// <summary>
        /// The zero functions take only the index s, counted from 1, so call reaches them with one
        /// argument.
        /// </summary>
        [DllImport(GSL)] public static extern double gsl_sf_airy_zero_Ai(uint s);
        [DllImport(GSL)] public static extern double gsl_sf_airy_zero_Bi(uint s);
        [DllImport(GSL)] public static extern double gsl_sf_airy_zero_Ai_deriv(uint s);
        [DllImport(GSL)] public static extern double gsl_sf_airy_zero_Bi_deriv(uint s);

        /// <summary>
        /// Capital letters are cylindrical Bessel functions and lower-case ones spherical. n and l
        /// are integer orders and nu a real order, and the _scaled variants apply GSL's exponential
        /// scaling.
        /// </summary>
        [DllImport(GSL)] public static extern double gsl_sf_bessel_I0(double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_I1(double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_In(int n, double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_Inu(double nu, double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_I0_scaled(double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_I1_scaled(double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_In_scaled(int n, double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_Inu_scaled(double nu, double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_J0(double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_J1(double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_Jn(int n, double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_Jnu(double nu, double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_Y0(double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_Y1(double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_Yn(int n, double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_Ynu(double nu, double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_K0(double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_K1(double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_Kn(int n, double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_Knu(double nu, double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_K0_scaled(double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_K1_scaled(double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_Kn_scaled(int n, double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_Knu_scaled(double nu, double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_i0_scaled(double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_i1_scaled(double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_i2_scaled(double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_il_scaled(int l, double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_j0(double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_j1(double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_j2(double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_jl(int l, double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_y0(double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_y1(double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_y2(double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_yl(int l, double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_k0_scaled(double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_k1_scaled(double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_k2_scaled(double x);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_kl_scaled(int l, double x);
        /// <summary>
        /// Each returns the s-th positive zero of its function, with s counted from 1.
        /// </summary>
        [DllImport(GSL)] public static extern double gsl_sf_bessel_zero_J0(uint s);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_zero_J1(uint s);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_zero_Jnu(double nu, uint s);
        [DllImport(GSL)] public static extern double gsl_sf_bessel_lnKnu(double nu, double x);
        /// <summary>
        /// This _e form returns a GSL status and writes val, err and a power-of-ten exponent into
        /// result; the value is val·10^e10.
        /// </summary>
        [DllImport(GSL)] public static extern int gsl_sf_bessel_Knu_scaled_e10_e(double nu, double x, out gsl_sf_result_e10 result);
        /// <summary>
        /// Works in place on the caller's array: v holds the x values on entry and J_nu at each of
        /// them on return, so it needs at least size elements.
        /// </summary>
        [DllImport(GSL)] public static extern int gsl_sf_bessel_sequence_Jnu_e(double nu, uint mode, UIntPtr size, double[] v);
        /// <summary>
        /// Writes j_0(x) through j_lmax(x), so the array needs lmax + 1 elements.
        /// </summary>
        [DllImport(GSL)] public static extern int gsl_sf_bessel_jl_steed_array(int lmax, double x, double[] jl_x_array);

        /// <summary>
        /// alloc returns a handle that the caller owns and must release with gsl_interp_free; size
        /// is the number of points.
        /// </summary>
        [DllImport(GSL)] public static extern IntPtr gsl_interp_alloc(IntPtr T, UIntPtr size);
        [DllImport(GSL)] public static extern int gsl_interp_init(IntPtr interp, double[] xa, double[] ya, UIntPtr size);
        /// <summary>
        /// xa and ya are passed again on each evaluation because the interpolation object does not
        /// keep them. acc caches the last interval found, which speeds up nearby lookups.
        /// </summary>
        [DllImport(GSL)] public static extern double gsl_interp_eval(IntPtr interp, double[] xa, double[] ya, double x, IntPtr acc);
        [DllImport(GSL)] public static extern void gsl_interp_free(IntPtr interp);
        /// <summary>
        /// The accelerator is a separate allocation, released with gsl_interp_accel_free.
        /// </summary>
        [DllImport(GSL)] public static extern IntPtr gsl_interp_accel_alloc();
        [DllImport(GSL)] public static extern void gsl_interp_accel_free(IntPtr acc);

        /// <summary>
        /// All three match the deriv delegate, so each can be passed as a Module1.deriv method
        /// group. result is the estimate and abserr its error bound.
        /// </summary>
        [DllImport(GSL)] public static extern int gsl_deriv_central(ref gsl_function f, double x, double h, out double result, out double abserr);
        [DllImport(GSL)] public static extern int gsl_deriv_forward(ref gsl_function f, double x, double h, out double result, out double abserr);
        [DllImport(GSL)] public static extern int gsl_deriv_backward(ref gsl_function f, double x, double h, out double result, out double abserr);

        /// <summary>
        /// Takes the address of a gsl_odeiv2_system. That struct and the callbacks it points to
        /// must stay valid until gsl_odeiv2_driver_free.
        /// </summary>
        [DllImport(GSL)] public static extern IntPtr gsl_odeiv2_driver_alloc_y_new(gsl_odeiv2_system* sys, IntPtr T, double hstart, double epsabs, double epsrel);
        /// <summary>
        /// Advances *t to t1, overwriting y in place; a nonzero return is a GSL error code.
        /// </summary>
        [DllImport(GSL)] public static extern int gsl_odeiv2_driver_apply(IntPtr d, double* t, double t1, double[] y);
        [DllImport(GSL)] public static extern void gsl_odeiv2_driver_free(IntPtr d);
        /// <summary>
        /// Returns a pointer to a static message for the code, which is read as ANSI text and never
        /// freed.
        /// </summary>
        [DllImport(GSL)] public static extern IntPtr gsl_strerror(int gsl_errno);
    }
}
