// Stand-in for the Act! CRM framework's shared library (Act.Shared): the list of records that the
// WeltaFen Act! parts enumerate (every entity list of the Act.Framework stand-in is one).
using System.Collections;

namespace Act.Shared.Collections
{
    public partial interface DataList : IEnumerable
    {
    }
}
