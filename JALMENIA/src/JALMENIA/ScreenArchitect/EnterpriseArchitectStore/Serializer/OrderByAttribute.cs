/*
 * Requests sorting of a deserialized collection property by a named property of its item type.
 * ElementSerializer builds an OrderByCollectionFilter from it, descending only when SortOrder is
 * Descending.
 */
using System;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer
{
	public class OrderByAttribute : Attribute
	{
		private SortOrder _sortOrder;

		public OrderByAttribute(string propertyName, Type memberType)
		{
			if (string.IsNullOrEmpty(propertyName))
			{
				throw new ArgumentNullException("propertyName");
			}
			PropertyName = propertyName;
			MemberType = memberType;
		}

		public Type MemberType { get; set; }

		public SortOrder SortOrder
		{
			get { return _sortOrder; }
			set { _sortOrder = value; }
		}

		public string PropertyName { get; set; }
	}
}
