/*
 * Builds the protobuf reflection metadata for the compiler server's message schema once, and
 * exposes it through a static property. The static constructor turns an embedded base64 payload
 * into bytes. It passes them to FileDescriptor.FromGeneratedCode with two things: the descriptors
 * of the files this schema depends on (the well-known Empty type and TargetFramework), and a tree
 * of GeneratedClrTypeInfo entries. That tree binds each schema enum and message to its C# type,
 * parser and property names. Generated message classes read Descriptor for their metadata, so the
 * constructor must succeed before any of them can work.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Burst.Compiler.IL.Server {

public static partial class BurstCompilerServiceReflection {

  #region Descriptor
  /// <summary>
  /// Assigned only inside the static constructor. Outside code reaches it only through Descriptor,
  /// so the runtime has already run that constructor and callers never see it unset.
  /// </summary>
  private static pbr::FileDescriptor descriptor;

  /// <summary>
  /// Returns the single shared FileDescriptor. The first access to this or any other static member
  /// triggers the static constructor, so callers need no explicit initialization call.
  /// </summary>
  public static pbr::FileDescriptor Descriptor {
    get { return descriptor; }
  }
  /// <summary>
  /// Runs at most once per application domain, before the first static member access. If decoding
  /// or descriptor construction throws, the type is left in a failed state. Every later access to
  /// Descriptor then rethrows a TypeInitializationException, which breaks every message type that
  /// relies on it.
  /// </summary>
  static BurstCompilerServiceReflection() {
    // The concatenated pieces form one continuous base64 text and are split only to keep lines
    // short. FromGeneratedCode parses the decoded bytes as a serialized descriptor, so any hand
    // edit, reordering or dropped piece makes decoding or parsing fail. The table below also has
    // to stay in step with whatever schema these bytes describe.
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
          "ChpCdXJzdENvbXBpbGVyU2VydmljZS5wcm90bxobZ29vZ2xlL3Byb3RvYnVm",
          "L2VtcHR5LnByb3RvGhVUYXJnZXRGcmFtZXdvcmsucHJvdG8iNAoZU2V0QXNz",
          "ZW1ibHlGb2xkZXJzUmVxdWVzdBIXCg9Bc3NlbWJseUZvbGRlcnMYASADKAki",
          "WQoMRGlydHlSZXF1ZXN0EhcKD0Fzc2VtYmx5Rm9sZGVycxgBIAMoCRIUCgxB",
          "c3NlbWJseU5hbWUYAiABKAkSGgoGVGFyZ2V0GAMgASgLMgouVGFyZ2V0S2V5",
          "IoYBCglUYXJnZXRLZXkSEAoISXNFZGl0b3IYASABKAgSEAoIUGxhdGZvcm0Y",
          "AiABKAkSCwoDQ3B1GAMgASgJEikKD1RhcmdldEZyYW1ld29yaxgEIAEoDjIQ",
          "LlRhcmdldEZyYW1ld29yaxIdChVQbGF0Zm9ybUNvbmZpZ3VyYXRpb24YBSAB",
          "KAkiJQoSQ29tcGlsYXRpb25SZXF1ZXN0Eg8KB09wdGlvbnMYASABKAkixwgK",
          "EkNvbXBpbGF0aW9uTWVzc2FnZRI3CghQcm9ncmVzcxgBIAEoCzIjLkNvbXBp",
          "bGF0aW9uTWVzc2FnZS5Qcm9ncmVzc01lc3NhZ2VIABJHChBFbnRyeVBvaW50",
          "c0ZvdW5kGAIgASgLMisuQ29tcGlsYXRpb25NZXNzYWdlLkVudHJ5UG9pbnRz",
          "Rm91bmRNZXNzYWdlSAASRQoPTGlicmFyeUNvbXBpbGVkGAMgASgLMiouQ29t",
          "cGlsYXRpb25NZXNzYWdlLkxpYnJhcnlDb21waWxlZE1lc3NhZ2VIABozCg9Q",
          "cm9ncmVzc01lc3NhZ2USEQoJQ29tcGxldGVkGAEgASgFEg0KBVRvdGFsGAIg",
          "ASgFGrIBChdFbnRyeVBvaW50c0ZvdW5kTWVzc2FnZRI4Cg1Db21waWxhdGlv",
          "bklkGAEgASgLMiEuQ29tcGlsYXRpb25NZXNzYWdlLkNvbXBpbGF0aW9uSWQS",
          "FQoNQXNzZW1ibHlOYW1lcxgCIAMoCRIfChdFbmNvZGVkTWV0aG9kTmFtZUhh",
          "c2hlcxgDIAMoCRIlCh1OdW1MaWJyYXJ5Q29tcGlsYXRpb25SZXF1ZXN0cxgE",
          "IAEoBRohCg1Db21waWxhdGlvbklkEhAKCFJhd1ZhbHVlGAEgASgJGpkDChZM",
          "aWJyYXJ5Q29tcGlsZWRNZXNzYWdlEjgKDUNvbXBpbGF0aW9uSWQYASABKAsy",
          "IS5Db21waWxhdGlvbk1lc3NhZ2UuQ29tcGlsYXRpb25JZBIyCgtSZXN1bHRU",
          "eXBlcxgCIAMoDjIdLkxpYnJhcnlDb21waWxhdGlvblJlc3VsdFR5cGUSEwoL",
          "TGlicmFyeVBhdGgYAyABKAkSRgoRRXhwb3J0ZWRGdW5jdGlvbnMYBCADKAsy",
          "Ky5Db21waWxhdGlvbk1lc3NhZ2UuTGlicmFyeUV4cG9ydGVkRnVuY3Rpb24S",
          "RgoRSW1wb3J0ZWRGdW5jdGlvbnMYBSADKAsyKy5Db21waWxhdGlvbk1lc3Nh",
          "Z2UuTGlicmFyeUltcG9ydGVkRnVuY3Rpb24SJwoLRGlzYXNzZW1ibHkYBiAD",
          "KAsyEi5EaXNhc3NlbWJseVJlc3VsdBIgCghNZXNzYWdlcxgHIAMoCzIOLlNl",
          "cnZlck1lc3NhZ2USEgoKU3VjY2Vzc2Z1bBgIIAEoCBINCgVTdGF0cxgJIAEo",
          "CRpZChdMaWJyYXJ5RXhwb3J0ZWRGdW5jdGlvbhITCgtFbmNvZGVkTmFtZRgB",
          "IAEoCRIXCg9FbmNvZGVkTmFtZUhhc2gYAiABKAkSEAoITGlua05hbWUYAyAB",
          "KAkaWQoXTGlicmFyeUltcG9ydGVkRnVuY3Rpb24SFAoMQXNzZW1ibHlOYW1l",
          "GAEgASgJEhQKDEZ1bGxUeXBlUGF0aBgCIAEoCRISCgpNZXRob2ROYW1lGAMg",
          "ASgJQgkKB01lc3NhZ2UiMwoRRGlzYXNzZW1ibHlSZXN1bHQSEAoIRHVtcEZs",
          "YWcYASABKAkSDAoEVGV4dBgCIAEoCSJVChVHZXREaXNhc3NlbWJseVJlcXVl",
          "c3QSFwoPQXNzZW1ibHlGb2xkZXJzGAEgAygJEhIKCk1ldGhvZE5hbWUYAiAB",
          "KAkSDwoHT3B0aW9ucxgDIAEoCSLgAQoWR2V0RGlzYXNzZW1ibHlSZXNwb25z",
          "ZRJECgpSZXN1bHRUeXBlGAEgASgOMjAuR2V0RGlzYXNzZW1ibHlSZXNwb25z",
          "ZS5HZXREaXNhc3NlbWJseVJlc3VsdFR5cGUSJwoLRGlzYXNzZW1ibHkYAiAD",
          "KAsyEi5EaXNhc3NlbWJseVJlc3VsdBIgCghNZXNzYWdlcxgDIAMoCzIOLlNl",
          "cnZlck1lc3NhZ2UiNQoYR2V0RGlzYXNzZW1ibHlSZXN1bHRUeXBlEgoKBkZh",
          "aWxlZBAAEg0KCVN1Y2NlZWRlZBABImcKDVNlcnZlck1lc3NhZ2USIAoEVHlw",
          "ZRgBIAEoDjISLlNlcnZlck1lc3NhZ2VUeXBlEg8KB01lc3NhZ2UYAiABKAkS",
          "EAoIRmlsZU5hbWUYAyABKAkSEQoJU3RhcnRMaW5lGAQgASgFKr8BChxMaWJy",
          "YXJ5Q29tcGlsYXRpb25SZXN1bHRUeXBlEgoKBkZhaWxlZBAAEikKJUZvdW5k",
          "SW5DYWNoZUFzc2VtYmx5RGVwZW5kZW5jaWVzVmFsaWQQARIfChtGb3VuZElu",
          "Q2FjaGVNb2R1bGVIYXNoTWF0Y2gQAhIZChVGb3VuZEluUGVyTWV0aG9kQ2Fj",
          "aGUQAxIMCghDb21waWxlZBAEEh4KGk5vdENvbXBpbGVkQmVjYXVzZU9ic29s",
          "ZXRlEAUqQAoRU2VydmVyTWVzc2FnZVR5cGUSCAoESW5mbxAAEgsKB1dhcm5p",
          "bmcQARIJCgVFcnJvchACEgkKBURlYnVnEAMyvAMKFEJ1cnN0Q29tcGlsZXJT",
          "ZXJ2aWNlEjYKBFBpbmcSFi5nb29nbGUucHJvdG9idWYuRW1wdHkaFi5nb29n",
          "bGUucHJvdG9idWYuRW1wdHkSSAoSU2V0QXNzZW1ibHlGb2xkZXJzEhouU2V0",
          "QXNzZW1ibHlGb2xkZXJzUmVxdWVzdBoWLmdvb2dsZS5wcm90b2J1Zi5FbXB0",
          "eRI8CgpJbml0aWFsaXplEhYuZ29vZ2xlLnByb3RvYnVmLkVtcHR5GhYuZ29v",
          "Z2xlLnByb3RvYnVmLkVtcHR5Ei4KBURpcnR5Eg0uRGlydHlSZXF1ZXN0GhYu",
          "Z29vZ2xlLnByb3RvYnVmLkVtcHR5EjUKB0NvbXBpbGUSEy5Db21waWxhdGlv",
          "blJlcXVlc3QaEy5Db21waWxhdGlvbk1lc3NhZ2UwARJBCg5HZXREaXNhc3Nl",
          "bWJseRIWLkdldERpc2Fzc2VtYmx5UmVxdWVzdBoXLkdldERpc2Fzc2VtYmx5",
          "UmVzcG9uc2USOgoIU2h1dGRvd24SFi5nb29nbGUucHJvdG9idWYuRW1wdHka",
          "Fi5nb29nbGUucHJvdG9idWYuRW1wdHlCG6oCGEJ1cnN0LkNvbXBpbGVyLklM",
          "LlNlcnZlcmIGcHJvdG8z"));
    // The dependency array supplies the descriptors of the files this schema imports, and those
    // must already be built, which reading their static Descriptor properties ensures. The
    // protobuf library matches GeneratedClrTypeInfo entries to descriptor types by position, so
    // their order and the order of each property-name list must follow the schema. The two
    // top-level enums come first. CompilationMessage names a oneof called "Message" that groups
    // Progress, EntryPointsFound and LibraryCompiled, and it nests five message types.
    // GetDisassemblyResponse carries its own nested enum.
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
        new pbr::FileDescriptor[] { global::Google.Protobuf.WellKnownTypes.EmptyReflection.Descriptor, TargetFrameworkReflection.Descriptor, },
        new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Burst.Compiler.IL.Server.LibraryCompilationResultType), typeof(global::Burst.Compiler.IL.Server.ServerMessageType), }, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Burst.Compiler.IL.Server.SetAssemblyFoldersRequest), global::Burst.Compiler.IL.Server.SetAssemblyFoldersRequest.Parser, new[]{ "AssemblyFolders" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Burst.Compiler.IL.Server.DirtyRequest), global::Burst.Compiler.IL.Server.DirtyRequest.Parser, new[]{ "AssemblyFolders", "AssemblyName", "Target" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Burst.Compiler.IL.Server.TargetKey), global::Burst.Compiler.IL.Server.TargetKey.Parser, new[]{ "IsEditor", "Platform", "Cpu", "TargetFramework", "PlatformConfiguration" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Burst.Compiler.IL.Server.CompilationRequest), global::Burst.Compiler.IL.Server.CompilationRequest.Parser, new[]{ "Options" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Burst.Compiler.IL.Server.CompilationMessage), global::Burst.Compiler.IL.Server.CompilationMessage.Parser, new[]{ "Progress", "EntryPointsFound", "LibraryCompiled" }, new[]{ "Message" }, null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Burst.Compiler.IL.Server.CompilationMessage.Types.ProgressMessage), global::Burst.Compiler.IL.Server.CompilationMessage.Types.ProgressMessage.Parser, new[]{ "Completed", "Total" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Burst.Compiler.IL.Server.CompilationMessage.Types.EntryPointsFoundMessage), global::Burst.Compiler.IL.Server.CompilationMessage.Types.EntryPointsFoundMessage.Parser, new[]{ "CompilationId", "AssemblyNames", "EncodedMethodNameHashes", "NumLibraryCompilationRequests" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Burst.Compiler.IL.Server.CompilationMessage.Types.CompilationId), global::Burst.Compiler.IL.Server.CompilationMessage.Types.CompilationId.Parser, new[]{ "RawValue" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Burst.Compiler.IL.Server.CompilationMessage.Types.LibraryCompiledMessage), global::Burst.Compiler.IL.Server.CompilationMessage.Types.LibraryCompiledMessage.Parser, new[]{ "CompilationId", "ResultTypes", "LibraryPath", "ExportedFunctions", "ImportedFunctions", "Disassembly", "Messages", "Successful", "Stats" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Burst.Compiler.IL.Server.CompilationMessage.Types.LibraryExportedFunction), global::Burst.Compiler.IL.Server.CompilationMessage.Types.LibraryExportedFunction.Parser, new[]{ "EncodedName", "EncodedNameHash", "LinkName" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Burst.Compiler.IL.Server.CompilationMessage.Types.LibraryImportedFunction), global::Burst.Compiler.IL.Server.CompilationMessage.Types.LibraryImportedFunction.Parser, new[]{ "AssemblyName", "FullTypePath", "MethodName" }, null, null, null, null)}),
            new pbr::GeneratedClrTypeInfo(typeof(global::Burst.Compiler.IL.Server.DisassemblyResult), global::Burst.Compiler.IL.Server.DisassemblyResult.Parser, new[]{ "DumpFlag", "Text" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Burst.Compiler.IL.Server.GetDisassemblyRequest), global::Burst.Compiler.IL.Server.GetDisassemblyRequest.Parser, new[]{ "AssemblyFolders", "MethodName", "Options" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Burst.Compiler.IL.Server.GetDisassemblyResponse), global::Burst.Compiler.IL.Server.GetDisassemblyResponse.Parser, new[]{ "ResultType", "Disassembly", "Messages" }, null, new[]{ typeof(global::Burst.Compiler.IL.Server.GetDisassemblyResponse.Types.GetDisassemblyResultType) }, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Burst.Compiler.IL.Server.ServerMessage), global::Burst.Compiler.IL.Server.ServerMessage.Parser, new[]{ "Type", "Message", "FileName", "StartLine" }, null, null, null, null)
          }));
  }
  #endregion

}

}
#endregion Designer generated code
