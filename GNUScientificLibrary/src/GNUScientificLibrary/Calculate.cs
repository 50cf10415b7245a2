using SMath.Manager;
using SMath.Math;

namespace GNUScientificLibrary
{
    // The Calculate of each solver in this namespace: the same-named class in GNUScientificLibrary.Functions solves.
    public partial class gslbsimp { bool Calculate(Entry value, Store context, ref Entry result) { return new Functions.gslbsimp().Calculate(value, context, ref result); } }
    public partial class gslmsadams { bool Calculate(Entry value, Store context, ref Entry result) { return new Functions.gslmsadams().Calculate(value, context, ref result); } }
    public partial class gslmsdbf { bool Calculate(Entry value, Store context, ref Entry result) { return new Functions.gslmsdbf().Calculate(value, context, ref result); } }
    public partial class gslrk1imp { bool Calculate(Entry value, Store context, ref Entry result) { return new Functions.gslrk1imp().Calculate(value, context, ref result); } }
    public partial class gslrk2 { bool Calculate(Entry value, Store context, ref Entry result) { return new Functions.gslrk2().Calculate(value, context, ref result); } }
    public partial class gslrk2imp { bool Calculate(Entry value, Store context, ref Entry result) { return new Functions.gslrk2imp().Calculate(value, context, ref result); } }
    public partial class gslrk4 { bool Calculate(Entry value, Store context, ref Entry result) { return new Functions.gslrk4().Calculate(value, context, ref result); } }
    public partial class gslrk4imp { bool Calculate(Entry value, Store context, ref Entry result) { return new Functions.gslrk4imp().Calculate(value, context, ref result); } }
    public partial class gslrk8pd { bool Calculate(Entry value, Store context, ref Entry result) { return new Functions.gslrk8pd().Calculate(value, context, ref result); } }
    public partial class gslrkck { bool Calculate(Entry value, Store context, ref Entry result) { return new Functions.gslrkck().Calculate(value, context, ref result); } }
    public partial class gslrkf45 { bool Calculate(Entry value, Store context, ref Entry result) { return new Functions.gslrkf45().Calculate(value, context, ref result); } }
}
