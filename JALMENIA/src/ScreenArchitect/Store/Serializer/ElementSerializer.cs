/*
 * Maps classes marked with ElementAttribute to model elements and back. Registration reflects over
 * each type once and stores a model holding the type's default constructor, its stereotype, and
 * one property model for each serialization attribute found on each public property. Serialize
 * picks the model by the object's exact runtime type, stamps the stereotype, writes each
 * serializable property through its strategy and saves the element. Deserialize picks the model by
 * the element's stereotype, builds a fresh instance and fills it. Types must be registered before
 * either call, and element array strategies are handed this serializer itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using AlviTec.EnterpriseArchitect.API.Models;
using AlviTec.EnterpriseArchitect.API.Repositories;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using ScreenArchitect.Store.Utils;

namespace ScreenArchitect.Store.Serializer
{
	public class ElementSerializer
	{
		private readonly IElementRepository _elementRepository;
		/// <summary>
		/// Both GetModel overloads search this list linearly and return the first match.
		/// Registering the same type twice therefore adds a second model that is never reached.
		/// </summary>
		private readonly List<ElementSerializerModel> _models = new List<ElementSerializerModel>();

		public ElementSerializer(IElementRepository elementRepository)
		{
			_elementRepository = elementRepository;
		}

		public void RegisterAssembly(Assembly assembly)
		{
			// GetTypes loads every type in the assembly. Only types carrying ElementAttribute,
			// directly or inherited, are registered.
			foreach (Type type in assembly.GetTypes())
			{
				if (IsValidType(type))
				{
					RegisterType(type);
				}
			}
		}

		public bool IsValidType(Type type)
		{
			object[] attributes = type.GetCustomAttributes(typeof (ElementAttribute), true);
			return attributes != null && attributes.Length > 0;
		}

		/// <summary>
		/// Throws before adding anything when the type lacks a public parameterless constructor or
		/// ElementAttribute, or a property handler fails, so a failed registration leaves the model
		/// list unchanged.
		/// </summary>
		public void RegisterType(Type type)
		{
			ElementSerializerModel model = new ElementSerializerModel(type);
			ProcessConstructor(model, type);
			ProcessElementAttribute(model, type);
			ProcessProperties(model, type);
			_models.Add(model);
		}

		private void ProcessProperties(ElementSerializerModel model, Type type)
		{
			// Every handler runs for every public property. A property with several serialization
			// attributes gets one property model per attribute, and a property with none is
			// ignored.
			foreach (PropertyInfo propertyInfo in type.GetProperties())
			{
				ProcessTaggedValueProperty(model, propertyInfo);
				ProcessCustomStrategyProperty(model, propertyInfo);
				ProcessElementArrayStrategyProperty(model, propertyInfo);
				ProcessNameSourceStrategyProperty(model, propertyInfo);
				ProcessXmlTaggedValueProperty(model, propertyInfo);
				// Must run after the handlers above, because it attaches its filter to the
				// property models they already created for this property. An OrderBy on a property
				// with no other serialization attribute therefore has no effect.
				ProcessCollectionFilters(model, propertyInfo);
			}
		}

		private void ProcessCollectionFilters(ElementSerializerModel model, PropertyInfo property)
		{
			OrderByAttribute orderBy = GetFirstAttribute<OrderByAttribute>(property);
			if (orderBy != null)
			{
				// Any SortOrder other than Descending gives ascending order. MemberType is the
				// item type whose property is sorted on.
				OrderByCollectionFilter filter =
					new OrderByCollectionFilter(orderBy.PropertyName, orderBy.MemberType, orderBy.SortOrder == SortOrder.Descending);
				foreach (PropertySerializerModel propertyModel in model.Properties)
				{
					if (propertyModel.Property == property)
					{
						propertyModel.Filters.Add(filter);
					}
				}
			}
		}

		private void ProcessXmlTaggedValueProperty(ElementSerializerModel model, PropertyInfo property)
		{
			XmlTaggedValueAttribute xmlTaggedValue = GetFirstAttribute<XmlTaggedValueAttribute>(property);
			if (xmlTaggedValue != null)
			{
				// Without an explicit Name, the tag is named after the property.
				string tagName = xmlTaggedValue.Name ?? property.Name;
				XmlSerializationStrategy strategy = new XmlSerializationStrategy(property.PropertyType, tagName);
				PropertySerializerModel propertySerializerModel = new PropertySerializerModel(property, strategy);
				// Only read-only properties are flagged as collections. A writable property is
				// assigned the deserialized object directly, while a read-only one is refilled in
				// place through AssignCollection.
				if (!property.CanWrite)
				{
					propertySerializerModel.IsCollection = IsCollection(property.PropertyType);
				}
				model.Properties.Add(propertySerializerModel);
			}
		}

		private void ProcessNameSourceStrategyProperty(ElementSerializerModel model, PropertyInfo property)
		{
			NameSourceAttribute nameSourceAttribute = GetFirstAttribute<NameSourceAttribute>(property);
			if (nameSourceAttribute != null)
			{
				NameSourceSerializationStrategy strategy = new NameSourceSerializationStrategy(nameSourceAttribute.NameFormat);
				PropertySerializerModel propertySerializerModel = new PropertySerializerModel(property, strategy);
				model.Properties.Add(propertySerializerModel);
			}
		}

		private bool IsCollection(Type type)
		{
			// A type qualifies when it is enumerable and has a public method named Add, as
			// List<string> does.
			return typeof (IEnumerable).IsAssignableFrom(type) && type.GetMethod("Add") != null;
		}

		private void ProcessElementArrayStrategyProperty(ElementSerializerModel model, PropertyInfo property)
		{
			ElementArrayAttribute elementArrayAttribute = GetFirstAttribute<ElementArrayAttribute>(property);
			if (elementArrayAttribute != null)
			{
				AbstractItemProvider itemProvider;

				// If explicitly specified
				if (elementArrayAttribute.ItemProvider != null)
				{
					// An explicit ItemProvider type takes precedence over KeyPropertyName and
					// needs a public parameterless constructor.
					ConstructorInfo constructor = elementArrayAttribute.ItemProvider.GetConstructor(Type.EmptyTypes);
					if (constructor == null)
					{
						throw new Exception("Item provider type \"" + elementArrayAttribute.ItemProvider.FullName +
						                    "\" does not have a default constructor, and can not be created.");
					}
					itemProvider = (AbstractItemProvider) constructor.Invoke(new object[0]);
				}
				else if (!string.IsNullOrEmpty(elementArrayAttribute.KeyPropertyName))
				{
					// Items are matched to elements by comparing the item's key property with the
					// EaProperty built from the attribute's EaPropertyName and EaPropertyType.
					EaProperty keyProperty = new EaProperty(elementArrayAttribute.EaPropertyName, elementArrayAttribute.EaPropertyType);
					itemProvider = new KeyPropertyItemProvider(elementArrayAttribute.KeyPropertyName, keyProperty);
				}
				else
				{
					throw new Exception("No ItemProvider or KeyPropertyName was specified in ElementArray attribute,"
					                    + " a complete strategy for handling the property \""
					                    + property.Name + "\" belonging to type \""+ property.DeclaringType + "\" can not be constructed without this information");
				}
				
				ElementArraySerializationStrategy strategy;
				// An isolated array lives under a child element named by the attribute's Name or,
				// when that is unset, by the property name.
				if (elementArrayAttribute.Isolated)
				{
					string name = elementArrayAttribute.Name ?? property.Name;
					strategy = new IsolatedElementArraySerializationStrategy(name, elementArrayAttribute.IsolatedElementStereotype, this, itemProvider, _elementRepository);
				}
				else
				{
					strategy = new ElementArraySerializationStrategy(this, itemProvider, _elementRepository);
				}

				PropertySerializerModel propertySerializerModel = new PropertySerializerModel(property, strategy);
				// Always flagged as a collection, so deserialized results pass through
				// AssignCollection and its filters.
				propertySerializerModel.IsCollection = true;
				model.Properties.Add(propertySerializerModel);
			}
		}

		private void ProcessCustomStrategyProperty(ElementSerializerModel model, PropertyInfo property)
		{
			CustomStrategyAttribute attribute = GetFirstAttribute<CustomStrategyAttribute>(property);
			if (attribute != null)
			{
				// The strategy is created once at registration and shared by every object
				// serialized with this model.
				ConstructorInfo constructorInfo = attribute.StrategyType.GetConstructor(Type.EmptyTypes);
				if (constructorInfo == null)
				{
					throw new Exception("Custom strategy type \"" + attribute.StrategyType.FullName +
					                    "\" does not have a default constructor, and can not be created.");
				}
				AbstractSerializationStrategy strategy = (AbstractSerializationStrategy) constructorInfo.Invoke(new object[0]);
				PropertySerializerModel propertySerializerModel = new PropertySerializerModel(property, strategy);
				model.Properties.Add(propertySerializerModel);
			}
		}

		private void ProcessTaggedValueProperty(ElementSerializerModel model, PropertyInfo property)
		{
			TaggedValueAttribute taggedValueAttribute = GetFirstAttribute<TaggedValueAttribute>(property);
			if (taggedValueAttribute != null)
			{
				AbstractTaggedValueConverter converter;
				// An explicit converter type needs a public parameterless constructor. Otherwise
				// the default converter is built from the property's type.
				if (taggedValueAttribute.ConverterType != null)
				{
					ConstructorInfo constructor = taggedValueAttribute.ConverterType.GetConstructor(Type.EmptyTypes);
					if (constructor == null)
					{
						throw new Exception("Converter type \"" + taggedValueAttribute.ConverterType.FullName +
						                    "\" does not have a default constructor, and can not be created.");
					}
					converter = (AbstractTaggedValueConverter) constructor.Invoke(new object[0]);
				}
				else
				{
					converter = new DefaultTaggedValueConverter(property.PropertyType);
				}

				string name = taggedValueAttribute.Name ?? property.Name;

				TaggedValueSerializationStrategy strategy = new TaggedValueSerializationStrategy(name, converter);
				PropertySerializerModel propertySerializerModel = new PropertySerializerModel(property, strategy);
				model.Properties.Add(propertySerializerModel);
			}
		}

		/// <summary>
		/// Returns the first matching attribute, inherited ones included, or null. Further
		/// instances of the same attribute are ignored.
		/// </summary>
		private T GetFirstAttribute<T>(ICustomAttributeProvider attributeProvider) where T : Attribute
		{
			object[] results = attributeProvider.GetCustomAttributes(typeof (T), true);
			if (results != null && results.Length > 0)
			{
				return ((T) results[0]);
			}
			return null;
		}

		private void ProcessElementAttribute(ElementSerializerModel model, Type type)
		{
			ElementAttribute clazzAttribute = GetFirstAttribute<ElementAttribute>(type);
			if (clazzAttribute == null)
			{
				throw new Exception("Can not register type \"" + type.FullName +
				                    "\", it is not decorated with the Element attribute.");
			}
			// Precedence is an explicit StereoType, then Namespace plus the type name, then the
			// ScreenArchitect prefix. For a type Button with Namespace "Ui" this gives
			// "Ui.Button"; with neither set it gives "ScreenArchitect.Button".
			string stereotype;
			if (!string.IsNullOrEmpty(clazzAttribute.StereoType))
			{
				stereotype = clazzAttribute.StereoType;
			}
			else if (!string.IsNullOrEmpty(clazzAttribute.Namespace))
			{
				stereotype = string.Format("{0}.{1}", clazzAttribute.Namespace, type.Name);
			}
			else
			{
				stereotype = string.Format("ScreenArchitect.{0}", type.Name);
			}
			model.Stereotype = stereotype;
		}

		private void ProcessConstructor(ElementSerializerModel model, Type type)
		{
			// Required because DeserializeWithModel creates every instance through this
			// constructor.
			ConstructorInfo constructor = type.GetConstructor(Type.EmptyTypes);
			if (constructor == null)
			{
				throw new Exception("Can not register type \"" + type.FullName + "\", it does not have a default constructor.");
			}
			model.Constructor = constructor;
		}

		public void Serialize(Element element, object source)
		{
			// A null source throws here, and an unregistered type throws from GetModel, both
			// before the element is touched.
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}
			Type type = source.GetType();
			ElementSerializerModel model = GetModel(type);
			// Written first so that Deserialize can later match the element back to this model by
			// its stereotype.
			element.Stereotype = model.Stereotype;
			foreach (PropertySerializerModel propertySerializerModel in model.Properties)
			{
				// Strategies that cannot serialize are skipped. The others receive the property's
				// current value, which may be null.
				if (propertySerializerModel.Strategy.CanSerialize)
				{
					object value = propertySerializerModel.Property.GetValue(source, null);
					propertySerializerModel.Strategy.Serialize(element, value);
				}
			}
			// The element is saved once, after every property strategy has written to it.
			UpdateElement(element);
		}

		private void UpdateElement(Element element)
		{
			_elementRepository.Save(element);
		}

		public object Deserialize(Element element)
		{
			// The stereotype lookup ignores case, so the element's stereotype must equal a
			// registered model's stereotype apart from case.
			ElementSerializerModel model = GetModel(element.Stereotype);
			return DeserializeWithModel(model, element);
		}

		public object DeserializeWithModel(ElementSerializerModel model, Element element)
		{
			// A fresh instance is built per call. Properties whose strategy cannot deserialize,
			// such as name sources, keep their constructor defaults.
			object instance = model.Constructor.Invoke(new object[0]);
			foreach (PropertySerializerModel propertySerializerModel in model.Properties)
			{
				if (propertySerializerModel.Strategy.CanDeserialize)
				{
					try
					{
						object newValue = propertySerializerModel.Strategy.Deserialize(element);
						if (propertySerializerModel.IsCollection)
						{
							AssignCollection(propertySerializerModel, instance, propertySerializerModel.Property, newValue);
						}
						else
						{
							propertySerializerModel.Property.SetValue(instance, newValue, null);
						}
					}
					catch (Exception e)
					{
						// Any failure in reading or assigning is wrapped with the property name,
						// and the original exception is kept as the inner exception.
						throw new Exception("Failed to set property value for property \"" + propertySerializerModel.Property.Name +
						                    "\", see inner exception for details", e);
					}
				}
			}
			return instance;
		}

		private void AssignCollection(PropertySerializerModel model, object instance, PropertyInfo property, object newValue)
		{
			IEnumerable source = ((IEnumerable) newValue);
			// Filters run in registration order, each one receiving the previous one's output.
			foreach (AbstractCollectionFilter filter in model.Filters)
			{
				source = filter.FilterResults(source);
			}
			if (property.CanWrite)
			{
				// When the deserialized object already has the property's exact type and no filter
				// applies, it is assigned as is.
				if (newValue.GetType() == property.PropertyType && model.Filters.Count == 0)
				{
					property.SetValue(instance, newValue, null);
				}
				else
				{
					// The property's declared type is built through its parameterless constructor
					// and filled from the filtered items, so sorted results end up in the type the
					// property expects.
					ConstructorInfo constructorInfo = property.PropertyType.GetConstructor(Type.EmptyTypes);
					object newList = constructorInfo.Invoke(new object[0]);
					AddItemsToCollectionInstance(newList, source);
					property.SetValue(instance, newList, null);
				}
			}
			else
			{
				// A read-only property keeps its existing collection instance, which is cleared
				// and then refilled.
				object existingList = property.GetValue(instance, null);
				ClearItemsInCollection(existingList);
				AddItemsToCollectionInstance(existingList, source);
			}
		}

		private void ClearItemsInCollection(object collection)
		{
			// Only a public parameterless Clear is used. A collection without one keeps its old
			// items and gets the new ones appended.
			MethodInfo method = collection.GetType().GetMethod("Clear", new Type[0]);
			if (method != null)
			{
				method.Invoke(collection, new object[0]);
			}
		}

		private void AddItemsToCollectionInstance(object collection, IEnumerable items)
		{
			MethodInfo method = collection.GetType().GetMethod("Add");
			// With no Add method, or a null item sequence, nothing is added and no error is
			// raised.
			if (method != null && items != null)
			{
				foreach (object value in items)
				{
					method.Invoke(collection, new[] {value});
				}
			}
		}

		private ElementSerializerModel GetModel(Type type)
		{
			foreach (var serializerModel in _models)
			{
				// Matches the exact type only, so an instance of an unregistered subclass of a
				// registered type is rejected.
				if (serializerModel.Type == type)
				{
					return serializerModel;
				}
			}
			throw new Exception("No model could be found for type \"" + type.FullName + "\", did you forget to register this assembly or type?");
		}

		private ElementSerializerModel GetModel(string stereotype)
		{
			foreach (ElementSerializerModel model in _models)
			{
				// Invariant, case-insensitive comparison. When two models share a stereotype, the
				// one registered first wins.
				if (model.Stereotype.Equals(stereotype, StringComparison.InvariantCultureIgnoreCase))
				{
					return model;
				}
			}
			throw new Exception("No model could be found for stereotype \"" + stereotype +
			                    "\", did you forget to register this assmebly or type?");
		}
	}
}
