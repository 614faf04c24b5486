/*
 * Describes copying website objects: each CopyObjects name is joined under FilePath to form
 * SourceVirtualPaths, while DestinationFullPath passes NewPath through unchanged.
 */
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRARENEX.Workflow.Apis.Models.WebsiteIO
{
    public class WebsiteObjectCopyDto
    {
        /// <summary>
        /// A null list makes SourceVirtualPaths null; FilePath "site/img/" with ObjectName "a.png"
        /// gives "site/img/a.png", as trailing separators are trimmed before one slash is added.
        /// </summary>
        public List<CopyObjectDto> CopyObjects { get; set; }
        public int ServerId { get; set; }
        public string FilePath { get; set; }
        public string NewPath { get; set; }
        /// <summary>
        /// Skipped by data-contract serialization; the defaults mean a plain copy.
        /// </summary>
        [IgnoreDataMemberAttribute]
        public bool IsFile { get; set; } = true;
        [IgnoreDataMemberAttribute]
        public bool DeleteAfterCopy { get; set; } = false;
        [IgnoreDataMemberAttribute]
        public bool Overwrite { get; set; } = false;
        public string Flag { get; set; }

        // The names WebsiteIOController reads: the paths of the objects copied and where they go.
        public List<string> SourceVirtualPaths => CopyObjects?.Select(o => (FilePath ?? "").TrimEnd('\\', '/') + "/" + o.ObjectName).ToList();
        public string DestinationFullPath => NewPath;
    }

    public class CopyObjectDto
    {
        public string ObjectName { get; set; }
        public bool IsFile { get; set; } = true;
    }
}
