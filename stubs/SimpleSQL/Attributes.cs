// Stand-in for the SimpleSQL plug-in's column attributes: markers that the records under src/ put on
// their key properties (BaseRecord.FindKey looks for PrimaryKeyAttribute).
using System;

namespace SimpleSQL
{
	[AttributeUsage(AttributeTargets.Property)]
	public class PrimaryKeyAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class AutoIncrementAttribute : Attribute
	{
	}
}
