// The callback delegate types handed to GSL as function pointers.
namespace GNUScientificLibrary.IntPtr
{
    // the function of a gsl_function
    public unsafe delegate double gsl_function_callback(double x, void* @params);

    // the function of a gsl_odeiv2_system
    public unsafe delegate int odeiv2_function(double t, double* y, double* dydt, void* @params);

    // the jacobian of a gsl_odeiv2_system
    public unsafe delegate int odeiv2_jacobian(double t, double* y, double* dfdy, double* dfdt, void* @params);
}
