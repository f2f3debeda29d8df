/*
 * Protobuf-net message types for exchanging a file listing (each file's name and size) and a
 * recording's details. A recording carries its recording and user information plus a list of
 * nodes, each with a description, address and port.
 */
using System.Collections.Generic;
using GARMETIX.Spectrum.Foxhunt.Core.NetLibrary;
using ProtoBuf;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.MultiSite
{ 
    [ProtoContract]
    public class FtpFileInfo
    {
        public FtpFileInfo() 
        { 
            // Starting with an empty list keeps Files non-null on a new instance, even when no
            // files are added.
            Files = new List<FtpFile>(); 
        }
        [ProtoMember(1)]
        public List<FtpFile> Files { get; set; }
    }

    [ProtoContract]
    public class FtpFile
    {
        [ProtoMember(1)]
        public string Name { get; set; }
        [ProtoMember(2)]
        public long Size { get; set; }
    }

    [ProtoContract]
    public class RecordingFileInfo
    {

        /// <summary>
        /// The ProtoMember numbers are the wire field tags, so renumbering them breaks reading data
        /// written earlier.
        /// </summary>
        [ProtoMember(1)]
        public RecordingInformation RecordingInfo { get; set; }

        [ProtoMember(2)]
        public UserInformation UserInfo { get; set; }

        [ProtoMember(3)]
        public List<NodeDetail> NodeDetails { get; set; }

        public RecordingFileInfo()
        {
            NodeDetails = new List<NodeDetail>(); 
        }
    }

    [ProtoContract]
    public class NodeDetail
    {
        [ProtoMember(1)]
        public string Description { get; set; }
        [ProtoMember(2)]
        public string Address { get; set; }
        [ProtoMember(3)]
        public int Port { get; set; }
        /// <summary>
        /// Has no ProtoMember attribute, so protobuf-net neither writes nor reads it.
        /// </summary>
        public List<string> FilenamesDB { get; set; }

        public NodeDetail() 
        {
            FilenamesDB = new List<string>();
        }
    }
}
