using System.Collections.Generic;
using SMath.Manager;

namespace GNUScientificLibrary
{
    public class Manager
    {
        public List<KeyValuePair<Term, IComputable>> Functions = new List<KeyValuePair<Term, IComputable>>();
    }
}
