// Stand-in for a COM+ catalog object: a property bag.
using System;
using System.Collections.Generic;

namespace COMAdmin
{
	internal sealed class CatalogObject : ICatalogObject
	{
		private readonly Dictionary<string, object> _properties = new Dictionary<string, object>
		{
			{ "ID", Guid.NewGuid().ToString("B") }
		};

		public object this[string bstrPropName]
		{
			get
			{
				object value;
				return _properties.TryGetValue(bstrPropName, out value) ? value : null;
			}
			set { _properties[bstrPropName] = value; }
		}
	}
}
