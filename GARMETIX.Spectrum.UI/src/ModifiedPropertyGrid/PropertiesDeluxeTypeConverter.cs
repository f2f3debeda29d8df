using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace GARMETIX.Spectrum.UI.ModifiedPropertyGrid
{
    /// <summary>
    /// Type converter for settings objects shown in a property grid. It lists the properties
    /// sorted by PropertyOrder (properties without one last, in their own order) and lets each
    /// property's PropertyAttributesProvider method make the row read-only or hide it.
    /// </summary>
    public class PropertiesDeluxeTypeConverter : ExpandableObjectConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // Browsable rows only, as the grid asks; a provider may hide more of them.
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(value, attributes, true);
            List<KeyValuePair<int, PropertyDescriptor>> shown = new List<KeyValuePair<int, PropertyDescriptor>>();
            foreach (PropertyDescriptor property in properties)
            {
                PropertyDescriptor row = ApplyProvider(value, property);
                if (row == null)
                    continue;
                PropertyOrderAttribute order = (PropertyOrderAttribute)property.Attributes[typeof(PropertyOrderAttribute)];
                shown.Add(new KeyValuePair<int, PropertyDescriptor>(order != null ? order.Order : int.MaxValue, row));
            }
            // OrderBy is stable, so equal orders keep the order the type lists them in.
            PropertyDescriptor[] sorted = shown.OrderBy(p => p.Key).Select(p => p.Value).ToArray();
            return new PropertyDescriptorCollection(sorted).Sort(sorted.Select(p => p.Name).ToArray());
        }

        /// <summary>
        /// The row for property: unchanged when it names no provider or one the component lacks, null when the provider hides
        /// it, else a descriptor with the read-only state the provider set.
        /// </summary>
        private static PropertyDescriptor ApplyProvider(object component, PropertyDescriptor property)
        {
            PropertyAttributesProviderAttribute provider =
                (PropertyAttributesProviderAttribute)property.Attributes[typeof(PropertyAttributesProviderAttribute)];
            if (provider == null)
                return property;

            MethodInfo method = component.GetType().GetMethod(provider.PropertyAttributesProviderName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new Type[] { typeof(PropertyAttributes) }, null);
            // A provider the component does not define leaves the row as it is (the playback
            // settings name providers that only the live settings have).
            if (method == null)
                return property;

            PropertyAttributes state = new PropertyAttributes
            {
                IsReadOnly = property.IsReadOnly,
                IsBrowsable = property.IsBrowsable
            };
            method.Invoke(component, new object[] { state });

            if (!state.IsBrowsable)
                return null;
            return state.IsReadOnly == property.IsReadOnly ? property : new ReadOnlyStateDescriptor(property, state.IsReadOnly);
        }

        /// <summary>
        /// The wrapped property with IsReadOnly fixed; everything else is passed through.
        /// </summary>
        private class ReadOnlyStateDescriptor : PropertyDescriptor
        {
            private readonly PropertyDescriptor inner;
            private readonly bool isReadOnly;

            public ReadOnlyStateDescriptor(PropertyDescriptor inner, bool isReadOnly)
                : base(inner, new Attribute[] { new ReadOnlyAttribute(isReadOnly) })
            {
                this.inner = inner;
                this.isReadOnly = isReadOnly;
            }

            public override bool IsReadOnly { get { return isReadOnly; } }
            public override Type ComponentType { get { return inner.ComponentType; } }
            public override Type PropertyType { get { return inner.PropertyType; } }
            public override TypeConverter Converter { get { return inner.Converter; } }
            public override bool CanResetValue(object component) { return !isReadOnly && inner.CanResetValue(component); }
            public override object GetValue(object component) { return inner.GetValue(component); }
            public override void ResetValue(object component) { inner.ResetValue(component); }
            public override void SetValue(object component, object value) { inner.SetValue(component, value); }
            public override bool ShouldSerializeValue(object component) { return inner.ShouldSerializeValue(component); }
            public override object GetEditor(Type editorBaseType) { return inner.GetEditor(editorBaseType); }
        }
    }
}
