// The native structs passed to GSL.
namespace gsl32
{
    public unsafe struct gsl_function
    {
        public System.IntPtr function;
        public void* @params;
    }

    public unsafe struct gsl_odeiv2_system
    {
        public System.IntPtr function;
        public System.IntPtr jacobian;
        public System.UIntPtr dimension;
        public void* @params;
    }

    public struct gsl_sf_result_e10
    {
        public double val;
        public double err;
        public int e10;
    }
}
