namespace GARMETIX.Spectrum.Foxhunt.RT.Forms
{
    /// <summary>
    /// One node to connect to, as entered in MultiNodeConnection.
    /// </summary>
    public class NodeConnectionStarterInfo
    {
        public string Address { get; set; }

        public int AudioPort { get; set; }

        public int DataPort { get; set; }

        public string Description { get; set; }

        public int FTPPort { get; set; }
    }
}
