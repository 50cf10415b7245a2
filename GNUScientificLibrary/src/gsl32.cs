// The native structs passed to GSL, and the callbacks they point to.
using System;

namespace gsl32
{
    /// <summary>
    /// Fields follow GSL's C struct in order, since these go by pointer; size_t maps to UIntPtr.
    /// </summary>
    public unsafe struct gsl_function
    {
        public IntPtr function;
        public void* @params;
    }

    public unsafe struct gsl_odeiv2_system
    {
        public IntPtr function;
        public IntPtr jacobian;
        public UIntPtr dimension;
        public void* @params;
    }

    public struct gsl_sf_result_e10
    {
        public double val;
        public double err;
        /// <summary>
        /// The value is val × 10^e10.
        /// </summary>
        public int e10;
    }

    // the function of a gsl_function
    public unsafe delegate double gsl_function_callback(double x, void* @params);

    // the function of a gsl_odeiv2_system
    public unsafe delegate int odeiv2_function(double t, double* y, double* dydt, void* @params);

    // the jacobian of a gsl_odeiv2_system
    public unsafe delegate int odeiv2_jacobian(double t, double* y, double* dfdy, double* dfdt, void* @params);
}
