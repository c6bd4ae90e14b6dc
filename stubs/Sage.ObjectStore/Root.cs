// Stand-in for the Sage 200 SDK (Sage.ObjectStore): types of Sage.ObjectStore the Sage 200 parts use.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.ObjectStore
{
	public partial class Field { }

	public partial interface IProgressManager { }

}

namespace Sage.ObjectStore
{
	public partial class Column { }


	public partial interface IMetaDataObject { }

	public partial class MetaDataFieldAttribute { }

	public partial class ParentRelationshipAttribute { }

	public partial class PersistentObjectAttribute { }

	public partial class PersistentObjectTransaction { }


}
