/*
 * Opens an assembly file and returns the module version ID (MVID) GUID stored in its metadata. The
 * PEReader owns the file stream, so disposing the reader closes the file.
 */
using System;
using System.IO;
using System.Reflection.Metadata;
using System.Reflection.Metadata.Ecma335;
using System.Reflection.PortableExecutable;

namespace Burst.Compiler.IL.Hashing.CacheRuntime
{
    public static class HashCacheHelper
    {
        public static Guid GetAssemblyGuid(string filePath)
        {
            using (var peReader = new PEReader(File.OpenRead(filePath)))
            {
                var metadataReader = peReader.GetMetadataReader();
                var moduleDef      = metadataReader.GetModuleDefinition();
                // Mvid is a handle into the GUID heap; GetGuid turns it into the value.
                var guid           = metadataReader.GetGuid(moduleDef.Mvid);

                return guid;
            }
        }
    }
}
