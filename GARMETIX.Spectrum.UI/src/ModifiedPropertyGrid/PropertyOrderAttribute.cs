using System;

namespace GARMETIX.Spectrum.UI.ModifiedPropertyGrid
{
    /// <summary>
    /// Place of a property within its category when PropertiesDeluxeTypeConverter lists it:
    /// lower numbers first.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyOrderAttribute : Attribute
    {
        public PropertyOrderAttribute(int order)
        {
            Order = order;
        }

        public int Order { get; private set; }
    }

    /// <summary>
    /// Names an instance method <c>void Method(PropertyAttributes attributes)</c> of the object
    /// shown. PropertiesDeluxeTypeConverter calls it each time it lists the property, so the
    /// object can make the row read-only or hide it from its current state.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyAttributesProviderAttribute : Attribute
    {
        public PropertyAttributesProviderAttribute(string propertyAttributesProviderName)
        {
            PropertyAttributesProviderName = propertyAttributesProviderName;
        }

        public string PropertyAttributesProviderName { get; private set; }
    }

    /// <summary>
    /// What a provider method may change about one row. It starts out as the property's own
    /// attributes say.
    /// </summary>
    public class PropertyAttributes
    {
        public bool IsReadOnly { get; set; }

        public bool IsBrowsable { get; set; }
    }
}
