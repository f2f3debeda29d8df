/*
 * Toggles a property's ReadOnly attribute at runtime by setting its non-public isReadOnly field
 * through reflection. The change is made on the type's attribute, not on the container instance,
 * and any failure, such as an unknown name, is swallowed.
 */
using System.Reflection;
using System.ComponentModel;

namespace GARMETIX.Spectrum.Foxhunt.RT.Classes
{
  public static class PropertyReadOnlyHelper
  {
    public static void SetReadOnly(object container, string name, bool value)
    {
      try
      {
        ReadOnlyAttribute attribute =
            (ReadOnlyAttribute)TypeDescriptor.GetProperties(container.GetType())[name].
            Attributes[typeof(ReadOnlyAttribute)];

        // Default is a shared static instance, so changing it would affect every property that
        // carries it.
        if (ReferenceEquals(attribute, ReadOnlyAttribute.Default))
          return;

        attribute.GetType().GetField("isReadOnly",
            BindingFlags.NonPublic | BindingFlags.Instance).SetValue(
            attribute, value);
      }
      catch { }
    }
  }
}
