/*
 * Describes how one type is serialized: the type itself, its stereotype, the constructor that
 * builds it and a model for each serialized property.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer
{
    public class ElementSerializerModel
    {
        /// <summary>
        /// Created once; callers fill it through Properties.
        /// </summary>
        private readonly List<PropertySerializerModel> _properties = new List<PropertySerializerModel>();

        public ElementSerializerModel(Type type)
        {
            Type = type;
        }

        public Type Type { get; set; }
        public string Stereotype { get; set; }
        public ConstructorInfo Constructor { get; set; }
        public List<PropertySerializerModel> Properties { get { return _properties; } }
    }
}
