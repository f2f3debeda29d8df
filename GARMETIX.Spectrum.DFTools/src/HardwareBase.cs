/*
 * Base types for hardware records. HardwareCore derives a descriptor from its runtime type: a SQL
 * CREATE TABLE statement with one DateAdded column, and a matching table-and-column fragment.
 * Format returns an empty template unless a subclass overrides it.
 */
namespace GARMETIX.Spectrum.DFTools
{
    public class HardwareTemplate
    {
        public string Structure;
        public string DataFormat;

        public HardwareTemplate(string _st, string _df)
        {
            Structure = _st;
            DataFormat = _df;
        }
    }

    public class HardwareDescriptor
    {
        public string Structure;
        public string DataFormat;

        public HardwareDescriptor(string _st, string _df)
        {
            Structure = _st;
            DataFormat = _df;
        }
    }

    public class HardwareCore
    {
        public virtual HardwareTemplate Format => new HardwareTemplate(string.Empty, string.Empty);

        public virtual HardwareDescriptor HDDesc
        {
            get
            {
                // By default, the table name is the immediate base class, so classes sharing a
                // parent share its table. For example, Y : X gives "X", while a direct subclass X
                // : HardwareCore keeps its own name "X".
                var _name = this.GetType().BaseType.Name;

                if (this.GetType().BaseType.Name == "HardwareCore")
                {
                    _name = this.GetType().Name;
                }

                return new HardwareDescriptor("CREATE TABLE IF NOT EXISTS " + _name + "( DateAdded datetime) ",
                    _name + "( DateAdded) ");
            }
        }
    }

}
