/*
 * Evaluates a GSL one-dimensional interpolation at one point. The type text is turned into a GSL
 * type name, and the two vectors are flattened to doubles. A native interpolation object and an
 * accelerator are then created, used once and freed.
 */
using System;
using System.Linq;
using SMath.Manager;
using SMath.Math.Numeric;
using gsl;

namespace GNUScientificLibrary.Functions
{
    public partial class gsl_interp
    {
        static readonly string[] types = { "linear", "polynomial", "cspline", "akima", "steffen", "cspline_periodic", "akima_periodic" };

        // (type, vx, vy, x), vx rising; the GSL type is read from its data symbol gsl_interp_<type>. x outside vx gives NaN.
        bool Calculate(TNumber[] args, ref TNumber result)
        {
            string[] words = TermsConverter.DecodeText(((TDouble)args[0].obj).Text).Trim('"').Replace(" ", "").ToLower().Split('|');
            // Words can come in any order around periodic: "Akima | Periodic" becomes
            // ["akima","periodic"] and then "akima_periodic". A name not in types returns false
            // before anything native is allocated.
            string type = string.Join("_", words.Where(w => w != "periodic")) + (words.Contains("periodic") ? "_periodic" : "");
            if (!types.Contains(type))
                return false;
            double[] xa = ((TMatrix)args[1]).unit.Cast<TNumber>().Select(n => n.obj.ToDouble()).ToArray();
            double[] ya = ((TMatrix)args[2]).unit.Cast<TNumber>().Select(n => n.obj.ToDouble()).ToArray();
            // A longer ya is allowed; only its first xa.Length values reach GSL.
            if (ya.Length < xa.Length)
                return false;
            IntPtr interp = Module1.gsl_interp_alloc(Module1.symbol("gsl_interp_" + type), (UIntPtr)xa.Length);
            if (interp == IntPtr.Zero)
                return false;
            IntPtr accel = Module1.gsl_interp_accel_alloc();
            // gsl_interp_init returns 0 on success. Otherwise result keeps its old value, both
            // native objects are still freed, and false is returned.
            bool initialized = Module1.gsl_interp_init(interp, xa, ya, (UIntPtr)xa.Length) == 0;
            if (initialized)
                result = Module1.gsl_interp_eval(interp, xa, ya, args[3].obj.ToDouble(), accel);
            Module1.gsl_interp_accel_free(accel);
            Module1.gsl_interp_free(interp);
            return initialized;
        }
    }
}
