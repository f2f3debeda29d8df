using System.Data;

namespace GARMETIX.Spectrum.Foxhunt.RT.Classes
{
    /// <summary>
    /// The node list shown in the node grid and saved as a node list file. Its one table, Node, and
    /// the columns come from the embedded NodeSchema.xsd, which callers read (ReadXmlSchema) before
    /// they use the table.
    /// </summary>
    public class NodeDataSet : System.Data.DataSet
    {
        public NodeDataSet()
        {
            DataSetName = "NodeDataSet";
        }

        /// <summary>
        /// Null until the schema has been read.
        /// </summary>
        public DataTable Node
        {
            get { return Tables["Node"]; }
        }
    }
}
