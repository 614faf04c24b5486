/*
 * Describes file operations on a server picked by ServerId. The base pairs that server with a
 * path, and subtypes add a new name, several paths to zip, content to write, or a target path.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.IO
{
    // The file operations that IIOTransaction takes, on a server named by its id.

    public class IOOperationDto
    {
        public int ServerId { get; set; }
        public string Path { get; set; }
    }

    public class RenameObjectDto : IOOperationDto
    {
        public string NewName { get; set; }
    }

    public class FilesZipDto : IOOperationDto
    {
        /// <summary>
        /// Carries both the inherited Path and the Paths array; nothing here sets which is used for
        /// what.
        /// </summary>
        public string[] Paths { get; set; }
    }

    /// <summary>
    /// Does not derive from IOOperationDto, so it names no server.
    /// </summary>
    public class FolderZipDto
    {
        public string FolderPath { get; set; }
        public string ZipPath { get; set; }
    }

    public class FileContentInputDto : IOOperationDto
    {
        public string Content { get; set; }
        /// <summary>
        /// Text Content and BinaryContent can both be sent; nothing here decides which one wins.
        /// </summary>
        public byte[] BinaryContent { get; set; }
    }

    public class FileContentOutDto : StatusDto
    {
        public string Content { get; set; }
    }

    public class FileTransferDto : IOOperationDto
    {
        public string TargetPath { get; set; }
    }

    public class XmlFileDataDto : StatusDto
    {
        public string Content { get; set; }
    }
}
