// The websites' files of the file-system agent (see IOAgent.cs): what the API writes into a website
// is kept in memory, by path, as a Windows server keeps it: '\' and '/' are one separator and names
// are compared without case. Folders, files, zip archives and the access rules set on them.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.IO;

namespace Agents
{
    public partial class IOAgent
    {
        readonly Dictionary<string, byte[]> _files = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, DateTime> _changed = new Dictionary<string, DateTime>(StringComparer.OrdinalIgnoreCase);
        readonly HashSet<string> _folders = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Access rules are only stored here and read back by HasAccess. ReadFile, WriteFile,
        /// RenameObject, DeleteObject and the other calls never consult them, whereas on a Windows
        /// server the file system checks access rules itself whenever a file is opened.
        /// </summary>
        readonly List<Tuple<string, string, string, bool>> _rules = new List<Tuple<string, string, string, bool>>();

        static string Key(string path)
        {
            var key = (path ?? "").Replace('\\', '/');
            while (key.Contains("//")) key = key.Replace("//", "/");
            return key.Length > 1 ? key.TrimEnd('/') : key;
        }

        static string Parent(string key) => key.LastIndexOf('/') > 0 ? key.Substring(0, key.LastIndexOf('/')) : "/";

        static string NameOf(string key) => key.Substring(key.LastIndexOf('/') + 1);

        static bool Under(string key, string folder) => key.StartsWith(folder + "/", StringComparison.OrdinalIgnoreCase);

        bool IsKeptFolder(string path) => _folders.Contains(Key(path));

        void KeepFolder(string key)
        {
            for (; key.Length > 1 && _folders.Add(key); key = Parent(key)) { }
        }

        void KeepFile(string key, byte[] content)
        {
            KeepFolder(Parent(key));
            _files[key] = content ?? new byte[0];
            // Every store stamps the local time of the call, so a file moved by RenameObject or
            // copied by CopyObjects gets a new modified time. On a Windows server a renamed or
            // copied file keeps its last-write time.
            _changed[key] = DateTime.Now;
        }

        FileFoldersPDto KeptFilesAndFolders(string path)
        {
            var key = Key(path);
            return new FileFoldersPDto
            {
                Items = _folders.Where(f => Parent(f).Equals(key, StringComparison.OrdinalIgnoreCase)).OrderBy(f => f)
                    .Select(f => new FileFolderPDto { Name = NameOf(f), FullPath = f, IsFolder = true })
                    .Concat(_files.Keys.Where(f => Parent(f).Equals(key, StringComparison.OrdinalIgnoreCase)).OrderBy(f => f)
                        .Select(f => new FileFolderPDto { Name = NameOf(f), FullPath = f, Size = _files[f].Length, LastModified = _changed[f] })).ToList()
            };
        }

        public byte[] ReadFile(string path)
        {
            if (!_files.TryGetValue(Key(path), out var content))
                throw new FileNotFoundException("Could not find file '" + path + "'.");
            return content;
        }

        public StatusPDto WriteFile(string path, byte[] content)
        {
            var key = Key(path);
            if (_folders.Contains(key))
                return Program.Failed("A folder named " + path + " exists.");
            KeepFile(key, content);
            return Program.Succeeded();
        }

        public StatusPDto CreateFolder(string path)
        {
            var key = Key(path);
            if (_files.ContainsKey(key))
                return Program.Failed("A file named " + path + " exists.");
            KeepFolder(key);
            return Program.Succeeded();
        }

        public StatusPDto RenameObject(string path, string newName)
        {
            var key = Key(path);
            if (string.IsNullOrEmpty(newName) || newName.IndexOfAny(new[] { '/', '\\' }) >= 0)
                return Program.Failed("The new name " + newName + " is not a name.");
            var target = Parent(key).TrimEnd('/') + "/" + newName;
            if (_files.ContainsKey(target) || _folders.Contains(target))
                return Program.Failed(target + " exists.");
            if (_files.ContainsKey(key))
            {
                KeepFile(target, _files[key]);
                _files.Remove(key);
                return Program.Succeeded();
            }
            if (!_folders.Contains(key))
                return Program.Failed("Could not find " + path + ".");
            foreach (var folder in _folders.Where(f => f.Equals(key, StringComparison.OrdinalIgnoreCase) || Under(f, key)).ToList())
            {
                _folders.Remove(folder);
                _folders.Add(target + folder.Substring(key.Length));
            }
            foreach (var file in _files.Keys.Where(f => Under(f, key)).ToList())
            {
                KeepFile(target + file.Substring(key.Length), _files[file]);
                _files.Remove(file);
            }
            return Program.Succeeded();
        }

        public StatusPDto DeleteObject(string path)
        {
            var key = Key(path);
            if (_files.Remove(key))
                return Program.Succeeded();
            if (!_folders.Remove(key))
                return Program.Failed("Could not find " + path + ".");
            _folders.RemoveWhere(f => Under(f, key));
            foreach (var file in _files.Keys.Where(f => Under(f, key)).ToList())
                _files.Remove(file);
            return Program.Succeeded();
        }

        public StatusPDto CopyObjects(string[] paths, string targetFolder)
        {
            var target = Key(targetFolder);
            foreach (var key in (paths ?? new string[0]).Select(Key))
            {
                var copy = target.TrimEnd('/') + "/" + NameOf(key);
                if (_files.ContainsKey(key))
                    KeepFile(copy, _files[key]);
                else if (_folders.Contains(key))
                {
                    KeepFolder(copy);
                    foreach (var folder in _folders.Where(f => Under(f, key)).ToList())
                        KeepFolder(copy + folder.Substring(key.Length));
                    foreach (var file in _files.Keys.Where(f => Under(f, key)).ToList())
                        KeepFile(copy + file.Substring(key.Length), _files[file]);
                }
                else
                    return Program.Failed("Could not find " + key + ".");
            }
            return Program.Succeeded();
        }

        /// <summary>A zip archive of the files and folders, each entry named from its parent's folder.</summary>
        public StatusPDto ZipObjects(string[] paths, string zipPath)
        {
            using (var stream = new MemoryStream())
            {
                using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
                {
                    foreach (var key in (paths ?? new string[0]).Select(Key))
                    {
                        var start = Parent(key).TrimEnd('/').Length + 1;
                        var files = _files.ContainsKey(key) ? new List<string> { key } : _files.Keys.Where(f => Under(f, key)).ToList();
                        if (files.Count == 0 && !_folders.Contains(key))
                            return Program.Failed("Could not find " + key + ".");
                        foreach (var file in files)
                            using (var entry = zip.CreateEntry(file.Substring(start)).Open())
                                entry.Write(_files[file], 0, _files[file].Length);
                    }
                }
                KeepFile(Key(zipPath), stream.ToArray());
            }
            return Program.Succeeded();
        }

        /// <summary>The archive's entries written into the folder it is in.</summary>
        public StatusPDto UnzipFile(string zipPath)
        {
            var key = Key(zipPath);
            if (!_files.TryGetValue(key, out var content))
                return Program.Failed("Could not find file " + zipPath + ".");
            try
            {
                using (var zip = new ZipArchive(new MemoryStream(content), ZipArchiveMode.Read))
                    foreach (var entry in zip.Entries.Where(e => e.Name.Length > 0))
                        using (var data = entry.Open())
                        using (var copy = new MemoryStream())
                        {
                            data.CopyTo(copy);
                            KeepFile(Key(Parent(key) + "/" + entry.FullName), copy.ToArray());
                        }
            }
            catch (InvalidDataException ex)
            {
                return Program.Failed(ex.Message);
            }
            return Program.Succeeded();
        }

        public StatusPDto SetAccessRule(string path, string user, string permission, bool recursive)
        {
            var key = Key(path);
            if (!_files.ContainsKey(key) && !_folders.Contains(key))
                return Program.Failed("Could not find " + path + ".");
            _rules.RemoveAll(r => r.Item1.Equals(key, StringComparison.OrdinalIgnoreCase) && string.Equals(r.Item2, user, StringComparison.OrdinalIgnoreCase));
            _rules.Add(Tuple.Create(key, user, permission, recursive));
            return Program.Succeeded();
        }

        /// <summary>A rule of the user on the path, or a recursive one on a folder above it, grants the permission (FullControl grants all).</summary>
        public bool HasAccess(string path, string user, string permission)
        {
            var key = Key(path);
            return _rules.Any(r => string.Equals(r.Item2, user, StringComparison.OrdinalIgnoreCase)
                && (r.Item1.Equals(key, StringComparison.OrdinalIgnoreCase) || (r.Item4 && Under(key, r.Item1)))
                && (string.Equals(r.Item3, permission, StringComparison.OrdinalIgnoreCase) || string.Equals(r.Item3, "FullControl", StringComparison.OrdinalIgnoreCase)));
        }
    }
}
